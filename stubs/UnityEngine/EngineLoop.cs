// The engine stand-in's frame loop (what Unity's player does each frame), used by the Player host and the tests.
//
//   EngineLoop.FrameTime = 1/30f   seconds one Tick advances Time by (unless RealTime)
//   EngineLoop.RealTime = false     true: Tick advances by the real time elapsed since the last Tick
//   EngineLoop.Tick()               one frame: first-scene event, Start, FixedUpdate(s), Update, Invoke, coroutines,
//                                   LateUpdate, end-of-frame coroutines, then pending Destroy calls
//   EngineLoop.Run(frames)          ticks until that many frames ran or Application.Quit was called
//   EngineLoop.QuitRequested        set by Application.Quit
//   EngineLoop.Reset()              destroys every object, clears Time, scene events, input, PlayerPrefs cache,
//                                   log subscribers, the HTTP proxy (back to http_proxy); call it at the start
//                                   of each test that uses the engine
//   EngineLoop.Resetting            event raised by Reset (modules clear their own static state)
//   Input feeding: EngineLoop.PressKey/ReleaseKey(KeyCode), PressMouse/ReleaseMouse(int),
//                  SetMousePosition(Vector3); a press shows in GetKeyDown during the next Tick only, and in
//                  GetMouseButton until released.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal enum Phase { Fixed, Update, EndOfFrame }
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        public static float FrameTime = 1f / 30f;
        public static bool RealTime;
        public static bool QuitRequested { get; internal set; }
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Queue<Action> posted = new Queue<Action>();
        internal static int mainThread = Thread.CurrentThread.ManagedThreadId;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastTick;

        internal static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == mainThread;

        internal static void Register(Behaviour b) { if (b is MonoBehaviour mb) behaviours.Add(mb); }
        internal static void Unregister(Behaviour b) { if (b is MonoBehaviour mb) behaviours.Remove(mb); }
        internal static void DestroyLater(Object o, float at) { destroys.Add(new KeyValuePair<Object, float>(o, at)); }
        internal static void Track(AsyncOperation op) { lock (operations) operations.Add(op); }
        // Runs an action on the frame loop's thread at the start of the next Tick.
        internal static void Post(Action a) { lock (posted) posted.Enqueue(a); }
        internal static double RealSeconds => clock.Elapsed.TotalSeconds;

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Tick();
                if (RealTime)
                {
                    double wait = (Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : FrameTime) - (RealSeconds - lastTick);
                    if (wait > 0) Thread.Sleep((int)(wait * 1000));
                }
            }
            SendQuit();
        }

        public static void Tick()
        {
            mainThread = Thread.CurrentThread.ManagedThreadId;
            double now = RealSeconds;
            float dt = RealTime ? (float)Math.Min(now - lastTick, Time.maximumDeltaTime) : FrameTime;
            lastTick = now;
            Time.Advance(dt);
            Input.NextFrame();

            while (true)
            {
                Action a;
                lock (posted) { if (posted.Count == 0) break; a = posted.Dequeue(); }
                Safe(a);
            }
            SceneManagement.SceneManager.RaiseFirstSceneLoaded();
            AsyncOperation[] ops;
            lock (operations) ops = operations.ToArray();
            foreach (AsyncOperation op in ops)
                if (op.isDone) lock (operations) operations.Remove(op);

            // Start for every script that is enabled and has not started yet (also ones added by a Start)
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] pending = behaviours.Where(b => !b.started && b.isActiveAndEnabled).ToArray();
                if (pending.Length == 0) break;
                foreach (MonoBehaviour b in pending)
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; b.Call("Start"); }
            }

            while (Time.fixedTimeField + Time.fixedDeltaTime <= Time.timeField + 1e-6f)
            {
                Time.fixedTimeField += Time.fixedDeltaTime;
                Time.inFixed = true;
                try
                {
                    Each("FixedUpdate");
                    Physics2D.Simulate(Time.fixedDeltaTime);
                    Resume(Phase.Fixed);
                }
                finally { Time.inFixed = false; }
            }

            Each("Update");
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (!inv.owner.CallMessage(inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            Resume(Phase.Update);
            Each("LateUpdate");
            Resume(Phase.EndOfFrame);
            ProcessDestroys();
            SendQuit();
        }

        // After Application.Quit every script gets OnApplicationQuit once.
        static bool quitSent;
        static void SendQuit()
        {
            if (!QuitRequested || quitSent) return;
            quitSent = true;
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) b.CallMessage("OnApplicationQuit", null, false);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) b.Call(message);
        }

        static void Resume(Phase phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready(phase)) c.Step();
        }

        static void ProcessDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.Value >= 0 && d.Value > Time.time) continue;
                destroys.Remove(d);
                if (!d.Key.destroyed) d.Key.DestroyNow();
            }
        }

        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            lock (operations) operations.Clear();
            destroys.Clear();
            lock (posted) posted.Clear();
            QuitRequested = false;
            quitSent = false;
            RealTime = false;
            FrameTime = 1f / 30f;
            mainThread = Thread.CurrentThread.ManagedThreadId;
            lastTick = RealSeconds;
            Time.ResetState();
            Input.ResetState();
            Application.ResetState();
            PlayerPrefs.ResetState();
            SceneManagement.SceneManager.ResetState();
            Debug.ResetState();
            Screen.ResetState();
            Camera.ResetState();
            Networking.UnityWebRequest.ResetProxy();
            Resetting?.Invoke();
        }

        // ---- input feeding ----
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        public static void PressMouse(int button) { Input.Press(KeyCode.Mouse0 + button); }
        public static void ReleaseMouse(int button) { Input.Release(KeyCode.Mouse0 + button); }
        public static void SetMousePosition(Vector3 position) { Input.mousePositionField = position; }
    }
}
