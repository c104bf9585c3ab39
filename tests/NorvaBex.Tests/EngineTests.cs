/*
 * Runs game components frame by frame through EngineLoop and checks them by what they change:
 * handler counts, the frames and times of timer callbacks, UI text and colour, renderer sorting,
 * logged messages, rotations, sprites and particle settings. Tests that need UpdateManager ticked
 * every frame add an UpdateTicker first. EngineLoop.FrameTime sets the length of a frame, and
 * EngineLoop.Run advances that many frames.
 */
using System;
using System.Collections.Generic;
using NorvaBex;
using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using XLuaExtension.Timer;
using Xunit;

namespace NorvaBex.Tests
{
    // Ticks UpdateManager each frame, as App.Update does.
    public class UpdateTicker : MonoBehaviour
    {
        void Update() { UpdateManager.Get().Update(); }
    }

    [Collection("Engine")]
    public class EngineTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so EngineLoop.Reset runs before each one.
        /// Sharing the Engine collection keeps these tests from running in parallel with the other
        /// engine tests.
        /// </summary>
        public EngineTests() { EngineLoop.Reset(); }

        /// <summary>
        /// Creates a fresh GameObject with the given name and returns the component of type T added
        /// to it.
        /// </summary>
        static T Make<T>(string name = "go") where T : Component => new GameObject(name).AddComponent<T>();

        [Fact]
        public void UpdateManagerTicksHandlersAndDropsDestroyedOwners()
        {
            // Each handler is tied to an owner GameObject. After the first Update both counters
            // are 1. Then a is destroyed and a tick lets that take effect, so the second Update
            // counts only b, giving 1 and 2.
            var a = new GameObject("a"); var b = new GameObject("b");
            int ca = 0, cb = 0;
            UpdateManager.Get().AddHandler(() => ca++, a);
            UpdateManager.Get().AddHandler(() => cb++, b);
            UpdateManager.Get().Update();
            UnityEngine.Object.Destroy(a);
            EngineLoop.Tick();
            UpdateManager.Get().Update();
            Assert.Equal(new[] { 1, 2 }, new[] { ca, cb });
        }

        [Fact]
        public void UpdateManagerTakesRemovalsAtOnceAndAdditionsFromTheNextTick()
        {
            var owner = new GameObject("o");
            int b = 0, c = 0;
            Action hb = () => b++, hc = () => c++;
            // On the first Update this handler removes hb, which is already registered, and adds
            // hc. hb never runs (0), so a removal counts within the same Update. hc runs only on
            // the second Update (1), so an addition waits for the next Update.
            UpdateManager.Get().AddHandler(() => { UpdateManager.Get().RemoveHandler(hb); UpdateManager.Get().AddHandler(hc, owner); }, owner);
            UpdateManager.Get().AddHandler(hb, owner);
            UpdateManager.Get().Update();
            UpdateManager.Get().Update();
            Assert.Equal(new[] { 0, 1 }, new[] { b, c });
        }

        [Fact]
        public void FrameTimerFiresOnItsFrameAndRepeatsByLoop()
        {
            Make<UpdateTicker>();
            var timer = Make<MB_FrameTimer>();
            var frames = new List<int>();
            // With 3 and 2 the callback fires on frame 3 and frame 6, and the timer has stopped by
            // itself before the 12 frames end.
            timer.Init(() => frames.Add(Time.frameCount), 3, 2);
            timer.DoStart();
            EngineLoop.Run(12);
            Assert.Equal(new[] { 3, 6 }, frames);
            Assert.False(timer.IsRunning());
        }

        [Fact]
        public void UpdateTimerFiresEachIntervalAndStopsAfterItsLoops()
        {
            Make<UpdateTicker>();
            var timer = Make<MB_UpdateTimer>();
            var times = new List<float>();
            int updates = 0;
            // A 0.5 s interval with 2 loops at 0.25 s per frame fires at times 0.5 and 1.0. The
            // extra callback is counted 4 times over the 8 frames, which matches the four frames
            // up to 1.0 s, when the timer stops.
            timer.Init(() => times.Add(Time.time), 0.5f, 2, true, () => updates++);
            timer.DoStart();
            EngineLoop.FrameTime = 0.25f;
            EngineLoop.Run(8);
            Assert.Equal(new[] { 0.5f, 1f }, times);
            Assert.Equal(4, updates);
            Assert.False(timer.IsRunning());
        }

        [Fact]
        public void CoTimerRunsItsStepLoopsAndCallsItsEnd()
        {
            var once = Make<Co_Timer>();
            var looped = Make<Co_Timer>();
            int onceRuns = 0, loopRuns = 0, ends = 0;
            once.YieldReturnWaitForSeconds(t => onceRuns++, 0.25f);
            once.OnEnd(t => ends++);
            looped.YieldReturnWaitForSeconds(t => loopRuns++, 0.25f, true);
            looped.OnEnd(t => ends += 10);
            once.DoStart();
            looped.DoStart();
            // once runs a single step and ends by itself, adding 1 to ends. looped has run 3 steps
            // in the 30 frames and is still running. DoStop(true) then runs its end handler,
            // adding 10, so ends reads 11.
            EngineLoop.Run(30);
            Assert.Equal(1, onceRuns);
            Assert.False(once.IsRunning());
            Assert.Equal(3, loopRuns);
            Assert.True(looped.IsRunning());
            looped.DoStop(true);
            Assert.Equal(11, ends);
            Assert.False(looped.IsRunning());
        }

        [Fact]
        public void FpsWritesTheAverageAndItsColour()
        {
            Make<UpdateTicker>();
            var text = Make<Text>("fps");
            text.gameObject.AddComponent<FPS>();
            EngineLoop.FrameTime = 0.05f;
            EngineLoop.Run(12);
            // Substring(4) drops the first four characters of the label before parsing the
            // average. Frames of 0.05 s give 20 per second shown in red, and 60 frames of 0.02 s
            // then give 50 shown in green.
            Assert.Equal(20f, float.Parse(text.text.Substring(4)), 2);
            Assert.Equal(Color.red, text.color);
            EngineLoop.FrameTime = 0.02f;
            EngineLoop.Run(60);
            Assert.Equal(50f, float.Parse(text.text.Substring(4)), 2);
            Assert.Equal(Color.green, text.color);
        }

        [Fact]
        public void AutoNumberCountsToTheEndNumber()
        {
            var text = Make<Text>("num");
            var auto = text.gameObject.AddComponent<AutoNumber>();
            // Counting from 0 to 95 with 1 and 0.1: after two frames the text still shows the
            // start value, and sixty frames later it has reached exactly the end value.
            auto.InitView(0, 95, 1, 0.1f);
            EngineLoop.Run(2);
            Assert.Equal("0", text.text);
            EngineLoop.Run(60);
            Assert.Equal("95", text.text);
        }

        [Fact]
        public void SortingLayerSetterAppliesLayerAndOrder()
        {
            var root = Make<Renderer>("root");
            root.sortingLayerName = "Fish";
            var child = new GameObject("child").AddComponent<Renderer>();
            child.transform.SetParent(root.transform);
            child.gameObject.SetActive(false);
            // Setting OrderInLayer applies it at once to the root renderer, which keeps its layer
            // Fish, while the inactive child keeps Default and 0. Only after recursive is set and
            // Refresh is called does the child take Fish and 5.
            var setter = root.gameObject.AddComponent<SortingLayerSetter>();
            setter.OrderInLayer = 5;
            Assert.Equal(new object[] { "Fish", 5, "Default", 0 }, new object[] { root.sortingLayerName, root.sortingOrder, child.sortingLayerName, child.sortingOrder });
            setter.recursive = true;
            setter.Refresh();
            Assert.Equal(new object[] { "Fish", 5 }, new object[] { child.sortingLayerName, child.sortingOrder });
        }

        [Fact]
        public void DropdownPlusRaisesOnHandleWithTheEventCode()
        {
            var dd = Make<DropdownPlus>();
            var codes = new List<int>();
            dd.onHandle.AddListener(codes.Add);
            // Each handler raises onHandle with its own code, in call order: cancel 0, pointer
            // click 1, submit 2, select 3, deselect 4. A null event argument is accepted.
            dd.OnCancel(null); dd.OnPointerClick(null); dd.OnSubmit(null); dd.OnSelect(null); dd.OnDeselect(null);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, codes);
        }

        [Fact]
        public void DebuggerSendsToSubscribersOnlyWhileConsoleLoggingIsOff()
        {
            var own = new List<string>();
            var engine = new List<string>();
            Application.LogCallback h = (c, s, t) => own.Add(t + ":" + c);
            Debugger.logMessageReceived += h;
            Application.logMessageReceived += (c, s, t) => engine.Add(t + ":" + c);
            // While logEnabled is false, Log and LogException go only to
            // Debugger.logMessageReceived, with the exception written as "Type: message". Once
            // logEnabled is true, messages reach Application.logMessageReceived and not the
            // Debugger subscriber. The finally block restores the static flag and handler so later
            // tests are unaffected.
            try
            {
                Debugger.logEnabled = false;
                Debugger.Log("quiet");
                Debugger.LogException(new InvalidOperationException("boom"));
                Debugger.logEnabled = true;
                Debugger.Log("loud");
            }
            finally
            {
                Debugger.logEnabled = true;
                Debugger.logMessageReceived -= h;
            }
            Assert.Equal(new[] { "Log:quiet", "Exception:InvalidOperationException: boom" }, own);
            Assert.Equal(new[] { "Log:loud" }, engine);
        }

        [Fact]
        public void RotatorsTurnBySpeedTimesDeltaTime()
        {
            var cube = Make<RotateCube>();
            cube.speed_x = cube.speed_z = 0;
            var self = Make<SelfRotate>();
            EngineLoop.FrameTime = 0.1f;
            // Three frames of 0.1 s make 0.3 s, so each angle is 0.3 times that rotator's speed.
            // The cube's x and z speeds are zeroed so that only its y angle turns.
            EngineLoop.Run(3);
            Assert.Equal(27f, cube.transform.localEulerAngles.y, 3);
            Assert.Equal(270f, self.transform.eulerAngles.z, 3);
        }

        [Fact]
        public void VideoOnImageKeepsOneSpriteAcrossFrames()
        {
            var image = Make<Image>("video");
            image.gameObject.AddComponent<VideoPlayer>();
            image.gameObject.AddComponent<AVpalyOnUGUI>().UI = AVpalyOnUGUI.UIMode.Image;
            // The video component updates over several frames, yet the Image keeps the same Sprite
            // object rather than getting a new one each frame.
            EngineLoop.Run(2);
            Sprite first = image.sprite;
            EngineLoop.Run(3);
            Assert.NotNull(first);
            Assert.Same(first, image.sprite);
        }

        [Fact]
        public void DelayAddDelaysAndPlaysItsParticleSystems()
        {
            var delay = Make<Delay_Add>();
            delay.TimeDelay = 1f;
            var ps = new GameObject("ps").AddComponent<ParticleSystem>();
            ps.transform.SetParent(delay.transform);
            ps.startDelay = 0.5f;
            ps.playOnAwake = false;
            // One tick is enough. Delay_Add adds its TimeDelay of 1 to the child system's
            // startDelay (0.5 becomes 1.5), turns playOnAwake on and starts the system playing.
            EngineLoop.Tick();
            Assert.Equal(1.5f, ps.startDelay);
            Assert.True(ps.isPlaying && ps.playOnAwake);
        }
    }
}
