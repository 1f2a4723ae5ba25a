// Stand-in for UnityEngine.MonoBehaviour, coroutines and the yield instructions the game waits on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? null : new object[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.s_Coroutines.ForEach(c =>
            {
                if (c.m_Owner == this && c.m_Name == methodName)
                    c.m_Done = true;
            });
        }

        public void StopAllCoroutines()
        {
            Engine.s_Coroutines.ForEach(c =>
            {
                if (c.m_Owner == this)
                    c.m_Done = true;
            });
        }

        public void Invoke(string methodName, float time)
        {
            MonoBehaviour self = this;
            Engine.s_Delayed.Add(new Engine.DelayedCall(Time.time + time, this, () =>
            {
                MethodInfo m = Messages.FindMethod(self.GetType(), methodName, 0);
                // A method name that is not found is skipped silently in this stub, whereas Unity
                // logs an error that the method couldn't be called.
                if (m != null)
                    Engine.Call(self, m);
            }));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Unity's WaitForSecondsRealtime derives from CustomYieldInstruction and exposes keepWaiting,
    /// but this stub has no base class.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
    }

    /// <summary>Reads file:// addresses (and plain paths) from disk; done on the next frame.</summary>
    public class WWW
    {
        readonly string m_Text;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            // The file is read at once in the constructor, and any failure leaves text empty,
            // whereas Unity's WWW loads asynchronously and reports failures through an error
            // property that this stub lacks.
            try
            {
                m_Text = System.IO.File.ReadAllText(path);
            }
            catch (Exception)
            {
                m_Text = string.Empty;
            }
        }

        public string text { get { return m_Text; } }
    }

    /// <summary>Finds engine messages and by-name methods on a class and its bases, any access level, most derived first.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Cache.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            s_Cache[key] = found;
            return found;
        }
    }
}
