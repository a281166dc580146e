// Stand-in for the Unity engine (a host program, not rebuilt here): only the members the scripts in
// src/ call, doing their work in plain C#, with no rendering. The host's side of it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        // The objects of the open scene, in the order they were made.
        public static readonly List<GameObject> scene = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            scene.Add(this);
        }

        public int layer { get; set; }
        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // The first active object of that name, or null.
        public static GameObject Find(string name)
        {
            // The whole name is matched here, so a name with '/' is taken as one name, unlike
            // Unity, which reads it as a path through the hierarchy.
            return scene.Find(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
            // scripts.
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return null;
        }

        // The object itself, then its children depth first, inactive ones too.
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        internal IEnumerable<T> GetComponents<T>() where T : Component
        {
            foreach (Component c in components.ToArray())
            {
                if (c is T t) yield return t;
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            if (component is Transform t)
            {
                // As in Unity, a RectTransform takes the place of the Transform: same parent, same
                // sibling place, same children and local position.
                Transform old = transform;
                components.Remove(old);
                t.parent = old.parent;
                t.children.AddRange(old.children);
                foreach (Transform child in t.children) child.parent = t;
                t.localPosition = old.localPosition;
                t.localScale = old.localScale;
                if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = t;
            }
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t) transform = t;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the first step now; the host runs one more step each frame until the end.
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever a step yields, the next step comes one frame later here, unlike Unity,
            // which waits out a yielded WaitForSeconds or another coroutine.
            if (routine.MoveNext()) Host.coroutines.Add(routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }
        public Vector2 localPosition { get; set; }
        public Vector2 localScale { get; set; } = new Vector2(1, 1);
        public int childCount { get { return children.Count; } }

        // In screen units: the parent's position plus the local position.
        public Vector2 position
        {
            // Only the parent's position is added here; Unity also applies the parents' rotation
            // and scale, so localScale has no effect on position in this stub.
            get
            {
                Vector2 origin = parent == null ? new Vector2(0, 0) : parent.position;
                return new Vector2(origin.x + localPosition.x, origin.y + localPosition.y);
            }
            set
            {
                Vector2 origin = parent == null ? new Vector2(0, 0) : parent.position;
                localPosition = new Vector2(value.x - origin.x, value.y - origin.y);
            }
        }

        /// <summary>
        /// The local position is kept and the world position moves with the new parent, unlike
        /// Unity's SetParent, which by default keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public class CanvasRenderer : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2D : Object
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored here.
            return new Sprite { name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Files under Resources/ in the program's folder: <path>.txt is a TextAsset, <path>.png a
        // Texture2D or Sprite named after the file. Null when missing.
        public static Object Load(string path)
        {
            return Load(path, typeof(TextAsset));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            }
            if (!File.Exists(file + ".png")) return null;
            // A PNG's width and height stand big-endian at bytes 16 and 20 of its header.
            byte[] png = File.ReadAllBytes(file + ".png");
            Texture2D texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
            if (type == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return texture;
        }

        static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }

    // Kept in PlayerPrefs.txt beside the program, so that progress survives a restart.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t');
                    values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[2];
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            File.Delete(file);
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.pressed == key;
        }
    }

    public static class Time
    {
        // Sixty frames a second.
        public static float deltaTime = 1f / 60f;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, unlike Unity's Screen.width and height, which are read-only.
        /// </summary>
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Application
    {
        // Stands in for opening the store page.
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            fontSize = other.fontSize;
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    // Immediate-mode GUI: each OnGUI pass draws again; the labels drawn are kept for the host.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Host.Draw(text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.Draw(text);
        }

        // True in the pass where the host clicks the button with this label.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.Draw(text);
            if (Host.click != text) return false;
            Host.click = null;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys the open scene's objects; the host builds the scene asked for.
        public static void LoadScene(string sceneName)
        {
            // The objects go at once here, unlike Unity, where the load completes in the next
            // frame and objects get OnDestroy.
            GameObject.scene.Clear();
            Host.coroutines.Clear();
            Host.requestedScene = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // The object the player tapped; the host sets it.
        public GameObject currentSelectedGameObject;
    }
}
