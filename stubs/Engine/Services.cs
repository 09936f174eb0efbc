// Stand-in for the Unity engine's static services (plain): time, log, application, input, screen,
// saved preferences, resources, immediate-mode GUI, gizmos and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static string dataPath = Directory.GetCurrentDirectory();
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always reports Android, unlike Unity, which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void LoadLevel(int index)
        {
            Host.PendingLoad = index < Host.BuildIndex.Count ? Host.BuildIndex[index] : index.ToString();
        }

        public static void LoadLevel(string name)
        {
            Host.PendingLoad = name;
        }

        public static void LoadLevelAsync(string name)
        {
            LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        G,
        L,
        S,
        T,
        W,
        Z,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Mouse0
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        public static Vector3 acceleration { get { return Host.Acceleration; } }

        public static bool GetKey(KeyCode key) { return Host.Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>
        /// Ignores the axis name and reads only the arrow keys, unlike Unity, which reads the named
        /// axis from its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get { return 320; } }
        public static int sleepTimeout = -2;
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1080, height = 1920 } }; } }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    /// <summary>
    /// Values live only in memory for this run, unlike Unity, which saves them to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.ContainsKey(key) ? (int)Values[key] : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.ContainsKey(key) ? (float)Values[key] : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.ContainsKey(key) ? (string)Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class GUI
    {
        // The texts drawn by the last OnGUI pass, for the host to read.
        public static readonly List<string> Texts = new List<string>();

        public static void Label(Rect position, string text)
        {
            Texts.Add(text);
        }

        // True when the mouse button went down this frame inside the rect (GUI's y runs from the top).
        public static bool Button(Rect position, string text)
        {
            Texts.Add(text);
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix;
        // Each wire cube drawn, for the host to read.
        public static readonly List<string> Drawn = new List<string>();

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Drawn.Add(string.Format("{0} {1} {2} at {3}", color, center, size, matrix.MultiplyPoint(center)));
        }
    }

    public class WWW
    {
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task _request;

        public string error { get; private set; }
        public string data { get; private set; }
        public bool isDone { get { return _request.IsCompleted; } }

        // A real HTTP GET.
        public WWW(string url)
        {
            _request = Get(url);
        }

        async Task Get(string url)
        {
            try
            {
                HttpResponseMessage response = await Client.GetAsync(url);
                data = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
                data = "";
            }
        }

        // The waiting coroutine resumes in the frame the request is done.
        internal bool Wait()
        {
            // Blocks the thread for up to ten seconds and then resumes even if the request is
            // unfinished, while Unity never blocks the frame.
            _request.Wait(TimeSpan.FromSeconds(10));
            return true;
        }
    }
}
