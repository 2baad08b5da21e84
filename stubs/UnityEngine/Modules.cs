// Plain stand-in of the Unity engine: UI, event system, scenes, events, spatial tracking and the iOS
// AR plug-in (a device: the host raises its frame updates).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float groupAlpha = 1f;
        public bool interactable = true, blocksRaycasts = true;

        public float alpha { get => groupAlpha; set => groupAlpha = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake() => current = this;

        // No UI is drawn, so no pointer is ever over it.
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        internal int handle;
    }

    public enum LoadSceneMode { Single }

    /// <summary>A load takes effect at the end of the frame: the old scene's objects are destroyed,
    /// a new empty scene becomes active and sceneLoaded lets the host build it.</summary>
    public static class SceneManager
    {
        static Scene active = NewScene("Untitled");
        static string pending;
        static int handles;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static bool SetActiveScene(Scene scene)
        {
            active = scene;
            return true;
        }
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static Scene NewScene(string name) => new Scene { name = name, handle = ++handles };

        internal static void Reset()
        {
            sceneLoaded = null;
            pending = null;
            active = NewScene("Untitled");
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && g.scene.handle != Engine.dontDestroyOnLoad.handle).ToArray())
                Object.DestroyImmediate(g);
            active = NewScene(pending);
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.SpatialTracking
{
    public class TrackedPoseDriver : Behaviour { }
}

namespace UnityEngine.XR.iOS
{
    public enum ARTrackingState { ARTrackingStateNotAvailable, ARTrackingStateLimited, ARTrackingStateNormal }

    public struct UnityARCamera
    {
        public ARTrackingState trackingState;
    }

    public static class UnityARSessionNativeInterface
    {
        public delegate void ARFrameUpdate(UnityARCamera camera);

        public static event ARFrameUpdate ARFrameUpdatedEvent;

        // Host: raised as the plug-in does each camera frame.
        public static void SendFrameUpdated(UnityARCamera camera) => ARFrameUpdatedEvent?.Invoke(camera);

        internal static void Reset() => ARFrameUpdatedEvent = null;
    }
}
