// Stand-in for UnityEngine.Input, KeyCode and Touch: state fed by the host through EngineLoop.PressKey etc.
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

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        internal static Vector3 mousePositionField;
        internal static Touch[] touchesField = new Touch[0];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Press(KeyCode k) { queued.Add(new KeyValuePair<KeyCode, bool>(k, true)); }
        internal static void Release(KeyCode k) { queued.Add(new KeyValuePair<KeyCode, bool>(k, false)); }
        // applies the presses and releases fed since the last frame
        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (var q in queued)
            {
                if (q.Value) { if (held.Add(q.Key)) down.Add(q.Key); }
                else if (held.Remove(q.Key)) up.Add(q.Key);
            }
            queued.Clear();
        }
        internal static void ResetState()
        {
            held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear();
            mousePositionField = Vector3.zero;
            touchesField = new Touch[0];
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static Vector3 mousePosition => mousePositionField;
        public static int touchCount => touchesField.Length;
        public static Touch[] touches => (Touch[])touchesField.Clone();
        public static Touch GetTouch(int index) => touchesField[index];
        public static bool multiTouchEnabled { get; set; } = true;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => Math.Sign(GetAxis(axisName));
    }
}
