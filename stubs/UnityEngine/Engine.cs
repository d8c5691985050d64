// Stand-in for the Unity host: it keeps the loaded scene's objects and runs their scripts frame by
// frame (Awake, OnEnable, Start, Update, FixedUpdate, then due Invokes and coroutines, then
// destroys). It also gives the host (the example and the tests) what the engine would: scenes by
// name and build index, frames, two colliders that touch, and the log. No physics, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double Eps = 1e-6;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public Object target;
        }

        class SceneEntry
        {
            public string name;
            public int index;
            public Action build;
        }

        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static SceneEntry current, pending;
        static AsyncOperation pendingOp;
        static bool loading;
        internal static double now;

        /// <summary>Debug.Log, print and the addresses opened, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested;
        public static int LoadCount;
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        internal static Scene Active { get { return current == null ? new Scene() : new Scene { name = current.name, buildIndex = current.index }; } }

        public static void AddScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneEntry { name = name, index = buildIndex, build = build });
        }

        /// <summary>Empties the scene and sets time, input and the device back as at launch.</summary>
        public static void Reset()
        {
            Empty();
            Log.Clear();
            current = pending = null;
            now = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            AudioListener.volume = 1;
            AudioListener.pause = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitRequested = false;
            CF2Input.Reset();
        }

        public static void Step()
        {
            // Every step lasts exactly FrameTime times timeScale, so deltaTime is 0.02 at scale 1,
            // while in Unity it is the measured length of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.frameCount++;
            var list = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var m in list.Where(m => !m.started && Live(m)))
            {
                m.started = true;
                Call(m, "Start");
            }
            // Each script gets Update and then FixedUpdate once per step, while Unity runs
            // FixedUpdate before Update and may run it several times or not at all in one frame.
            foreach (var name in new[] { "Update", "FixedUpdate" })
            {
                foreach (var m in list.Where(Live))
                {
                    Call(m, name);
                }
            }
            foreach (var r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
            {
                // This is the only physics here: each active Rigidbody moves by its velocity times
                // deltaTime, with none of the gravity, drag or collision that Unity's physics
                // would apply.
                r.transform.position += r.velocity * Time.deltaTime;
            }
            foreach (var i in invokes.Where(i => i.due <= now + Eps).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(i) || i.owner.destroyed)
                {
                    continue;
                }
                if (Find(i.owner.GetType(), i.method, 0) == null)
                {
                    Debug.Log("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                }
                Call(i.owner, i.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!c.done && Ready(c))
                {
                    Advance(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            Settle();
            CF2Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--)
            {
                Step();
            }
        }

        /// <summary>Carries out the destroys that are due and a requested scene load.</summary>
        public static void Settle()
        {
            foreach (var d in destroys.Where(d => d.due <= now + Eps).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pending != null)
            {
                var s = pending;
                var op = pendingOp;
                pending = null;
                Load(s);
                op.isDone = true;
            }
        }

        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            Settle();
        }

        /// <summary>A's collider enters B's trigger: both objects' scripts get OnTriggerEnter.</summary>
        public static bool Trigger(GameObject a, GameObject b) { return Touch(a, b, true); }

        /// <summary>A hits B: both objects' scripts get OnCollisionEnter.</summary>
        public static bool Hit(GameObject a, GameObject b) { return Touch(a, b, false); }

        /// <summary>Keeps an object out of the running scene until it is copied (a prefab).</summary>
        public static void Prefab(GameObject g)
        {
            g.inScene = false;
            objects.Remove(g);
            foreach (var t in g.transform.children)
            {
                Prefab(t.gameObject);
            }
        }

        public static GameObject Find(string name)
        {
            return objects.Where(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        static bool Touch(GameObject a, GameObject b, bool trigger)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            // No Rigidbody is needed here, while Unity sends these messages only when at least one
            // of the two objects has one.
            if (!a.activeInHierarchy || !b.activeInHierarchy || !ca || !cb || !ca.enabled || !cb.enabled)
            {
                return false;
            }
            foreach (var (self, other, col) in new[] { (a, b, cb), (b, a, ca) })
            {
                object arg = trigger ? (object)col : new Collision(other, self);
                foreach (var m in self.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(m, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
                }
            }
            Settle();
            return true;
        }

        static bool Live(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (!methods.TryGetValue((type, name, args), out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
                }
                methods[(type, name, args)] = found;
            }
            return found;
        }

        /// <summary>Calls a script's method by name, as the engine sends its messages; an exception is logged.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            var mi = Find(target.GetType(), name, args.Length);
            try
            {
                return mi == null ? null : mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static void Add(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        /// <summary>A component added while the scene runs wakes at once.</summary>
        internal static void Added(Component c)
        {
            if (!loading && c.gameObject.inScene && c is MonoBehaviour m)
            {
                Wake(m);
            }
        }

        /// <summary>An object that becomes active wakes its scripts and its active children's.</summary>
        internal static void Activated(GameObject g)
        {
            if (loading || !g.inScene)
            {
                return;
            }
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList().Where(m => !m.destroyed))
            {
                Wake(m);
            }
            foreach (var t in g.transform.children.ToList().Where(t => t.gameObject.active))
            {
                Activated(t.gameObject);
            }
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && !m.destroyed)
            {
                Call(m, "OnEnable");
            }
        }

        /// <summary>Deactivating an object ends the coroutines of its scripts.</summary>
        internal static void Deactivated()
        {
            // No OnDisable is sent here, while Unity sends OnDisable to each enabled script of an
            // object that becomes inactive.
            StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                destroys.Add(new Pending { target = obj, due = now + t });
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            // Destroying sends no OnDisable or OnDestroy here, while Unity sends both to the
            // scripts of a destroyed object.
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToList())
                {
                    DestroyNow(t.gameObject);
                }
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                }
                g.destroyed = true;
                objects.Remove(g);
                g.transform._parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            StopCoroutines(c => c.owner.destroyed);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = Clone(original, null);
            g.transform.position = position;
            g.transform.rotation = rotation;
            if (g.activeInHierarchy)
            {
                Activated(g);
            }
            return g;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var g = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, active = source.active };
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            if (parent != null)
            {
                g.transform._parent = parent;
                parent.children.Add(g.transform);
            }
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies each field as it stands. A field that refers to the
                // source or to one of its children still refers to that object in the copy, while
                // Unity's Instantiate points such references at the matching parts of the copy.
                var copy = (Component)clone.Invoke(c, null);
                copy.gameObject = g;
                if (copy is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                }
                g.components.Add(copy);
            }
            foreach (var t in source.transform.children)
            {
                Clone(t.gameObject, g.transform);
            }
            return g;
        }

        internal static AsyncOperation RequestLoad(string name, int index)
        {
            // An unknown scene name or index throws here because First finds nothing, while Unity
            // logs an error and loads nothing.
            pending = scenes.First(s => name != null ? s.name == name : s.index == index);
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        /// <summary>Destroys every object of the scene, with all that was pending for them.</summary>
        static void Empty()
        {
            foreach (var g in objects.ToList())
            {
                DestroyNow(g);
            }
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
        }

        static void Load(SceneEntry s)
        {
            Empty();
            current = s;
            LoadCount++;
            loading = true;
            try
            {
                s.build();
            }
            finally
            {
                loading = false;
            }
            foreach (var g in objects.ToList().Where(g => g.activeInHierarchy))
            {
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Wake(m);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null)
            {
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c)))
            {
                c.done = true;
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _:
                    return now + Eps >= c.resumeAt;
                case Coroutine inner:
                    return inner.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return Time.frameCount > c.frame;
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (c.done || !more)
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w)
            {
                c.resumeAt = now + w.seconds;
            }
        }
    }
}
