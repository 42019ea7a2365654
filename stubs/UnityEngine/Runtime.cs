// Stand-in for the Unity engine's runtime services (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.Events, UnityEngine.SocialPlatforms): time, input, screen, camera, application,
// log, saved preferences, scenes, events, the leaderboard and the web request of an offline device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the touch (mouse button 0) and the keys; a press or release lasts one frame.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;

        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void Press(Vector3 screenPosition) { mousePosition = screenPosition; held = down = true; }
        public static void Release() { if (held) up = true; held = false; }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }
        internal static void EndFrame() { down = up = false; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            // The Camera component's enabled flag is not checked, where Unity returns only an
            // enabled camera tagged MainCamera.
            get { return Host.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            // The z is always 0 here, where Unity returns the distance from the camera in world
            // units. Both conversions assume an orthographic camera.
            return new Vector3(((p.x - c.x) / halfWidth + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, 0);
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string identifier = "com.example.filling";
        public static event Action quitting;

        public static void Quit() { Host.QuitRequested = true; }
        /// <summary>
        /// Only writes the address to the log; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        internal static void RaiseQuitting() { quitting?.Invoke(); }
    }

    public static class Debug
    {
        public static bool isDebugBuild;
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in a plain text file, one "key=value" a line, at the path that the host sets.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (File.Exists(file))
                    foreach (string[] kv in File.ReadAllLines(file).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                        values[kv[0]] = int.Parse(kv[1]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the file at once, where Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>A local user who signs in; each board keeps its best score.</summary>
    public static class Social
    {
        sealed class User : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public static ILocalUser localUser { get; } = new User();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            boards[board] = Math.Max(score, boards.TryGetValue(board, out long best) ? best : 0);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:");
            foreach (KeyValuePair<string, long> b in boards) Debug.Log("Leaderboard " + b.Key + ": " + b.Value);
        }
    }

    public sealed class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();
        public void AddField(string fieldName, string value) { fields.Append(fields.Length > 0 ? "&" : "").Append(fieldName).Append('=').Append(Uri.EscapeDataString(value)); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
    }

    /// <summary>This machine is offline: a request ends at once with an error and no text.</summary>
    public sealed class WWW : IDisposable
    {
        public WWW(string url, WWWForm form) { error = "Cannot resolve destination host: " + new Uri(url).Host; }
        public bool isDone { get { return true; } }
        public string text { get { return ""; } }
        public string error { get; }
        public void Dispose() { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.Load(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Host.Load(Host.IndexOf(sceneName)); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }
}
