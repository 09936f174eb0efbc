/*
 * Fills a character info panel with the selected character's picture and four localized texts, and
 * toggles a spoken narration in Spanish or English. Starting narration sends OnVolumeDown and
 * shows the muted sprite. Stopping it sends OnVolumeUp and restores the icon, whether it is
 * stopped by the button, by ClosePopup, or by ending on its own (which Update detects). The muted
 * sprite therefore doubles as the record that the volume was lowered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelController : MonoBehaviour 
{	
	[Serializable]
	public class LocutionsClass
	{
		public AudioSource AS;
		public Sprite SoundActivated;
		public Sprite SoundMuted;
        public Image SoundImg;
		public AudioClip[] Spain;
		public AudioClip[] English;
	}

	public TMPro.TextMeshProUGUI Text;

	public Image Img;
	public Sprite[] Sprites;

	public LocutionsClass Locutions;

	public GameObject SoundButton;


	void Start()
	{
		SoundUpdate();

		TextUpdate();
		ImageUpdate();

		// Clips exist only for Spanish and English; for German the button is hidden.
		if (User.Language == User.Languages.German.ToString()){
			SoundButton.SetActive(false);
		}
	}

	void ImageUpdate()
	{
		Img.sprite = Sprites[Character.Selected.Id -1];
	}

	void TextUpdate()
	{
		// A character named X uses text keys x1 to x4 in lowercase, joined by blank lines.
		Text.text = LanguageManager.GetText(Character.Selected.Name.ToLower() +  "1") + "\n\n" + LanguageManager.GetText(Character.Selected.Name.ToLower() +  "2") + "\n\n" + LanguageManager.GetText(Character.Selected.Name.ToLower() +  "3") + "\n\n" + LanguageManager.GetText(Character.Selected.Name.ToLower() +  "4");
	}

	public void PlayStopLocution()
	{
		if(!Locutions.AS.isPlaying)
		{
			// For any language other than Spanish or English, the clip keeps whatever was last
			// assigned.
			switch(User.LanguageEnum)
			{
			case User.Languages.Spanish:
				Locutions.AS.clip = Locutions.Spain[Character.Selected.Id-1];
				break;
			case User.Languages.English:
				Locutions.AS.clip = Locutions.English[Character.Selected.Id-1];
				break;
			default:	

				break;
			}	

            EventManager.OnVolumeDown();
			Locutions.AS.Play();

			Locutions.SoundImg.sprite = Locutions.SoundMuted;
		}
		else
		{
            EventManager.OnVolumeUp();
			Locutions.AS.Stop();	

			Locutions.SoundImg.sprite = Locutions.SoundActivated;
		}
	}

	public void ClosePopup(){

	    if(Locutions.AS.isPlaying)
		{
            EventManager.OnVolumeUp();
			Locutions.AS.Stop();

			Locutions.SoundImg.sprite = Locutions.SoundActivated;
		}

	}

	// Narration that ends on its own restores the music too.
	void Update()
	{
		if(Locutions.SoundImg.sprite == Locutions.SoundMuted && !Locutions.AS.isPlaying)
		{
            EventManager.OnVolumeUp();
			Locutions.SoundImg.sprite = Locutions.SoundActivated;
		}
	}

	/// <summary>
	/// Bound to both MuteSound and ResumeSound; either event leaves the narration source unmuted.
	/// </summary>
	void SoundUpdate()
	{
		Locutions.AS.mute = false;
	}

	
	public void OnEnable()
	{
		EventManager.MuteSound += SoundUpdate;
		EventManager.ResumeSound += SoundUpdate;

		EventManager.CharacterChanged += TextUpdate;
		EventManager.CharacterChanged += ImageUpdate;
	}
	
	public void OnDisable()
	{
		EventManager.MuteSound -= SoundUpdate;
		EventManager.ResumeSound -= SoundUpdate;

		EventManager.CharacterChanged -= TextUpdate;
		EventManager.CharacterChanged -= ImageUpdate;
	}
}
