// Stand-in for the Unity engine's objects and frame loop (Object, GameObject, Component, Transform,
// MonoBehaviour, Time, scenes): only what the game's scripts call, plus Engine.Frame and
// SceneManager.Register, with which a start builds scenes and drives them. Time is simulated with a
// fixed frame step; nothing is drawn.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;
        public string name;

        /// <summary>False for null and for destroyed objects, as in <c>if (!target)</c>.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        internal Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++count;
            return copy;
        }

        /// <summary>Clones the object with its children and components into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Removes the object at the end of the frame, or once t seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Time.time + t));

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.Live().SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        /// <summary>Takes this object and its children out of the scene: a template for Instantiate that gets no calls.</summary>
        public GameObject MakePrefab()
        {
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MakePrefab();
            return this;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Place and turn relative to the parent, so children ride along when it moves or turns.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the world place and turn.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if ((worldPosition - position).magnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now, then on from the frame loop.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var timer = new Engine.Timer { owner = this, routine = routine };
            timer.Run();
            if (!timer.done) Engine.timers.Add(timer);
        }

        public void StopAllCoroutines()
        {
            foreach (Engine.Timer t in Engine.timers) t.done |= t.owner == this && t.routine != null;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>0 freezes scaled time: WaitForSeconds, Invoke and Destroy with a delay wait, Update runs with deltaTime 0.</summary>
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime => Engine.step * timeScale;
    }

    /// <summary>The frame loop that Unity runs; a start calls Frame once a frame.</summary>
    public static class Engine
    {
        public const float step = 1 / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float due, repeat;
            public bool done;

            public void Run()
            {
                if (!owner.gameObject.activeInHierarchy) done = true;
                else if (routine == null)
                {
                    Send(owner, method);
                    due += repeat;
                    done = repeat <= 0;
                }
                else
                {
                    bool more = false;
                    Call(() => more = routine.MoveNext());
                    done |= !more;
                    due = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
                }
            }
        }

        internal static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Scripts(bool enabledOnly) =>
            Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => b.gameObject.activeInHierarchy && (b.enabled || !enabledOnly));

        /// <summary>One frame: a pending scene load, Awake, Start, a physics step, Update, coroutines and Invoke, LateUpdate, then what is destroyed.</summary>
        public static void Frame()
        {
            if (SceneManager.pending >= 0) Load();
            Input.Next();
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Scripts(false).Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in Scripts(true).Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            Physics.Step();
            foreach (MonoBehaviour b in Scripts(true)) Send(b, "Update");
            foreach (Timer t in timers.ToList().Where(t => !t.done && t.due <= Time.time)) t.Run();
            timers.RemoveAll(t => t.done);
            foreach (MonoBehaviour b in Scripts(true)) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                d.obj.transform.parent = null;
                d.obj.Remove();
                doomed.Remove(d);
            }
        }

        static void Load()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            SceneManager.current = SceneManager.pending;
            SceneManager.pending = -1;
            SceneManager.scenes[SceneManager.current].build();
        }

        /// <summary>Calls a method of a script by name, private ones too; one that takes other parameters is not called.</summary>
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m != null && m.GetParameters().Length == (arg == null ? 0 : 1)) Call(() => m.Invoke(b, arg == null ? null : new[] { arg }));
        }

        /// <summary>Runs a script's code; what it throws is logged, as on Unity's console, and the frame goes on.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                e = e is TargetInvocationException t ? t.InnerException : e;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The build order of the scenes, which a start registers with the code that builds each.</summary>
    public static class SceneManager
    {
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pending = -1, current = -1;

        public static void Register(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(int index) => pending = index;
        public static void LoadScene(string name) => pending = scenes.FindIndex(s => s.name == name);
    }
}
