// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not
// Unity itself: only the members that src/ calls, plus a scene and its frames (Engine) that the
// example and the tests drive in the engine's place. Physics, rendering and rotation are not
// rebuilt: nothing in src/ turns an object, so Translate moves along the world's axes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene and its frames: Awake and Start once, then Update, the coroutines that are
    /// due, and LateUpdate, for the behaviours of the active objects in the scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double now;

        public static IReadOnlyList<GameObject> objects => scene;

        /// <summary>Loads an empty scene; static fields keep their values, as in Unity.</summary>
        public static void NewScene()
        {
            foreach (GameObject go in scene)
                go.inScene = false;
            scene.Clear();
            coroutines.Clear();
            now = 0;
        }

        /// <summary>Makes an object outside the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name, string tag = "Untagged")
        {
            GameObject prefab = new GameObject(name) { tag = tag };
            Remove(prefab);
            return prefab;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            // Awake waits for the next Frame here, while Unity calls it as soon as a component is
            // added or its object is instantiated.
            Each(b => !b.awoken, b => { b.awoken = true; Call(b, "Awake"); });
            Each(b => !b.started, b => { b.started = true; Call(b, "Start"); });
            Each(b => b.started, b => Call(b, "Update"));
            foreach (var c in coroutines.ToArray())
            {
                if (c.at <= now)
                {
                    coroutines.Remove(c);
                    if (c.owner.gameObject.live)
                        Step(c.owner, c.routine);
                }
            }
            Each(b => b.started, b => Call(b, "LateUpdate"));
        }

        static void Each(Predicate<MonoBehaviour> when, Action<MonoBehaviour> act)
        {
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && go.live && when(b))
                        act(b);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // Unity calls its messages by name, private methods too.
        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Add(GameObject go)
        {
            scene.Add(go);
            go.inScene = true;
        }

        internal static void Remove(GameObject go)
        {
            scene.Remove(go);
            go.inScene = false;
        }
    }

    public class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy();
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = (copy as GameObject ?? (copy as Component).gameObject).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        // src/ destroys only whole objects.
        public static void Destroy(Object obj)
        {
            // Removal is immediate here; Unity destroys the object only at the end of the current
            // frame.
            Engine.Remove((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in Engine.scene)
                if (go.activeSelf && go.GetComponent<T>() != null)
                    return go.GetComponent<T>();
            return null;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool live => inScene && activeSelf;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>Calls the named method on every script of this object, as contacts arrive.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b)
                    Engine.Call(b, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.Find(go => go.activeSelf && go.tag == tag);
        }

        // A copy in the scene, with the components' field values.
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                if (c is Transform)
                    continue;
                // The clone keeps the original's awoken and started flags, so copying an object
                // already running in the scene skips Awake and Start, which Unity runs on every
                // instantiated copy.
                Component clone = (Component)c.MemberwiseCopy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(float x, float y, float z)
        {
            position = position + new Vector3(x, y, z);
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        // Positions here are world positions, so a parent changes nothing that the scripts read.
        public void SetParent(Transform parent)
        {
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

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class Camera : Component { }

    public class ParticleSystem : Component { }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true here once set; in Unity it turns false when the clip ends or
            // Stop is called.
            isPlaying = true;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        // The device's tilt, set by the example or a test.
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard output, where a test counts them; Unity sends them to its
            // own console and log.
            Console.WriteLine(message);
        }
    }

    /// <summary>Values kept by key, in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded; a maximum not above the minimum gives the minimum.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    // DriveCar names this namespace and calls nothing in it.
    public static class SceneManager { }
}
