/*
 * Colours this object's Image green or red every frame to mirror one of four User flags, chosen by
 * whichever public toggle is set.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;


public class OnActionCode : MonoBehaviour {

	public bool OnAction , SecureDelay , CanInteractuate , ZoneChanging;
	

	private Image _img;

	// Use this for initialization
	void Start () {
		_img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		// Toggles are tested in this order and only the first true one is shown; with none set,
		// the colour is left as it was.
		if(SecureDelay){
			_img.color = User.SecureDelayInteractuate ? Color.green : Color.red;
		}else if(OnAction){
			_img.color = User.OnAction ? Color.green : Color.red;
		}else if(CanInteractuate){
			_img.color = User.CanInteractuate ? Color.green : Color.red;
		}else if(ZoneChanging){
			_img.color = User.ZoneChanging ? Color.green : Color.red;
		}


	}
}
