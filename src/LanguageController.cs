/*
 * On Awake, can override the stored language and location with inspector values, then loads the
 * texts for the current language.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour 
{
	public bool ResetLanguageSelected = false;
	public bool ChangeIt;
	public User.Languages Language;
	public User.Localations Localation;

	void Awake()
	{
		// The override runs only in the InitLoading scene or in the editor; elsewhere Awake only
		// loads the language.
		if (Application.loadedLevelName == "InitLoading" || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			if (ResetLanguageSelected)
				User.LanguageSelected = false;

			// Applied once, because it sets LanguageSelected; later runs skip it unless
			// ResetLanguageSelected clears the flag first.
			if (ChangeIt && !User.LanguageSelected)
			{
				User.Localation = Localation.ToString();
				User.Language = Language.ToString();
				
				User.LanguageSelected = true;

				Debug.Log("<color=white>LANGUAGE & LOCALATION CHANGED!</color>");
			}

			Debug.Log("<color=yellow>Location:</color> " + User.Localation);
			Debug.Log("<color=yellow>Language:</color> " + User.Language);
		}
			
		LanguageManager.LoadLanguage(User.Language);
	}
}
