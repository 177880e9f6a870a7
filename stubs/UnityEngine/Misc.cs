// Stand-in for the Unity engine: Debug, Application, PlayerPrefs, Animator, audio, assets, sprites and particles.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Debug
    {
        public static void Log(object message) => Application.Raise(message, LogType.Log);
        public static void LogWarning(object message) => Application.Raise(message, LogType.Warning);
        public static void LogError(object message) => Application.Raise(message, LogType.Error);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;
        static bool logging;

        /// <summary>
        /// Only records the URL in this stub, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
        /// <summary>
        /// Only sets quitRequested in this stub, whereas Unity shuts the player down.
        /// </summary>
        public static void Quit() => quitRequested = true;

        // Not raised again from inside a handler.
        internal static void Raise(object message, LogType type)
        {
            if (logging) return;
            logging = true;
            try { logMessageReceived?.Invoke(message == null ? "Null" : message.ToString(), "", type); }
            finally { logging = false; }
        }

        internal static void ResetState()
        {
            logMessageReceived = null; openedURLs.Clear(); quitRequested = false; logging = false;
        }
    }

    // In memory; after Open(path) loaded from and saved to that file, one "key\ttype\tvalue" a line.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length == 3) prefs[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)p[2];
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            prefs[key] = value;
            if (file != null)
                File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }

        internal static void ResetState() { prefs.Clear(); file = null; }
    }

    // Plays nothing: SetTrigger records the name and, when enabled, calls OnTrigger (the host's clips).
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public static System.Action<Animator, string> OnTrigger;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (enabled) OnTrigger?.Invoke(this, name);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// Only records the clip in played; Unity plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets isPlaying in this stub, whereas Unity also emits particles.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
