// Stand-in for the Unity player loop (Unity cannot be had here). The start and the tests build the
// scene's objects, then drive it through Engine: Load, Run or Frame, Unload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this many scaled seconds, so each frame runs FixedUpdate at
        /// most once and Update once; in Unity frame lengths vary and FixedUpdate may run several
        /// times or not at all in a frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static bool loaded;
        // Set by Application.Quit; the start's loop ends on it.
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due, rate;
            public bool cancelled;
        }

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
            public int frame;
            public bool done;
        }

        // A prefab stays outside the scene: it gets no messages and touches nothing.
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
        }

        internal static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return !t.gameObject.prefab;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
            else if (c is Collider col)
            {
                colliders.Add(col);
            }
        }

        // Awake then OnEnable for every component of the objects built so far, as a scene load does.
        public static void Load()
        {
            loaded = true;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Activate(go);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                StartIfDue(mb);
            }
            if (Time.timeScale > 0)
            {
                // Contacts are found and their messages sent before FixedUpdate, whereas Unity
                // runs FixedUpdate first and the physics step and its messages after it.
                Physics();
                SendAll(behaviours.ToArray(), "FixedUpdate");
            }
            SendAll(behaviours.ToArray(), "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!inv.cancelled && inv.due <= Time.time + 1e-6)
                {
                    inv.due += inv.rate;
                    inv.cancelled = inv.rate <= 0;
                    Send(inv.target, inv.method);
                }
            }
            invokes.RemoveAll(i => i.cancelled);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.resumeAt <= Time.time + 1e-6 && co.frame < frameCount)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Object obj in destroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            Input.keys.Clear();
            Input.buttons.Clear();
        }

        // The editor's scene view draws the gizmos of every active script.
        public static void DrawGizmos()
        {
            SendAll(behaviours.ToArray(), "OnDrawGizmos");
        }

        // Destroys every object, sending OnDisable, and writes PlayerPrefs as Unity does on quit.
        public static void Unload()
        {
            invokes.Clear();
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            destroyQueue.Clear();
            loaded = false;
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            PlayerPrefs.Save();
        }

        internal static void Cancel(Component target, string method)
        {
            foreach (Invocation inv in invokes)
            {
                inv.cancelled |= inv.target == target && (method == null || inv.method == method);
            }
        }

        static void StartIfDue(MonoBehaviour mb)
        {
            if (mb.running && !mb.started)
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        static void SendAll(MonoBehaviour[] targets, string message)
        {
            foreach (MonoBehaviour mb in targets)
            {
                if (mb.running && !mb.destroyed)
                {
                    StartIfDue(mb);
                    Send(mb, message);
                }
            }
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    // A message method must take exactly as many parameters as are passed, so an
                    // OnCollisionEnter declared without its Collision is never called here, though
                    // Unity calls it.
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(target.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void Activate(GameObject go, Component only = null)
        {
            if (!loaded || go.destroyed || !InScene(go) || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && (only == null || only == c) && !mb.destroyed)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
                    EnabledChanged(mb);
                }
                // As in Unity, a source set to play on awake starts its clip whenever its object wakes.
                else if (c is AudioSource source && only == null && source.enabled && source.playOnAwake && source.clip != null)
                {
                    source.Play();
                }
            }
            if (only == null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Activate(child.gameObject);
                }
            }
        }

        // OnDisable for the object and its children; their coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            Disable(go);
            foreach (Coroutine co in coroutines)
            {
                co.done |= !co.owner.gameObject.activeInHierarchy;
            }
        }

        static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.running)
                {
                    mb.running = false;
                    Send(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Disable(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed)
            {
                return;
            }
            bool on = mb.enabled && mb.gameObject.activeInHierarchy && InScene(mb.gameObject);
            if (on != mb.running)
            {
                mb.running = on;
                Send(mb, on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Step(Coroutine co)
        {
            co.frame = frameCount;
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds delays by time; any other yielded value resumes the routine on
            // the next frame, so yielding another routine does not wait for it to end as it does
            // in Unity.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.running)
                {
                    mb.running = false;
                    Send(mb, "OnDisable");
                }
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                colliders.Remove(c as Collider);
                Cancel(c, null);
                coroutines.RemoveAll(co => co.owner == c);
            }
            obj.destroyed = true;
        }

        // Plain box overlaps: enter once, stay while they overlap, exit when they part.
        static void Physics()
        {
            // No Rigidbody is needed here: any two enabled colliders on different objects exchange
            // trigger or collision messages, unlike Unity, where at least one of the pair must
            // have a Rigidbody or character controller.
            var live = colliders.FindAll(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy && InScene(c.gameObject));
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                    {
                        var pair = (live[i], live[j]);
                        now.Add(pair);
                        bool trigger = live[i].isTrigger || live[j].isTrigger;
                        if (!trigger)
                        {
                            Separate(live[i], live[j]);
                        }
                        if (!touching.Contains(pair))
                        {
                            Contact(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                        }
                        else if (trigger)
                        {
                            // Solid pairs get no stay message here, while Unity sends
                            // OnCollisionStay each physics step as long as they touch.
                            Contact(pair, "OnTriggerStay");
                        }
                    }
                }
            }
            foreach (var pair in touching)
            {
                // A collider that was switched off or removed parts without a message.
                if (!now.Contains(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2))
                {
                    Contact(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
                }
            }
            touching = now;
        }

        // A solid box keeps a Rigidbody out: when only one of the two has one, it moves back along the
        // axis of least overlap until the boxes just touch. No forces, gravity or velocities.
        static void Separate(Collider a, Collider b)
        {
            bool aMoves = a.GetComponent<Rigidbody>() != null;
            if (aMoves == (b.GetComponent<Rigidbody>() != null))
            {
                return;
            }
            Collider mover = aMoves ? a : b, solid = aMoves ? b : a;
            Vector3 gap = mover.transform.position + mover.center - solid.transform.position - solid.center;
            float[] push =
            {
                Push(gap.x, mover.size.x + solid.size.x),
                Push(gap.y, mover.size.y + solid.size.y),
                Push(gap.z, mover.size.z + solid.size.z)
            };
            int axis = 0;
            for (int k = 1; k < 3; k++)
            {
                axis = Math.Abs(push[k]) < Math.Abs(push[axis]) ? k : axis;
            }
            mover.transform.position = mover.transform.position + new Vector3(axis == 0 ? push[0] : 0, axis == 1 ? push[1] : 0, axis == 2 ? push[2] : 0);
        }

        // How far to move along one axis so two boxes, centres `gap` apart, just touch.
        static float Push(float gap, float sizes)
        {
            return (gap < 0 ? -sizes : sizes) / 2 - gap;
        }

        static void Contact((Collider, Collider) pair, string message)
        {
            Tell(pair.Item1, pair.Item2, message);
            Tell(pair.Item2, pair.Item1, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            object arg = message.StartsWith("OnTrigger") ? other : new Collision(other);
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Send(mb, message, arg);
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Scaled time since load; Invoke and WaitForSeconds count it.
        internal static double time;
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public enum KeyCode
    {
        Escape
    }

    // The start sets keys and buttons for one frame; the tilt stays until it is set again.
    public static class Input
    {
        public static Vector3 acceleration;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttons = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
        public static void PressKey(KeyCode key) => keys.Add(key);
        public static void PressMouseButton(int button) => buttons.Add(button);
    }

    public static class Screen
    {
        /// <summary>
        /// Only stored: the setting has no effect here, unlike Unity, where it controls when the
        /// device screen may dim.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] quit");
            Engine.quit = true;
        }

        // There is no renderer: says what it would save.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            Console.WriteLine("[Application] screenshot " + filename + " at " + superSize + "x");
        }
    }
}
