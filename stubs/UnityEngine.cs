// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// the members this project calls, and Engine, the frame loop, key presses and Resources builders
// that the start (example/) drives. Nothing is drawn: the start prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        public static IReadOnlyList<GameObject> Objects => GameObject.live;

        public static void PressKey(KeyCode key) => Input.down.Add(key);

        // Start runs before a component's first Update; objects made during the frame start on the next.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> running = GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (Component c in running.Where(c => !c.started).ToList())
            {
                c.started = true;
                c.Send("Start");
            }
            foreach (Component c in running)
                if (c != null && c.started && c.gameObject.activeInHierarchy) c.Send("Update");
            LeanTween.update(deltaTime);
            Input.down.Clear();
            foreach (GameObject g in Object.doomed.ToList()) g.DestroyTree();
            Object.doomed.Clear();
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Unity returns a copy and leaves the original as it was; this returns the original
        /// itself, made active, so instantiating the same object twice gives that same object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            (original as GameObject)?.SetActive(true);
            return original;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        // As in Unity, destruction waits for the end of the frame.
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        /// <summary>
        /// Only GameObjects can be destroyed here: any other Object fails the cast with
        /// InvalidCastException, whereas Unity also destroys components and assets.
        /// </summary>
        public static void Destroy(Object obj) => doomed.Add((GameObject)obj);
        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public RectTransform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (RectTransform)AddComponent(typeof(RectTransform));
            live.Add(this);
        }
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy) Awake();
        }
        // Awake runs once, when the object first becomes active in the hierarchy.
        private void Awake()
        {
            foreach (Component c in components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                c.Send("Awake");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Awake();
        }
        internal void DestroyTree()
        {
            destroyed = true;
            live.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
        }
        public static GameObject Find(string name) => live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        internal override bool dead => gameObject.destroyed;
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A null parent throws here, whereas Unity moves the transform to the scene root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    // There is no sound device: a sound played is printed.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public override string ToString() => $"({x:0.#}, {y:0.#})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fields here; in Unity, Screen.width and Screen.height are read-only
        /// properties.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // A new inactive object from the builder that the start registered for the path.
        public static Object Load(string path) => Engine.prefabs[path]();
        /// <summary>
        /// Does nothing and returns nothing, whereas Unity unloads unreferenced assets and returns
        /// an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Kept in PlayerPrefs.txt (key=value lines) in the working folder.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;
        private static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => values = new Dictionary<string, string>();
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public RectTransform rectTransform => transform;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        public static Scene GetActiveScene() => activeScene;
        // Destroys the scene's objects; the start then builds the new scene.
        public static void LoadScene(string sceneName)
        {
            // Unity completes LoadScene in the next frame; here the old objects are gone at once.
            foreach (GameObject g in GameObject.live.ToList()) g.DestroyTree();
            activeScene.name = sceneName;
        }
    }
}
