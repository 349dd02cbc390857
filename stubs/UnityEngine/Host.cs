// Stand-in for the engine's (Unity's) player loop, driven by the example and the tests: loading,
// the messages of each frame at a fixed step, coroutines and trigger messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static bool loaded;

        static int FrameCount { get; set; }
        internal static float Time => FrameCount * Step;
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Forgets the scene, so that a new one can be built and loaded.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            touching.Clear();
            keysNextFrame.Clear();
            loaded = false;
            FrameCount = 0;
        }

        /// <summary>That key goes up on the next frame.</summary>
        public static void KeyUp(KeyCode key) => keysNextFrame.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            if (!loaded)
                load();
            keysUp.UnionWith(keysNextFrame);
            keysNextFrame.Clear();
            // FixedUpdate is sent exactly once per frame here, before Update and with the same
            // step, while Unity may run it zero or several times in a frame, depending on how much
            // time has passed.
            phase("FixedUpdate");
            triggers();
            phase("Update");
            runStarts();
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && waited(c))
                    advance(c);
            coroutines.RemoveAll(c => c.done);
            phase("LateUpdate");
            keysUp.Clear();
            FrameCount++;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.gameObject.activeInHierarchy)
                    Send(b, "OnApplicationQuit");
        }

        static void load()
        {
            loaded = true;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy)
                    awake(b);
        }

        static void awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        static void runStarts()
        {
            MonoBehaviour[] pending;
            while ((pending = behaviours.Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static void phase(string message)
        {
            runStarts();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        internal static void Added(Component component)
        {
            if (component is not MonoBehaviour b)
                return;
            behaviours.Add(b);
            if (loaded && b.gameObject.activeInHierarchy)
                awake(b);
        }

        internal static void Removed(Component component)
        {
            if (component is MonoBehaviour b)
            {
                behaviours.Remove(b);
                b.started = false;
                stopCoroutines(b);
            }
        }

        static void stopCoroutines(MonoBehaviour owner) => coroutines.ForEach(c => c.done |= c.owner == owner);

        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            if (!loaded)
                return;
            foreach (MonoBehaviour b in subtree(root).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (nowActive && !b.awoken)
                    awake(b);
                else if (nowActive && b.enabled)
                    Send(b, "OnEnable");
                else if (!nowActive && b.awoken)
                {
                    if (b.enabled)
                        Send(b, "OnDisable");
                    stopCoroutines(b);
                }
            }
        }

        static IEnumerable<GameObject> subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (GameObject o in subtree(child.gameObject))
                        yield return o;
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (loaded && b.awoken)
                Send(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Calls a message by name, whatever its access, on the behaviour's type or the nearest
        /// base type that declares it. An exception is logged, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                methods[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c != null)
                c.done = true;
        }

        static void advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    c.stack.Clear();
                }
                if (!moved)
                {
                    if (c.stack.Count > 0)
                        c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = top.Current;
                c.yieldedFrame = FrameCount;
                c.resumeAt = top.Current is WaitForSeconds w ? Time + w.seconds : 0;
                return;
            }
        }

        static bool waited(Coroutine c)
        {
            if (FrameCount <= c.yieldedFrame)
                return false;
            if (c.waitFor is Coroutine other)
                return other.done;
            return Time + 1e-4f >= c.resumeAt;
        }

        /// <summary>
        /// Trigger messages: two enabled box colliders on active objects touch when their
        /// world-aligned bounds overlap, and one side has a Rigidbody on its object or a parent.
        /// </summary>
        static void triggers()
        {
            runStarts();
            // Unity finds trigger contacts from the colliders' real shapes during its physics
            // step; here every enabled box on an active object is tested against every other once
            // per frame.
            BoxCollider[] colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToArray();
            var bounds = colliders.Select(c => c.worldBounds()).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.hasRigidbody() || b.hasRigidbody()) || !overlap(bounds[i], bounds[j]))
                        continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    sendTrigger(a, b, message);
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                sendTrigger(pair.Item1, pair.Item2, "OnTriggerExit");
            touching = now;
        }

        static bool overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        static void sendTrigger(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        Send(m, message, other);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is always the host's step of 0.02 seconds, while in Unity it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => Host.Step;
        public static float fixedDeltaTime => Host.Step;
        /// <summary>
        /// time is whole frames times the step, so after 50 frames it reads 1 second, whatever the
        /// real clock says.
        /// </summary>
        public static float time => Host.Time;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only this key exists in the stub; Unity's KeyCode lists every key and mouse button.
        /// </summary>
        S
    }

    public static class Input
    {
        /// <summary>True in the frame where the host let that key go up.</summary>
        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
    }

    public static class Application
    {
        /// <summary>The program's folder, beside which the build copies StreamingAssets and Resources.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception)
        {
            // Only the type, message and throwing method are written, to standard output; Unity's
            // LogException records the whole exception with its stack trace in its console.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " (in " + exception.TargetSite?.DeclaringType?.Name + "." + exception.TargetSite?.Name + ")");
        }
    }
}
