// Plain stand-in for the Unity engine, which cannot run here: input fed by name (a key or button is
// down for one frame; an axis value and the mouse position are held until changed), time and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        A
    }

    public static class Input
    {
        static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void Press(string name) => pressed.Add(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Next()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButton(string name) => down.Contains(name) || GetAxisRaw(name) != 0;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
