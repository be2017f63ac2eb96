// Stand-in for the Unity engine's core: objects, components, transforms, the frame loop that loads
// scenes and calls the behaviours, plain box physics, input, time, application and PlayerPrefs.
// It runs the game's scripts outside Unity; it renders nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes a GameObject and its children at once and ignores any other object. Unity defers
        /// destruction to the end of the frame and also destroys a component passed to it. Here,
        /// behaviours already listed by Run are skipped through the destroyed flag instead.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform;
        public readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            FrameLoop.live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FrameLoop.live.Find(g => g.tag == tag);

        /// <summary>
        /// Calls the method on each behaviour that has it and silently skips the rest. Unity's
        /// default SendMessage logs an error when no component receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        internal void Remove()
        {
            destroyed = true;
            FrameLoop.live.Remove(this);
            transform.parent = null;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => c != transform))
            {
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds only parent positions and ignores parent rotation and scale, unlike Unity's
            // world position. E.g. a child at local (0, 2, 1) under a tile at (0, 0, 10) scaled
            // (5, 1, 10) is at (0, 2, 11) here.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 translation) => localPosition += localRotation * translation;

        public Vector3 TransformDirection(Vector3 direction) => localRotation * direction;

        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    /// <summary>
    /// Stand-in only: loads a scene by name through the builder that the host registered, and runs
    /// frames over the live scene as the engine's player loop would.
    /// </summary>
    public static class FrameLoop
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> live = new List<GameObject>();
        public static string scene;
        public static int frame;
        internal static string next;
        internal static Action nextFrame;

        public static void Load(string name)
        {
            live = new List<GameObject>();
            scene = name;
            frame = 0;
            scenes[name]();
        }

        public static void Run()
        {
            // Every frame lasts a fixed 1/60 second times timeScale, whereas Unity measures the
            // real frame time. So 60 frames at timeScale 1 advance Time.time by exactly 1.
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            Action callbacks = nextFrame;
            nextFrame = null;
            callbacks?.Invoke();
            List<MonoBehaviour> behaviours = live.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour b in behaviours.Where(b => b.enabled && !b.gameObject.destroyed))
                {
                    b.Call(method);
                }
            }
            Input.keysDown.Clear();
            Input.buttonsUp.Clear();
            frame++;
            if (next != null)
            {
                string name = next;
                next = null;
                Load(name);
            }
        }
    }

    /// <summary>
    /// A box centred on its object's position and sized by its scale.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;

        internal bool Overlaps(Vector3 centre, Vector3 size, bool checkY)
        {
            Vector3 p = transform.position, s = transform.localScale;
            return Math.Abs(centre.x - p.x) * 2 < size.x + s.x && Math.Abs(centre.z - p.z) * 2 < size.z + s.z
                && (!checkY || Math.Abs(centre.y - p.y) * 2 < size.y + s.y);
        }
    }

    public class CharacterController : Component
    {
        public bool isGrounded;
        private List<Collider> touching = new List<Collider>();

        /// <summary>
        /// Only a downward move that crosses a solid box's top is stopped, landing on it. Sideways
        /// and upward moves pass through solids, unlike Unity's capsule, which is blocked from
        /// every side.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion, size = transform.localScale;
            List<Collider> colliders = FrameLoop.live.SelectMany(g => g.components.OfType<Collider>()).ToList();
            isGrounded = false;
            foreach (Collider c in colliders.Where(c => !c.isTrigger && c.Overlaps(to, size, false)))
            {
                float top = c.transform.position.y + c.transform.localScale.y / 2;
                if (motion.y < 0 && from.y - size.y / 2 >= top - 1e-4f && to.y - size.y / 2 < top)
                {
                    to.y = top + size.y / 2;
                    isGrounded = true;
                }
            }
            transform.position = to;
            List<Collider> now = colliders.Where(c => c.isTrigger && c.Overlaps(to, size, true)).ToList();
            foreach (Collider c in now.Except(touching))
            {
                gameObject.SendMessage("OnTriggerEnter", c);
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { Return = 13, Escape = 27 }

    /// <summary>
    /// The host sets the keys pressed and buttons released for the next frame, and the pointer.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsUp = new HashSet<string>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080, whereas Unity reports the real screen width.
        /// </summary>
        public static int width = 1080;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Stand-in only: set by Quit, for the host to end.</summary>
        public static bool quit;
        public static void LoadLevel(string name) => FrameLoop.next = name;
        public static void Quit() => quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the current folder, one "key value" line each.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) ? int.Parse(v) : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        private static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, Values.Select(p => p.Key + " " + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FileName);
        }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
