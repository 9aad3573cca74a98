// Stand-in for the Unity engine: the hierarchy copy behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy: names, tags, active flags, placeholder flags, local transforms and every
    /// component with its fields. References to objects inside the copied hierarchy are remapped to the copies;
    /// arrays, List&lt;T&gt; and Dictionary&lt;K,V&gt; get new containers; UnityEvents are fresh and empty;
    /// delegates keep what the new component's constructor gave them; other references are shared.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldPositionStays,
            out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyObject(original, null, map, pairs);
            root.name = original.name + "(Clone)";

            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);

            GameObject.s_Roots.Add(root);
            foreach (var p in pairs) if (!(p.Value is Transform)) p.Value.OnAttach();
            if (parent != null) root.transform.SetParentNoRefresh(parent, worldPositionStays);
            root.RefreshHierarchyState();
            return root;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, src.isPlaceholder, src.transform.GetType(), false)
            {
                m_Active = src.m_Active,
                tag = src.tag,
            };
            map[src] = dst;
            foreach (var c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component copy = c is Transform ? dst.transform : Component.Create(dst, c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            if (parent != null)
            {
                dst.transform.m_Parent = parent;
                parent.m_Children.Add(dst.transform);
            }
            foreach (var child in src.transform.m_Children)
                if (!child.m_Destroyed) CopyObject(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var fields)) return fields;
                var list = new List<FieldInfo>();
                // Every instance field, private or not, is copied except NoClone ones and
                // constants. Unity copies only serialized fields, so a private unserialized field
                // or a Dictionary is reset on a Unity clone but carried over here.
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(FieldFlags))
                        if (!f.IsDefined(typeof(NoCloneAttribute), false) && !f.IsLiteral) list.Add(f);
                return s_Fields[type] = list.ToArray();
            }
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (var f in FieldsOf(src.GetType()))
            {
                object value = f.GetValue(src);
                object fresh = f.GetValue(dst);
                f.SetValue(dst, MapValue(value, fresh, map));
            }
        }

        static object MapValue(object value, object fresh, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return fresh is UnityEventBase ? fresh : null;
                case string _:
                    return value;
                case Delegate _:
                    return fresh;
                // A Unity clone keeps the persistent listeners that were set up in the editor, but
                // here none survive.
                case UnityEventBase ev:
                    return fresh != null && fresh.GetType() == ev.GetType() ? fresh : Activator.CreateInstance(ev.GetType(), true);
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case IInstantiateCopy c:
                    return c.CopyForInstantiate();
                case ValueType _:
                    return value;
                case Array array:
                {
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), null, map), i);
                    return copy;
                }
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) copy.Add(MapValue(item, null, map));
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)value) copy[MapValue(e.Key, null, map)] = MapValue(e.Value, null, map);
                return copy;
            }
            return value;
        }
    }
}
