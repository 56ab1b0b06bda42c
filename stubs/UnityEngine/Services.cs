// Stand-in for the Unity engine's static services (Time, Input, Screen, Application, PlayerPrefs,
// Debug, Physics, GUI) and its WWW download: only the members the game's scripts call. Input, time and
// reachability come from the host (UnityStandIn.Host). Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum KeyCode { Space, Alpha1, Alpha2, Alpha3, Menu, Escape }
    public enum TouchPhase { Began }
    public enum RuntimePlatform { WindowsEditor, OSXEditor, WP8Player, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, Spanish }

    /// <summary>Scaled time: frames of a fixed length times timeScale; 0 stops it.</summary>
    public static class Time
    {
        internal static float frameLength = 0.02f;
        private static double now;
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        internal static void Advance()
        {
            deltaTime = frameLength * timeScale;
            now += deltaTime;
        }
        internal static void Reset() { now = 0; deltaTime = 0; timeScale = 1; }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>A press from the host is a touch in phase Began and mouse button 0 going down on its first
    /// frame; the button stays held until it is released (a tap releases it after one frame).</summary>
    public static class Input
    {
        internal struct Press { internal Vector3 point; internal GameObject target; internal bool hold; }
        internal static readonly Queue<Press> presses = new Queue<Press>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static bool releaseRequested;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool down, held, holding;
        internal static GameObject target;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static int touchCount => down ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = TouchPhase.Began };

        internal static void BeginFrame()
        {
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            if (releaseRequested) { held = holding = false; target = null; releaseRequested = false; }
            if (presses.Count == 0) return;
            var p = presses.Dequeue();
            mousePosition = p.point;
            target = p.target;
            down = held = true;
            holding = p.hold;
            var button = target != null && target.activeInHierarchy ? target.GetComponent<Button>() : null;
            if (button != null) button.onClick.Invoke();
        }

        internal static void EndFrame()
        {
            keys.Clear();
            down = false;
            if (!holding) { held = false; target = null; }
        }

        internal static void Reset()
        {
            presses.Clear(); pendingKeys.Clear(); keys.Clear();
            down = held = holding = releaseRequested = false;
            target = null;
            mousePosition = new Vector3();
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static SystemLanguage language = SystemLanguage.English;
        /// <summary>A player that is neither editor, iPhone nor WP8.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => reachability;
        public static SystemLanguage systemLanguage => language;
        /// <summary>At the end of the frame every behaviour gets OnApplicationQuit and the host's loop ends.</summary>
        public static void Quit() => World.quitRequested = true;
    }

    /// <summary>Values in memory; Save writes them to a file (UnityStandIn.Host.PrefsFile) that the next
    /// run reads.</summary>
    public static class PlayerPrefs
    {
        internal static string file;
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                values[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>Hits the collider of the object under the pointer, as the host placed it; misses
        /// when there is none.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var t = Input.target;
            if (t == null || !t.activeInHierarchy || t.GetComponent<Collider>() == null) return false;
            hitInfo.transform = t.transform;
            return true;
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState hover { get; } = new GUIStyleState();
        public GUIStyleState active { get; } = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle label { get; } = new GUIStyle();
    }

    /// <summary>Draws nothing; a button is down while the pointer is held inside its rect (GUI y grows
    /// downwards). Setting a null skin brings back the default one.</summary>
    public static class GUI
    {
        internal static GUISkin defaultSkin = new GUISkin();
        private static GUISkin current;
        public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { }
        public static bool RepeatButton(Rect position, string text) => Pressed(position);
        public static bool Button(Rect position, Texture image) => Pressed(position);
        private static bool Pressed(Rect r) => Input.GetMouseButton(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        internal static void Reset() { defaultSkin = new GUISkin(); current = null; }
    }

    /// <summary>A real HTTP GET of the URL, done before the constructor returns (through the proxy that
    /// http_proxy names, if any). text is never null; error is null on success.</summary>
    public class WWW
    {
        public string text { get; } = "";
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult() ?? "";
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
