// Engine stand-in: coroutines and the yield instructions the player loop understands.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal bool m_WaitEndOfFrame;
        int m_ResumeFrame;
        float m_ResumeTime = float.MinValue;
        float m_ResumeRealtime = float.MinValue;
        Coroutine m_WaitCoroutine;
        AsyncOperation m_WaitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            Engine.CoroutineStopped(this);
        }

        internal void ClearWait()
        {
            m_WaitEndOfFrame = false;
            m_ResumeTime = m_ResumeRealtime = float.MinValue;
            m_WaitCoroutine = null;
            m_WaitOperation = null;
        }

        internal void WaitFor(object yielded)
        {
            m_ResumeFrame = Time.frameCount + 1;
            if (yielded is WaitForEndOfFrame) { m_WaitEndOfFrame = true; m_ResumeFrame = Time.frameCount; }
            else if (yielded is WaitForSeconds) m_ResumeTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
            else if (yielded is Coroutine) m_WaitCoroutine = (Coroutine)yielded;
            else if (yielded is AsyncOperation) m_WaitOperation = (AsyncOperation)yielded;
        }

        internal bool IsWaiting()
        {
            if (Time.frameCount < m_ResumeFrame) return true;
            if (Time.time < m_ResumeTime) return true;
            if (m_WaitCoroutine != null && !m_WaitCoroutine.m_Done) return true;
            if (m_WaitOperation != null && !m_WaitOperation.isDone) return true;
            return false;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        public bool isDone { get { return m_IsDone; } }
        public float progress { get; protected internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// A plain event here: a handler added after Complete has run is never called. Unity calls
        /// such a handler at once when it is added to a finished operation.
        /// </summary>
        public event Action<AsyncOperation> completed;

        protected internal void Complete()
        {
            if (m_IsDone) return;
            progress = 1f;
            m_IsDone = true;
            var done = completed;
            if (done != null) done(this);
        }
    }
}
