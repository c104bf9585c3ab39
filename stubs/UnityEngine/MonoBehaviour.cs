// Stand-in for UnityEngine.MonoBehaviour: message methods in Unity's order, coroutines, Invoke; plus the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // Finds an instance method by name on this type or its bases (private ones too), as Unity's messages do.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.ContainsGenericParameters);
            if (m == null && argCount == 1) m = FindMethod(type, name, 0);
            methodCache[key] = m;
            return m;
        }

        // Calls a message method; returns false when there is none. Exceptions are logged, as Unity does.
        internal bool CallMessage(string name, object arg = null, bool withArg = true)
        {
            MethodInfo m = FindMethod(GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && (name == "Start" || withArg)) StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }
        internal void Call(string name) { if (!destroyed || name == "OnDestroy") CallMessage(name, null, false); }

        internal override void OnAwake() { Call("Awake"); }
        internal override void OnEnabled() { Call("OnEnable"); }
        internal override void OnDisabled() { Call("OnDisable"); }
        internal override void ObjectDeactivated() { Deactivate(); StopAllCoroutines(); }
        internal override void OnDestroyed()
        {
            StopAllCoroutines();
            CancelInvoke();
            Call("OnDestroy");
        }

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || gameObject == null || !gameObject.activeState)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            Coroutine co = StartCoroutine(e);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (c.owner == this && c.routine == routine) c.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (c.owner == this && c.methodName == methodName) c.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (c.owner == this) c.Stop();
        }

        // ---- delayed calls ----
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + Math.Max(0, time), rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f && repeatRate != 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + Math.Max(0, time), rate = repeatRate });
        }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() => EngineLoop.invokes.Any(i => i.owner == this);
        public bool IsInvoking(string methodName) => EngineLoop.invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
        internal Coroutine parent;      // coroutine waiting for this one

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (done) return;
            if (!more) { Finish(); return; }
            object y = routine.Current;
            waitFrame = Time.frameCount;
            if (y is IEnumerator ie) y = owner.StartCoroutine(ie);
            if (y is Coroutine c)
            {
                if (c.done) { wait = null; Step(); return; }
                c.parent = this;
            }
            else if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            wait = y;
        }

        // Whether the instruction it waits on lets it go on in this phase of the frame.
        internal bool Ready(EngineLoop.Phase phase)
        {
            switch (wait)
            {
                case WaitForEndOfFrame _: return phase == EngineLoop.Phase.EndOfFrame;
                case Coroutine _: return false;
            }
            if (phase != EngineLoop.Phase.Update || Time.frameCount <= waitFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Stop()
        {
            done = true;
            EngineLoop.coroutines.Remove(this);
        }

        void Finish()
        {
            Stop();
            Coroutine p = parent;
            if (p != null && !p.done && p.wait == this)
            {
                p.wait = null;
                p.Step();
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneCheck;
        internal Func<float> progressCheck;
        bool _done;
        Action<AsyncOperation> _completed;
        public bool isDone
        {
            get
            {
                if (!_done && doneCheck != null && doneCheck()) Complete();
                return _done;
            }
        }
        public float progress => _done ? 1f : progressCheck != null ? progressCheck() : 0f;
        // Raised on the frame loop's thread when the operation is done.
        public event Action<AsyncOperation> completed
        {
            add { if (_done) value(this); else _completed += value; }
            remove { _completed -= value; }
        }
        internal void Complete()
        {
            if (_done) return;
            _done = true;
            Action<AsyncOperation> c = _completed;
            _completed = null;
            c?.Invoke(this);
        }
    }
}
