// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only the members the game's scripts call. World.cs runs the frame loop. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool Alive => !destroyed;

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(b, null)) return ReferenceEquals(a, null) || !a.Alive;
            if (ReferenceEquals(a, null)) return !b.Alive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && this == null;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Copies the whole hierarchy of a GameObject (or of a component's object) into the scene
        /// at the given place, and returns the copy of what was given.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => World.Destroy(obj);
        public static void DestroyObject(Object obj) => World.Destroy(obj);

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool prefab;

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            if (inScene) World.roots.Add(this);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !destroyed && !Root.prefab;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The name is compared whole, so a name with a slash only matches an object with exactly
        /// that name, whereas Unity reads it as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => World.ActiveObjects().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.ActiveObjects().Where(g => g.tag == tag).ToArray();

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            c.Attached();
            if (InScene && activeInHierarchy) World.Wake(c);
            return c;
        }
        public Component AddComponent(string className) => AddComponent(World.ComponentType(className));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Activating wakes (Awake, OnEnable) what was never woken; deactivating sends OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var wasActive = InScene ? World.ComponentsBelow(this).ToList() : new List<Component>();
            activeSelf = value;
            if (!InScene) return;
            if (value)
                foreach (var c in World.ComponentsBelow(this).ToList()) World.Activate(c);
            else
                foreach (var b in wasActive.OfType<Behaviour>().Where(b => b.enabled && b.awoken)) World.Send(b, "OnDisable");
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag => go.tag;
        internal override bool Alive => !destroyed && go != null && !go.destroyed;

        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        public Rigidbody rigidbody => go.rigidbody;
        public Renderer renderer => go.renderer;
        public AudioSource audio => go.GetComponent<AudioSource>();
        public Collider collider => go.GetComponent<Collider>();
        public Camera camera => go.GetComponent<Camera>();

        /// <summary>Called when the component joins an object, by AddComponent or Instantiate.</summary>
        internal virtual void Attached() { }
        /// <summary>Called on a copy made by Instantiate, to give it state of its own.</summary>
        internal virtual void Copied() { }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else World.roots.Remove(go);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (!go.prefab) World.roots.Add(go);
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.rotation * localPos + parentTransform.position;
            set => localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public int childCount => children.Count;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        /// <summary>Direct children, inactive ones too, in order.</summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && Alive && go.InScene && go.activeInHierarchy) World.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Copied() { awoken = false; started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => World.invokes.Add(new World.Invocation(this, methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.invokes.Add(new World.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => World.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>
    /// Holds nothing. Yielding it from a coroutine only waits one frame in this stub, while in
    /// Unity the caller waits until that coroutine ends.
    /// </summary>
    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
