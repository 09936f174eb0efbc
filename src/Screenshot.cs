/*
 * Renders this camera off-screen at a chosen iPhone or iPad size and saves the result as a PNG
 * under the project's screenshots folder. LateUpdate handles keys to change the preset, pause time
 * or trigger a shot. It takes the size from GerRes and the file name from ScreenShotName.
 * TakeHiResShot lets other code request a capture on the next LateUpdate.
 */
using UnityEngine;
using System.Reflection;
using System;

public class Screenshot : MonoBehaviour
{
    public OrientationEnum Orientation;
    public ResolutionsEnum Resoluion;

    [Serializable]
    public enum OrientationEnum
    {
        Portait,
        Landscape
    }

    [Serializable]
    public enum ResolutionsEnum
    {
        Iphone4,
        Iphone5,
        Iphone6,
        Iphone6P,
        Ipad
    }

    private bool takeHiResShot;

    void Start()
    {
        Resolution[] resolutions = Screen.resolutions;

        // Switches to the first reported resolution in full screen; captures use the GerRes size
        // instead.
        Screen.SetResolution(resolutions[0].width, resolutions[0].height, true);
    }

    /// <summary>
    /// Uses reflection on a non-public UnityEditor method, so it depends on that assembly being
    /// loadable.
    /// </summary>
    static public Vector2 GetMainGameViewSize()
    {
        Type T = Type.GetType("UnityEditor.GameView,UnityEditor");
        MethodInfo GetSizeOfMainGameView = T.GetMethod("GetSizeOfMainGameView", BindingFlags.NonPublic | BindingFlags.Static);
        System.Object Res = GetSizeOfMainGameView.Invoke(null, null);
        return (Vector2)Res;
    }

    public string ScreenShotName(int width, int height)
    {
        // Example: scene "Main" with Iphone5 in portrait gives
        // "<dataPath>/screenshots/Main-Iphone5-640x1136.png"; the folder is not created here.
        return string.Format("{0}/screenshots/{1}-{2}-{3}x{4}.png",
                             Application.dataPath,
                             Application.loadedLevelName,
                             Resoluion, width, height);
    }

    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }

    /// <summary>
    /// Running in LateUpdate means the capture happens after every Update of the frame has run.
    /// </summary>
    private  void LateUpdate()
    {

        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Steps one preset up, stopping at Ipad.
            switch (Resoluion)
            {
                case ResolutionsEnum.Iphone4:
                    Resoluion = ResolutionsEnum.Iphone5; break;
                case ResolutionsEnum.Iphone5:
                    Resoluion = ResolutionsEnum.Iphone6; break;
                case ResolutionsEnum.Iphone6:
                    Resoluion = ResolutionsEnum.Iphone6P; break;
                case ResolutionsEnum.Iphone6P:
                    Resoluion = ResolutionsEnum.Ipad; break;
            }
            Debug.Log("Resolution UP to: " + Resoluion);
        }
        else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.Alpha2))
        {
            // Steps one preset down, stopping at Iphone4.
            switch (Resoluion)
            {
                case ResolutionsEnum.Iphone5:
                    Resoluion = ResolutionsEnum.Iphone4; break;
                case ResolutionsEnum.Iphone6:
                    Resoluion = ResolutionsEnum.Iphone5; break;
                case ResolutionsEnum.Iphone6P:
                    Resoluion = ResolutionsEnum.Iphone6; break;
                case ResolutionsEnum.Ipad:
                    Resoluion = ResolutionsEnum.Iphone6P; break;
            }
            Debug.Log("Resolution DOWN to: " + Resoluion);
        }
        else if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Alpha3))
        {
            // A non-zero scale becomes 0 and zero becomes 1.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        }

        var width = (int)GerRes().x;
        var height = (int)GerRes().y;

        // |= keeps a shot requested through TakeHiResShot, and Space adds one directly.
        takeHiResShot |= Input.GetKeyDown(KeyCode.Space);
        if (takeHiResShot)
        {
            Debug.Log("ss!");
            RenderTexture rt = new RenderTexture(width, height, 24);
            GetComponent<Camera>().targetTexture = rt;
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
            GetComponent<Camera>().Render();
            // ReadPixels reads from the active render texture; the camera target and the active
            // texture are cleared before rt is destroyed.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            GetComponent<Camera>().targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);
            string filename = ScreenShotName(width, height);
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("Took screenshot to: {0}", filename));
            takeHiResShot = false;
        }
    }





    private Vector2 GerRes()
    {

        Vector2 res = Vector2.zero;

        switch (Resoluion)
        {
            case ResolutionsEnum.Iphone4:
                res = new Vector2(960, 640); break;
            case ResolutionsEnum.Iphone5:
                res = new Vector2(1136, 640); break;
            case ResolutionsEnum.Iphone6:
                res = new Vector2(1334, 750); break;
            case ResolutionsEnum.Iphone6P:
                res = new Vector2(2208, 1242); break;
            case ResolutionsEnum.Ipad:
                res = new Vector2(2048, 1536); break;

        }

        // Sizes are stored in landscape; portrait swaps width and height, e.g. Ipad becomes
        // 1536x2048.
        if (Orientation == OrientationEnum.Portait)
        {
            res = new Vector2(res.y, res.x);
        }

        return res;
    }
   
}
