// Stand-in for the Unity engine, not the engine's code: only the types and members that the
// scripts in src/ call, doing the small real work they rest on. The host (example/) sets each
// frame's input, gives objects their parents and loads the scenes that LoadScene asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class TextAsset { }

    public class Sprite { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x; this.y = y;
        }

        // The same direction with length 1; a vector too short to have a direction gives zero.
        public Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 1e-5f ? new Vector2(x / length, y / length) : new Vector2(0, 0);
            }
        }

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    }

    public enum KeyCode { E, Space }

    public static class Input
    {
        static KeyCode[] keys = new KeyCode[0];
        static float horizontal, vertical;

        // Host: the keys that go down this frame (a key the host presses is held for that frame
        // too) and the two axes.
        public static void SetFrame(KeyCode[] down, float horizontalAxis, float verticalAxis)
        {
            keys = down; horizontal = horizontalAxis; vertical = verticalAxis;
        }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Collider2D : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string name;
        public string tag = "Untagged";
        // Host: the object this one sits in; it is hidden while that one is.
        public GameObject parent;

        public GameObject(string name)
        {
            this.name = name;
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, whatever its access, on each script of this object. As
        // when the engine calls a script, an exception is written out and the other scripts go on.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try
                {
                    method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine($"error in {component.GetType().Name}.{methodName}: {e.InnerException.GetType().Name}");
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }
}

namespace UnityEngine.UIElements { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host: the build index that a script asked for this frame, or -1.
        public static int requested = -1;

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}
