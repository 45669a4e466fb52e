// Stand-in for the Unity engine (UnityEngine): the player loop (scenes in build order, fixed
// 1/30 s frames, coroutines, sphere-overlap triggers and collisions), Time, Input, PlayerPrefs,
// Application and Debug. Engine is the host's side: register scenes, step a frame, press a key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float frame = 1f / 30;
        internal static TextWriter Out = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        internal static int current = -1, pending = -1, frameCount;
        internal static bool building, quit;

        // A new run of the game: nothing is left of the last one but the saved PlayerPrefs.
        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyTree();
            coroutines.Clear();
            touching.Clear();
            held.Clear();
            released.Clear();
            scenes.Clear();
            current = pending = -1;
            quit = false;
            Time.timeScale = 1;
            AudioListener.pause = false;
            PlayerPrefs.Flush();
            PlayerPrefs.loadedFrom = null;
        }

        internal static void Request(int index)
        {
            if (index >= 0 && index < scenes.Count) pending = index;
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the build settings");
        }

        internal static void Request(string name)
        {
            var index = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            if (index >= 0) pending = index;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build settings");
        }

        // Runs a requested load: every object goes but those kept by DontDestroyOnLoad, the scene is
        // built, then its active behaviours get Awake.
        internal static void FlushLoad()
        {
            if (pending < 0) return;
            current = pending;
            pending = -1;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) go.DestroyTree();
            coroutines.RemoveAll(c => c.owner.destroyed);
            building = true;
            try { scenes[current].build(); }
            finally { building = false; }
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) go.AwakeTree();
        }

        internal static void Step()
        {
            frameCount++;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours)
                if (!b.destroyed && !b.started && b.isActiveAndEnabled) { b.started = true; b.Send("Start"); }
            foreach (var b in behaviours)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Send("Update");
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.frame == frameCount) continue;
                c.left -= c.realtime ? frame : Time.deltaTime;
                if (c.left <= 1e-4) c.Resume();
            }
            coroutines.RemoveAll(c => c.done);
            Physics();
            released.Clear();
            PlayerPrefs.Flush();
            FlushLoad();
        }

        // Colliders are spheres; a pair that starts to overlap gets OnTriggerEnter when either is a
        // trigger, else OnCollisionEnter. Colliders of one object tree never meet.
        static void Physics()
        {
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    // Unity sends trigger and collision messages only when at least one of the
                    // pair has a Rigidbody. This stub sends them for any two overlapping colliders
                    // and has no stay or exit messages.
                    if (touching.Contains((a, b)) || a.destroyed || b.destroyed) continue;
                    if (a.isTrigger || b.isTrigger) { Message(a, "OnTriggerEnter", b); Message(b, "OnTriggerEnter", a); }
                    else { Message(a, "OnCollisionEnter", new Collision { collider = b }); Message(b, "OnCollisionEnter", new Collision { collider = a }); }
                }
            touching = now;
        }

        static void Message(Collider to, string method, object arg)
        {
            if (to.destroyed) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) b.Send(method, arg);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Here deltaTime is always a fixed 1/30 s times timeScale, so every wait advances in whole
        /// frames. Unity measures the real length of each frame instead.
        /// </summary>
        public static float deltaTime => Engine.frame * timeScale;
    }

    public enum KeyCode { Escape, Space, Q, R }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.released.Contains(key);
    }

    // Saved values, kept in a file (one "key<TAB>type<TAB>value" a line) so they survive a restart.
    public static class PlayerPrefs
    {
        internal static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "busgame", "playerprefs.txt");
        internal static string loadedFrom;
        static bool dirty;
        static readonly Dictionary<string, object> data = new Dictionary<string, object>();

        internal static Dictionary<string, object> Data
        {
            get
            {
                if (loadedFrom == path) return data;
                data.Clear();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        data[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                            : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                    }
                return data;
            }
        }

        public static int GetInt(string key) => Data.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Data.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => Data.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Data.Clear(); dirty = true; Flush(); }

        static void Set(string key, object value) { Data[key] = value; dirty = true; }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Data.Select(e => e.Key + "\t" + (e.Value is int ? "int" : e.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(e.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.current;
        public static string loadedLevelName => Engine.scenes[Engine.current].name;
        public static void LoadLevel(string name) => Engine.Request(name);
        public static void LoadLevel(int index) => Engine.Request(index);
        /// <summary>
        /// OpenURL only prints the address here, while Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("Open URL: " + url);
        /// <summary>
        /// Quit only sets a flag and prints a line here, while Unity closes the running player.
        /// </summary>
        public static void Quit() { Engine.quit = true; Engine.Out.WriteLine("Application quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
        /// <summary>
        /// Only the exception's type name and message are printed here, while Unity's log also
        /// carries the stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Engine.Out.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);
    }
}
