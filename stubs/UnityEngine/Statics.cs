// Stand-in for the Unity engine's static services and value types (Time, Screen, Input, SystemInfo,
// Application, Debug, Mathf, Color, Vector2, Vector3, KeyCode, ScreenOrientation). The settable members are
// how a host (the example or a test) plays the device.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, with fixed defaults; in Unity, width, height and dpi are read-only and
        /// report the actual display.
        /// </summary>
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        public static float dpi { get; set; } = 320f;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key)
        {
            return s_keysUp.Contains(key);
        }

        /// <summary>
        /// The host releases a key; GetKeyUp reports it during the next Step only.
        /// </summary>
        public static void SetKeyUp(KeyCode key)
        {
            s_keysUp.Add(key);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Starts as the host's OS description and can be set; Unity's deviceModel is read-only and
        /// reports the device model.
        /// </summary>
        public static string deviceModel { get; set; } = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "GamePersistentData");

        /// <summary>
        /// Set by Quit: there is no player to close here.
        /// </summary>
        public static bool QuitRequested { get; set; }

        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        public static float Abs(float f) { return Math.Abs(f); }

        public static float Clamp01(float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    /// <summary>
    /// Holds just two keys; Unity's KeyCode enumerates far more, with Escape among them as 27.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }
}
