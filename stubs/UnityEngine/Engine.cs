// Stand-in for the Unity engine: the frame loop that the host runs, with time and input.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Host side, with no engine counterpart: runs frames over the one scene and resets it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static float fixedTime;

        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            invokes.Clear();
            started.Clear();
            touching.Clear();
            fixedTime = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Release();
            SceneManagement.SceneManager.active = 0;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Objects made during this frame get their first messages next frame.
            List<GameObject> live = scene.Where(o => o.activeSelf).ToList();
            foreach (MonoBehaviour b in Behaviours(live))
            {
                if (started.Add(b))
                    Send(b, "Start");
            }
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                // Time.time keeps the frame's time during FixedUpdate here, whereas Unity returns
                // the fixed-step time inside FixedUpdate.
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours(live))
                    Send(b, "FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            // Contacts are found once per frame, after all fixed steps and just before Update. In
            // Unity they are found in each physics step.
            Contacts(live);
            foreach (MonoBehaviour b in Behaviours(live))
                Send(b, "Update");
            while (invokes.Any(i => i.due <= Time.time))
            {
                var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).First();
                invokes.Remove(due);
                if (!due.target.destroyed)
                    Send(due.target, due.method);
            }
            // Only GameObjects are removed here; a component passed to Destroy on its own is left
            // in place, unlike in Unity.
            foreach (GameObject o in doomed.OfType<GameObject>())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                scene.Remove(o);
            }
            doomed.Clear();
            Input.down.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> live)
        {
            foreach (GameObject o in live)
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (o.activeSelf && b.enabled)
                        yield return b;
                }
            }
        }

        static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Contact messages reach every script on the object, enabled or not.
        static void Tell(Collider2D target, string message, object arg)
        {
            if (target.destroyed)
                return;
            foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, arg);
        }

        static void Contacts(List<GameObject> live)
        {
            List<CircleCollider2D> colliders = live.SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            }
            // Solid pairs get OnCollisionEnter2D only. This stub never sends OnCollisionStay2D or
            // OnCollisionExit2D, which Unity does.
            foreach ((CircleCollider2D a, CircleCollider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    if (trigger)
                    {
                        Tell(a, "OnTriggerEnter2D", b);
                        Tell(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
                else if (trigger)
                {
                    Tell(a, "OnTriggerStay2D", b);
                    Tell(b, "OnTriggerStay2D", a);
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in touching.Where(p => !now.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerExit2D", b);
                    Tell(b, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }
    }

    /// <summary>
    /// Game time, read by the scripts and advanced by Engine.Frame.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// The step is fixed at 0.02 s with no setter, unlike Unity, where fixedDeltaTime can be
        /// assigned.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
    }

    public enum KeyCode
    {
        Space,
        Tab,
        Mouse0
    }

    /// <summary>
    /// Input as the scripts read it; the host sets axes, keys and the mouse.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (!isDown)
                held.Remove(key);
            else if (held.Add(key))
                down.Add(key);
        }

        internal static void Release()
        {
            axes.Clear();
            held.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
