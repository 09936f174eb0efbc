/*
 * Plays UI clips on the effects source when User.Sound is on, and lowers or restores the music
 * volume on events.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public enum UI
	{
		Click
	}

	public AudioSource Effects;
	public AudioSource Music;
	/// <summary>
	/// One clip per UI sound, indexed by UI.
	/// </summary>
	public AudioClip[] UIClips;
	public float LowVolume = 0.2f;

	void PlaySound(UI sound)
	{
		// With sound off, the requested clip is simply not played.
		if (User.Sound)
			Effects.PlayOneShot(UIClips[(int)sound]);
	}

	void VolumeDown()
	{
		// VolumeDown sets 0.2 by default, and VolumeUp always restores 1, not the volume the music
		// had before.
		Music.volume = LowVolume;
	}

	void VolumeUp()
	{
		Music.volume = 1;
	}

	void OnEnable()
	{
		EventManager.Sound += PlaySound;
		EventManager.VolumeDown += VolumeDown;
		EventManager.VolumeUp += VolumeUp;
	}

	void OnDisable()
	{
		EventManager.Sound -= PlaySound;
		EventManager.VolumeDown -= VolumeDown;
		EventManager.VolumeUp -= VolumeUp;
	}
}
