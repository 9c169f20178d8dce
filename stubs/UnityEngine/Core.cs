// Stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that the
// scripts in src/ use, each written from its callers, so that they run outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Copies the object and its components with their public field values; a field that points
        // at the original object or one of its components points at the copy's own.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            var parts = original.components;
            for (int i = 1; i < parts.Count; i++)
                copy.components.Add((Component)Activator.CreateInstance(parts[i].GetType()));
            for (int i = 0; i < parts.Count; i++)
                foreach (var field in parts[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(parts[i]);
                    if (value == original)
                        value = copy;
                    else if (value is Component part && part.gameObject == original)
                        value = copy.components[parts.IndexOf(part)];
                    field.SetValue(copy.components[i], value);
                }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.objects.Add(copy);
            return copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // There is no hierarchy: an object is active in it when it is active itself.
        public bool activeInHierarchy => activeSelf;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    // No rotation is applied: a rotation is only carried from one object to another.
    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    // The device's storage, in memory for the program's life.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => saved.TryGetValue(key, out var value) ? (T)value : defaultValue;
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    // The host sets the touch before each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held, pressed;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButton(int button) => button == 0 && held;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    // A named placeholder: there is no art.
    public class Material
    {
        public string name;

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            if (!mute)
                Console.WriteLine(gameObject.name + " plays");
        }
    }
}
