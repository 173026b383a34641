// Stand-in for the Unity engine (namespace UnityEngine): the engine, its renderer, sound and video
// are not here and are not rebuilt. It holds the types and members the game's scripts use, doing
// their work plainly on .NET: objects and components with their messages, frames, coroutines,
// time, input, saved PlayerPrefs, web requests and resources. EngineHost is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a && !b) || (a && ReferenceEquals(a, b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity accepts any Object here, but this stub casts the original to GameObject, so
        /// passing a component throws.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Transform t = ((GameObject)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        // Copies the object with its children and its components' public fields; references into
        // the copied tree point at the copies. The copy is active and gets Awake.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree((GameObject)original, null, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    for (Type t = from.GetType(); t != null; t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        {
                            // Only public fields are copied here. Unity also copies private fields
                            // marked SerializeField and gives the copy its own lists and
                            // serializable class instances, which are shared here.
                            if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The clone is always active here, while Unity keeps the original's active state, so
            // an inactive prefab gives an inactive clone in Unity.
            copy.SetActive(true);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, m_active = parent != null && from.m_active };
            to.transform.parent = parent;
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            foreach (Component c in from.m_components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                to.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.transform) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                return array;
            }
            return value;
        }

        // Done at the end of the frame.
        public static void Destroy(Object obj) { if (obj) EngineHost.s_toDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
        /// <summary>
        /// Empty here, whereas Unity keeps the object across scene loads; no scene load in this
        /// stub removes objects anyway.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            return EngineHost.s_objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.s_objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
        }

        /// <summary>
        /// Only Awake is sent here; Unity also sends OnEnable and OnDisable when the active state
        /// changes.
        /// </summary>
        public void SetActive(bool value)
        {
            m_active = value;
            EngineHost.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            EngineHost.SetSerializedDefaults(c);
            Attach(c);
            EngineHost.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components) if (c is T found) return found;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(m_components.OfType<T>());
                foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        /// <summary>
        /// A message that no component receives passes silently here, while Unity's default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_components.ToArray()) EngineHost.Call(c, methodName, value);
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, value);
            foreach (Transform child in transform) child.gameObject.BroadcastMessage(methodName, value);
        }

        /// <summary>
        /// Only an exact name matches here; Unity also accepts a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.s_objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// An undefined tag gives an empty array here, and so null from FindGameObjectWithTag,
        /// unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.s_objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool m_awoken, m_started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineHost.s_invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and returns a Coroutine; here
        /// it starts anyway and nothing is returned.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = Tuple.Create(this, routine);
            EngineHost.s_routines.Add(running);
            EngineHost.Step(running);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Keeps the world position and rotation, as the engine does.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null) value.m_children.Add(this);
                position = p;
                rotation = r;
            }
        }

        // The hierarchy carries positions by translation only: no scene here is rotated or scaled.
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.m_children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
        }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Degrees; z first, then x, then y, as the engine applies them.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Lerp(0, 1, t);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float n = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        // Equal when their dot product is near 1, as the engine compares.
        public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object other) { return other is Quaternion q && this == q; }
        public override int GetHashCode() { return x.GetHashCode() ^ w.GetHashCode(); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black { get { return new Color { a = 1 }; } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1.0f;
    }

    public enum KeyCode { None, Return, Escape, LeftArrow, RightArrow, LeftControl, RightControl }

    public static class Input
    {
        // Keys by their code; mouse buttons as -1 - button.
        static readonly HashSet<int> s_held = new HashSet<int>(), s_before = new HashSet<int>();
        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool held) { Set((int)key, held); }
        public static void SetMouseButton(int button, bool held) { Set(-1 - button, held); }
        static void Set(int code, bool held) { if (held) s_held.Add(code); else s_held.Remove(code); }

        public static bool GetKeyDown(KeyCode key) { return Down((int)key); }
        public static bool GetMouseButton(int button) { return s_held.Contains(-1 - button); }
        public static bool GetMouseButtonDown(int button) { return Down(-1 - button); }
        public static bool GetMouseButtonUp(int button) { return s_before.Contains(-1 - button) && !s_held.Contains(-1 - button); }
        public static bool anyKey { get { return s_held.Count > 0; } }
        public static bool anyKeyDown { get { return s_held.Any(Down); } }
        static bool Down(int code) { return s_held.Contains(code) && !s_before.Contains(code); }

        internal static void EndFrame()
        {
            s_before.Clear();
            s_before.UnionWith(s_held);
        }

        internal static void Reset()
        {
            s_held.Clear();
            EndFrame();
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, OSXWebPlayer, WindowsWebPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer unless the host assigns it, whereas Unity reports the real platform
        /// and allows no assignment.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool runInBackground;
        public static string loadedLevelName { get; internal set; } = "";

        public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // The first word of the UI culture's English name, so Spanish (Spain) gives
                // Spanish. A language outside this enum gives Unknown, while Unity knows many
                // more.
                string language = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(language, out SystemLanguage found) ? found : SystemLanguage.Unknown;
            }
        }

        // Scenes are not written: loading one only makes it the loaded scene.
        public static void LoadLevel(string name)
        {
            Debug.Log("Scene loaded: " + name);
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var loading = new AsyncOperation { m_scene = name };
            EngineHost.s_loading.Add(loading);
            return loading;
        }

        /// <summary>
        /// Unity ends the application here; this stub only sends OnApplicationQuit to every object
        /// and saves PlayerPrefs, and the program goes on running.
        /// </summary>
        public static void Quit()
        {
            EngineHost.SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only logged here; Unity opens the URL with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    // Loads its scene over two frames.
    public class AsyncOperation
    {
        internal string m_scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    // Kept in a file beside the running program, read back at the next start.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;
        static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (s_store == null) s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return s_store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.Ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.Strings[key] = value; }
        public static void DeleteAll() { s_store = new Store(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
        internal static void Reload() { s_store = null; }
    }

    public static class QualitySettings
    {
        static int s_level;
        /// <summary>
        /// The host assigns these here, whereas in Unity they are read-only and come from the
        /// project's quality settings.
        /// </summary>
        public static string[] names = new string[0];
        public static void SetQualityLevel(int index) { s_level = index; }
        public static int GetQualityLevel() { return s_level; }
    }

    // Read from the machine; the host may set them.
    public static class SystemInfo
    {
        const string DMI_MODEL = "/sys/devices/virtual/dmi/id/product_name";
        public static string deviceModel = File.Exists(DMI_MODEL) ? File.ReadAllText(DMI_MODEL).Trim() : Environment.MachineName;
        /// <summary>
        /// Memory available to the .NET runtime in MiB (8589934592 bytes shifted right by 20 gives
        /// 8192), which a container limit can lower. Unity reports the physical memory.
        /// </summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    // There is no video player: the movie is only logged.
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject found = GameObject.FindGameObjectWithTag("MainCamera");
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Always the whole screen here; in Unity it follows the camera's viewport rectangle, as do
        /// the conversions below.
        /// </summary>
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
    }

    // Fetches http(s) or file:// in the background; a coroutine yielding it waits until it is done.
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly Task<string> m_fetch;

        public WWW(string url)
        {
            m_fetch = Task.Run(() =>
            {
                var uri = new Uri(url);
                return uri.IsFile ? File.ReadAllText(uri.LocalPath) : s_client.GetStringAsync(uri).GetAwaiter().GetResult();
            });
        }

        public bool isDone { get { return m_fetch.IsCompleted; } }
        public string text { get { return m_fetch.IsCompletedSuccessfully ? m_fetch.Result : ""; } }
        public string error { get { return m_fetch.IsFaulted ? m_fetch.Exception.InnerException.Message : null; } }
    }

    // Text resources from the Resources folder beside the program.
    public static class Resources
    {
        /// <summary>
        /// Any file found is read as text into a TextAsset, so a path to an image or prefab gives
        /// text rather than the asset Unity loads. When several files share the name, the first one
        /// listed is taken.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            string found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            return found == null ? null : new TextAsset(File.ReadAllText(found)) { name = Path.GetFileName(path) };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class SkinnedMeshRenderer : Component
    {
        /// <summary>
        /// A plain field here, whereas Unity's material property gives this renderer its own copy
        /// of the material on first access.
        /// </summary>
        public Material material = new Material();
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        // The clips' names, given by the host; the first is the default one.
        public string[] clips = new string[0];
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        string m_playing;

        public AnimationState this[string name]
        {
            get
            {
                if (Array.IndexOf(clips, name) < 0) return null;
                if (!m_states.ContainsKey(name)) m_states[name] = new AnimationState { name = name };
                return m_states[name];
            }
        }

        /// <summary>
        /// Clips never end here, so this stays true once a clip has played; in Unity it turns false
        /// when a non-looping clip finishes.
        /// </summary>
        public bool isPlaying { get { return m_playing != null; } }
        public bool IsPlaying(string name) { return m_playing == name; }
        public bool Play() { return clips.Length > 0 && Play(clips[0]); }

        public bool Play(string animation)
        {
            if (this[animation] == null) return false;
            m_playing = animation;
            return true;
        }

        /// <summary>
        /// Switches at once here, with no blending over time as in Unity.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Linear between its keys.
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;
        /// <summary>
        /// Only sets the flag here: no sound plays and isPlaying never falls back to false, unlike
        /// Unity, where it does so when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    // Nothing is drawn; a button is pressed when the mouse goes down inside it.
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            // Unity's GUI.Button reports a click when the mouse is released over it, not when the
            // button goes down.
            return Input.GetMouseButtonDown(0) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
        }

        public static void Box(Rect position, string text) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // The host's part (the example and the tests): runs frames and empties the world.
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> s_invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly List<Tuple<MonoBehaviour, IEnumerator>> s_routines = new List<Tuple<MonoBehaviour, IEnumerator>>();
        internal static readonly List<AsyncOperation> s_loading = new List<AsyncOperation>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        // One frame: time, Start, Update, due Invokes, coroutines, LateUpdate, OnGUI, then the
        // deferred Destroys and scene loading.
        public static void Frame(float deltaTime = 1.0f / 60.0f)
        {
            // Time advances by the step given, 1/60 s unless the host passes another, not by the
            // real time between frames as in Unity.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            MonoBehaviour[] live = s_objects.SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b) && !b.m_started)
                {
                    b.m_started = true;
                    Call(b, "Start");
                }
            }
            SendToRunning(live, "Update");

            foreach (var due in s_invokes.Where(i => i.Item3 <= Time.time).ToArray())
            {
                s_invokes.Remove(due);
                if (due.Item1) Call(due.Item1, due.Item2);
            }

            foreach (var running in s_routines.ToArray())
            {
                object wait = running.Item2.Current;
                // Coroutines are dropped only when their behaviour is destroyed; Unity also stops
                // them when the object is deactivated.
                if (!running.Item1) s_routines.Remove(running);
                else if (!(wait is WWW www && !www.isDone) && !(wait is AsyncOperation op && !op.isDone)) Step(running);
            }

            SendToRunning(live, "LateUpdate");
            SendToRunning(live, "OnGUI");

            while (s_toDestroy.Count > 0)
            {
                Object obj = s_toDestroy[0];
                s_toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }

            foreach (AsyncOperation loading in s_loading.ToArray())
            {
                loading.progress = Math.Min(1.0f, loading.progress + 0.5f);
                if (loading.progress < 1.0f) continue;
                loading.isDone = true;
                Application.loadedLevelName = loading.m_scene;
                s_loading.Remove(loading);
            }

            Input.EndFrame();
        }

        // Empties the world, as at a new start; PlayerPrefs are read back from their file.
        public static void Reset()
        {
            foreach (GameObject g in s_objects)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_toDestroy.Clear();
            s_invokes.Clear();
            s_routines.Clear();
            s_loading.Clear();
            Time.time = 0;
            Time.timeScale = 1.0f;
            Input.Reset();
            Application.loadedLevelName = "";
            PlayerPrefs.Reload();
        }

        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static void SendToRunning(MonoBehaviour[] live, string message)
        {
            foreach (MonoBehaviour b in live) if (b.m_started && Runs(b)) Call(b, message);
        }

        internal static void SendToAll(string message, object value)
        {
            foreach (GameObject g in s_objects.ToArray()) g.SendMessage(message, value);
        }

        internal static void Step(Tuple<MonoBehaviour, IEnumerator> running)
        {
            bool more = false;
            try { more = running.Item2.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); }
            if (!more) s_routines.Remove(running);
        }

        // Messages are found by name, private ones too; an exception is logged and the frame goes on.
        internal static void Call(Component c, string message, object value = null)
        {
            var key = Tuple.Create(c.GetType(), message);
            if (!s_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                s_methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.m_components.ToArray())
            {
                if (c.m_awoken || !c) continue;
                c.m_awoken = true;
                Call(c, "Awake");
            }
            foreach (Transform child in g.transform) AwakeTree(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.m_components.ToArray()) DestroyNow(c);
                s_objects.Remove(g);
            }
            else
            {
                var c = (Component)obj;
                if (c.m_awoken) Call(c, "OnDestroy");
                c.gameObject.m_components.Remove(c);
            }
            obj.m_destroyed = true;
        }

        // Public fields start as the engine's serialization leaves them: strings empty, arrays
        // empty, and plain classes (curves, styles) new.
        internal static void SetSerializedDefaults(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                // Any such class with a parameterless constructor gets a new instance here, even
                // one Unity does not serialize, such as Dictionary, which Unity leaves null.
                if (f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }
}
