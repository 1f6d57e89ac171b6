// Stands in for the Unity engine: what Object.Instantiate does. It copies a GameObject tree:
// each object's name, layer, tag, active flag and pose, and each component's serialized fields
// (public or [SerializeField]: values, Unity objects, arrays, lists and [Serializable] classes,
// copied deep), re-pointing references to objects of the original tree at their copies.
// Other fields keep what the component's constructor gives them. Then Awake/OnEnable run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
            Engine.ChangeActivation(root, () => root.activeSelfRaw = original.activeSelf);
            return root;
        }

        static GameObject CopyTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name, false, o.transform is RectTransform) { layer = o.layer, tag = o.tag };
            map[o] = g;
            map[o.transform] = g.transform;
            if (parent != null) { g.transform.AttachRaw(parent); g.activeSelfRaw = o.activeSelf; }
            else g.activeSelfRaw = false;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            foreach (var c in o.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = g;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in o.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists whose elements are arrays or lists pass here and are copied, but
            // Unity serializes no such nested collection and does not copy it.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.ContainsGenericParameters;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null value of a [Serializable] class stays null in the copy. Unity's serializer
            // has no null for such classes, so Unity gives the copy a new instance.
            if (value == null || type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (depth > 10) return null;
            if (value is Array a)
            {
                var e = type.GetElementType();
                var arr = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), e, map, depth + 1), i);
                return arr;
            }
            if (value is IList list)
            {
                var e = type.GetGenericArguments()[0];
                var l = (IList)Activator.CreateInstance(type);
                foreach (var item in list) l.Add(CopyValue(item, e, map, depth + 1));
                return l;
            }
            var vt = value.GetType();
            var result = vt.IsValueType || vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
            CopyFields(value, result, vt, map, depth + 1);
            return result;
        }
    }
}
