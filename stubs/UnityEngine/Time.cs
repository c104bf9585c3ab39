// Stand-in for UnityEngine.Time: advanced by EngineLoop.Tick.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static float timeField, deltaField, unscaledField, unscaledDeltaField, fixedTimeField, smoothField;
        internal static int frameField;
        internal static bool inFixed;

        public static float time => inFixed ? fixedTimeField : timeField;
        public static float deltaTime => inFixed ? fixedDeltaTime : deltaField;
        public static float unscaledTime => unscaledField;
        public static float unscaledDeltaTime => unscaledDeltaField;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => frameField;
        public static float smoothDeltaTime => smoothField;
        public static float realtimeSinceStartup => EngineLoop.RealTime ? (float)EngineLoop.RealSeconds : unscaledField;

        internal static void Advance(float dt)
        {
            unscaledDeltaField = dt;
            deltaField = dt * timeScale;
            smoothField = frameField == 0 ? deltaField : smoothField + (deltaField - smoothField) * 0.2f;
            timeField += deltaField;
            unscaledField += dt;
            frameField++;
        }

        internal static void ResetState()
        {
            timeField = deltaField = unscaledField = unscaledDeltaField = fixedTimeField = smoothField = 0;
            frameField = 0;
            inFixed = false;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
            timeScale = 1f;
        }
    }
}
