// Stand-in for UnityEngine.Object: engine null semantics, deferred destruction, Instantiate and the Find* lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [SerializeField] internal string m_Name = string.Empty;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        static int s_NextInstanceID = 1;
        readonly int m_InstanceID = s_NextInstanceID++;

        protected Object()
        {
            Serializer.InitSerializedFields(this);
        }

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set
            {
                if (this is Component c && c.m_GameObject != null)
                    c.m_GameObject.m_Name = value;
                else
                    m_Name = value;
            }
        }

        public HideFlags hideFlags { get; set; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a), bNull = !IsAlive(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object))
                return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destruction happens at the end of the current (or next) frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj) || obj.m_DestroyPending)
                return;
            obj.m_DestroyPending = true;
            Engine.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        /// <summary>
        /// allowDestroyingAssets is ignored here, so both overloads destroy at once, whereas Unity
        /// refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null)
                return;
            go = go.transform.root.gameObject;
            SceneManagement.SceneManager.MoveToDontDestroy(go);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.FindActive(typeof(T)).OfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.FindActive(typeof(T)).OfType<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = Engine.FindActive(type).ToList();
            Array arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                arr.SetValue(found[i], i);
            return (Object[])arr;
        }

    }
}
