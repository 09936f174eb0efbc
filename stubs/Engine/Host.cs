// The host's part of the Unity engine stand-in: runs frames, loads scenes from a table of builders,
// feeds keys, mouse and tilt, sends OnApplicationPause, and clears everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        // Scene builders by name; a name's build index is its place in BuildIndex.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> BuildIndex = new List<string>();
        public static Vector3 MousePosition;
        public static Vector3 Acceleration;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> ToDestroy = new List<Object>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        internal static string PendingLoad;
        static bool _building;
        static float _fixedTime;
        static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        public static void AddScene(string name, Action build)
        {
            Scenes[name] = build;
            BuildIndex.Add(name);
        }

        public static void Press(KeyCode key)
        {
            Held.Add(key);
            Down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Held.Remove(key);
            Up.Add(key);
        }

        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour mb in Behaviours())
                Send(mb, "OnApplicationPause", pause);
        }

        // The live components of a type, active or not.
        public static List<T> FindAll<T>()
        {
            return Objects.SelectMany(go => go.Components).OfType<T>().ToList();
        }

        public static T Find<T>()
        {
            return FindAll<T>().FirstOrDefault();
        }

        public static void Load(string name)
        {
            foreach (GameObject go in Objects.Where(go => !go.KeptOnLoad && go.transform.parent == null).ToArray())
                DestroyNow(go);
            ToDestroy.Clear();
            Application.loadedLevelName = name;
            Action build;
            // The old scene's objects are already destroyed and the name already set before the
            // lookup, so an unknown name leaves an empty scene, unlike Unity, which logs an error
            // and keeps the current scene.
            if (!Scenes.TryGetValue(name, out build))
            {
                Debug.Log("Scene '" + name + "' is not in this build.");
                return;
            }
            _building = true;
            try
            {
                build();
            }
            finally
            {
                _building = false;
            }
            foreach (GameObject go in Objects.ToArray())
                Awaken(go);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime)
                Step();
        }

        public static void Step()
        {
            float dt = FrameTime * Time.timeScale;
            Time.time += dt;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.Started && mb.Enabled)
                {
                    mb.Started = true;
                    Send(mb, "Start");
                }
            for (_fixedTime += dt; _fixedTime >= FrameTime - 1e-5f; _fixedTime -= FrameTime)
            {
                Broadcast("FixedUpdate");
                foreach (Rigidbody body in FindAll<Rigidbody>())
                    body.transform.position += body.Velocity * FrameTime;
            }
            Broadcast("Update");
            foreach (Invocation i in Invokes.Where(i => i.Time <= Time.time + 1e-5f).ToArray())
            {
                Invokes.Remove(i);
                if (i.Owner.Enabled)
                    Send(i.Owner, i.Method);
            }
            RunCoroutines(false);
            DG.Tweening.DOTween.Step(dt);
            Broadcast("LateUpdate");
            GUI.Texts.Clear();
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (Object o in ToDestroy.ToArray())
                DestroyNow(o);
            ToDestroy.Clear();
            Down.Clear();
            Up.Clear();
            if (PendingLoad != null)
            {
                string name = PendingLoad;
                PendingLoad = null;
                Load(name);
            }
        }

        public static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
                DestroyNow(go);
            Objects.Clear();
            ToDestroy.Clear();
            Invokes.Clear();
            Held.Clear();
            Down.Clear();
            Up.Clear();
            PendingLoad = null;
            MousePosition = Vector3.zero;
            Acceleration = Vector3.zero;
            PlayerPrefs.Values.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            _fixedTime = 0;
            Application.loadedLevelName = "";
            Screen.SetResolution(1080, 1920, true);
            Random.Generator = new System.Random(0);
            GUI.Texts.Clear();
            Gizmos.Drawn.Clear();
            AudioSource.Played.Clear();
            Texture2D.Made.Clear();
            Area730.Notifications.AndroidNotifications.clearAll();
            DG.Tweening.DOTween.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.Components.ToArray()).OfType<MonoBehaviour>();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.Enabled && mb.Started)
                    Send(mb, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.Coroutines.ToArray())
                    if (mb.Coroutines.Contains(c) && c.Ready(endOfFrame))
                        c.MoveNext();
        }

        // Calls a message on a behaviour if its class has it; an IEnumerator result runs as a coroutine.
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            if (mb.Destroyed)
                return;
            string key = mb.GetType().FullName + "." + message;
            MethodInfo m;
            if (!Methods.TryGetValue(key, out m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                Methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator)
                    mb.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // Brings Awake, OnEnable and OnDisable in line with the object's state, as the engine does.
        internal static void Awaken(GameObject go)
        {
            if (_building || go.Destroyed)
                return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.Destroyed)
                    return;
                if (active && !mb.Awoken)
                {
                    mb.Awoken = true;
                    Send(mb, "Awake");
                    if (go.Destroyed)
                        return;
                }
                bool on = active && mb.enabled;
                if (on && !mb.Enabled)
                {
                    mb.Enabled = true;
                    Send(mb, "OnEnable");
                }
                else if (!on && mb.Enabled)
                {
                    mb.Enabled = false;
                    Send(mb, "OnDisable");
                    if (!active)
                        mb.Coroutines.Clear();
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.Children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.Components.ToArray())
                    DestroyNow(c);
                if (go.transform.parent != null)
                    go.transform.parent.Children.Remove(go.transform);
                Objects.Remove(go);
            }
            MonoBehaviour mb = obj as MonoBehaviour;
            if (mb != null)
            {
                if (mb.Enabled)
                {
                    mb.Enabled = false;
                    Send(mb, "OnDisable");
                }
                if (mb.Awoken)
                    Send(mb, "OnDestroy");
                mb.Coroutines.Clear();
                Invokes.RemoveAll(i => i.Owner == mb);
            }
            Component component = obj as Component;
            if (component != null && !(component is Transform))
                component.gameObject.Components.Remove(component);
            obj.Destroyed = true;
        }

        // A scene's component never has a [Serializable] class field, an array or a string left null.
        internal static void FillFields(object target, int depth = 0)
        {
            if (depth > 4)
                return;
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(target) != null || f.IsInitOnly)
                    continue;
                Type t = f.FieldType;
                if (t == typeof(string))
                    f.SetValue(target, "");
                else if (t.IsArray)
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(t);
                    FillFields(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }
    }
}
