// Engine stand-in: which fields Unity serializes, their defaults on AddComponent, and their copy on Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        /// <summary>
        /// Values nested past this depth get no defaults and are shared rather than copied, where
        /// Unity's serializer goes to ten levels.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        /// <summary>The fields Unity keeps for this type: public or [SerializeField], of a type it serializes.
        /// The stand-in's own components keep all their state.</summary>
        public static FieldInfo[] Of(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Assembly == s_Engine && typeof(Component).IsAssignableFrom(t)) { if (!f.IsInitOnly) list.Add(f); continue; }
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return t.IsSerializable && (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        /// <summary>Unity's defaults for serialized fields left null: "", empty arrays and lists, new [Serializable] classes.</summary>
        public static void ApplyDefaults(object target) { ApplyDefaults(target, 0); }

        static void ApplyDefaults(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var f in Of(target.GetType()))
            {
                var t = f.FieldType;
                if (f.DeclaringType.Assembly == s_Engine && target is Component) continue;
                if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != s_Engine && t.IsSerializable)
                {
                    var boxed = f.GetValue(target);
                    ApplyDefaults(boxed, depth + 1);
                    f.SetValue(target, boxed);
                    continue;
                }
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t)) continue;
                var value = NewDefault(t, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object NewDefault(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && depth < MaxDepth)
            {
                var value = Activator.CreateInstance(t, true);
                ApplyDefaults(value, depth + 1);
                return value;
            }
            return null;
        }

        /// <summary>A deep copy of a serialized value; engine objects inside the copied tree map to their copies.</summary>
        public static object Copy(object value, IDictionary<Object, Object> map, int depth = 0)
        {
            if (value == null) return null;
            var t = value.GetType();
            var obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || depth > MaxDepth) return value;
            if (t.IsArray)
            {
                var source = (Array)value;
                var copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            if (value is Delegate || !t.IsSerializable) return value;
            var clone = t.IsValueType ? value : FormatterServices.GetUninitializedObject(t);
            if (!t.IsValueType)
            {
                var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) clone = ctor.Invoke(null);
            }
            var fields = t.Assembly == s_Engine ? AllFields(t) : Of(t);
            foreach (var f in fields) f.SetValue(clone, Copy(f.GetValue(value), map, depth + 1));
            return clone;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized) yield return f;
        }
    }
}
