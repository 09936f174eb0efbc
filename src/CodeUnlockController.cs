/*
 * Checks a typed unlock code against six fixed codes. On first use it grants currency and two shop
 * items, records the code, sends analytics hits and shows a result popup. A code is refused as
 * already scanned if it, or one other code paired with it, is already recorded by User.
 * ShowPopupScanned picks one of three messages: unlocked, already scanned, or unknown. After an
 * unlock, ReloadSceneOrBack reloads the scene instead of only closing the popups. Start picks the
 * link that GoToUrl opens from Urls, by the current language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CodeUnlockController : MonoBehaviour 
{	
	[Serializable]
	public class UrlClass{
		public User.Languages Lang;
		public string Url;		
	}

	public Transform 		ShakeTarget;

	/// <summary>
	/// Currency paid for each successful unlock.
	/// </summary>
	private int CurrencyReward = 20;
	public float ShakeValue = 5.0f; 
	public float EffectTime = 1.0f;

	public GameObject PopupParent;
	public GameObject PopupSubParent;
	public GameObject popupScanned;
	public GameObject popupCode;
	
	public Text CodeText;

	public TextMeshProUGUI frase;

	public UrlClass[] Urls;
	
	/// <summary>
	/// Names of the two granted items; _t1traduce and _t2traduce say whether each name goes through
	/// LanguageManager before display.
	/// </summary>
	private string _t1;
	private string _t2;

	private bool _t1traduce;
	private bool _t2traduce;

	/// <summary>
	/// Set by a successful unlock; makes ReloadSceneOrBack reload the scene.
	/// </summary>
	private bool _reload;

	private string _url;

	public void GoToUrl(){
		GoogleAnalytics.Client.SendEventHit ("Code", "Open Link", _url, 1, false);
		Debug.Log("_url: " + _url);
		Application.OpenURL(_url);
	}

	void Start()
	{
		_reload = false;

		// The last matching entry wins; with no match, _url stays null.
		for(int i = 0; i < Urls.Length; i++){
			if(Urls[i].Lang == User.LanguageEnum){
				Debug.Log("Urls[i].Lang: " + Urls[i].Lang);
				Debug.Log("Urls[i].Url: " + Urls[i].Url);
				_url = Urls[i].Url;
			}
		}
	}
	
	public void SubmitCode()
	{
		// Cleared first, so an already-scanned or unknown code leaves no names from an earlier
		// call.
		_t1 = string.Empty;
		_t2 = string.Empty;

		_t1traduce = false;
		_t2traduce = false;

		if (CodeText.text == "3858")
		{			
			// The code counts as used if either this paired code or the typed code is already
			// recorded.
			bool blockeditem = User.IsThisCodeUnlocked("4434");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);

			// Success runs in order: pay currency, record the code, set the names, send analytics,
			// grant the items. GiveUserItems reads _t1 and _t2, so it must come after they are
			// set.
			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);

				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Yacar";
				_t2 = "Energizer L";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				// Only the second name is localized for display; the first is shown as is.
				_t2traduce = true;
			}

			ShowPopupScanned(blockeditem, false);
		}		
		else if (CodeText.text == "8547")
		{			
			bool blockeditem = User.IsThisCodeUnlocked("2556");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);

			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);

				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Kumkot";
				_t2 = "Energizer XL";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				_t2traduce = true;
			}
					
			ShowPopupScanned(blockeditem, false);
		}
		else if(CodeText.text == "4434")
		{
			bool blockeditem = User.IsThisCodeUnlocked("6675");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);
			
			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);
				
				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Merlaw";
				_t2 = "Energizer XXL";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				_t2traduce = true;
			}
				
			ShowPopupScanned(blockeditem, false);
		}
		else if (CodeText.text == "2556")
		{			
			bool blockeditem = User.IsThisCodeUnlocked("3525");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);

			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);

				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Jaracanda";
				_t2 = "Tree Abdominal";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				_t2traduce = true;
			}
			
			ShowPopupScanned(blockeditem, false);
		}
		else if (CodeText.text == "6954")
		{			
			bool blockeditem = User.IsThisCodeUnlocked("6638");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);

			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);

				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Kyrbi";
				_t2 = "Burpees";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				_t2traduce = true;
			}
			
			ShowPopupScanned(blockeditem, false);
		}
		else if (CodeText.text == "6447")
		{			
			bool blockeditem = User.IsThisCodeUnlocked("7734");
			
			if (!blockeditem)
				blockeditem = User.IsThisCodeUnlocked(CodeText.text);

			if (!blockeditem)
			{
				EventManager.OnCurrency(CurrencyReward);

				User.CodeUnlock(CodeText.text);

				//tomar datos
				_t1 = "Scarabú";
				_t2 = "Tree Arms";

				GoogleAnalytics.Client.SendEventHit ("Code", "Total Unlockeds", string.Empty, 1, false);
				GoogleAnalytics.Client.SendEventHit ("Code", "Unlocked", "(" + CodeText.text + "): " + _t1 + " - " + _t2, 1, false);

				GiveUserItems();
				_t1traduce = false;
				_t2traduce = true;
			}
			
			ShowPopupScanned(blockeditem, false);
		}
		
		else
		{
			// Any text not matching the six codes gets the unknown-code message.
			ShowPopupScanned(false, true);
		}
	}
	
	/// <summary>
	/// error selects the unknown-code message; otherwise blocked chooses between the
	/// already-scanned and the unlocked message.
	/// </summary>
	void ShowPopupScanned(bool blocked, bool error)
	{
		popupCode.SetActive(false); 
		
		if (!error)
		{
			if (!blocked)
			{	
				if (_t1traduce)
					_t1 = LanguageManager.GetText(_t1);

				if (_t2traduce)
					_t2 = LanguageManager.GetText(_t2);

				string temporal = LanguageManager.GetText("Great! You have unlocked this element. Now it is available in the shop...");

				// The localized template carries YYY for the first item name and XXX for the
				// second.
				temporal = temporal.Replace("YYY", _t1);
				temporal = temporal.Replace("XXX", _t2);

				frase.text = temporal;

				_reload = true;
			}
			else
			{
				frase.text = LanguageManager.GetText("Ups! You have already scanned this code, scan another one.");
			}
		}
		else
		{
			frase.text = LanguageManager.GetText("Ups! This code does not exists.");
		}
		
		popupScanned.SetActive(true);
	}

	void GiveUserItems()
	{
		User.Item.SetItem(_t1, 1);
		User.Item.SetItem(_t2, 1);
	}
	
	public void ReloadSceneOrBack()
	{
		if (_reload)
		{
			LoadLevel.Load(Application.loadedLevelName);
		}
		else
		{
			popupCode.SetActive(true);
			popupScanned.SetActive(false);
			
			PopupSubParent.SetActive(false);
			PopupParent.SetActive(false);				
		}
	}
	
	public void ReturnToMainScene()
	{		
		popupCode.SetActive(false);
		popupScanned.SetActive(false);
	}
}
