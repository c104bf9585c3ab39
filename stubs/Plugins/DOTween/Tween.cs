// Stands in for DOTween (DG.Tweening): tweens, sequences and their settings, advanced every frame on the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // OutQuad is the ease a tween has when none is set.
    public enum Ease { Linear, InQuart, OutQuad }

    public enum LoopType { Restart, Yoyo }

    // Fast takes the shortest way; FastBeyond360 turns through the euler angles as given.
    public enum RotateMode { Fast, FastBeyond360 }

    // A running animation: waits its delay, plays its loops (-1 = forever), then calls onComplete once.
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool killed;
        internal bool nested;

        public void Kill()
        {
            killed = true;
        }

        // Moves the tween on by dt seconds; false once it has finished or was killed.
        internal abstract bool Advance(float dt);
    }

    public class Tweener : Tween
    {
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private float elapsed;

        // begin reads the start value when the tween starts and returns the setter by eased progress.
        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            TweenDriver.Add(this);
        }

        internal override bool Advance(float dt)
        {
            if (killed || (target is UnityEngine.Object o && o == null))
            {
                return false;
            }
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0)
                {
                    return true;
                }
                dt = -delay;
                delay = 0;
            }
            if (apply == null)
            {
                apply = begin();
            }
            elapsed += dt;
            int loop = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
            bool done = loops >= 0 && loop >= loops;
            if (done)
            {
                loop = Math.Max(loops, 1) - 1;
            }
            float t = done || duration <= 0 ? 1 : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            apply(Eval(t));
            if (done)
            {
                onComplete?.Invoke();
            }
            return !done;
        }

        private float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuart: return t * t * t * t;
                default: return t * (2 - t);
            }
        }
    }

    // Plays its appended tweens one after another. As in DOTween, it takes tweens only before it
    // starts (a refused tween plays on its own), and it is killed once it has played them all.
    public class Sequence : Tween
    {
        private readonly Queue<Tween> queue = new Queue<Tween>();
        private bool started;

        internal Sequence()
        {
            TweenDriver.Add(this);
        }

        public Sequence Append(Tween t)
        {
            if (started)
            {
                return this;
            }
            t.nested = true;
            TweenDriver.Remove(t);
            queue.Enqueue(t);
            return this;
        }

        internal override bool Advance(float dt)
        {
            started = true;
            if (killed)
            {
                foreach (var t in queue)
                {
                    t.Kill();
                }
                return false;
            }
            while (queue.Count > 0 && !queue.Peek().Advance(dt))
            {
                queue.Dequeue();
                dt = 0;
            }
            killed = queue.Count == 0;
            return !killed;
        }
    }

    // Hidden object whose Update advances every tween; made again if the engine's scene was reset.
    internal class TweenDriver : MonoBehaviour
    {
        private static TweenDriver instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenDriver>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static int Kill(object target)
        {
            var hit = tweens.FindAll(t => t.target == target);
            hit.ForEach(t => t.Kill());
            return hit.Count;
        }

        private void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.nested && !t.Advance(Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }
}
