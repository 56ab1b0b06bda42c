// Stand-in for the Unity engine's player loop: the scene, messages sent by name, Invoke, coroutines,
// deferred Destroy and a plain rigidbody step. No renderer, collision detection or audio. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal readonly float rate;
            internal Invocation(MonoBehaviour owner, string method, float due, float rate) { this.owner = owner; this.method = method; this.due = due; this.rate = rate; }
        }

        private sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal object waitFor;
            internal float resumeAt;
            internal int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static readonly List<string> sounds = new List<string>();
        internal static int frameCount;
        internal static bool quitRequested, quit;

        internal static void Clear()
        {
            foreach (var g in roots.ToList()) Destroy(g);
            DestroyDoomed();
            roots.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); errors.Clear(); sounds.Clear();
            frameCount = 0;
            quitRequested = quit = false;
        }

        internal static IEnumerable<GameObject> Below(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Below(c.go)) yield return d;
        }

        internal static IEnumerable<Component> ComponentsBelow(GameObject g) =>
            Below(g).Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToList());

        internal static IEnumerable<GameObject> ActiveObjects() =>
            roots.ToList().SelectMany(Below).Where(g => !g.destroyed && g.activeInHierarchy);

        private static IEnumerable<Behaviour> ActiveBehaviours() =>
            ActiveObjects().SelectMany(g => g.components.ToList()).OfType<Behaviour>().Where(b => b.Alive && b.enabled);

        internal static Type ComponentType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        /// <summary>Calls a script's method by name, as the engine sends its messages; a script's exception is
        /// logged and kept, and the frame goes on.</summary>
        internal static bool Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (info == null) return false;
            try
            {
                var result = info.Invoke(target, args);
                // Any message that returns an IEnumerator is run as a coroutine here, Update
                // included. Unity does this only for messages such as Start, and reports an error
                // for an Update written as a coroutine.
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken || !c.Alive) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.Alive && b.go.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(Component c)
        {
            if (c is Behaviour b && b.awoken) { if (b.enabled) Send(b, "OnEnable"); }
            else Wake(c);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).go;
            var copies = new Dictionary<Object, Object>();
            var clone = Copy(source, copies);
            clone.name = source.name + "(Clone)";
            clone.transform.localPos = position;
            clone.transform.localRot = rotation;
            roots.Add(clone);
            if (clone.activeInHierarchy)
                foreach (var c in ComponentsBelow(clone).ToList()) Wake(c);
            return copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var g = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            copies[source] = g;
            copies[source.transform] = g.transform;
            g.transform.localPos = source.transform.localPos;
            g.transform.localRot = source.transform.localRot;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)c.ShallowCopy();
                copy.go = g;
                copy.Copied();
                copy.Attached();
                g.components.Add(copy);
                copies[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var cc = Copy(child.go, copies);
                cc.transform.parentTransform = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !doomed.Contains(obj)) doomed.Add(obj);
        }

        private static void DestroyDoomed()
        {
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject g)
                {
                    foreach (var o in Below(g).ToList())
                        foreach (var c in o.components.ToList()) Unmake(c);
                    foreach (var o in Below(g).ToList()) o.destroyed = true;
                    if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                    else roots.Remove(g);
                }
                else if (obj is Component c)
                {
                    Unmake(c);
                    c.go.components.Remove(c);
                }
            }
        }

        private static void Unmake(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.awoken && c.go.InScene)
            {
                if (b.enabled && c.go.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        private static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                errors.Add(e);
                Debug.LogError(e);
                return false;
            }
            r.waitFor = r.body.Current;
            r.frame = frameCount;
            if (r.waitFor is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
            return true;
        }

        /// <summary>One frame: time, input, rigidbodies, Start, Update, Invoke, coroutines, OnGUI, then the
        /// destroys and the quit that the frame asked for.</summary>
        internal static void Step()
        {
            frameCount++;
            Time.Advance();
            Input.BeginFrame();
            // Each non-kinematic body moves by one plain step per frame under gravity alone, with
            // no drag, collisions or fixed timestep, unlike Unity's physics.
            foreach (var body in ActiveObjects().Select(g => g.rigidbody).Where(r => r != null && !r.isKinematic).ToList())
            {
                body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            foreach (var b in ActiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!b.Alive || !b.enabled) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in ActiveBehaviours().Where(b => b.started).ToList())
                if (b.Alive && b.enabled && b.go.activeInHierarchy) Send(b, "Update");
            // Unity also sends FixedUpdate and LateUpdate, which this stub never sends.
            RunInvokes();
            foreach (var r in routines.ToList())
            {
                if (!r.owner.Alive || !r.owner.go.activeInHierarchy) { routines.Remove(r); continue; }
                bool ready = r.frame < frameCount && (!(r.waitFor is WaitForSeconds) || Time.time >= r.resumeAt);
                if (ready && !Advance(r)) routines.Remove(r);
            }
            foreach (var b in ActiveBehaviours().ToList())
                if (b.Alive) Send(b, "OnGUI");
            DestroyDoomed();
            if (quitRequested && !quit)
            {
                foreach (var b in roots.ToList().SelectMany(Below).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.awoken).ToList())
                    Send(b, "OnApplicationQuit");
                quit = true;
            }
            Input.EndFrame();
        }

        private static void RunInvokes()
        {
            while (true)
            {
                var next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (!next.owner.Alive) { invokes.Remove(next); continue; }
                if (next.rate > 0) next.due += next.rate;
                else invokes.Remove(next);
                Send(next.owner, next.method);
            }
        }
    }
}
