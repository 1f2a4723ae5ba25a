// Stand-in for the engine's serializer: serialized fields are never null on a new object, and
// Instantiate copies them with references inside the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly object s_Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Serialized fields of a type and its bases: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"))
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static void InitSerializedFields(object target)
        {
            InitSerializedFields(target, 0);
        }

        static void InitSerializedFields(object target, int depth)
        {
            // Nesting stops after eight levels here, so deeper fields stay null; the engine's
            // serializer allows ten levels.
            if (depth > 7)
                return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null)
                    continue;
                object value = EmptyValue(f.FieldType, depth);
                if (value != null)
                    f.SetValue(target, value);
            }
        }

        static object EmptyValue(Type t, int depth)
        {
            if (t == typeof(string))
                return string.Empty;
            if (t.IsArray && t.GetArrayRank() == 1)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t))
                return Activator.CreateInstance(t);
            if (IsSerializableClass(t))
            {
                object o = Activator.CreateInstance(t, true);
                InitSerializedFields(o, depth + 1);
                return o;
            }
            return null;
        }

        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            CopyFields(source, target, map, 0);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object value = CopyValue(f.GetValue(source), map, depth);
                if (!ReferenceEquals(value, s_Skip))
                    f.SetValue(target, value);
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
                return value;
            // Past the depth limit the copy shares the same plain-class instance with the source,
            // unlike the engine, whose serialized copies never share a plain class instance
            // between original and clone.
            if (depth > 7)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value is UnityEventBase ev)
            {
                UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(t, true);
                copy.CopyListenersFrom(ev, target => target is Object to && map.TryGetValue(to, out Object m) ? m : target);
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            // The engine does not serialize other classes: the copy keeps its own initial value.
            return s_Skip;
        }
    }
}
