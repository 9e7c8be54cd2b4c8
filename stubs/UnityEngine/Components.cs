// Stand-ins for Unity's built-in assets and components (Texture2D, Sprite, Material, AudioClip,
// Renderer, Camera, AudioSource, ParticleSystem, Animator, Cursor, RectTransformUtility). Not
// Unity: plain, with no rendering or sound; they keep the state the game's scripts set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        [SerializeField] private int m_Width = 0;
        [SerializeField] private int m_Height = 0;

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        private Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.textures) textures[pair.Key] = pair.Value;
        }

        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main =>
            Engine.LiveObjects().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.isActiveAndEnabled);
    }

    public static class RectTransformUtility
    {
        // A pinhole camera looking along +z onto a 1920x1080 screen.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            var eye = cam.transform.position;
            var depth = System.Math.Max(worldPoint.z - eye.z, 0.01f);
            var focal = 540 / (float)System.Math.Tan(cam.fieldOfView * System.Math.PI / 360);
            return new Vector2(960 + (worldPoint.x - eye.x) * focal / depth,
                540 + (worldPoint.y - eye.y) * focal / depth);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        // Nothing sounds here; the source keeps what it plays.
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        private float startTime;

        private void OnEnable() => startTime = Time.time;

        // Alive for its duration after it is enabled.
        public bool IsAlive(bool withChildren = true) => Time.time < startTime + duration;
    }

    public class Animator : Behaviour
    {
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
