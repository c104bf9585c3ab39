// Stands in for DOTween (DG.Tweening): DOTween, DOVirtual, the setting extensions and the shortcuts on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            // Takes no ignoreTimeScale argument, unlike DOVirtual.DelayedCall, whose default lets
            // the call ignore the time scale.
            return new Tweener(null, delay, () => t => { }) { onComplete = callback };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.localPosition, v => t.localPosition = v, end, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
        {
            return To(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, end, duration);
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.FastBeyond360)
            {
                return To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration);
            }
            // Every mode other than FastBeyond360, including WorldAxisAdd and LocalAxisAdd, slerps
            // here to end as an absolute rotation; DOTween adds end to the current rotation for
            // the two axis-add modes.
            return new Tweener(t, duration, () =>
            {
                var s = t.localRotation;
                return k => t.localRotation = Quaternion.Slerp(s, Quaternion.Euler(end), k);
            });
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return To(g, () => g.alpha, a => g.alpha = a, end, duration);
        }

        public static Tweener DOFade(this Image i, float end, float duration)
        {
            return To(i, () => i.color.a, a => i.color = new Color(i.color.r, i.color.g, i.color.b, a), end, duration);
        }

        public static Tweener DOColor(this SpriteRenderer r, Color end, float duration)
        {
            return To(r, () => r.color, c => r.color = c, end, duration);
        }

        public static Tweener DOColor(this Material m, Color end, float duration)
        {
            return To(m, () => m.color, c => m.color = c, end, duration);
        }

        // Kills the tweens of this target; returns how many.
        public static int DOKill(this Component c)
        {
            // Takes no complete argument, unlike DOTween's DOKill, so killed tweens can't be
            // completed by this call.
            return TweenDriver.Kill(c);
        }

        private static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return new Tweener(target, duration, () => { var s = get(); return k => set(s + (end - s) * k); });
        }

        private static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return new Tweener(target, duration, () => { var s = get(); return k => set(s + (end - s) * k); });
        }

        private static Tweener To(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return new Tweener(target, duration, () => { var s = get(); return k => set(s + (end - s) * k); });
        }
    }
}
