// Stand-in for the engine's static services: Time, Input, Debug, Application, and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Advanced by the host's frame steps, so time is simulated.</summary>
    public static class Time
    {
        static float s_DeltaTime;
        static float s_Time;
        static float s_Realtime;
        static int s_FrameCount;

        public static float deltaTime { get { return s_DeltaTime; } }
        public static float time { get { return s_Time; } }
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        internal static int frameCount { get { return s_FrameCount; } }

        internal static void Advance(float dt)
        {
            s_DeltaTime = dt;
            s_Time += dt;
            // realtimeSinceStartup grows by the same simulated step as time, unlike Unity, where
            // it follows the wall clock.
            s_Realtime += dt;
            s_FrameCount++;
        }

        internal static void Reset()
        {
            s_DeltaTime = 0f;
            s_Time = 0f;
            s_Realtime = 0f;
            s_FrameCount = 0;
        }
    }

    /// <summary>Holds what the host delivered for the current frame only.</summary>
    public static class Input
    {
        static string s_InputString = string.Empty;
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> s_KeysHeld = new HashSet<string>();

        public static string inputString { get { return s_InputString; } }

        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        /// <summary>
        /// An unknown key name simply gives false here, whereas Unity throws an ArgumentException
        /// for it.
        /// </summary>
        public static bool GetKey(string name) { return s_KeysHeld.Contains(name); }

        /// <summary>Host side: the characters typed and keys pressed in the next frame.</summary>
        internal static void Deliver(string chars, IEnumerable<KeyCode> keysDown = null, IEnumerable<string> keysHeld = null)
        {
            s_InputString = chars ?? string.Empty;
            s_KeysDown.Clear();
            s_KeysHeld.Clear();
            if (keysDown != null)
                s_KeysDown.UnionWith(keysDown);
            if (keysHeld != null)
                s_KeysHeld.UnionWith(keysHeld);
        }

        internal static void Clear() { Deliver(string.Empty); }
    }

    /// <summary>Writes to standard error, so standard output shows only what the game shows.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static bool s_QuitRequested;
        internal static string s_StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This stub returns the application's base directory, whereas a Unity player points
        /// dataPath at its own data folder.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }

        public static void Quit()
        {
            s_QuitRequested = true;
        }
    }

    public class TextAsset : Object
    {
        [SerializeField] string m_Text = string.Empty;

        internal TextAsset() { }

        internal TextAsset(string text) { m_Text = text; }

        public string text { get { return m_Text; } }
    }
}
