// Stand-in for the Unity engine's built-in components and assets (Rigidbody, Collider, Renderer,
// Material, Light, Camera, TextMesh, GUIText, Animator, AudioSource, ParticleSystem, ...): only the
// members the game's scripts call, plus what a host needs to set them up. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Mass 1; the frame loop moves a non-kinematic body by gravity and its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>A force over one frame: the change of velocity is force / mass x frame length.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity = velocity + force * Time.frameLength;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collision
    {
        internal Collision(GameObject other) { transform = other.transform; rigidbody = other.rigidbody; }
        public Transform transform { get; }
        public Rigidbody rigidbody { get; }
    }

    /// <summary>Each renderer has a material of its own; Instantiate gives each copy its own copy.</summary>
    public class Renderer : Component
    {
        public Material material { get; set; } = new Material((Shader)null);
        public bool enabled { get; set; } = true;
        internal override void Copied() { material = new Material(material); }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { }
        internal Material(Material source) { colors = new Dictionary<string, Color>(source.colors); mainTexture = source.mainTexture; }
        public Texture mainTexture { get; set; }
        /// <summary>The "_Color" property, white until set.</summary>
        public Color color { get => colors.TryGetValue("_Color", out var c) ? c : Color.white; set => colors["_Color"] = value; }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public enum LightType { Spot }

    public class Light : Behaviour
    {
        public LightType type { get; set; }
        public float intensity { get; set; } = 1;
        public float spotAngle { get; set; } = 30;
        public float range { get; set; } = 10;
    }

    /// <summary>Looks along its rotation; the screen maps onto a plane straight ahead.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The camera's position plus its rotation applied to (x - width/2, y - height/2, z).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + transform.rotation * new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);

        public Ray ScreenPointToRay(Vector3 p)
        {
            var origin = transform.position;
            return new Ray(origin, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - origin);
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float characterSize { get; set; } = 1;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>Holds its parameters; no state machine or animation runs.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, int> ints = new Dictionary<string, int>();
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetBool(string name, bool value) => bools[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetInteger(string name, int value) => ints[name] = value;
        internal override void Copied()
        {
            base.Copied();
            bools = new Dictionary<string, bool>(bools);
            ints = new Dictionary<string, int>(ints);
        }
    }

    /// <summary>Plays nothing: what is played is written to the host's sound log.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            World.sounds.Add(name);
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => World.sounds.Add(clip == null ? name : clip.name);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    /// <summary>Plays from the moment it joins its object for its duration, then reports stopped.</summary>
    public class ParticleSystem : Component
    {
        private float startTime;
        public float duration { get; set; } = 5;
        public bool isStopped => Time.time - startTime >= duration;
        internal override void Attached() => startTime = Time.time;
    }
}
