// Stand-in for UnityEngine.GameObject: components, active state, tags and the scene it lives in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;
        internal string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool placeInScene)
        {
            this.name = name;
            m_Transform = new Transform();
            Engine.Attach(m_Transform, this);
            if (placeInScene)
            {
                m_Scene = SceneManager.s_ActiveScene;
                m_Scene.m_Roots.Add(this);
            }
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed)
                    return false;
                Transform p = m_Transform.m_Parent;
                if (p == null)
                    return m_Scene != null && m_Scene.m_Loaded;
                return p.gameObject.activeInHierarchy;
            }
        }

        public Scene scene { get { return new Scene(m_Transform.root.gameObject.m_Scene); } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag in this stub, while Unity throws when the tag is not
            // defined in the tag manager.
            set { m_Tag = value; }
        }

        internal bool CompareTag(string t) { return m_Tag == t; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now)
                Engine.Activate(this);
            else if (was && !now)
                Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            return Engine.AddComponent(this, type);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t && !c.m_Destroyed)
                    return t;
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return null;
        }

        internal T[] GetComponents<T>()
        {
            return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<Component> Descendants(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                yield break;
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    yield return c;
            foreach (Transform child in m_Transform.m_Children.ToArray())
                foreach (Component c in child.gameObject.Descendants(type, includeInactive))
                    yield return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Descendants(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Descendants(type, includeInactive).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just matches nothing here and gives null, unlike Unity,
            // which throws for it.
            return Engine.AllGameObjects().FirstOrDefault(g => g.m_Tag == tag && g.activeInHierarchy);
        }
    }
}
