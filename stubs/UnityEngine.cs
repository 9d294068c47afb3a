// Stand-in for the Unity engine, which can't run here: only the members that the scripts in src/
// call, plus the player loop and the build's scene list that the start in example/ drives.
// Nothing is rendered, simulated or heard; the objects, the loop and the prefs are real.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A new object belongs to the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public IEnumerable<Component> Components { get { return components; } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
                PlayerLoop.Send(component, methodName, value);
        }

        /// <summary>
        /// Only an active object of the loaded scene is found; null otherwise.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            PlayerLoop.destroyed.Add(obj);
        }

        /// <summary>
        /// Calls the method once that much scaled time has passed, never inside this frame.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Call { target = this, method = methodName, due = Time.time + time, frame = Time.frameCount });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        /// <summary>
        /// Adds to the rotation; each angle is kept within 0 to 360, as eulerAngles reads it.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + xAngle), Wrap(eulerAngles.y + yAngle), Wrap(eulerAngles.z + zAngle));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }

    public class Collider : Component
    {
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Material
    {
        public string name;

        public Material(string name)
        {
            this.name = name;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static double time;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        /// <summary>
        /// The keys that went up, set by the start for one frame.
        /// </summary>
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, one key=value a line: Save writes it and
    /// the first read loads it.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        public static IDictionary<string, int> values
        {
            get
            {
                return prefs ??= File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        /// <summary>
        /// The program ends after this frame.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.quitting = true;
        }

        /// <summary>
        /// There is no browser here: the address is written out.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// The stand-in's own player loop, driven by the start. Awake runs when a component is added,
    /// or once a loading scene is complete; Start once before the first Update of an active
    /// object; then Update on active objects, the Invokes that are due, and at the end of the
    /// frame Destroy and a scene load. An exception in a script is written out and the loop goes
    /// on, as the engine's console does.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public int frame;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quitting;
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static int sceneToLoad = -1;
        static List<MonoBehaviour> toAwake;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The engine as at launch, with the first scene of the build loaded.
        /// </summary>
        public static void Boot()
        {
            Time.timeScale = 1;
            Time.time = 0;
            Time.frameCount = 0;
            AudioListener.pause = false;
            quitting = false;
            Load(0);
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (toAwake != null)
                    toAwake.Add(behaviour);
                else
                    Send(behaviour, "Awake");
            }
        }

        static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            destroyed.Clear();
            RenderSettings.skybox = null;
            scene = SceneManager.buildSettings[index].name;
            toAwake = new List<MonoBehaviour>();
            SceneManager.buildSettings[index].build();
            var awake = toAwake;
            toAwake = null;
            foreach (var behaviour in awake)
                Send(behaviour, "Awake");
            StartPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
        }

        static void StartPending()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        /// <summary>
        /// One frame of 1/60 s; input is the frame's UI event, key or contact, if any.
        /// </summary>
        public static void Frame(Action input)
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            StartPending();
            input?.Invoke();
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
                Send(behaviour, "Update");
            foreach (var call in invokes.Where(c => c.frame < Time.frameCount && c.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.target.gameObject))
                    Send(call.target, call.method);
            }
            Input.keysUp.Clear();
            objects.RemoveAll(destroyed.Contains);
            invokes.RemoveAll(c => destroyed.Contains(c.target.gameObject));
            destroyed.Clear();
            if (sceneToLoad >= 0)
            {
                var index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
        }

        /// <summary>
        /// Calls the method of that name, private ones too, if the component has it.
        /// </summary>
        public static void Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return;
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key.Item1 + "." + method);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scenes of the build by build index, added by the start: scenes are built in code
        /// here, not loaded from engine files.
        /// </summary>
        public static readonly List<(string name, Action build)> buildSettings = new List<(string, Action)>();

        /// <summary>
        /// The loaded scene is replaced at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.sceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(buildSettings.FindIndex(s => s.name == sceneName));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Scrollbar : Component
    {
    }
}
