// A plain stand-in for Unity's engine, not Unity: only the UnityEngine and TMPro members that
// src/ calls, so that the scripts build and run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { }

    public class Object
    {
        public string name;
        internal virtual bool Gone => false;

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => o is null || o.Gone;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            // Components are copied shallowly, so a field that pointed at the original's own parts
            // still does, where Unity points such references at the copy.
            foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Engine.Spawn(copy);
        }

        /// <summary>
        /// Destroy marks the object at once, so it already equals null in the same frame, while
        /// Unity delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.destroyed = true;
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new();
        internal bool destroyed, kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        internal override bool Gone => destroyed;
        public Transform transform => (Transform)components[0];
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    // A blank placeholder that has only a name.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class BoxCollider2D : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // The host sets the axes and the buttons that went down; those are cleared after each frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> buttonsDown = new();
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step in this stub; in Unity deltaTime is the measured length of the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers how each scene is built.
        public static readonly Dictionary<string, Action> scenes = new();
        public static string activeScene { get; internal set; }
        internal static string next;

        public static void LoadScene(string sceneName) => next = sceneName;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
