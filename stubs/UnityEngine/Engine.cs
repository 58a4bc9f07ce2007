// A stand-in for the Unity engine, not Unity's code: the frame loop and the scene, time, logging,
// PlayerPrefs and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own entries (not Unity's), for what Unity's editor and player would do: run a
    /// frame, load a new scene, register the assets under Resources.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static double time;
        static int frameCount;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A new start of the player on a new scene: all objects gone, assets unregistered, time
        /// from zero; PlayerPrefs kept.</summary>
        public static void NewScene()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            assets.Clear();
            time = 0;
            Time.timeScale = 1;
            Application.quitting = false;
        }

        public static void Register(string path, Object asset)
        {
            (asset as GameObject)?.MakeAsset();
            assets[path] = asset;
        }

        /// <summary>Runs one frame of dt seconds: Starts, Updates, then coroutines. False once the application quit.</summary>
        public static bool Frame(float dt)
        {
            if (Application.quitting) return false;
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            MonoBehaviour[] ready;
            while ((ready = Live().Where(b => !b.started).ToArray()).Length > 0)
                foreach (var b in ready)
                    if (!b.started && Alive(b))
                    {
                        b.started = true;
                        if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                    }
            foreach (var b in Live().ToArray())
                if (b.started && Alive(b)) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame <= frameCount && time + 1e-5 >= c.until) Step(c);
            }
            return !Application.quitting;
        }

        static IEnumerable<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled);
        static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled time.
        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!coroutines.Contains(c)) return;
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frameCount + 1;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void Stop(Coroutine c) => coroutines.Remove(c);

        internal static void Enable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
        }

        // Calls a script's method by name, with or without its one argument, as Unity does; an
        // exception is reported and the frame goes on.
        internal static object Call(Component c, string name, object arg = null)
        {
            var m = Method(c.GetType(), name, 1) ?? Method(c.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static MethodInfo Method(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
            return methods[(type, name, arity)] = found;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (float)Engine.time;
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        internal static bool quitting;
        public static void Quit() => quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in a file in the current folder, so that a second start continues the saved game.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (var line in File.ReadAllLines(file))
                            prefs[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key) => HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0;
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0;
        public static void SetString(string key, string value) => Set(key, value);
        public static string GetString(string key) => HasKey(key) ? Prefs[key] : "";
    }

    /// <summary>Gives what the scene registered (Engine.Register); an icon nobody registered is a blank Sprite.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.TryGetValue(path, out var asset) ? asset : null;

        public static T Load<T>(string path) where T : Object =>
            Load(path) as T ?? (typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite { name = path } : null);
    }
}
