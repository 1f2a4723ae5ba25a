// Stand-in for UnityEngine.Events.UnityEvent: holds listeners (delegates, or scene-data calls of a
// method on an object with fixed arguments) and invokes them in order.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Runtime delegates and scene-data calls share one ordered list, and each invoke walks a
    /// snapshot of it.
    /// </summary>
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal sealed class Call
        {
            internal Delegate m_Delegate;
            internal object m_Target;
            internal MethodInfo m_Method;
            internal object[] m_Args;
        }

        internal readonly List<Call> m_Calls = new List<Call>();

        /// <summary>A call as scene data holds it: target object, method name and fixed arguments.</summary>
        internal void AddPersistentListener(Object target, string method, params object[] args)
        {
            MethodInfo m = null;
            foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (candidate.Name == method && candidate.GetParameters().Length == args.Length)
                    m = candidate;
            if (m == null)
                throw new MissingMethodException(target.GetType().Name, method);
            m_Calls.Add(new Call { m_Target = target, m_Method = m, m_Args = args });
        }

        /// <summary>Copies the listeners, pointing each target through remap (Instantiate).</summary>
        internal void CopyListenersFrom(UnityEventBase source, Func<object, object> remap)
        {
            foreach (Call c in source.m_Calls)
            {
                if (c.m_Delegate != null)
                {
                    Delegate d = c.m_Delegate;
                    object target = d.Target == null ? null : remap(d.Target);
                    m_Calls.Add(new Call { m_Delegate = target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method) });
                }
                else
                    m_Calls.Add(new Call { m_Target = remap(c.m_Target), m_Method = c.m_Method, m_Args = c.m_Args });
            }
        }

        internal void InvokeCalls()
        {
            foreach (Call c in m_Calls.ToArray())
            {
                object target = c.m_Delegate != null ? c.m_Delegate.Target : c.m_Target;
                // A listener on a destroyed object is skipped, as the engine does.
                if (target is Object o && !o)
                    continue;
                if (c.m_Delegate != null)
                    ((UnityAction)c.m_Delegate)();
                else
                {
                    try
                    {
                        c.m_Method.Invoke(c.m_Target, c.m_Args);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction call) { m_Calls.Add(new Call { m_Delegate = call }); }

        /// <summary>
        /// Also drops calls from scene data; the engine's RemoveAllListeners removes only listeners
        /// added from script.
        /// </summary>
        internal void RemoveAllListeners() { m_Calls.Clear(); }

        public void Invoke() { InvokeCalls(); }
    }
}
