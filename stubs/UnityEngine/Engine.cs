// A plain stand-in for the game engine's frame loop, time, input, log and scene loading, and the
// few calls by which the host (the example and the tests) plays the engine's player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float time;
        internal static float unscaledTime;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { Alpha1, Alpha2, Alpha3, Escape }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> last = new HashSet<string>();
        internal static HashSet<string> next = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }

        public static bool GetButtonDown(string buttonName)
        {
            // Any name counts as a button in this stub, while Unity throws for a button its input
            // settings don't define.
            return held.Contains(buttonName) && !last.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return last.Contains(buttonName) && !held.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            // The held value comes back at once, unlike Unity, whose key-driven axes move toward
            // it gradually.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pending = -1;

        public static bool quit { get; internal set; }

        // Starts the engine afresh with these scenes in build order and loads the first. Random
        // is seeded so that a run repeats.
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            scenes = buildOrder.ToList();
            quit = false;
            Time.timeScale = 1;
            Random.source = new System.Random(0);
            Hold(new string[0], new Dictionary<string, float>());
            Input.held = Input.last = Input.next;
            pending = 0;
            Load();
        }

        public static void Hold(IEnumerable<string> buttons, IDictionary<string, float> axes)
        {
            Input.next = new HashSet<string>(buttons);
            Input.axes = new Dictionary<string, float>(axes);
        }

        public static void Set(Object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void Frame(float seconds)
        {
            Input.last = Input.held;
            Input.held = Input.next;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            if (Time.timeScale > 0)
            {
                // Physics steps once a frame by the scaled frame time, unlike Unity, which runs
                // steps of a fixed length.
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "Update", null);
            }
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (Live(invoke.behaviour))
                {
                    Call(invoke.behaviour, invoke.method, null);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "LateUpdate", null);
            }
            foreach (GameObject g in objects)
            {
                g.components.RemoveAll(c => c.destroyed);
                g.transform.children.RemoveAll(t => t.gameObject.Gone);
            }
            objects.RemoveAll(g => g.Gone);
            invokes.RemoveAll(i => i.behaviour.destroyed || i.behaviour.gameObject.Gone);
            if (pending >= 0)
            {
                Load();
            }
        }

        static void Load()
        {
            int index = pending;
            pending = -1;
            objects.Clear();
            invokes.Clear();
            Physics.touching.Clear();
            Time.timeSinceLevelLoad = 0;
            scenes[index].build();
            foreach (GameObject g in objects.ToList())
            {
                Message(g, "OnLevelWasLoaded", index, false);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList().Where(Live);
        }

        internal static bool Live(Component component)
        {
            return !component.destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour b) || b.enabled);
        }

        internal static void Enable(GameObject g)
        {
            foreach (Behaviour behaviour in g.components.OfType<Behaviour>().Where(b => b.enabled).ToList())
            {
                Call(behaviour, "OnEnable", null);
            }
            foreach (Transform child in g.transform.children.Where(t => t.gameObject.activeSelf).ToList())
            {
                Enable(child.gameObject);
            }
        }

        // Calls the named method on every behaviour of an active object, and of its active
        // children when broadcast; tells whether any had it.
        internal static bool Message(GameObject g, string method, object value, bool children)
        {
            bool received = false;
            if (!g.activeInHierarchy)
            {
                return false;
            }
            foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
            {
                received |= Call(behaviour, method, value);
            }
            if (children)
            {
                foreach (Transform child in g.transform.children.ToList())
                {
                    received |= Message(child.gameObject, method, value, true);
                }
            }
            return received;
        }

        internal static bool Call(Component target, string method, object value)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            ParameterInfo[] parameters = info.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
            info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives index -1, which Frame treats as no load pending, so nothing
            // happens. Unity reports an error instead.
            Host.pending = Host.scenes.FindIndex(s => s.name == sceneName);
        }
    }
}
