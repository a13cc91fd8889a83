// Stand-in for the Unity engine's player loop (not an API of Unity's): loads a scene of behaviours
// as a named level, runs frames, steps coroutines and delivers the plugins' queued callbacks.
// Shared by the start (example/) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static List<Action> callbacks = new List<Action>();
        static KeyCode? nextKey;
        internal static KeyCode? key;
        static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// Loads the level, then puts each behaviour on its own GameObject with its public fields
        /// filled as the scene would, calls Awake and OnEnable on each, then Start.
        /// </summary>
        public static List<MonoBehaviour> Load(string level, params Type[] types)
        {
            Application.LoadLevel(level);
            var loaded = new List<MonoBehaviour>();
            foreach (var t in types) Add(loaded, new GameObject(t.Name), t);
            foreach (var b in loaded) { Call(b, "Awake"); Call(b, "OnEnable"); }
            foreach (var b in loaded) Call(b, "Start");
            return loaded;
        }

        static Component Add(List<MonoBehaviour> loaded, GameObject go, Type type)
        {
            var c = go.AddComponent(type);
            if (!(c is MonoBehaviour b)) return c;
            loaded.Add(b);
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(b, new GameObject(f.Name));
                else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(b, Add(loaded, new GameObject(f.Name), t));
                else if (t == typeof(Texture2D)) f.SetValue(b, new Texture2D { name = f.Name });
                else if (t == typeof(Sprite)) f.SetValue(b, new Sprite { name = f.Name });
                else if (t == typeof(List<Sprite>)) f.SetValue(b, Enumerable.Range(0, 4).Select(i => new Sprite { name = f.Name + i }).ToList());
            }
            return b;
        }

        /// <summary>Calls Update on active behaviours, steps the coroutines, then delivers the callbacks queued before the frame.</summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                var due = callbacks.ToList();
                callbacks.Clear();
                key = nextKey;
                nextKey = null;
                Time.unscaledDeltaTime = 1f / 60;
                Time.deltaTime = Time.timeScale / 60;
                foreach (var b in behaviours.ToList()) if (b && b.gameObject.activeSelf) Call(b, "Update");
                foreach (var c in coroutines.ToList()) if (!c.Key || !Step(c.Value)) coroutines.Remove(c);
                foreach (var a in due) Run(a);
                key = null;
            }
        }

        /// <summary>The key is released in the next frame.</summary>
        public static void Release(KeyCode k) => nextKey = k;

        /// <summary>Queues a plugin's callback, delivered at the end of the next frame.</summary>
        public static void Post(Action callback) => callbacks.Add(callback);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine)) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        static bool Step(IEnumerator routine)
        {
            bool more = false;
            Run(() => more = routine.MoveNext());
            return more;
        }

        internal static void Destroy(Object o)
        {
            o.destroyed = true;
            if (!(o is GameObject g)) return;
            objects.Remove(g);
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b && behaviours.Remove(b)) Call(b, "OnDestroy");
            }
        }

        static void Call(MonoBehaviour b, string message)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null && (b || message == "OnDestroy")) Run(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        /// <summary>As in Unity, a throw is printed and ends only what threw.</summary>
        static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        /// <summary>
        /// For tests: puts every static field of the stand-ins and of the given assemblies back to
        /// the value it had at the first reset (collections new and empty).
        /// </summary>
        public static void Reset(params Assembly[] assemblies)
        {
            if (initial.Count == 0)
                foreach (var f in assemblies.Append(typeof(Engine).Assembly).SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    initial[f] = f.GetValue(null);
            foreach (var (f, v) in initial) f.SetValue(null, v is ICollection ? Activator.CreateInstance(v.GetType()) : v);
        }
    }
}
