// Stand-in for the Unity engine, which cannot run here: the frame step that the host calls in
// place of Unity's player loop, and the static services that the game's scripts use.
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
        public const float StepSeconds = 0.02f;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static int frame;
        internal static int pendingLevel = -1;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static List<(MonoBehaviour owner, IEnumerator routine, int due)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        private static List<(GameObject obj, int due)> destroys = new List<(GameObject, int)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static Action<int> buildScene;

        // Clears everything, reads back the saved PlayerPrefs and builds scene 0.
        public static void Start(string dataPath, Action<int> build)
        {
            scene.Clear(); coroutines.Clear(); destroys.Clear(); touching.Clear(); keysDown.Clear();
            frame = 0;
            Application.dataPath = dataPath;
            PlayerPrefs.Load();
            buildScene = build;
            Application.LoadLevel(0);
            LoadPendingLevel();
        }

        // A template kept out of the scene, as Unity keeps its prefabs: only its clones live.
        public static GameObject Prefab(GameObject template)
        {
            scene.Remove(template);
            return template;
        }

        public static void Press(KeyCode key) => keysDown.Add(key);

        public static void Step()
        {
            frame++;
            // Each script is checked again when its turn comes, as an earlier one may hide or destroy it.
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>().Where(m => !m.started && Live(m)))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.started)) Call(m, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.started)) Call(m, "Update");
            // A routine resumed here waits at least one more frame, so it is not due again in this one.
            var dueCoroutines = coroutines.Where(c => c.due <= frame).ToList();
            coroutines.RemoveAll(c => c.due <= frame);
            foreach (var c in dueCoroutines.Where(c => c.owner.gameObject)) Resume(c.owner, c.routine);
            foreach (var d in destroys.Where(d => d.due <= frame)) Remove(d.obj);
            destroys.RemoveAll(d => d.due <= frame);
            foreach (Animation a in Object.FindObjectsOfType<Animation>()) a.Advance(Time.deltaTime);
            keysDown.Clear();
            LoadPendingLevel();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, frame + Frames((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, frame + Frames(t)));

        private static int Frames(float seconds) => Math.Max(1, (int)Math.Ceiling(seconds / StepSeconds - 1e-3));

        private static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            scene.Remove(obj);
        }

        private static void LoadPendingLevel()
        {
            if (pendingLevel < 0) return;
            Application.loadedLevel = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject g in scene.Where(g => !g.kept).ToList()) Remove(g);
            buildScene(Application.loadedLevel);
        }

        private static bool Live(MonoBehaviour m) => m.gameObject.activeSelf && m.gameObject;

        private static void Triggers()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    // The scene keeps its order, so a pair always comes in the same order.
                    if (touching.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            touching = now;
        }

        private static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", other);
        }

        // The scripts' lifecycle methods are private, so they are found by name.
        private static void Call(MonoBehaviour m, string method, params object[] args)
        {
            if (!Live(m)) return;
            MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float time => Engine.frame * Engine.StepSeconds;
        public static float deltaTime => Engine.StepSeconds;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string dataPath { get; internal set; }

        // The load happens at the end of the current frame step.
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        // There is no renderer: the screenshot is a blank (transparent) 1x1 PNG.
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }

    public enum KeyCode { Space }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    // Kept in memory; Save writes them to a file in Application.dataPath that the next start reads back.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs = new Dictionary<string, string>();
        private static string FilePath => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        internal static void Load() => prefs = File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static void Save() => File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static float GetFloat(string key, float defaultValue = 0f) =>
            prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
    }

    public static class Mathf
    {
        // Unity rounds half to even, as Math.Round does.
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
