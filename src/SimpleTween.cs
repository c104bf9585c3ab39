/*
 * Plays one DOTween animation each time this UI object is enabled. It snaps the chosen property to
 * startParams, then tweens it linearly to endParams over duration, after delay. OnDisable kills
 * the tweens on the transform and on the CanvasGroup, so enabling the object again starts fresh.
 */
using UnityEngine;
using DG.Tweening;

public class SimpleTween : MonoBehaviour
{
    public UITween.TransParams startParams;
    public UITween.TransParams endParams;
    public UITweenType tweenType;
    public float duration = 0.5f;
    public float delay;
    public bool loop;

    private CanvasGroup canvas;

    private void OnEnable()
    {
        PlayTween();
    }

    public void PlayTween()
    {
        if (tweenType == UITweenType.Alpha)
        {
            if (canvas == null)
            {
                // Cached on first use; Alpha mode needs a CanvasGroup on this same object.
                canvas = transform.GetComponent<CanvasGroup>();
            }
            canvas.alpha = startParams.alpha;
            // A loop count of -1 repeats forever, and Yoyo plays from start to end and then back,
            // so the value swings between the two params.
            canvas.DOFade(endParams.alpha, duration).SetLoops(loop ? -1 : 1, LoopType.Yoyo).SetDelay(delay).SetEase(Ease.Linear);
        }
        else if (tweenType == UITweenType.Pos)
        {
            transform.localPosition = startParams.LocalPosition;
            transform.DOLocalMove(endParams.LocalPosition, duration).SetLoops(loop ? -1 : 1, LoopType.Yoyo).SetDelay(delay).SetEase(Ease.Linear);
        }
        else if (tweenType == UITweenType.LocalScale)
        {
            transform.localScale = startParams.LocalScale;
            transform.DOScale(endParams.LocalScale, duration).SetLoops(loop ? -1 : 1, LoopType.Yoyo).SetDelay(delay).SetEase(Ease.Linear);
        }
        else if (tweenType == UITweenType.LocalRotate)
        {
            transform.localEulerAngles = startParams.LocalRotation;
            // Rotation loops restart instead of playing back, and FastBeyond360 allows turns past
            // 360 degrees, e.g. 0 to 720 spins twice.
            transform.DOLocalRotate(endParams.LocalRotation, duration, RotateMode.FastBeyond360).SetLoops(loop ? -1 : 1).SetDelay(delay).SetEase(Ease.Linear);
        }
    }

    private void OnDisable()
    {
        transform.DOKill();
        if (canvas != null)
        {
            canvas.DOKill();
        }
    }
}
