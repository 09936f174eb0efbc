using UnityEngine;

public class GameManager : MonoBehaviour {
	
	
	private MessageReceiver receiver;
	
	// Use this for initialization
	void Start () {
		receiver = MessageReceiver.Instance();
	}
	
	// Update is called once per frame
	void Update () {
		// Loads a scene as soon as the scanner reports a matching QR text, checked every frame.
		if(receiver.QRInfo.Equals("scene1"))
		{
			Application.LoadLevel(1);
		}
		else if (receiver.QRInfo.Equals("scene2"))
		{
			Application.LoadLevel(2);
		}
	}
}
