// Stand-in for ControlFreak2's touch input. The host presses a button or key for one frame, and
// holds buttons and the move axes until it lets them go.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButton(string name) { return held.Contains(name) || down.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }

        public static void Press(string button) { down.Add(button); }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static void Hold(string button, bool on)
        {
            if (on)
            {
                held.Add(button);
            }
            else
            {
                held.Remove(button);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }
}
