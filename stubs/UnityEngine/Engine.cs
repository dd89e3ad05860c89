// Stand-in for the Unity engine's player loop, scenes, time, input, saved values and the
// application. The host lists the scenes with the code that builds them and runs the frames;
// what a player would see or hear is printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static AsyncOperation pending;
        internal static int activeScene;
        internal static double now;

        internal static void Print(string line) => Console.WriteLine(line);

        // Keeps a host-built object out of the running scene, as a prefab.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree())
                objects.Remove(g);
            return prefab;
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
            Frame();
        }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToList())
                Kill(g);
            scenes.Clear();
            invokes.Clear();
            doomed.Clear();
            pending = null;
            now = 0;
            quit = false;
            Time.timeScale = 1;
            AudioListener.pause = false;
            PlayerPrefs.DeleteAll();
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            List<MonoBehaviour> running = Running().ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in running.Where(IsRunning))
                Call(b, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target)
                    Call(invoke.target, invoke.method);
            }
            foreach (MonoBehaviour b in running.Where(IsRunning))
                Call(b, "LateUpdate");
            foreach (Object o in doomed.ToList())
                Kill(o);
            doomed.Clear();
            keys.Clear();
            if (pending != null && pending.allowSceneActivation)
                Load(pending.buildIndex);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(IsRunning);

        static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Load(int buildIndex)
        {
            pending = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                Kill(g);
            activeScene = buildIndex;
            Print("scene " + scenes[buildIndex].name);
            scenes[buildIndex].build();
            Awake(objects.SelectMany(g => g.components));
        }

        internal static void Awake(IEnumerable<Component> components)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        internal static void Kill(Object o)
        {
            // Only a GameObject is removed: a component passed to Destroy or DestroyImmediate
            // keeps running, and no OnDestroy is called, whereas Unity removes the component and
            // calls OnDestroy.
            if (o is not GameObject g || g.destroyed)
                return;
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject d in g.Tree().ToList())
            {
                d.destroyed = true;
                d.components.ForEach(c => c.destroyed = true);
                objects.Remove(d);
            }
        }

        internal static void Call(Component target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame adds a fixed timeScale/60 seconds, so 1 s at scale 1 is 60 frames and nothing
        /// timed by Engine.now advances at scale 0; Unity's deltaTime is the measured, scaled frame
        /// time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode { Delete }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal int buildIndex;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Saved values live only in memory and Save does nothing, so they last until DeleteAll or
        /// the process ends; Unity keeps them on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class Application
    {
        public static string identifier { get; set; }
        public static void OpenURL(string url) => Engine.Print("url " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws NullReferenceException here, whereas Unity logs "Null".
        /// </summary>
        public static void Log(object message) => Engine.Print(message.ToString());
    }

    public static class AudioListener
    {
        public static bool pause;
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
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = new AsyncOperation { buildIndex = sceneBuildIndex };
        public static void LoadScene(string sceneName) => LoadScene(Engine.SceneIndex(sceneName));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return Engine.pending;
        }
    }
}
