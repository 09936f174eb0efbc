// Stand-in for the Unity engine's object model (plain): objects, components, behaviours, transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool Destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Only the object's own components are copied and its children are not, unlike Unity,
        /// which clones the whole hierarchy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.Components)
            {
                if (c is Transform)
                    continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.Destroyed = false;
                clone.gameObject = copy;
                if (clone is MonoBehaviour)
                    ((MonoBehaviour)clone).Reset();
                copy.Components.Add(clone);
            }
            copy.SetActive(source.activeSelf);
            Host.Awaken(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Host.ToDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
            go.KeptOnLoad = true;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool KeptOnLoad;
        bool _active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            Host.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            _active = value;
            Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            Host.FillFields(c);
            if (c is Transform)
            {
                Transform old = transform;
                ((Transform)(object)c).CopyFrom(old);
                Components[0] = c;
                transform = (Transform)(object)c;
            }
            else
            {
                Components.Add(c);
            }
            Host.Awaken(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.Objects)
                if (go.tag == tag && go.activeInHierarchy && !go.Destroyed)
                    return go;
            return null;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in Components.ToArray())
                if (c is MonoBehaviour)
                    Host.Send((MonoBehaviour)c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Host.Awaken(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
        internal bool Enabled;
        internal List<Coroutine> Coroutines = new List<Coroutine>();

        internal void Reset()
        {
            Awoken = Started = Enabled = false;
            Coroutines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            Coroutines.Add(c);
            c.MoveNext();
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            Host.Invokes.Add(new Host.Invocation { Owner = this, Method = methodName, Time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Host.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        readonly IEnumerator _routine;
        internal object Waiting;
        internal float WakeTime;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal void MoveNext()
        {
            Waiting = null;
            if (!_routine.MoveNext())
            {
                Done = true;
                Owner.Coroutines.Remove(this);
                return;
            }
            Waiting = _routine.Current;
            if (Waiting is WaitForSeconds)
                WakeTime = Time.time + ((WaitForSeconds)Waiting).Seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (Done)
                return false;
            if (Waiting is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (Waiting is WaitForSeconds)
                return Time.time >= WakeTime - 1e-5f;
            if (Waiting is WWW)
                return ((WWW)Waiting).Wait();
            if (Waiting is Coroutine)
                return ((Coroutine)Waiting).Done;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Transform : Component
    {
        Vector3 _position;
        Vector3 _euler;
        Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Position and localPosition read and write the same field and ignore the parent, unlike
        /// Unity, where position is in world space.
        /// </summary>
        public Vector3 position { get { return _position; } set { _position = value; } }
        public Vector3 localPosition { get { return _position; } set { _position = value; } }
        /// <summary>
        /// Returns the angles as they were set or summed by Rotate, not wrapped to 0..360 as Unity
        /// returns them.
        /// </summary>
        public Vector3 eulerAngles { get { return _euler; } set { _euler = value; } }
        public Quaternion rotation { get { return Quaternion.Euler(_euler); } set { _euler = value.eulerAngles; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(_position, rotation, localScale); } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.Children.Remove(this);
                _parent = value;
                if (value != null)
                    value.Children.Add(this);
                Host.Awaken(gameObject);
            }
        }

        internal void CopyFrom(Transform t)
        {
            _position = t._position;
            _euler = t._euler;
            localScale = t.localScale;
        }

        public void Rotate(Vector3 eulers)
        {
            _euler += eulers;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            _position = point + q * (_position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Rect rect;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
