// Stand-in for the Unity engine's coroutines: yield return null waits a frame, WaitForSeconds
// waits game time, WWW waits for its download, and a nested IEnumerator or Coroutine runs first.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;
        internal float m_fUntil;

        public WaitForSeconds(float fSeconds) { m_fSeconds = fSeconds; }
    }

    public class Coroutine : YieldInstruction
    {
        private Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_oWaitFor;
        private int m_iLastFrame = -1;
        internal bool m_bDone;

        internal Coroutine(IEnumerator routine) { m_stack.Push(routine); }

        internal void Step()
        {
            if (m_bDone || m_iLastFrame == Time.frameCount) return;
            if (m_oWaitFor is WaitForSeconds wait && Time.time < wait.m_fUntil) return;
            if (m_oWaitFor is WWW www && !www.isDone) return;
            if (m_oWaitFor is Coroutine co && !co.m_bDone) return;
            m_iLastFrame = Time.frameCount;
            m_oWaitFor = null;
            try
            {
                while (m_stack.Count > 0)
                {
                    IEnumerator routine = m_stack.Peek();
                    if (!routine.MoveNext())
                    {
                        m_stack.Pop();
                        continue;
                    }
                    if (routine.Current is IEnumerator nested)
                    {
                        m_stack.Push(nested);
                        continue;
                    }
                    if (routine.Current is WaitForSeconds waitNew) waitNew.m_fUntil = Time.time + waitNew.m_fSeconds;
                    // Any other yielded value, such as an AsyncOperation or WaitForEndOfFrame,
                    // waits just one frame in this stub, unlike Unity, which waits until the
                    // operation completes or the frame ends.
                    m_oWaitFor = routine.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            m_bDone = true;
        }
    }
}
