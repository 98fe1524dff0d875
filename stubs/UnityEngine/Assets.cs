// Stand-in for the Unity engine (part: assets, audio, camera, terrain, sprites), written for this
// project from how src/ calls it. Nothing is drawn or heard: sounds started are written to the console.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public void SetColor(string property, Color color) { colors[property] = color; }
        // An unset colour reads as (0, 0, 0, 0).
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
        public void SetTexture(string property, Texture texture) { textures[property] = texture; }
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000f;
    }

    public class Terrain : Behaviour
    {
        public bool drawTreesAndFoliage { get; set; } = true;
        public float basemapDistance { get; set; } = 1000f;
        public float heightmapPixelError { get; set; } = 5f;
        public float treeBillboardDistance { get; set; } = 50f;
        public float treeDistance { get; set; } = 5000f;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// isPlaying stays true from Play until Stop, so a clip that does not loop never ends here;
        /// in Unity it turns false when such a clip finishes or when the source is disabled.
        /// </summary>
        public bool isPlaying { get; private set; }

        // Like the engine, a disabled or inactive source plays nothing.
        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (clip == null || !CanPlay()) return;
            isPlaying = true;
            System.Console.Out.WriteLine("Playing " + clip.name);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored here, where Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !CanPlay()) return;
            System.Console.Out.WriteLine("Playing " + clip.name);
        }
    }
}
