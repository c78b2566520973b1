// Stand-in for the Unity engine's application and scene loading, time, player prefs, input and
// logging. The members marked "host" are not Unity's: the console start uses them to play the
// engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Application
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static AsyncOperation loading;

        /// <summary>host: the platform the game runs on.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>host: set once the game has quit.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>host: the builder of the scene under that build index.</summary>
        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>host: one frame that lasts that many seconds of unscaled time.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour.Frame();
            if (loading != null && ++loading.frames == 10)
            {
                int index = loading.sceneIndex;
                loading = null;
                LoadLevel(index);
            }
        }

        /// <summary>
        /// Destroys every scene object and builds the scene under that index.
        /// </summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject gameObject in GameObject.sceneObjects.Where(g => g.transform.parent == null).ToList())
                Object.Destroy(gameObject);
            scenes[index]();
        }

        /// <summary>
        /// The load takes ten frames; then the scene replaces the current one.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index) => loading = new AsyncOperation { sceneIndex = index };

        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            hasQuit = true;
        }
    }

    public class AsyncOperation
    {
        internal int sceneIndex, frames;
        public float progress => frames / 10f;
        public bool isDone => frames == 10;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Values are kept between runs in PlayerPrefs.txt in the working directory, one "key=value" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>host: the value of a keyboard axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
