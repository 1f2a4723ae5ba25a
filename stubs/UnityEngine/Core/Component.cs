// Stand-in for UnityEngine.Component, Behaviour and ScriptableObject: the parts every script is built on.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.m_Transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.Descendants(typeof(T), false).Cast<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type, false); }

        /// <summary>
        /// Only the no-argument form exists here; Unity also has GetComponentInParent&lt;T&gt;(bool
        /// includeInactive) for searching inactive parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        /// <summary>
        /// This property is internal here, so game scripts cannot read it; Unity's
        /// Behaviour.isActiveAndEnabled is public.
        /// </summary>
        internal bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class ScriptableObject : Object
    {
    }
}
