// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug (the console),
// PlayerPrefs (in memory), Camera (orthographic, no renderer), Resources and IMGUI's GUILayout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // Mouse button 0 and touch 0 follow the host's press, drag and release.
    public static class Input
    {
        internal static bool held, down, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => held || up ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = mousePosition };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 unless the host sets them; in Unity they report the real screen or
        /// window.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Log("Warning: " + message);
        /// <summary>
        /// The context object is dropped; Unity uses it to select that object from the console
        /// message.
        /// </summary>
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
        public static void Assert(bool condition) => Assert(condition, "Assertion failed");
        public static void Assert(bool condition, string message)
        {
            if (!condition) LogError(message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Nothing is written; Unity's Save writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, farClipPlane = 1000;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>
        /// Only an unrotated orthographic camera is modelled; Unity also applies rotation, the
        /// viewport rect and perspective.
        /// </summary>
        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        // There is no renderer: the target is filled with the background colour.
        public void Render()
        {
            if (targetTexture) Array.Fill(targetTexture.pixels, (Color32)backgroundColor);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Reads a text asset that an assembly ships as an embedded resource of that name.
        public static T Load<T>(string path) where T : Object
        {
            // Only a TextAsset can come back: for any other T the as cast gives null, where Unity
            // would load that asset type from a Resources folder.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                using var stream = asm.IsDynamic ? null : asm.GetManifestResourceStream(path);
                if (stream != null) return new TextAsset { name = path, text = new StreamReader(stream).ReadToEnd() } as T;
            }
            return null;
        }
    }

    // IMGUI: a TextField answers what the host typed after the label drawn before it, a Button
    // answers true in the pass in which the host clicked it.
    public static class GUILayout
    {
        internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        internal static readonly HashSet<string> clicked = new HashSet<string>();
        static string lastLabel;

        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) => lastLabel = text;
        public static string TextField(string text) => lastLabel != null && typed.Remove(lastLabel, out var t) ? t : text;
        public static bool Button(string text) => clicked.Contains(text);
    }
}
