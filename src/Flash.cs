/*
 * Shows and hides one flash image on the Flash and Unflash events, listening only while the
 * component is enabled.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
	public static float FlashTime = 0.5f;

	public GameObject FlashGo;

	void ShowFlash()
	{
		FlashGo.SetActive(true);
	}

	void HideFlash()
	{
		FlashGo.SetActive(false);
	}

	void OnEnable()
	{
		EventManager.Flash += ShowFlash;
		EventManager.Unflash += HideFlash;
	}

	void OnDisable()
	{
		EventManager.Flash -= ShowFlash;
		EventManager.Unflash -= HideFlash;
	}
}
