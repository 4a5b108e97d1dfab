// Stand-ins for Unity's coroutine handle and yield instructions; Engine.Step resumes the coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal Engine.Wait m_wait;
        internal int m_resumeFrame;
        internal double m_until;
        internal Coroutine m_waitFor;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// <summary>
    /// Derives from YieldInstruction in this stub, whereas in Unity it is a CustomYieldInstruction.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
