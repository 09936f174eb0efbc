/*
 * Shows the minigame description for the selected character and loads that character's minigame
 * scene. Both use the same mapping from Character.Selected.Id to one of four entries. The
 * description is refreshed whenever the CharacterChanged event fires while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIMinigamesController : MonoBehaviour
{
	/// <summary>
	/// Holds localization keys, one per character, that are passed to LanguageManager.GetText.
	/// </summary>
	[System.Serializable]
	public class TextMinigamesClass
	{
		public string Hedgehog;
		public string Kangaroo;
		public string Koala;
		public string Turtle;
	}
	public TextMinigamesClass TextMinigames;

	public TextMeshProUGUI MinigameText;

	public Object HedgehogMinigame;
	public Object KangarooMinigame;
	public Object KoalaMinigame;
	public Object TurtleMinigame;

	// Use this for initialization
	void Start ()
	{
	    SetDescriptionText();
	}

    private void SetDescriptionText()
    {
        // An Id matching no case leaves the text as it was.
        switch (Character.Selected.Id)
        {
            case (int) Character.Names.Zoomi:
                MinigameText.text = LanguageManager.GetText(TextMinigames.Hedgehog);
                break;
            case (int)Character.Names.Kika:
                MinigameText.text = LanguageManager.GetText(TextMinigames.Kangaroo);
                break;
            case (int)Character.Names.Oalatu:
                MinigameText.text = LanguageManager.GetText(TextMinigames.Koala);
                break;
            case (int)Character.Names.Fiuuu:
                MinigameText.text = LanguageManager.GetText(TextMinigames.Turtle);
                break;
        }
    }
	
    public void PlayMinigame()
    {
        string level = string.Empty;
        switch (Character.Selected.Id)
        {
            case (int)Character.Names.Zoomi:
                level = "MinigameZoomi";
                break;
            case (int)Character.Names.Kika:
                level = "MinigameKika";
                break;
            case (int)Character.Names.Oalatu:
                level = "MinigameOalatu";
                break;
            case (int)Character.Names.Fiuuu:
                level = "MinigameFiuuu";
                break;
        }
        // The analytics screen hit is sent before the scene load is requested.
        GoogleAnalytics.Client.SendScreenHit("Minigame " + Character.Selected.TraducedName);
        EventManager.LoadLevel(level);
    }

    void OnEnable ()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps the event from calling into a
        // disabled or destroyed component.
        EventManager.CharacterChanged += SetDescriptionText;
    }

    void OnDisable()
    {
        EventManager.CharacterChanged -= SetDescriptionText;
    }
}
