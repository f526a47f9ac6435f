// Stand-in for the Unity engine's player loop and its services (Time, Input, Screen, Application,
// Debug, PlayerPrefs, Resources, SceneManager), written for this project. The host program steps
// the frames through EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum KeyCode
    {
        C, V, X, Z
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool held;
        internal static bool wasHeld;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// Only the left button is tracked, so any other button number always gives false here,
        /// though Unity reports the right and middle buttons as well.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        /// <summary>
        /// The full flag is ignored; Unity would also switch fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Nothing reads this value; frames advance only when the host calls Step, whereas Unity
        /// uses it to cap the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        /// <summary>
        /// Draws nothing; Unity shows the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory only and are emptied by EngineHost.Reset, whereas Unity writes
        /// them to disk so they outlast the run.
        /// </summary>
        internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/name.xml beside the build.
        public static Object Load(string path)
        {
            // Any other asset type cannot be loaded and every result is a TextAsset, whereas Unity
            // also loads sprites, clips and other assets from its Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (!File.Exists(file))
            {
                return null;
            }
            return new TextAsset { text = File.ReadAllText(file) };
        }
    }

    // The player loop: objects, components in creation order, coroutines, destroys and scene loads.
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> ordered = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static int deferAwake;
        static List<Component> pendingAwake = new List<Component>();
        internal static Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static string sceneName = "";
        internal static int sceneIndex = -1;
        internal static string pendingScene;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message such as Awake or OnTriggerEnter2D; an exception is logged as in the engine.
        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Added(Component c)
        {
            if (deferAwake > 0)
            {
                pendingAwake.Add(c);
            }
            else if (c.go.activeInHierarchy)
            {
                Awake(c);
            }
        }

        static void Awake(Component c)
        {
            if (!c.awoken && !c.destroyed)
            {
                c.awoken = true;
                if (c is MonoBehaviour)
                {
                    Call(c, "Awake");
                }
            }
        }

        internal static void AwakePending()
        {
            if (deferAwake > 0)
            {
                return;
            }
            List<Component> list = pendingAwake;
            pendingAwake = new List<Component>();
            foreach (Component c in list)
            {
                if (c.go.activeInHierarchy)
                {
                    Awake(c);
                }
            }
        }

        internal static void Activated(GameObject go)
        {
            foreach (Component c in Tree(go).SelectMany(g => g.components).ToList())
            {
                if (!c.awoken && c.go.activeInHierarchy)
                {
                    if (deferAwake > 0)
                    {
                        pendingAwake.Add(c);
                    }
                    else
                    {
                        Awake(c);
                    }
                }
            }
        }

        // A deactivated object's coroutines end, as in the engine.
        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.tf.children.ToList())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        // Swaps an object's Transform for a RectTransform, as a UI component requires.
        internal static void MakeRect(GameObject go)
        {
            Transform old = go.tf;
            RectTransform rt = new RectTransform();
            rt.go = go;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parent_ = old.parent_;
            rt.children = old.children;
            if (old.parent_ != null)
            {
                int i = old.parent_.children.IndexOf(old);
                old.parent_.children[i] = rt;
            }
            foreach (Transform child in rt.children)
            {
                child.parent_ = rt;
            }
            go.components[go.components.IndexOf(old)] = rt;
            go.tf = rt;
        }

        internal static bool Live(Component c)
        {
            return !c.destroyed && c.awoken && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled_);
        }

        internal static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                co.done = true;
                return;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            co.waiting = y;
            co.frame = Time.frameCount;
            if (y is WaitForSeconds w)
            {
                co.resumeAt = Time.time + w.seconds;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Component c in ordered.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.coroutines.Count == 0)
                {
                    continue;
                }
                foreach (Coroutine co in mb.coroutines.ToList())
                {
                    if (co.done || mb.destroyed)
                    {
                        continue;
                    }
                    object w = co.waiting;
                    bool ready = endOfFrame ? w is WaitForEndOfFrame
                        : w is WaitForSeconds ? Time.time >= co.resumeAt && co.frame < Time.frameCount
                        : !(w is WaitForEndOfFrame) && co.frame < Time.frameCount;
                    if (ready)
                    {
                        Advance(co);
                    }
                }
                mb.coroutines.RemoveAll(co => co.done);
            }
        }

        internal static void Step()
        {
            Time.frameCount++;
            // Every frame lasts a fixed 1/60 s times timeScale, so at timeScale 0.5 deltaTime is
            // 1/120 s whatever the real time taken; Unity measures the actual frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            List<Component> snapshot = ordered.ToList();
            foreach (Component c in snapshot)
            {
                if (c is MonoBehaviour && !c.started && Live(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            // Physics gets a single step of deltaTime per frame, while Unity steps it in slices of
            // fixedDeltaTime, several or none per frame.
            Physics2D.Step(Time.deltaTime);
            EventSystem.Process();
            foreach (Component c in snapshot)
            {
                if (c is MonoBehaviour && c.started && Live(c))
                {
                    // Only Start and Update are sent in this loop; a script's LateUpdate or
                    // FixedUpdate is never called here, unlike Unity.
                    Call(c, "Update");
                }
            }
            RunCoroutines(false);
            RunCoroutines(true);
            FlushDestroys();
            Input.wasHeld = Input.held;
            Input.keys.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        internal static void FlushDestroys()
        {
            List<Object> list = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (Object o in list)
            {
                if (o is GameObject go)
                {
                    go.tf.parent_?.children.Remove(go.tf);
                    go.tf.parent_ = null;
                    foreach (GameObject g in Tree(go).ToList())
                    {
                        Remove(g);
                    }
                }
                else if (o is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    ordered.Remove(c);
                }
            }
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                ordered.Remove(c);
            }
        }

        // Unloads every object not kept with DontDestroyOnLoad and builds the scene.
        internal static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var scene))
            {
                Debug.LogError("scene '" + name + "' is not in this host");
                return;
            }
            foreach (GameObject g in objects.ToList())
            {
                if (!g.tf.root.gameObject.keep)
                {
                    // Objects unloaded here get no OnDisable or OnDestroy message, which Unity
                    // would send.
                    Remove(g);
                }
            }
            sceneName = name;
            sceneIndex = scene.index;
            deferAwake++;
            try
            {
                scene.build();
            }
            finally
            {
                deferAwake--;
            }
            AwakePending();
        }
    }

    // What the host program does: registers scene builders, makes prefabs, sets input, steps frames.
    public static class EngineHost
    {
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            Engine.scenes[name] = (buildIndex, build);
        }

        public static void LoadScene(string name) { Engine.LoadNow(name); }
        public static string ActiveScene { get { return Engine.sceneName; } }

        // An object that belongs to no scene and never runs; Instantiate makes live copies.
        public static GameObject Prefab(string name, params Type[] types)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            foreach (Type t in types)
            {
                go.AddComponent(t);
            }
            return go;
        }

        public static void SetPointer(float x, float y, bool held)
        {
            Input.pointer = new Vector3(x, y, 0);
            Input.held = held;
        }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }
        public static void Step() { Engine.Step(); }
        public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(g => g.activeInHierarchy).ToList(); } }
        public static IDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

        // Empties the world for a fresh run: objects, prefs, time and input.
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects.Where(g => g.tf.parent == null).ToList())
            {
                Object.Destroy(g);
            }
            Engine.FlushDestroys();
            Engine.pendingScene = null;
            PlayerPrefs.values.Clear();
            Time.timeScale = 1f;
            Time.time = 0;
            Input.held = Input.wasHeld = false;
            Input.keys.Clear();
            Random.rng = new System.Random(0);
            EventSystem.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = "#" + sceneBuildIndex;
            foreach (var pair in Engine.scenes)
            {
                if (pair.Value.index == sceneBuildIndex)
                {
                    Engine.pendingScene = pair.Key;
                }
            }
        }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
    }
}
