// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs, Debug, Application, Screen, QualitySettings,
// scene loading (UnityEngine.SceneManagement) and WWW. The host sets what a device or a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, D, G, M, P, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static KeyCode down, up;
        internal static Touch[] touches = new Touch[0];
        public static bool GetKeyDown(KeyCode key) => down == key;
        public static bool GetKeyUp(KeyCode key) => up == key;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Always 0 here, unlike Unity, which reads the configured input axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }

    /// <summary>Kept in memory, and in a file when the host names one: read at start, written on each change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> i { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> f { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> s { get; set; } = new Dictionary<string, string>();
        }
        static Store store = new Store();
        static string file;

        /// <summary>Stand-in only: starts from the file's contents, or empty without a file.</summary>
        public static void Open(string path)
        {
            file = path;
            store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key, int defaultValue = 0) => store.i.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => store.f.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.s.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); store.i[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Remove(key); store.f[key] = value; Write(); }
        public static void SetString(string key, string value) { Remove(key); store.s[key] = value; Write(); }
        public static bool HasKey(string key) => store.i.ContainsKey(key) || store.f.ContainsKey(key) || store.s.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Write(); }
        static void Remove(string key) { store.i.Remove(key); store.f.Remove(key); store.s.Remove(key); }
        public static void DeleteAll() { store = new Store(); Write(); }
        static void Write() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store)); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Fixed to LinuxPlayer here, whereas Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>Stand-in only: set by Quit; the host ends.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// Stays 0 until SetResolution is called, unlike Unity, where it starts at the display's
        /// size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
        public static int GetQualityLevel() => level;
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>Reads its address at once: http(s) through HttpClient, file:// or a path from disk (relative to the program).</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        public byte[] bytes { get; }
        public string error { get; }
        /// <summary>
        /// Always true, since the constructor reads everything at once; Unity's WWW loads in the
        /// background.
        /// </summary>
        public bool isDone => true;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) bytes = http.GetByteArrayAsync(url).Result;
                else bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, url.StartsWith("file://") ? new Uri(url).LocalPath : url));
            }
            catch (Exception e) { error = e.Message; }
        }

        // A PNG's size stands in its header; other data leaves the texture as it is.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            // Only the width and height are taken from the data; no pixels are decoded, unlike
            // Unity.
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return;
            texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static AsyncOperation pending;

        /// <summary>Stand-in only: a scene by name, in build index order, with the code that builds it.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));
        internal static void Clear() { scenes.Clear(); pending = null; active = default; }

        public static Scene GetActiveScene() => active;
        /// <summary>
        /// The scene is built and woken before this returns, whereas Unity finishes a LoadScene in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { int index = Index(sceneName); if (index >= 0) Load(index); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { int index = Index(sceneName); return index < 0 ? null : LoadSceneAsync(index); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => pending = new AsyncOperation { sceneIndex = sceneBuildIndex };

        // The scene's build index; an unknown name is logged and gives -1, so the running scene stays.
        static int Index(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        // At each frame's end the pending load rises to 0.9 in steps, then the scene switches.
        internal static void Advance()
        {
            AsyncOperation op = pending;
            if (op == null) return;
            if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
            pending = null;
            Load(op.sceneIndex);
            op.progress = 1f;
            op.isDone = true;
        }

        // The old scene's objects go, but for kept ones; the new scene is made whole, then woken in the order made.
        static void Load(int index)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.transform.root.gameObject.kept) g.Destroy();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            int first = Engine.objects.Count;
            Engine.loading = true;
            try { scenes[index].build(); }
            finally { Engine.loading = false; }
            foreach (GameObject g in Engine.objects.Skip(first).ToArray())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!m.awoken && g.activeInHierarchy) Engine.Wake(m);
        }
    }
}
