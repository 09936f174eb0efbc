// Stand-in for the ZBar plug-in (native QR reader): the scanned text is one line read from standard input.
using System;
using UnityEngine;

public enum kCameraDevice
{
    ZBAR_CAMERA_DEVICE_REAR
}

public enum kScanSymbolType
{
    ZBAR_I25
}

public enum kScanConfigOptions
{
    ZBAR_CFG_ENABLE
}

public enum kCameraFlashMode
{
    ZBAR_CAMERA_FLASH_MODE_AUTO
}

public class UZBarReaderViewController
{
    public kCameraDevice cameraDevice;
    public kScanSymbolType symbolType;
    public kScanConfigOptions configOpt;
    public int configSymbolValue;
    public kCameraFlashMode cameraFlashMode;
    public bool showsZBarControls;

    public string getZBarInfos()
    {
        return cameraDevice + ";" + symbolType + ";" + configOpt + ";" + configSymbolValue + ";" + cameraFlashMode + ";" + showsZBarControls;
    }
}

public static class UIBinding
{
    public static void ActivateUI(string infos)
    {
        Debug.Log("[ZBar] scanning with " + infos);
        string line = Console.In.ReadLine();
        if (line != null)
            MessageReceiver.Instance().QRInfo = line;
    }
}

public class MessageReceiver : MonoBehaviour
{
    private static MessageReceiver _instance;

    public string QRInfo = "";

    public static MessageReceiver Instance()
    {
        if (_instance == null)
            _instance = new GameObject("MessageReceiver").AddComponent<MessageReceiver>();
        return _instance;
    }
}
