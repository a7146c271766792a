// Stand-in for the Unity engine, with only the members that src/ and the example call. It keeps
// the object tree with its active flags, components and messages, runs Awake, Start, Update,
// LateUpdate and coroutines one frame at a time when the host asks (Engine), and keeps PlayerPrefs
// in memory. Nothing is drawn: the example prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in, in place of the engine's player loop: the host hands it the
    /// scene builder, loads the scene and runs frames.
    /// </summary>
    public static class Engine
    {
        public static Action build;
        public static bool quit;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static KeyCode? keyUp;
        internal static bool loadPending;

        public static void Load()
        {
            roots.Clear();
            coroutines.Clear();
            build();
        }

        public static void ReleaseKey(KeyCode key)
        {
            keyUp = key;
        }

        /// <summary>
        /// Every object of the scene, active or not, level by level from the roots down.
        /// </summary>
        public static IEnumerable<GameObject> Objects()
        {
            var all = new List<GameObject>(roots);
            for (int i = 0; i < all.Count; i++)
            {
                all.AddRange(all[i].transform.children.Select(t => t.gameObject));
            }
            return all;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var live = Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var b in live.Where(b => b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in live.Where(b => b.isActiveAndEnabled))
            {
                Call(b, "Update", null);
            }
            // A coroutine resumes once what it yielded is ready, and stops with its object.
            foreach (var c in coroutines.ToList())
            {
                if (!c.Key.gameObject.activeInHierarchy || Ready(c.Value.Current) && !c.Value.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            foreach (var b in live.Where(b => b.isActiveAndEnabled))
            {
                Call(b, "LateUpdate", null);
            }
            keyUp = null;
            if (loadPending)
            {
                loadPending = false;
                Load();
            }
        }

        static bool Ready(object wait)
        {
            if (wait is WaitForSeconds seconds)
            {
                return Time.time >= seconds.until;
            }
            return !(wait is WWW www) || www.isDone;
        }

        /// <summary>
        /// Calls a script's method by name, with the value when it takes one. As in the engine, an
        /// exception in a script is logged and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour b, string name, object value)
        {
            var method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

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

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>
        /// Calls the method on every script of this object; an inactive object gets no messages.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (var b in GetComponents<MonoBehaviour>())
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Engine.roots.Remove(gameObject);
                mParent = value;
                value.children.Add(this);
            }
        }

        /// <summary>
        /// A direct child by name, active or not.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now; the frames resume it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            }
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1;

        public static Camera main
        {
            get { return Engine.Objects().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
        }

        /// <summary>
        /// World units are pixels here, so a world point is its own screen point.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Material
    {
        public Texture2D mainTexture;
    }

    /// <summary>
    /// A blank placeholder: only its name tells the textures apart.
    /// </summary>
    public class Texture2D
    {
        public string name;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        /// <summary>
        /// The unsigned angle between two directions in degrees, 0 when either is zero.
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            return (float)(Math.Atan2(Math.Abs(from.x * to.y - from.y * to.x), from.x * to.x + from.y * to.y) * 180 / Math.PI);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Rect(float x, float y, float width, float height);

    /// <summary>
    /// Keeps the Euler angles it was made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    /// <summary>
    /// Downloads for real; error is null once the download has succeeded.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> download;

        public WWW(string url)
        {
            download = client.GetStringAsync(url);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string data
        {
            get { return download.Result; }
        }

        public string error
        {
            get { return download.IsCompletedSuccessfully ? null : download.Exception?.GetBaseException().Message ?? "timed out"; }
        }

        public void Dispose()
        {
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.GetValueOrDefault(key, "");
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// The only scene is rebuilt through the host's builder once the frame ends.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.loadPending = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// True only in the frame after the host released the key.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keyUp == key;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

// StartAppBackPlugin.cs names this namespace and uses nothing from it.
namespace UnityEngine.UI
{
}
