// Stand-in for UnityEngine's PlayerPrefs, Debug, Screen, Input and inspector attributes. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Kept in memory for the whole run (across scene loads).
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are never written to disk, so they are lost when the process exits; Unity's
        /// PlayerPrefs keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 that code may assign; Unity's Screen.width and height are read-only
        /// and report the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];

        // Host side: input for the coming frame.
        public static void SetMouse(Vector3 position) { mousePosition = position; }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }

        public static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
        }

        public static void Reset()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
