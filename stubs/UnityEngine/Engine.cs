// Stand-in for the Unity engine: the frame loop the host drives (Engine), object copies and removal, Time and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02, the step by which Engine.Frame moves the clock; in Unity deltaTime is the
        /// measured length of the last frame, so it varies.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)Engine.now;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields the host may change and Engine.Reset restores to 1080 by 1920; Unity's
        /// Screen.width and Screen.height are read-only and report the real display.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static bool loaded;
        internal static double now;
        static int frame;
        const double Eps = 1e-4;

        class Timer { public double due; public MonoBehaviour owner; public Action act; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> routines = new List<Coroutine>();

        public static IEnumerable<GameObject> objects => all.ToArray();

        public static void Reset()
        {
            Application.ResetState();
            foreach (GameObject g in all.ToArray())
                if (g.transform.parentT is null)
                    try { DestroyNow(g); } catch (Exception) { }
            all.Clear(); timers.Clear(); routines.Clear();
            loaded = false; now = 0; frame = 0;
            Input.ResetState(); GUI.ResetState(); PlayerPrefs.ResetState();
            Animator.OnTrigger = null; AndroidDevice.installed.Clear(); AudioListener.volume = 1;
            Random.InitState(0); Screen.width = 1080; Screen.height = 1920;
        }

        // go and its children leave the scene (no life cycle, no raycast hits, not in objects): a prefab asset to Instantiate.
        public static void MakePrefab(GameObject go)
        {
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
            MarkPrefab(go);
        }

        static void MarkPrefab(GameObject g)
        {
            g.prefab = true;
            all.Remove(g);
            foreach (Transform t in g.transform.children) MarkPrefab(t.gameObject);
        }

        public static void SceneLoaded()
        {
            loaded = true;
            foreach (GameObject g in all.ToArray())
                if (!g.destroyed && g.activeInHierarchy) AwakeObject(g);
        }

        public static void Frame()
        {
            if (!loaded) SceneLoaded();
            // Each frame runs FixedUpdate once and OnGUI once; Unity runs FixedUpdate zero or more
            // times a frame, as fixed steps fall due, and calls OnGUI once per GUI event.
            frame++;
            now = frame * 0.02;
            List<MonoBehaviour> bs = Behaviours();
            foreach (MonoBehaviour b in bs)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
                }
            foreach (MonoBehaviour b in bs) if (Runs(b) && b.started) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in bs) if (Runs(b) && b.started) Call(b, "Update");
            foreach (Timer t in timers.Where(t => t.due <= now + Eps).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.owner is null || !t.owner.destroyed) t.act();
            }
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.frame != frame && c.wakeAt <= now + Eps && (c.waitFor is null || c.waitFor.done)) Step(c);
            routines.RemoveAll(c => c.done);
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b) && b.started) { GUI.BeginCall(); Call(b, "OnGUI"); }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - Eps;
            while (now < end) Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in all)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            // Only Awake runs here; Unity follows Awake with OnEnable for an enabled behaviour.
            Call(b, "Awake");
        }

        static void AwakeObject(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed) Awake(b);
        }

        // Awake for the not yet awoken behaviours of g and its children, once the scene is loaded and they are active.
        internal static void AwakeTree(GameObject g)
        {
            if (!loaded || g.prefab || g.destroyed || !g.activeInHierarchy) return;
            AwakeObject(g);
            foreach (Transform t in g.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls b's (possibly private) method by name; optional parameters get their defaults.
        internal static object Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return null;
            int n = m.GetParameters().Length;
            object[] args = n == 0 ? Array.Empty<object>() : new object[n];
            for (int i = 0; i < n; i++) args[i] = i == 0 && hasArg ? arg : Type.Missing;
            return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void After(double delay, MonoBehaviour owner, Action act)
            => timers.Add(new Timer { due = now + delay, owner = owner, act = act });

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            var c = new Coroutine { owner = b, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            if (c.owner.destroyed || !c.routine.MoveNext()) { c.done = true; return; }
            object y = c.routine.Current;
            // Only WaitForSeconds and a Coroutine make it wait; any other yielded value, such as
            // Unity's WaitForEndOfFrame or WaitUntil, resumes it on the next frame.
            c.wakeAt = y is WaitForSeconds w ? now + w.seconds : 0;
            c.waitFor = y as Coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in routines)
                if (ReferenceEquals(c.owner, b)) c.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            // A delay of zero or less destroys at once, running OnDestroy inside this call;
            // Unity's Destroy always waits until after the current Update loop.
            if (t <= 0) DestroyNow(obj);
            else After(t, null, () => DestroyNow(obj));
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                all.Remove(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored; Unity refuses it with an error.
                if (c is Transform) return;
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // Instantiate: copies the object with its children and components, then points every reference into the copied
        // hierarchy at the copy. Engine components keep all their fields; the game's components get their serialized
        // fields (public or [SerializeField]) and their own initial values for the rest, like Unity.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                Object o = original.Copy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = rotation ?? src.transform.rotation;
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            AwakeTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = n;
            foreach (Component c in g.components)
            {
                Component k;
                if (c is Transform t)
                {
                    var kt = (Transform)t.Copy();
                    kt.children = new List<Transform>();
                    kt.parentT = parent;
                    parent?.children.Add(kt);
                    n.components[0] = n.transform = kt;
                    k = kt;
                }
                else
                {
                    k = c.GetType().Assembly == typeof(Engine).Assembly ? (Component)c.Copy() : (Component)Activator.CreateInstance(c.GetType(), true);
                    n.components.Add(k);
                    pairs.Add((c, k));
                }
                k.go = n;
                k.destroyed = false;
                if (k is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (k is Behaviour kb) kb.enabled = ((Behaviour)c).enabled;
                map[c] = k;
            }
            foreach (Transform ch in g.transform.children) CloneTree(ch.gameObject, n.transform, map, pairs);
            return n;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // The game's own [Serializable] classes and structs, copied member by member.
        static bool IsGameData(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsArray && !t.IsEnum
            && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Engine).Assembly && !typeof(Object).IsAssignableFrom(t);

        static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.Assembly == typeof(Engine).Assembly || IsGameData(t)
            || t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())
            || IsList(t) && Serializable(t.GetGenericArguments()[0]);

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v is null) return null;
            // A value already copied maps to its one copy, so shared references and cycles carry
            // over; Unity's serializer gives each field holding a plain [Serializable] class its
            // own copy.
            if (map.TryGetValue(v, out object m)) return m;
            if (v is Object || v is string || v is Delegate) return v;
            Type t = v.GetType();
            if (v is AnimationCurve curve) return map[v] = new AnimationCurve(curve.keys);
            if (v is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object x in (IList)v) list.Add(CopyValue(x, map));
                return list;
            }
            if (!IsGameData(t)) return v;
            object k = t.IsValueType ? v : memberwiseClone.Invoke(v, null);
            if (!t.IsValueType) map[v] = k;
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(k, CopyValue(f.GetValue(v), map));
            return k;
        }
    }
}
