// Stand-in for the Unity engine: only the members that src/ calls, plus Host, the part that the
// program running the game (the example, the tests) uses to register scenes and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be destroyed here, and only at the end of Host.Step; Unity's
        /// Destroy also takes components and assets.
        /// </summary>
        public static void Destroy(GameObject obj) => Host.doomed.Add(obj);

        public static void DestroyImmediate(GameObject obj)
        {
            if (obj.destroyed) return;
            if (obj.activeInHierarchy) Host.Activate(obj, false);
            obj.destroyed = true;
            foreach (Transform child in obj.transform.children.ToArray()) DestroyImmediate(child.gameObject);
            obj.transform.parent = null;
            foreach (Component c in obj.components) c.destroyed = true;
        }

        public static void DontDestroyOnLoad(GameObject obj) => obj.transform.root.gameObject.kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Host.Activate(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.activeSelf = original.activeSelf;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                // MemberwiseClone copies fields shallowly, so a clone's references still point at
                // the original's objects; Unity's Instantiate points references within the copied
                // hierarchy at the copies.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.children = new List<Transform>();
            copy.transform._parent = null;
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            Host.Active(Host.roots).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            this.components.Add((Component)Activator.CreateInstance(transformType));
            this.components[0].gameObject = this;
            Host.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null ? Host.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Host.loading) Host.Activate(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && !Host.loading) Host.Wake(component, true);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || gameObject.activeInHierarchy) found.AddRange(gameObject.components.OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Any yield but WaitForSeconds waits one frame here, a nested IEnumerator included, while
        /// Unity runs a nested IEnumerator as a coroutine and waits for it; this StartCoroutine
        /// also returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, body = routine });
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute { }

    public class Transform : Component
    {
        public List<Transform> children = new List<Transform>();
        internal Transform _parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Quaternion rotation;

        public Transform parent
        {
            get => _parent;
            // Setting the parent keeps localPosition, so the world position moves; Unity's parent
            // setter keeps the world position instead.
            set
            {
                if (_parent is not null) _parent.children.Remove(this);
                else Host.roots.Remove(gameObject);
                _parent = value;
                if (value is not null) value.children.Add(this);
                else if (!gameObject.destroyed) Host.roots.Add(gameObject);
            }
        }

        public Transform root => _parent == null ? this : _parent.root;
        /// <summary>
        /// Only a direct child's name matches; Unity's Find also takes a path with slashes.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public Vector3 position
        {
            // Only the parents' local positions are added: Quaternion is empty here, so rotation
            // and scale play no part, unlike Unity.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
    }

    public struct Rect
    {
        public float width, height;
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public struct Quaternion { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Angle(Vector2 from, Vector2 to)
        {
            double length = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (length < 1e-15) return 0;
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / length, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Every SetInt and DeleteAll writes the whole file at once, where Unity writes to disk on
        /// quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always LinuxPlayer, whatever the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public enum KeyCode { C }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode? keyDown;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 × 720 screen, unlike Unity, which reports the real one.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// The first camera on an active object, enabled or not; Unity's Camera.main wants an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>
        /// Always maps as an orthographic, unrotated camera, even where Unity's camera would be
        /// perspective.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public void Play() => PlayOneShot(clip, 1);
        /// <summary>
        /// Prints the clip's name instead of playing it, and the volume is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volume)
        {
            if (!mute) Console.WriteLine("[sound] " + gameObject.name + ": " + clip.name);
        }
    }

    public class Animator : Behaviour { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.GetFiles(dir, path + ".*").FirstOrDefault();
            return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
        }
    }

    // What the program that runs the game uses: the scenes it registers, the frames it steps.
    public static class Host
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double resumeAt;
        }

        public static readonly List<GameObject> roots = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static double time;
        internal static bool loading;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        // A template (a prefab) is kept out of the scene: nothing in it runs until it is instantiated.
        public static GameObject Template(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        internal static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects) =>
            objects.Where(g => g.activeSelf && !g.destroyed)
                .SelectMany(g => new[] { g }.Concat(Active(g.transform.children.Select(c => c.gameObject))));

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed) return;
                Wake(c, active);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && !child.gameObject.destroyed) Activate(child.gameObject, active);
            }
        }

        internal static void Wake(Component c, bool active)
        {
            if (c is not MonoBehaviour b) return;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.awoken && !b.destroyed) Call(b, active ? "OnEnable" : "OnDisable");
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.resumeAt = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(r);
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in roots.Where(g => !g.kept).ToArray()) Object.DestroyImmediate(go);
            List<GameObject> before = roots.ToList();
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in roots.Except(before).ToArray())
            {
                if (go.activeSelf && !go.destroyed) Activate(go, true);
            }
        }

        // One frame: Start where it has not run, Update, the coroutines that are due, what Destroy doomed,
        // then Start for what the frame made active.
        public static void Step(double seconds)
        {
            time += seconds;
            StartWaiting();
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (time >= r.resumeAt - 1e-6) Resume(r);
            }
            foreach (GameObject go in doomed.ToList()) Object.DestroyImmediate(go);
            doomed.Clear();
            StartWaiting();
            Input.keyDown = null;
        }

        static void StartWaiting()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in waiting.Where(b => b.gameObject.activeInHierarchy && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => b.enabled);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is torn down and built at once, inside this call; in Unity the load completes
        /// only in the next frame.
        /// </summary>
        public static void LoadScene(string name) => Host.LoadScene(name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
