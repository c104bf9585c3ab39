// Stand-in for UnityEngine.Input and KeyCode: state fed by the host through EngineLoop.PressKey etc.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        internal static Vector3 mousePositionField;

        internal static void Press(KeyCode k) { queued.Add(new KeyValuePair<KeyCode, bool>(k, true)); }
        internal static void Release(KeyCode k) { queued.Add(new KeyValuePair<KeyCode, bool>(k, false)); }
        // applies the presses and releases fed since the last frame
        internal static void NextFrame()
        {
            down.Clear();
            foreach (var q in queued)
            {
                if (q.Value) { if (held.Add(q.Key)) down.Add(q.Key); }
                else held.Remove(q.Key);
            }
            queued.Clear();
        }
        internal static void ResetState()
        {
            held.Clear(); down.Clear(); queued.Clear();
            mousePositionField = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// This keeps whatever was last put in mousePositionField (zero after ResetState), while
        /// Unity reports the live pointer position in screen pixels.
        /// </summary>
        public static Vector3 mousePosition => mousePositionField;
    }
}
