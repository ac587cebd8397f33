// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the
// game's scripts call, plus Engine, the frame loop that the example drives as the engine would
// (Awake, Start, Update, coroutines, time, 2D physics). What a player would see and hear is printed.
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
        internal bool m_destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.m_destroyed;
        }

        /// <summary>
        /// Destroy takes effect at once here: the object, its children and their components are
        /// marked destroyed and leave the scene list during this call. Unity waits until after the
        /// current frame's Update loop. No OnDestroy is called here, and a destroyed component
        /// stays in its object's component list.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
                foreach (GameObject part in Engine.Hierarchy(go))
                {
                    part.m_components.ForEach(c => c.m_destroyed = true);
                    part.m_destroyed = true;
                    Engine.s_objects.Remove(part);
                }
            }
            o.m_destroyed = true;
        }

        // Copies the object whole, children and components, with the references among them pointed at
        // the copy; list fields become lists of their own.
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, null, copies);
            foreach (Component c in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                foreach (FieldInfo field in Engine.ScriptFields(c.GetType()))
                {
                    object value = field.GetValue(c), mapped;
                    if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList own = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                            own.Add(item != null && copies.TryGetValue(item, out mapped) ? mapped : item);
                        field.SetValue(c, own);
                    }
                    else if (value != null && copies.TryGetValue(value, out mapped))
                        field.SetValue(c, mapped);
                }
            }
            copy.name = original.name + "(Clone)";
            Engine.AwakeAll();
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject go = new GameObject(original.name) { m_active = original.m_active, tag = original.tag, layer = original.layer };
            copies[original] = go;
            copies[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.m_components.Skip(1))
            {
                // Every field is copied here, private ones included. Unity's Instantiate copies
                // only serialized fields and leaves the others at their initial values.
                Component copy = (Component)c.MemberwiseClone();
                copy.m_gameObject = go;
                MonoBehaviour script = copy as MonoBehaviour;
                if (script != null)
                {
                    script.m_awoken = script.m_started = false;
                    script.m_coroutines = new List<MonoBehaviour.Routine>();
                }
                go.m_components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.m_children)
                Copy(child.gameObject, go.transform, copies);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { m_gameObject = this };
            m_components.Add(transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is called on activation here. Unity also calls OnEnable on activation and
        /// OnDisable on deactivation, and stops the object's coroutines when it is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = m_active;
            m_active = value;
            if (value && !wasActive)
                Engine.AwakeAll();
        }

        public T GetComponent<T>() where T : class
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        // Public list fields start as empty lists, as the engine's serializer leaves them.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { m_gameObject = this };
            foreach (FieldInfo field in Engine.ScriptFields(typeof(T)))
                if (field.IsPublic && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(c) == null)
                    field.SetValue(c, Activator.CreateInstance(field.FieldType));
            m_components.Add(c);
            Engine.AwakeAll();
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.s_objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        // Calls the method of that name, private or not, on each script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            // A script without the method is skipped silently, whereas Unity's default SendMessage
            // logs an error when no script on the object receives it.
            foreach (MonoBehaviour script in m_components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return m_gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public string name;
            public IEnumerator body;
            public float resumeAt;
            public bool stopped;
        }

        internal bool m_awoken, m_started;
        internal List<Routine> m_coroutines = new List<Routine>();

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Start(new Routine { name = methodName, body = (IEnumerator)method.Invoke(this, null) });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Start(new Routine { body = routine });
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine routine in m_coroutines.Where(r => r.name == methodName))
                routine.stopped = true;
        }

        // Runs to the first yield at once, as the engine does.
        private void Start(Routine routine)
        {
            m_coroutines.Add(routine);
            Resume(routine);
        }

        private void Resume(Routine routine)
        {
            if (!routine.body.MoveNext() || routine.stopped)
            {
                routine.stopped = true;
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator, waits
            // only one frame: resumeAt lands half a frame ahead, so the next Step resumes it.
            // Unity would run a yielded IEnumerator to its end before going on.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait != null ? wait.m_seconds : Time.deltaTime / 2);
        }

        internal void RunCoroutines()
        {
            foreach (Routine routine in m_coroutines.ToList())
                if (!routine.stopped && Time.time >= routine.resumeAt)
                    Resume(routine);
            m_coroutines.RemoveAll(r => r.stopped);
        }
    }

    public class Transform : Component
    {
        private Vector3 m_localScale = new Vector3(1, 1, 1);
        private Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        // A new parent keeps the world place, turn and size, as the engine does.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 p = position, e = eulerAngles, s = lossyScale;
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.m_children.Add(this);
                position = p;
                eulerAngles = e;
                localScale = value == null ? s : Divide(s, value.lossyScale);
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : Divide(Turn(value - m_parent.position, -m_parent.eulerAngles.z), m_parent.lossyScale); }
        }

        public Vector3 eulerAngles
        {
            get { return m_parent == null ? localEulerAngles : m_parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = m_parent == null ? value : value - m_parent.eulerAngles; }
        }

        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Multiply(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return Turn(direction, eulerAngles.z);
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            return position + Turn(Multiply(lossyScale, point), eulerAngles.z);
        }

        /// <summary>
        /// Only the z angle is used, so turns about x or y are ignored, unlike Unity's full 3D
        /// rotations.
        /// </summary>
        private static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }

        private static Vector3 Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>
        /// Prints only x and y, while Unity's Vector3.ToString also prints z.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", x, y);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        // The max is left out; a max below the min counts down towards it.
        public static int Range(int min, int max) { return min + (int)Math.Floor(s_random.NextDouble() * (max - min)); }
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, while Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return 1 / 60f; } }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public class WaitForSeconds
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public static class Input
    {
        private static bool s_held, s_down, s_up;
        private static KeyCode? s_key;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
        public static bool GetKeyDown(KeyCode key) { return s_key == key; }

        // The example's part: the finger goes "down", "move"s or goes "up" at a screen point, or a key
        // is pressed, for the next frame.
        public static void Touch(string phase, float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            s_down = phase == "down";
            s_up = phase == "up";
            s_held = s_down || (s_held && !s_up);
        }

        public static void PressKey(KeyCode key) { s_key = key; }

        internal static void EndFrame()
        {
            s_down = s_up = false;
            s_key = null;
        }
    }

    public static class Application
    {
        private static readonly byte[] s_blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        private static string s_screenshot;

        public static int targetFrameRate;
        public static string persistentDataPath;

        // The example's part: it stops once the game quits.
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            PlayerPrefs.Save();
            hasQuit = true;
            Debug.Log("[app] quit");
        }

        public static void OpenURL(string url) { Debug.Log("[open] " + url); }

        // The image is written at the end of the frame, once it is drawn.
        public static void CaptureScreenshot(string filename)
        {
            s_screenshot = filename;
        }

        // Writes a blank placeholder image: there is no renderer.
        internal static void EndFrame()
        {
            if (s_screenshot == null)
                return;
            File.WriteAllBytes(Path.Combine(persistentDataPath, s_screenshot), s_blankPng);
            Debug.Log("[screenshot] " + s_screenshot);
            s_screenshot = null;
        }
    }

    // Kept in a file in persistentDataPath, so progress survives a restart.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> s_values = new Dictionary<string, int>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            s_values = !File.Exists(FilePath) ? new Dictionary<string, int>()
                : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static int GetInt(string key) { int value; return s_values.TryGetValue(key, out value) ? value : 0; }
        public static void SetInt(string key, int value) { s_values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(FilePath, s_values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return s_assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        // The example's part: an object it made becomes a prefab, out of the scene, found by its name.
        public static void Add(GameObject prefab)
        {
            foreach (GameObject part in Engine.Hierarchy(prefab))
                Engine.s_objects.Remove(part);
            s_assets[prefab.name] = prefab;
        }

        internal static void Clear() { s_assets.Clear(); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + clip.name); }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        private int m_particles;

        public void Emit(int count)
        {
            m_particles += count;
            Debug.Log("[fx] " + name + ": " + m_particles + " particles");
        }

        public void Clear() { m_particles = 0; }
        public void Play() { Debug.Log("[fx] " + name + " plays"); }
    }

    // The frame loop, as the engine runs it: the example loads a scene, then plays frames.
    public static class Engine
    {
        internal static List<GameObject> s_objects = new List<GameObject>();
        private static bool s_loading;

        public static IEnumerable<GameObject> activeObjects { get { return s_objects.Where(go => go.activeInHierarchy).ToList(); } }

        // Clears what was loaded before, then builds the scene: Awake waits for the scene to be whole.
        public static void Load(string dataPath, Action build)
        {
            s_objects.ToList().ForEach(Object.Destroy);
            Resources.Clear();
            Time.time = 0;
            Application.hasQuit = false;
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
            s_loading = true;
            build();
            s_loading = false;
            AwakeAll();
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds * 60); frame > 0 && !Application.hasQuit; frame--)
                Step();
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            Physics2D.Simulate(Time.deltaTime);
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts.Where(s => !s.m_started).ToList())
            {
                script.m_started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in scripts)
                if (script.enabled && script.gameObject.activeInHierarchy)
                    Call(script, "Update", null);
            // Coroutines run only for enabled scripts on active objects, so disabling a script
            // pauses its coroutines here, while Unity keeps a disabled script's coroutines
            // running.
            foreach (MonoBehaviour script in Scripts())
                script.RunCoroutines();
            Application.EndFrame();
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Scripts()
        {
            return activeObjects.SelectMany(go => go.m_components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
        }

        internal static void AwakeAll()
        {
            if (s_loading)
                return;
            foreach (MonoBehaviour script in activeObjects.SelectMany(go => go.m_components.OfType<MonoBehaviour>()).ToList())
            {
                if (script.m_awoken)
                    continue;
                script.m_awoken = true;
                Call(script, "Awake", null);
            }
        }

        internal static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            return new[] { go }.Concat(go.transform.m_children.ToList().SelectMany(child => Hierarchy(child.gameObject)));
        }

        // The fields of a script or a component of the engine's, not those of the engine's own base types.
        internal static IEnumerable<FieldInfo> ScriptFields(Type type)
        {
            for (; type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }
    }
}
