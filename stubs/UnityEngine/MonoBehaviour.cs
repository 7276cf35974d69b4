// Stand-in for the game engine (Unity): scripts, coroutines and delayed calls. The engine's
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) are sent by StandIn.Engine.
using System.Collections;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of every script. Coroutines run at once up to their first yield; Invoke calls a method
    /// by name after a delay in scaled time.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.CallMethod(this, methodName), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.m_methodName == methodName);
        }

        /// <summary>
        /// Stops the coroutine running this very enumerator; a fresh one matches nothing.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c.m_routine, routine));
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => ReferenceEquals(c, routine));
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Engine.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits the given seconds of scaled time, so it never ends while the time scale is 0.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine; another coroutine can yield it to wait for its end.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal bool m_done;
        internal int m_resumeFrame;
        internal float m_resumeTime;
        internal Coroutine m_waitingFor;
        internal AsyncOperation m_waitingForOperation;
        internal Coroutine m_parent;
    }
}
