// Stand-in for the part of Unity's serializer that the scripts feel: which fields a component keeps
// (public or [SerializeField], of a type Unity can hold), the fresh instances Unity puts in null fields of
// [Serializable] classes, lists and arrays (and "" in strings), and Instantiate's deep copy (Cloner), which
// copies those fields and points references into the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> holdCache = new Dictionary<Type, bool>();
        internal static readonly System.Reflection.Assembly Stubs = typeof(Object).Assembly;

        // The fields that Unity keeps. The stand-in's own components (this assembly) keep all their fields,
        // as Unity's built-in components keep all their state; the engine core's bookkeeping is never copied.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !IsCore(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && CanHold(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == Stubs))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool IsCore(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Whether Unity's serializer can hold a value of this type.
        internal static bool CanHold(Type t)
        {
            if (holdCache.TryGetValue(t, out bool ok)) return ok;
            holdCache[t] = false;   // guards against self-reference while deciding
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t)) ok = true;
            else if (t.IsArray) ok = t.GetArrayRank() == 1 && CanHoldElement(t.GetElementType());
            else if (IsList(t)) ok = CanHoldElement(t.GetGenericArguments()[0]);
            else if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer || t.ContainsGenericParameters
                     || t.Assembly == typeof(object).Assembly) ok = false;
            else ok = t.IsSerializable || (t.IsValueType && t.Assembly == Stubs);
            return holdCache[t] = ok;
        }

        static bool CanHoldElement(Type e) => !e.IsArray && !IsList(e) && CanHold(e);

        // A plain [Serializable] class (not an engine object, string or collection).
        internal static bool IsPlainClass(Type t) =>
            !t.IsValueType && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t) && CanHold(t);

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // As Unity's serializer does: a new instance in each null serialized field of the scripts' own
        // [Serializable] classes, an empty list or array, "" for a string.
        internal static void FillNulls(object obj, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (f.DeclaringType.Assembly == Stubs) continue;
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                if (v == null)
                {
                    if (t == typeof(string)) f.SetValue(obj, "");
                    else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                    else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
                    else if (IsPlainClass(t)) f.SetValue(obj, v = New(t));
                }
                if (v != null && IsPlainClass(t) && t.Assembly != Stubs) FillNulls(v, depth + 1);
            }
        }
    }

    // Instantiate: copies the hierarchy, its components and their kept fields; references to objects inside the
    // copied hierarchy go to the copies. The copy's scripts get Awake/OnEnable at once if it is active.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)SerializedFields.New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject root = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
            root.name = source.name + "(Clone)";

            Transform t = root.transformRef, st = source.transformRef;
            t.position = position ?? st.position;
            t.rotation = rotation ?? st.rotation;
            Engine.Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            if (src.transformRef is RectTransform) go.AddComponentSilently(typeof(RectTransform), false);
            map[src] = go;
            Transform st = src.transformRef, t = go.transformRef;
            t.localPositionV = st.localPositionV;
            t.localRotationV = st.localRotationV;
            t.localScaleV = st.localScaleV;
            foreach (Component c in src.components)
                map[c] = c is Transform ? t : go.AddComponentSilently(c.GetType(), false);
            foreach (Transform child in st.children)
            {
                Transform ct = CloneTree(child.gameObject, map).transformRef;
                ct.parentT = t;
                t.children.Add(ct);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields.Fields(src.GetType()))
                f.SetValue(dst, Copy(f.GetValue(src), map, depth));
            if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return na;
                case IList list when SerializedFields.IsList(v.GetType()):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) nl.Add(Copy(item, map, depth));
                    return nl;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(decimal) || (t.IsValueType && t.Assembly == SerializedFields.Stubs)) return v;
            if (depth > 10) return null;
            object copy = t.IsValueType ? v : SerializedFields.New(t);   // a boxed struct is already a copy
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
