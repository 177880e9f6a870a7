// Stand-in for the Unity engine: Object, GameObject, Component, Transform, RectTransform, Behaviour, MonoBehaviour.
// A UI object gets its RectTransform by new GameObject(name, typeof(RectTransform)) or AddComponent<RectTransform>():
// it replaces the object's Transform (local position, scale, parent and children kept), so transform is the RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;
        public virtual string name { get => objName; set => objName = value; }

        internal Object Copy() => (Object)MemberwiseClone();
        internal static bool Alive(Object o) => !(o is null) && !o.destroyed;

        // Like Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null ? !Alive(b) : b is null ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Engine.Clone(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// This stub accepts any string; Unity throws for a tag that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, prefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.all.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag in this stub; Unity also calls OnDisable on the
            // object's scripts.
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                Transform old = transform, t = (Transform)Activator.CreateInstance(type, true);
                t.go = this;
                t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
                t.parentT = old.parentT; t.children = old.children;
                foreach (Transform ch in t.children) ch.parentT = t;
                if (!(t.parentT is null)) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
                components[0] = transform = t;
                return t;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b && Engine.loaded && !prefab && activeInHierarchy) Engine.Awake(b);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public bool CompareTag(string t) => go.CompareTag(t);
    }

    // No rotation: world position = parent.position + parent.lossyScale * localPosition; rotation is only stored.
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + Mul(parentT.lossyScale, localPosition);
            set => localPosition = parentT is null ? value : Div(value - parentT.position, parentT.lossyScale);
        }
        public Vector3 lossyScale => parentT is null ? localScale : Mul(parentT.lossyScale, localScale);
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localScale = p is null ? scale : Div(scale, p.lossyScale);
            }
            Engine.AwakeTree(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain stored values in this stub. Unlike Unity, setting them neither sizes the
        /// rectangle nor moves position, and there are no anchors or pivot.
        /// </summary>
        public Vector2 sizeDelta, anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // Awake, Start, Update, FixedUpdate, OnGUI and OnDestroy are found by reflection (Engine).
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.After(time, this, () => Engine.Call(this, methodName));
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, value, true));
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal Coroutine waitFor;
        internal int frame;
        internal bool done;
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        /// <summary>
        /// The height is ignored in this stub; Unity stores it as the gap it draws in the
        /// Inspector.
        /// </summary>
        public SpaceAttribute(float height) { }
    }
}
