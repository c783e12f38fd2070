// Stand-in for the Unity engine's core (objects, components, the frame loop, time, input, saves and
// scenes), with only the members the game's scripts and the other stand-ins call. Not Unity itself:
// there is no renderer; the host side (Host) builds scenes in code and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Objects register with Host when made, and the bool and == operators treat a destroyed
    /// object, or a component whose GameObject is destroyed, as null. Destroy only queues the
    /// object with a due time for Host to remove. Instantiate copies the source's live components
    /// member by member along with its children, records each original with its copy in a map,
    /// passes every copy with that map to Host.Remap, then awakes the active copied tree unless
    /// Host is building. Awake and Start run through Host.Call by name, and Invoke and coroutines
    /// go on Host lists.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => !(o is null) && o.Alive;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Host.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            // A child here marks its whole root tree as kept, while Unity applies
            // DontDestroyOnLoad only to root objects.
            go.transform.root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().ToArray();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            Transform t = copy is Component c ? c.transform : (copy as GameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyInto(map, parent);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values.ToList()) Host.Remap(o, map);
            copy.AwakeTree();
            return (T)map[original];
        }

        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keep, prefab;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            transform.Attach(parent);
            Host.objects.Add(this);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy =>
            activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !prefab && !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            if (value) AwakeTree();
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (type == typeof(RectTransform)) return transform.ToRect();
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Host.building && activeInHierarchy && c is MonoBehaviour m) m.DoAwake();
            return c;
        }

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

        internal void AwakeTree()
        {
            if (Host.building || !activeInHierarchy) return;
            foreach (GameObject g in Tree().ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) m.DoAwake();
        }

        internal GameObject CopyInto(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelfFlag = activeSelfFlag };
            map[this] = copy;
            copy.components.Clear();
            foreach (Component c in components.Where(c => !c.destroyed))
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour m) m.ResetLife();
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = null;
            copy.transform.Attach(parent);
            foreach (Transform child in transform.children) child.gameObject.CopyInto(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => !destroyed && gameObject != null && !gameObject.destroyed;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waiting;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void ResetLife() { awoken = started = false; }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake");
        }

        internal void DoStart()
        {
            started = true;
            Host.Call(this, "Start");
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation(this, methodName, time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation(this, methodName, time, repeatRate));
        public void CancelInvoke() => CancelInvoke(null);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i =>
            i.cancelled = i.cancelled || i.owner == (object)this && (methodName == null || i.method == methodName));
        public bool IsInvoking(string methodName) => Host.invokes.Any(i => i.owner == (object)this && i.method == methodName);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Host.Find(GetType(), methodName).Invoke(this, null));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public enum KeyCode { None, Escape, F, LeftShift, Space, Return }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static bool mouse;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// True whenever the key is in the pressed set, exactly as GetKeyDown, while Unity gives
        /// true only on the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Only button 0 can ever report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in prefs.json under Application.persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)))
                        values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll()
        {
            Values.Clear();
            System.IO.File.Delete(File);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed text, while Unity reads the version from the project settings.
        /// </summary>
        public static string version = "1.0";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "zombie-saves");
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        /// <summary>
        /// Prints the address instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() { Host.quit = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.active;
        public static void LoadScene(string name) { Host.pendingScene = Host.scenes.First(s => s.name == name); }
        public static void LoadScene(int buildIndex) { Host.pendingScene = Host.scenes.First(s => s.buildIndex == buildIndex); }
    }
}
