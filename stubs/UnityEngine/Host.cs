// Stand-in for the Unity engine's player loop (not Unity's code), with a host API of the
// stand-in's own, for example/ and the tests alone: load a scene built in code, run frames of a
// set length, set the mouse, register Resources, pause and quit the app, and empty everything.
using System;
using System.Collections.Generic;
using System.Linq;
using AudienceNetwork;
using Assets.SimpleAndroidNotifications;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static bool loading;
        static float fixedTime;

        public static NetworkReachability Internet = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        // Every line the console got, for the tests.
        public static readonly List<string> Log = new List<string>();
        public static bool Quiet;

        internal static void Print(string line)
        {
            Log.Add(line);
            if (!Quiet) Console.WriteLine(line);
        }

        internal static IEnumerable<T> Running<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled).ToList();

        // A scene: what build makes is all in place before the first Awake.
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) o.WakeTree();
        }

        // A prefab: out of the scene, as a project's asset is.
        public static T Asset<T>(T prefab) where T : Object
        {
            Object.Owner(prefab).Leave();
            return prefab;
        }

        public static void Register(string name, Object prefab) => Resources.registered[name] = Asset(prefab);

        // The first object in the scene with that name.
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        public static void SetMouse(bool held, Vector2 position)
        {
            Input.held = held;
            Input.mousePosition = position;
        }

        // Start, FixedUpdate, the physics steps and what waits on them, Update, coroutines, then what
        // was destroyed.
        public static void Frame(float seconds = FixedStep)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.released = Input.wasHeld && !Input.held;
            Input.wasHeld = Input.held;
            Each(b => !b.started, b => { b.started = true; b.Call("Start"); });
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep - 1e-5f; fixedTime -= FixedStep)
            {
                Each(b => b.started, b => b.Call("FixedUpdate"));
                foreach (Rigidbody2D body in Running<Rigidbody2D>()) body.Step(FixedStep);
                Resume(physics: true);
            }
            Each(b => b.started, b => b.Call("Update"));
            Resume(physics: false);
            coroutines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.obj) d.obj.Kill();
            }
        }

        public static void Run(float seconds, float frame = FixedStep)
        {
            for (float t = frame; t <= seconds + 1e-4f; t += frame) Frame(frame);
        }

        static void Resume(bool physics)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.physics != physics) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.due) c.Step();
            }
        }

        static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in Running<MonoBehaviour>())
                if (b.running && which(b)) action(b);
        }

        public static void Pause(bool paused) => Each(b => true, b => b.Call("OnApplicationPause", paused));

        public static void Quit()
        {
            Each(b => true, b => b.Call("OnApplicationQuit"));
            PlayerPrefs.Save();
        }

        // Everything back to empty: no objects, time 0, no input, settings in memory only (Save
        // writes no file), a fixed random seed, and the service stand-ins cleared.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) o.Kill();
            coroutines.Clear();
            doomed.Clear();
            Resources.registered.Clear();
            Log.Clear();
            Time.time = Time.deltaTime = fixedTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            SetMouse(false, Vector2.zero);
            Input.wasHeld = Input.released = false;
            Internet = NetworkReachability.ReachableViaLocalAreaNetwork;
            Platform = RuntimePlatform.LinuxPlayer;
            Screen.sleepTimeout = 0;
            PlayerPrefs.prefs = new Dictionary<string, object>();
            PlayerPrefs.path = null;
            Random.InitState(0);
            UnityPurchasing.payNext = false;
            FaceBookAnalytics.Instance.events.Clear();
            FaceBookAds.FbInterstitialId = null;
            FaceBookAds.shown = 0;
            AdSettingsBridge.Instance = new AdSettingsBridge();
            NotificationManager.scheduled.Clear();
        }
    }
}
