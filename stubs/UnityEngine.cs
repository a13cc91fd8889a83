// Stand-in for the Unity engine's scripting API (UnityEngine), which does not run here: only the
// members these scripts call, doing their plain work in memory and printing to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, kept;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static void Destroy(Object o) => Engine.Destroy(o);
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
        /// <summary>
        /// Only flips the flag. Unity also runs OnEnable and OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }
    }

    public class Component : Object { public GameObject gameObject { get; internal set; } }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum KeyCode { Escape }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName;

        /// <summary>Destroys the loaded scene's objects but those kept with DontDestroyOnLoad.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
            loadedLevelName = name;
            foreach (var g in Engine.objects.Where(g => !g.kept).ToList()) Object.Destroy(g);
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public static class Time { public static float timeScale = 1, deltaTime, unscaledDeltaTime; }

    public static class Input { public static bool GetKeyUp(KeyCode key) => Engine.key == key; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so nothing outlives the process. Unity writes prefs to disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? (int)v : 0;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }
    public class Material { public Texture2D mainTexture; }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public static class AudioListener { public static float volume = 1; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Debug.Log("AudioSource: playing " + clip.name);
    }

    /// <summary>No assets here: every resource is a blank placeholder named after its path.</summary>
    public static class Resources
    {
        /// <summary>
        /// A missing path still gives an object here, unlike Unity, which returns null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class WWWForm
    {
        List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(fieldName + "=" + value);
        public override string ToString() => string.Join("&", fields);
    }

    /// <summary>
    /// Answers http(s) addresses from the folder that <see cref="folder"/> names:
    /// http://host/path?query reads folder/host/path. With no folder every request fails, as with
    /// no network. The request is done by the time the coroutine that yields it resumes.
    /// </summary>
    public class WWW
    {
        public static string folder;
        public string text, error;
        string url;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (form != null) Debug.Log("WWW: POST " + url + " " + form);
            var uri = new Uri(url);
            var path = folder == null ? null : Path.Combine(folder, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (folder == null || !uri.Scheme.StartsWith("http")) error = "Cannot resolve destination host";
            else if (!File.Exists(path)) error = "404 Not Found";
            else text = File.ReadAllText(path);
        }

        public Texture2D texture => new Texture2D { name = url };
    }
}
