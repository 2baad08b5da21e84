// Plain stand-in of the Unity engine: cameras, lights, renderers, audio, animators and assets. Audio
// output is a device: nothing is heard, a source only records what it was told to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        // Through the vertical field of view and the screen size.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            var local = new Vector3((pos.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height, (pos.y / Screen.height * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object { }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public int width, height, depth;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    /// <summary>Keeps which triggers are set.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public bool GetBool(string name) => triggers.Contains(name);
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
