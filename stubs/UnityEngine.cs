// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members
// that the game's scripts, the start and the tests call, plus EngineLoop, which does what the
// player does with a loaded scene (Awake, OnEnable, Start, Update, OnDisable). The renderer is
// not rebuilt: Gizmos write what they would draw to standard output.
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

        /// <summary>
        /// This is only a null check here. Unity also gives false for an object that has been
        /// destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // This looks only at each object's own activeSelf, unlike Unity, which also skips
            // objects under an inactive parent.
            return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            activeSelf = true;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
                Activate(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This does not reach child objects, unlike Unity, where deactivating a parent also
        /// deactivates its children's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value)
                    Activate(behaviour);
                else if (behaviour.enabled)
                    EngineLoop.Call(behaviour, "OnDisable");
            }
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                EngineLoop.Call(behaviour, methodName);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }

        private static void Activate(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                EngineLoop.Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
                EngineLoop.Call(behaviour, "OnEnable");
        }
    }

    /// <summary>The player's loop over the loaded scene; this stand-in's own calls.</summary>
    public static class EngineLoop
    {
        /// <summary>One frame: Start on what has not started, Update on all, then time moves on.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                    Call(behaviour, "Update");
            }
            Time.time += Time.deltaTime;
        }

        /// <summary>Unloads the scene: OnDisable on what is active, then every object is gone.</summary>
        public static void Unload()
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
                gameObject.SetActive(false);
            GameObject.all.Clear();
        }

        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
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
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>The angle in degrees between two directions.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            double lengths = Math.Sqrt((double)(from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
            if (lengths < 1e-15)
                return 0;
            double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
        }

        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Rect
    {
        public float x, y, width, height;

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
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect and pivot are ignored here. Unity uses rect to pick the part of the texture the
            // sprite shows.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isStopped { get; private set; }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public class Light : Behaviour
    {
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine("Gizmos: solid cube at " + center + " size " + size);
        public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine("Gizmos: wire cube at " + center + " size " + size);
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>A fixed step of 1/64 s, which a float adds up without rounding.</summary>
        public static float deltaTime => 1f / 64;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static event System.Action quitting;

        /// <summary>
        /// This only raises quitting, and the process keeps running. In a built Unity player, the
        /// application then closes.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one "key TAB value" a line.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                            values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        private static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
