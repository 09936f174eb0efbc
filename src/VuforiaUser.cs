/*
 * Persists the UnlockAll flag through PlayerPrefsX under its own key.
 */
using UnityEngine;

public static class VuforiaUser
{
	public static bool UnlockAll
	{
		get { return PlayerPrefsX.GetBool("UnlockAll"); }
		set { PlayerPrefsX.SetBool("UnlockAll", value); }
	}
}
