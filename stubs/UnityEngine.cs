// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: the scene objects, the messages
// Unity sends to scripts, coroutines, input and Resources, with only the members that src/ and the
// scene program call. Host does the engine's part of running a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary> False for null and for destroyed objects, as in Unity. </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary> Clones a prefab (a GameObject) with its components; position and rotation are world space. </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            // Only GameObjects can be cloned, and only their own components are copied, not their
            // children. Unity accepts any Object and clones the whole hierarchy.
            GameObject prefab = original as GameObject;
            GameObject clone = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in prefab.components.Where(c => !(c is Transform)))
                clone.Attach((Component)c.MemberwiseClone());
            return clone as T;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once and ignores anything but a GameObject. Unity waits until
            // the end of the frame and can also destroy a single component.
            if (!(obj is GameObject go) || go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
            {
                if (go.activeInHierarchy && b.enabled) b.Message("OnDisable");
                b.Message("OnDestroy");
            }
            go.components.ForEach(c => c.destroyed = true);
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            Host.Objects.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly bool asset;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }

        /// <summary> A prefab asset is not in the scene and gets no messages. </summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = (Transform)Attach(new Transform());
            if (!asset) Host.Objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            // Awake runs on attach even when the object is inactive. Unity defers Awake until the
            // object is first activated.
            if (c is MonoBehaviour b && !asset)
            {
                b.Message("Awake");
                if (activeInHierarchy) b.Message("OnEnable");
            }
            return c;
        }

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.activeSelf)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Only this object's scripts get OnEnable and OnDisable. Unity also sends them to the
            // scripts of children whose state changes.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled))
                b.Message(value ? "OnEnable" : "OnDisable");
        }

        /// <summary> Calls the named method, private ones too, on every script of this object. </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script handles does nothing here. Unity's default SendMessage logs
            // an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Message(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        /// <summary> Runs the first step at once; the rest after Update, once each wait is over. </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.Coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;

        internal void Step()
        {
            if (!owner || !owner.gameObject.activeInHierarchy || !routine.MoveNext())
                Host.Coroutines.Remove(this);
            else
                until = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is ignored here. Unity's world position includes the scale of the
            // parents.
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public Transform GetChild(int index) => children[index];

        /// <summary> Keeps the world pose, as Unity does. </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = p;
            rotation = r;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    /// <summary>
    /// The host's part: runs one frame (Start before a script's first Update, Update, the coroutines,
    /// the tweens, OnGUI) and holds that frame's input.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static bool MouseHeld;
        public static Vector3 MousePosition;

        /// <summary>
        /// No FixedUpdate, LateUpdate or physics messages are sent, unlike Unity. Collisions reach
        /// scripts only through SendMessage.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            GUI.Drawn.Clear();
            List<MonoBehaviour> scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                                                 .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                b.Message("Start");
            }
            foreach (MonoBehaviour b in scripts) if (b) b.Message("Update");
            foreach (Coroutine c in Coroutines.ToList()) if (Time.time >= c.until) c.Step();
            DG.Tweening.Tween.Update(deltaTime);
            foreach (MonoBehaviour b in scripts) if (b) b.Message("OnGUI");
        }

        /// <summary> Empties the scene, for a new one. </summary>
        public static void Reset()
        {
            Objects.Clear();
            Coroutines.Clear();
            DG.Tweening.Tween.All.Clear();
            Keys.Clear();
            Touches.Clear();
            MouseHeld = false;
            Time.time = 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, whereas Unity reports the real window size.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public enum KeyCode { C, X, Z }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>
        /// This stays true on every frame the key is in Keys. Unity reports GetKeyDown only on the
        /// frame the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Host.Keys.Contains(key);
        /// <summary>
        /// The button number is ignored, so every button shares one held state. In Unity, buttons
        /// 0, 1 and 2 are separate.
        /// </summary>
        public static bool GetMouseButton(int button) => Host.MouseHeld;
        public static Vector3 mousePosition => Host.MousePosition;
        public static int touchCount => Host.Touches.Count;
        public static Touch[] touches => Host.Touches.ToArray();
    }

    /// <summary>
    /// Reads the Resources folder beside the build. A prefab file lists the scripts it carries, one
    /// type name a line (a blank one is an empty GameObject); other assets load by name.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// This always loads a GameObject. Unity's Load returns whatever asset lies at the path.
        /// </summary>
        public static Object Load(string path) => Load<GameObject>(path);

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = new GameObject(name, true);
                foreach (string type in File.ReadAllLines(file).Where(l => l.Trim() != ""))
                    prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type.Trim())).First(t => t != null));
                return prefab as T;
            }
            T asset = Activator.CreateInstance<T>();
            asset.name = name;
            if (asset is TextAsset text) text.text = File.ReadAllText(file);
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
