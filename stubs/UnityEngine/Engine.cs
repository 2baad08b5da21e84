// Plain stand-in of the Unity engine: the frame loop, time, input, coroutines, saved values and
// the device's platform, screen and movie player. Engine is the host's part: the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static Scene dontDestroyOnLoad = SceneManager.NewScene("DontDestroyOnLoad");
        internal static int frameCount;
        internal static float time;
        static float fixedTimeGathered;
        static long yieldCount;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys everything and clears scenes, time, input, saved values and sceneLoaded handlers.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (MonoBehaviour b in behaviours) b.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            SceneManager.Reset();
            frameCount = 0;
            time = fixedTimeGathered = 0f;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Input.Reset();
            Random.random = new System.Random(1);
            PlayerPrefs.DeleteAll();
            Application.platform = RuntimePlatform.Android;
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.dpi = 400f;
            XR.iOS.UnityARSessionNativeInterface.Reset();
        }

        /// <summary>Runs frames of 1/60 s for the given time.</summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--) Frame();
        }

        public static void Frame(float seconds = 1f / 60f)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            float delta = Time.deltaTime = seconds * Time.timeScale;
            time += delta;
            for (fixedTimeGathered += delta; fixedTimeGathered >= Time.fixedDeltaTime - 1e-6f; fixedTimeGathered -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Alive(b)) Send(b, "FixedUpdate");
                Physics.CheckTriggers();
            }
            Time.deltaTime = delta;
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            // Frame sends no LateUpdate, unlike Unity, which calls it after every Update.
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Alive(b)) Send(b, "Update");
            Resume(false);
            Resume(true);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            SceneManager.LoadPending();
        }

        static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToArray()) DestroyNow(c);
                g.transform.Attach(null);
                g.destroyed = true;
                objects.Remove(g);
                return;
            }
            if (obj is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            obj.destroyed = true;
            coroutines.RemoveAll(c => c.owner == obj || c.owner == null);
            if (obj is MonoBehaviour dead) behaviours.Remove(dead);
            ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        /// <summary>Calls a message method found by name, private ones and those on base classes too.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed) throw new NullReferenceException(owner.GetType().Name + " has been destroyed");
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            c.yieldNumber = ++yieldCount;
            if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
            if (c.wait is WaitForSeconds w) c.resumeAt = time + w.seconds;
        }

        static void Resume(bool endOfFrame)
        {
            long before = yieldCount;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || c.yieldNumber > before || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = c.wait switch
                {
                    Coroutine nested => nested.done,
                    WaitForSeconds _ => time >= c.resumeAt,
                    WaitForEndOfFrame _ => true,
                    _ => c.frame < frameCount
                };
                if (ready) Step(c);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;
        internal long yieldNumber;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s with no setter here, where Unity's fixedDeltaTime defaults to 0.02 but
        /// can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { K, Q, R }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> keysDown = new Dictionary<KeyCode, int>();
        static readonly HashSet<int> buttons = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetKey(KeyCode key) => keysDown.ContainsKey(key);
        /// <summary>
        /// Only the names k, q and r are known here, with case ignored; Unity's GetKeyDown accepts
        /// the names of every key.
        /// </summary>
        public static bool GetKeyDown(string name) => keysDown.TryGetValue(Enum.Parse<KeyCode>(name, true), out int frame) && frame == Engine.frameCount;

        // Host: a key held down reads as pressed from the next frame on.
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) keysDown.Remove(key);
            else if (!keysDown.ContainsKey(key)) keysDown[key] = Engine.frameCount + 1;
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down) buttons.Add(button); else buttons.Remove(button);
        }

        internal static void Reset()
        {
            keysDown.Clear();
            buttons.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width, height, dpi and Application.platform can be set here, where Unity's are
        /// read-only; Engine.Reset puts back a 1080 by 1920 screen at 400 dpi on Android.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 400f;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
    }

    public enum FullScreenMovieControlMode { Hidden }

    /// <summary>The phone's movie player is a device: the movie's name is printed.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("Playing movie " + path);
            return true;
        }
    }
}
