/*
 * Opens the popup chosen by a Popup event under a shared parent and blocks interaction; ClosePopup
 * hides every popup and the parent at once.
 */
using UnityEngine;

public class PopupsController : MonoBehaviour
{
	public enum PopupTypes
	{
		TrainNeedEnergy,
		MustFinishTrain,
		TrainFinish,
		CodeUnlock
	}

	public GameObject Parent;
	/// <summary>
	/// One popup per type, indexed by PopupTypes.
	/// </summary>
	public GameObject[] Popups;

	void ShowPopup(PopupTypes type)
	{
		Parent.SetActive(true);
		Popups[(int)type].SetActive(true);
		User.PopupOpened = true;
		User.CanInteractuate = false;
	}

	public void ClosePopup()
	{
		for (int i = 0; i < Popups.Length; i++)
		{
			Popups[i].SetActive(false);
		}
		Parent.SetActive(false);
		User.PopupOpened = false;
		// Interaction returns only if the shop is closed, so closing a popup over the shop keeps
		// input blocked.
		User.CanInteractuate = !User.ShopOpened;
	}

	void OnEnable()
	{
		EventManager.Popup += ShowPopup;
	}

	void OnDisable()
	{
		EventManager.Popup -= ShowPopup;
	}
}
