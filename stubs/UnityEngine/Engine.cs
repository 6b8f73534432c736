// Stand-in for the Unity engine (not rebuilt): the frame loop, scene loading, clock and saved
// preferences. Engine is the host's side: it registers the scene builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();
        internal static string pendingLevel;

        /// <summary>
        /// Empties the scene and builds the named one with its registered builder.
        /// </summary>
        public static void Load(string name)
        {
            Objects.Clear();
            destroyed.Clear();
            routines.Clear();
            Application.loadedLevelName = name;
            Scenes[name]();
        }

        /// <summary>
        /// Advances the clock by step, starts new behaviours, updates the active ones, resumes the
        /// coroutines that are due, then carries out Destroy and a pending LoadLevel.
        /// </summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step;
            Time.time += step;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                fresh.ForEach(b => b.started = true);
                fresh.ForEach(b => Call(b, "Awake"));
                fresh.ForEach(b => Call(b, "Start"));
            }
            Behaviours().ToList().ForEach(b => Call(b, "Update"));
            var due = routines.Where(r => r.due <= Time.time).ToList();
            routines.RemoveAll(r => r.due <= Time.time);
            foreach (var r in due.Where(r => Objects.Contains(r.owner.gameObject)))
            {
                Run(r.owner, r.routine);
            }
            destroyed.ForEach(Remove);
            destroyed.Clear();
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                Load(name);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, Members)?.Invoke(behaviour, null);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        private static void Remove(GameObject gameObject)
        {
            Objects.Remove(gameObject);
            gameObject.transform.children.ForEach(child => Remove(child.gameObject));
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Loads the named scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Saved values; Save writes them to a file in the working folder, read back at the next start.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string Path = "PlayerPrefs.txt";
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static PlayerPrefs()
        {
            foreach (string[] line in File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('\t')) : new string[0][])
            {
                values[line[0]] = line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)int.Parse(line[2]);
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(Path, values.Select(v =>
                v.Key + "\t" + (v.Value is float ? "f" : "i") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }
}
