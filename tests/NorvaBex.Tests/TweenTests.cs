/*
 * Tests drive tweens through EngineLoop, which advances every active component by a fixed frame
 * time. One test builds three SimpleTweens with the helper and checks their values mid-run, past
 * the end and while inactive; the other records three poses on a UITween and applies each in turn.
 */
using UnityEngine;
using Xunit;

namespace NorvaBex.Tests
{
    /// <summary>
    /// The Engine collection keeps these tests from running alongside others that share
    /// EngineLoop's static clock.
    /// </summary>
    [Collection("Engine")]
    public class TweenTests
    {
        static SimpleTween Tween(UITweenType type, bool loop, UITween.TransParams start, UITween.TransParams end)
        {
            var go = new GameObject(type.ToString());
            // Adding components to an inactive object defers their Awake and OnEnable, so the
            // fields below are set before the tween first runs.
            go.SetActive(false);
            // The alpha assertions read this CanvasGroup.
            go.AddComponent<CanvasGroup>();
            var tween = go.AddComponent<SimpleTween>();
            tween.tweenType = type;
            tween.loop = loop;
            tween.duration = 1;
            tween.startParams = start;
            tween.endParams = end;
            go.SetActive(true);
            return tween;
        }

        [Fact]
        public void SimpleTweenPlaysFromStartToEndOverItsDurationLoopingAsSet()
        {
            EngineLoop.Reset();
            EngineLoop.FrameTime = 0.05f;
            var fade = Tween(UITweenType.Alpha, false, new UITween.TransParams { alpha = 0 }, new UITween.TransParams { alpha = 1 });
            var move = Tween(UITweenType.Pos, true, new UITween.TransParams(), new UITween.TransParams { LocalPosition = new Vector3(10, 0, 0) });
            var turn = Tween(UITweenType.LocalRotate, true, new UITween.TransParams(), new UITween.TransParams { LocalRotation = new Vector3(0, 0, 180) });
            // Ten frames of 0.05 s cover 0.5 of the one-second duration, so every tween sits
            // halfway: alpha 0.5, x 5, z 90.
            EngineLoop.Run(10);
            Assert.Equal(0.5f, fade.GetComponent<CanvasGroup>().alpha, 3);
            Assert.Equal(5f, move.transform.localPosition.x, 3);
            Assert.Equal(90f, turn.transform.localEulerAngles.z, 2);
            EngineLoop.Run(15);
            // Past the end: the fade stays, the move comes back (Yoyo), the turn starts again.
            Assert.Equal(1f, fade.GetComponent<CanvasGroup>().alpha, 3);
            // After 25 frames, or 1.25 s, the yoyo has come back 0.25 from 10, and the restarted
            // turn is 0.25 of 180.
            Assert.Equal(7.5f, move.transform.localPosition.x, 3);
            Assert.Equal(45f, turn.transform.localEulerAngles.z, 2);
            move.gameObject.SetActive(false);
            // An inactive object gets no updates, so the position holds at 7.5.
            EngineLoop.Run(5);
            Assert.Equal(7.5f, move.transform.localPosition.x, 3);
        }

        [Fact]
        public void UITweenRecordsPosesAndAppliesThem()
        {
            EngineLoop.Reset();
            var ui = new GameObject("panel").AddComponent<UITween>();
            ui.startParams = new UITween.TransParams();
            ui.targetParams = new UITween.TransParams();
            ui.endParams = new UITween.TransParams();
            var t = ui.transform;
            t.localPosition = new Vector3(1, 0, 0);
            // The start pose keeps the default rotation and unit scale, which setToStart restores
            // below.
            ui.setStart();
            t.localPosition = new Vector3(2, 0, 0);
            t.eulerAngles = new Vector3(0, 0, 90);
            t.localScale = new Vector3(2, 2, 2);
            ui.setTarget();
            t.localPosition = new Vector3(3, 0, 0);
            ui.setEnd();
            ui.show();
            Assert.Equal(new Vector3(2, 0, 0), t.localPosition);
            Assert.Equal(90f, t.eulerAngles.z, 3);
            Assert.Equal(new Vector3(2, 2, 2), t.localScale);
            ui.hide();
            Assert.Equal(new Vector3(3, 0, 0), t.localPosition);
            ui.setToStart();
            Assert.Equal(new Vector3(1, 0, 0), t.localPosition);
            Assert.Equal(0f, t.eulerAngles.z, 3);
            Assert.Equal(Vector3.one, t.localScale);
        }
    }
}
