using UnityEngine;

public class QRGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		// OnGUI runs for every GUI event, so the label always shows the latest QRInfo.
		GUI.Label (new Rect(10,10,500,20), MessageReceiver.Instance().QRInfo);
		if (GUI.Button (new Rect(10,70,70,30), "QR Start!"))
		{
			Debug.Log ("Clicked the button with text");
			// Each press builds a fresh controller with rear camera and automatic flash.
			UZBarReaderViewController controller = new UZBarReaderViewController();
			controller.cameraDevice = kCameraDevice.ZBAR_CAMERA_DEVICE_REAR;
			//these are default values, these calls are optional, you'll get the same effect with just a default UZBarReaderViewController
			controller.symbolType = kScanSymbolType.ZBAR_I25;
			controller.configOpt = kScanConfigOptions.ZBAR_CFG_ENABLE;
			controller.configSymbolValue = 0;
			controller.cameraFlashMode = kCameraFlashMode.ZBAR_CAMERA_FLASH_MODE_AUTO;
			
			//you can force controller to show controls like scan button instead of default ones, just pass true as second parameter
			controller.showsZBarControls = true;
			//Display UNITY Activity copy,on top untill you kill it using FinishActivity.
			UIBinding.ActivateUI(controller.getZBarInfos());
		}
	}
}
