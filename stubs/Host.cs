// The host's part of the engine stand-in, which no engine script calls: it loads scenes (through sceneBuilder,
// which builds a scene's objects as the engine would load them), steps frames, releases keys, keeps what was
// logged, opened and quit, and resets everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> sceneBuilder;
        public static string scene = "";
        public static bool echo = true;
        public static bool quit;
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> openedUrls = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, int frame, double due)> routines = new List<(MonoBehaviour, IEnumerator, int, double)>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        static int frame;

        internal static void Write(string line)
        {
            log.Add(line);
            if (echo) Console.WriteLine(line);
        }

        // Destroys every object not kept by DontDestroyOnLoad and builds the named scene.
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) Kill(g);
            scene = name;
            Write("Scene: " + name);
            sceneBuilder?.Invoke(name);
        }

        public static void ReleaseKey(KeyCode key) => Input.released.Add(key);

        // Runs the given real seconds in frames of 0.02 s.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Step();
        }

        // One frame of `seconds` real time: time moves on (scaled by Time.timeScale), scripts of active objects
        // wake and start, FixedUpdate and Update run, due Invoke calls and coroutines go on, due Destroy calls
        // and a scene load asked for in the frame take effect. "Due" allows for the float sums of frame times.
        public static void Step(float seconds = 0.02f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            double now = Time.timeAsDouble + 1e-5;
            foreach (MonoBehaviour b in Running())
                if (!b.awoken && b.alive && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    b.Message("Awake");
                    if (b.isActiveAndEnabled) b.Message("OnEnable");
                }
            foreach (MonoBehaviour b in Running())
                if (b.awoken && !b.started && b.alive && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Message("Start");
                }
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Running())
                    if (b.started && b.alive && b.isActiveAndEnabled) b.Message(message);
            foreach (var call in invokes.Where(c => c.due <= now).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.owner.alive) call.owner.Message(call.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner.alive || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && r.due <= now) Resume(r.owner, r.body, r);
            }
            foreach (var d in destroys.Where(d => d.due <= now).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                pendingScene = pendingLoad.sceneName;
                pendingLoad.isDone = true;
                pendingLoad = null;
            }
            Input.released.Clear();
            if (pendingScene == null) return;
            string next = pendingScene;
            pendingScene = null;
            LoadScene(next);
        }

        static List<MonoBehaviour> Running() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(owner, body, null);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled seconds.
        static void Resume(MonoBehaviour owner, IEnumerator body, (MonoBehaviour, IEnumerator, int, double)? entry)
        {
            if (entry != null) routines.Remove(entry.Value);
            try
            {
                if (!body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            double wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, body, frame, Time.timeAsDouble + wait));
        }

        static void Kill(Object target)
        {
            if (target == null) return;
            if (target is GameObject g)
            {
                foreach (MonoBehaviour b in g.Scripts().Where(b => b.awoken && b.isActiveAndEnabled)) b.Message("OnDisable");
                g.transform.parent?.children.Remove(g.transform);
                foreach (GameObject o in g.Tree().ToList())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                }
            }
            else
            {
                ((Component)target).gameObject.components.Remove((Component)target);
                target.destroyed = true;
            }
        }

        // As the engine's serializer does, a script's public arrays, strings and fields of serializable classes are never null.
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
            {
                Type type = f.FieldType;
                if (type == typeof(string)) f.SetValue(c, "");
                else if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type))
                    f.SetValue(c, Activator.CreateInstance(type));
            }
        }

        // Back to a new start: no objects, no saved prefs, time 0, and every stand-in as it starts.
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            routines.Clear();
            log.Clear();
            openedUrls.Clear();
            scene = "";
            pendingScene = null;
            pendingLoad = null;
            quit = false;
            Time.timeScale = 1;
            Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeAsDouble = 0;
            PlayerPrefs.DeleteAll();
            Input.released.Clear();
            Advertisements.Advertisement.ready = null;
            GameAnalyticsSDK.GameAnalytics.events.Clear();
            CnControls.CnInputManager.axes.Clear();
            RCC_Settings.instance = new RCC_Settings();
            iTween.cameraFade = 0;
        }
    }
}
