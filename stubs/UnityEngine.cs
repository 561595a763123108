// Stand-in for the Unity engine, which is not rebuilt: only the members that the scripts in src/
// call, with Unity's names, plus Engine, the host's scene objects and frame loop, which is this
// stand-in's own. No renderer and no sound device: Application and AudioSource print what they do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            // A RectTransform takes the place of the Transform, as in Unity.
            if (typeof(Transform).IsAssignableFrom(typeof(T))) components.RemoveAll(c => c is Transform);
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) foreach (var behaviour in Behaviours()) behaviour.Message("OnEnable");
        }

        internal List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        // The host's click: like a button's event it reaches hidden objects too. A GameObject given to a
        // method that takes a component is passed as that component of it (a contact's Collider).
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in Behaviours())
                received |= behaviour.Message(methodName, value);
            if (!received) Console.WriteLine($"SendMessage {methodName} has no receiver!");
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Quaternion localRotation = Quaternion.Identity;

        /// <summary>Turns by z, then x, then y degrees about the local axes, as Unity does.</summary>
        public void Rotate(Vector3 eulers)
        {
            const float radians = MathF.PI / 180;
            localRotation *= Quaternion.CreateFromYawPitchRoll(eulers.y * radians, eulers.x * radians, eulers.z * radians);
        }
    }

    public class RectTransform : Transform { }

    public class Collider : Component { }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("plays " + clip.name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>Calls the method once so many seconds of scaled time have passed.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        /// <summary>Calls the method of that name if this script has one, as Unity calls its messages.</summary>
        internal bool Message(string methodName, object argument = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            var parameters = method.GetParameters();
            if (argument is GameObject o && parameters.Length == 1 && typeof(Component).IsAssignableFrom(parameters[0].ParameterType))
                argument = o.components.FirstOrDefault(parameters[0].ParameterType.IsInstanceOfType);
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { argument }, null);
            return true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Kept in a plain file, a key=value line each, beside the program.</summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('='))) prefs[pair[0]] = int.Parse(pair[1]);
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() => File.WriteAllLines(path, Prefs.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>The host's part, not a Unity name: the loaded objects, one frame, and unloading.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Start of new scripts, then Update, due Invokes and running tweens, on active objects.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var active = Objects.Where(o => o.activeSelf).SelectMany(o => o.Behaviours()).ToList();
            foreach (var behaviour in active.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Message("Start");
            }
            foreach (var behaviour in active.Where(b => b.gameObject.activeSelf)) behaviour.Message("Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                due.behaviour.Message(due.method);
            }
            LeanTween.Step(Time.deltaTime);
        }

        /// <summary>Drops every object, Invoke and tween, as loading a new scene does.</summary>
        public static void Unload()
        {
            Objects.Clear();
            invokes.Clear();
            LeanTween.Clear();
            QuitRequested = false;
        }
    }
}
