// Stand-in for the part of the Unity engine that runs a game: the host side that the example and
// the tests drive. It registers scene builders, keeps prefabs out of the scene, runs one frame at a
// time (physics contacts, Start, Update, Invoke, coroutines, destruction, scene loads) and presses
// keys. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, repeat;
            internal bool cancelled;
            internal Invocation(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner; this.method = method; at = Time.time + time; this.repeat = repeat;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Scene> scenes = new List<Scene>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static Scene active;
        internal static Scene? pendingScene;
        internal static bool building, quit;

        /// <summary>True once the game called Application.Quit.</summary>
        public static bool QuitRequested => quit;

        /// <summary>Drops every object, scene, timer and key, as at the start of a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            scenes.Clear(); builders.Clear(); contacts.Clear();
            active = default; pendingScene = null; quit = false;
            Time.timeScale = 1; Time.time = Time.unscaledTime = Time.deltaTime = 0;
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.Add(new Scene { name = name, buildIndex = buildIndex });
            builders[name] = build;
        }

        /// <summary>Keeps the object out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void Click(Vector3 mousePosition)
        {
            Input.mouse = true;
            Input.mousePosition = mousePosition;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

        static IEnumerable<MonoBehaviour> Running() => Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.enabled && m.Alive);

        /// <summary>Runs one frame; input (a click, say) runs in it before the scripts' Update, as the EventSystem's does.</summary>
        public static void Frame(float seconds, Action input = null)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            // Physics contacts are checked once per frame, at the frame's own step, unlike Unity,
            // which runs physics on a fixed timestep that can run several times or not at all in
            // one frame.
            Physics.Contacts(ref contacts);
            foreach (MonoBehaviour m in Running()) if (!m.started && m.awoken && m.isActiveAndEnabled && m.Alive) m.DoStart();
            input?.Invoke();
            // Only Update is sent each frame: this stub sends no FixedUpdate or LateUpdate, which
            // Unity does.
            foreach (MonoBehaviour m in Running()) if (m.started && m.isActiveAndEnabled && m.Alive) Call(m, "Update");
            foreach (AI.NavMeshAgent agent in Object.FindObjectsOfType<AI.NavMeshAgent>()) agent.Move();
            foreach (Invocation i in invokes.ToList())
            {
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.cancelled || Time.time < i.at) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.at += i.repeat;
                Call(i.owner, i.method);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                // A download blocks the whole frame until it ends or the wait times out, unlike
                // Unity, where frames go on while a WWW loads.
                if (co.waiting is WWW www) www.Wait();
                bool ready = co.waiting is WaitForSeconds ? Time.time >= co.resumeAt
                    : co.waiting is Coroutine inner ? inner.done
                    : !(co.waiting is WWW w) || w.isDone;
                if (ready && !co.done) Step(co);
            }
            Input.pressed.Clear();
            Input.mouse = false;
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                Kill(d.obj);
            }
            if (pendingScene is Scene next) Load(next);
        }

        static void Load(Scene next)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keep).ToList()) Kill(g);
            active = next;
            building = true;
            int first = objects.Count;
            try { builders[next.name](); }
            finally { building = false; }
            foreach (GameObject g in objects.Skip(first).ToList()) if (g.InScene) g.AwakeTree();
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (GameObject t in g.Tree().ToList())
                {
                    t.destroyed = true;
                    t.components.ForEach(c => c.destroyed = true);
                    objects.Remove(t);
                }
                g.transform.Attach(null);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            invokes.RemoveAll(i => !i.owner);
            coroutines.RemoveAll(co => !co.owner);
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                co.waiting = co.routine.Current;
                if (co.waiting is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
            }
            catch (Exception e)
            {
                co.done = true;
                coroutines.Remove(co);
                Debug.LogError(e.InnerException ?? e);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's message method by name; an exception is printed and play goes on, as in Unity.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = arg == null ? Find(target.GetType(), name)
                : target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) Call(m, name, arg);
        }

        /// <summary>Points the copies' references to objects inside the copied tree at their copies.</summary>
        internal static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object copy)) f.SetValue(o, copy);
                    else if (f.GetValue(o) is Object[] array && array.Any(a => a is object && map.ContainsKey(a)))
                    {
                        var copyArray = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] is object && map.TryGetValue(array[i], out Object c)) copyArray[i] = c;
                        f.SetValue(o, copyArray);
                    }
                }
        }
    }
}
