// Stands in for the engine's scripting API (namespace Borealis): input, time, cursor, log, scenes and
// window, recorded so the host can read them back. A plain stand-in; not the engine.
using System.Collections.Generic;

namespace Borealis
{
    /// <summary>Two spellings of one key share one value, so they are one key.</summary>
    public enum KeyCode
    {
        A, D, S, W, E, Q, K, T,
        F1, F2, F3, F4, F5, F6, F7, F10, F11,
        Alpha1, Alpha2, Alpha3,
        Tab, Space, Mouse0,
        Return, Enter = Return, ENTER = Return,
        Escape, ESCAPE = Escape,
        UpArrow, UPARROW = UpArrow,
        DownArrow, DOWNARROW = DownArrow,
        LeftArrow, RightArrow,
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        /// <summary>Where the mouse is, 0..1 across the window; the host sets it.</summary>
        public static Vector2 mouseViewportPosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);
        public static bool GetMouseUp(int button) => button == 0 && GetKeyUp(KeyCode.Mouse0);

        internal static void Advance(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Cursor
    {
        public static bool visible { get; set; }
    }

    public static class Debug
    {
        /// <summary>Every line logged, with its level: "Log", "Warning" or "Error".</summary>
        public static readonly List<string> messages = new List<string>();

        public static void Log(object message) { messages.Add("Log: " + message); }
        public static void Log(string message, int line) { messages.Add("Log: " + message); }
        public static void LogWarning(string message) { messages.Add("Warning: " + message); }
        public static void LogError(string message) { messages.Add("Error: " + message); }
    }

    public static class SceneManager
    {
        public static string activeScene { get; private set; }
        public static GameObject mainCamera { get; private set; }
        public static float gamma { get; private set; } = 1f;
        public static bool quit { get; private set; }

        public static void SetActiveScene(string scene) { activeScene = scene; }
        public static void SetMainCamera(GameObject camera) { mainCamera = camera; }
        public static void SetGamma(float value) { gamma = value; }
        public static void Quit() { quit = true; }

        internal static void Reset()
        {
            activeScene = null;
            mainCamera = null;
            gamma = 1f;
            quit = false;
        }
    }

    public static class WindowManager
    {
        public static bool fullScreen { get; private set; } = true;

        public static void SetFullScreen(bool value) { fullScreen = value; }
    }
}
