// Stand-in for the Unity engine, a host that is not here: only what the project calls. There is no
// renderer. Engine.Step runs one frame and Engine.Clear forgets every object; both are for the host.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            // Handles only an orthographic camera facing +z with no rotation, scaling the offset
            // by Screen.height / (2 * orthographicSize); Unity applies the camera's full
            // projection.
            float scale = Screen.height / (2f * orthographicSize);
            Vector3 d = point - transform.position;
            return new Vector3(d.x * scale + Screen.width * 0.5f, d.y * scale + Screen.height * 0.5f, d.z);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field that a parent never moves; in Unity, position is world space, derived
        /// through the hierarchy.
        /// </summary>
        public Vector3 position;
        public Transform parent;

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            // A null newParent throws here, whereas Unity's SetParent(null) moves the transform to
            // the root.
            newParent.children.Add(this);
        }

        public Transform Find(string childName)
        {
            // Matches only direct children by exact name; Unity's Transform.Find also accepts a
            // slash-separated path.
            return children.Find(child => child.name == childName);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { name = name, gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Changed(!was);
            }
        }

        private void Changed(bool on)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Changed(component, on);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Changed(on);
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Changed(component, true);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return all.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    /// <summary>
    /// Not Unity's: the host's frame loop. Lifecycle methods are found by reflection, as Unity does.
    /// </summary>
    public static class Engine
    {
        internal static void Call(Component component, string method)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
            {
                info.Invoke(component, null);
            }
        }

        internal static void Changed(Component component, bool on)
        {
            if (on && !component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            // OnEnable and OnDisable reach every component even when enabled is false; Unity calls
            // them only for enabled behaviours.
            Call(component, on ? "OnEnable" : "OnDisable");
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (gameObject.activeInHierarchy && component is Behaviour behaviour && behaviour.enabled)
                    {
                        if (!component.started)
                        {
                            component.started = true;
                            Call(component, "Start");
                        }
                        Call(component, "Update");
                    }
                }
            }
        }

        public static void Clear()
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components.ToArray())
                    {
                        Call(component, "OnDisable");
                    }
                }
            }
            GameObject.all.Clear();
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable sizes with fixed defaults; Unity's Screen.width and height are read-only and
        /// report the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and lost when the process ends; Unity saves PlayerPrefs to disk.
        /// </summary>
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) ? (T)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture()
        {
            // Returns a blank texture sized to Screen; Unity captures the pixels of the rendered
            // frame.
            return new Texture2D(Screen.width, Screen.height);
        }
    }
}

namespace UnityEngine.UI
{
}
