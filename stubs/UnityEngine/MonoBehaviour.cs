// Stand-in for the Unity engine's MonoBehaviour: Awake, Start, Update and the other messages called
// by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
        internal List<Coroutine> m_listCoroutines = new List<Coroutine>();

        /// <summary>
        /// The coroutine starts even when the object is inactive. Unity refuses in that case and
        /// logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            m_listCoroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string sMethodName)
        {
            MethodInfo method = GetType().GetMethod(sMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        internal override Component CopyTo(GameObject go)
        {
            MonoBehaviour mb = (MonoBehaviour)base.CopyTo(go);
            mb.m_bAwoken = false;
            mb.m_bStarted = false;
            mb.m_listCoroutines = new List<Coroutine>();
            return mb;
        }

        internal void CallAwake()
        {
            if (m_bAwoken) return;
            m_bAwoken = true;
            Call("Awake");
        }

        internal void Call(string sMethodName, params object[] arrArgs)
        {
            MethodInfo method = GetType().GetMethod(sMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Call(method, arrArgs.Length == 0 ? null : arrArgs);
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal void Call(MethodInfo method, object[] arrArgs)
        {
            try
            {
                method.Invoke(this, arrArgs);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
