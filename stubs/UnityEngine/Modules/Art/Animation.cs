// Part of the Unity engine stand-in: Animator (keeps state and parameters; clips are blank) and AnimationCurve.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        private string stateName = "";

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            this.stateName = stateName;
        }

        /// <summary>
        /// Any name is stored here, while Unity warns when the controller has no parameter of that
        /// name.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }

        /// <summary>
        /// The flag stays true until ResetTrigger is called, while Unity clears a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            flags[name] = true;
        }

        public void ResetTrigger(string name)
        {
            flags[name] = false;
        }

        /// <summary>The state last played; a blank clip never advances, so normalizedTime stays 0.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public float normalizedTime
        {
            get { return 0f; }
        }

        public bool IsName(string name)
        {
            return name == stateName;
        }
    }

    public class AnimatorControllerParameter
    {
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>Hermite curve through its keys, held flat before the first and after the last.</summary>
    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time <= b.time)
                {
                    float dt = b.time - a.time;
                    float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                    return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                        + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
