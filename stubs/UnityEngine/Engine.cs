// Stand-in for the Unity engine (not Unity's code): time, input, screen, camera, saved settings,
// resources, application and console, with only what the game's scripts call. No drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // Game time runs at timeScale; the host advances it frame by frame.
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    // The host sets the mouse: button 0 held or not, and where.
    public static class Input
    {
        internal static bool held, wasHeld, released;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever read as held in this stub; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Host.Running<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        /// <summary>
        /// Divides by the fixed screen size; Unity's version uses the camera's own pixel rectangle.
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    // Kept in memory; Save writes them to a file that the next run reads back.
    public static class PlayerPrefs
    {
        internal static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.json");
        internal static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= Load();

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (path != null && File.Exists(path))
                foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                    loaded[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            return loaded;
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();

        public static void Save()
        {
            if (path == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>
        /// Looks only among objects registered through Host, not in project Resources folders. An
        /// unregistered name or a wrong type gives null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            registered.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static NetworkReachability internetReachability => Host.Internet;
        public static RuntimePlatform platform => Host.Platform;
        /// <summary>
        /// Only logs the URL here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogError(object message) => Host.Print("Error: " + message);
        /// <summary>
        /// Logs the ray instead of drawing it in the scene view as Unity does.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) => Host.Print("DrawRay " + start + " " + dir);
    }

    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    public sealed class AudioClip : Object { }

    // No audio output: playing a clip logs its name.
    public sealed class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("Sound " + clip.name);
    }

    public sealed class WWW { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
