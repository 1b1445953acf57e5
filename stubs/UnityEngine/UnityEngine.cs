// Stand-in for the Unity engine, which is not on these machines: the part of UnityEngine that PluginManager
// uses, the JNI bridge to the Android stand-in (stubs/Android) and the Java side's UnitySendMessage.
// Game time is simulated: the host lets it pass with Time.Pass, a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == as in Unity: a destroyed object equals null
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is null)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                go.components.ForEach(Destroy);
            }
            Time.timers.RemoveAll(t => ReferenceEquals(t.owner, obj));
        }

        // Loading a scene destroys no object in this stand-in.
        public static void DontDestroyOnLoad(Object obj) { }

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Run("Awake", null);
            return component;
        }

        public static GameObject Find(string name) => all.Find(go => go.name == name);

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                component.Run(methodName, value);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public void StartCoroutine(string methodName) => Time.Step(this, (IEnumerator)Run(methodName, null));

        public void Invoke(string methodName, float time) => Time.timers.Add((this, methodName, null, Time.now + time));

        public void CancelInvoke(string methodName) =>
            Time.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);

        public static void print(object message) => Debug.Log(message);

        // Calls a method by name, public or not: with the value when it takes one parameter, else without.
        internal object Run(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return method?.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        private const double frame = 1.0 / 30;
        internal static double now;
        internal static readonly Queue<(string objectName, string methodName, string message)> messages =
            new Queue<(string, string, string)>();
        internal static readonly List<(MonoBehaviour owner, string method, IEnumerator routine, double due)> timers =
            new List<(MonoBehaviour, string, IEnumerator, double)>();

        // The host's call: each frame delivers the messages queued before it, then runs the Invoke calls
        // and resumes the coroutines that are due.
        public static void Pass(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frame); n > 0; n--)
            {
                now += frame;
                for (int count = messages.Count; count > 0; count--)
                {
                    var (objectName, methodName, message) = messages.Dequeue();
                    GameObject.Find(objectName)?.SendMessage(methodName, message);
                }
                foreach (var timer in timers.Where(t => t.due <= now + 1e-9).ToList())
                {
                    if (!timers.Remove(timer))
                    {
                        continue; // cancelled, or its object destroyed, earlier in this frame
                    }
                    if (timer.routine == null)
                    {
                        timer.owner.Run(timer.method, null);
                    }
                    else
                    {
                        Step(timer.owner, timer.routine);
                    }
                }
            }
        }

        // Runs a coroutine to its next yield: null resumes at the next frame, WaitForSeconds after its seconds.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                timers.Add((owner, null, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void Save() { }

        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    // The host sets internetReachability.
    public static class Application
    {
        public static NetworkReachability internetReachability;
    }

    // The JNI bridge: a Java class name is the full name of a class of the Android stand-in, reached
    // through reflection; an unknown class throws, as a missing Java class does.
    public class AndroidJavaObject
    {
        private readonly Type type;
        private readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
            : this(Type.GetType(className, true), null)
        {
            instance = Activator.CreateInstance(type, args);
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Wrap<T>(type.GetMethod(methodName).Invoke(instance, args));

        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));

        private static T Wrap<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Type.GetType(className, true), null) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => active = sceneBuildIndex;
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        // Queued, and delivered at the next frame by GameObject.Find(objectName).SendMessage, as on a device.
        public static void UnitySendMessage(string objectName, string methodName, string message) =>
            UnityEngine.Time.messages.Enqueue((objectName, methodName, message));
    }
}
