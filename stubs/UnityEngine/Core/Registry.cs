// Engine stand-in only (not Unity's API): scene files and prefabs are not written, so the start and the
// tests register, for each scene (in build-index order) and each Resources path, a builder that makes
// its root objects with their components and the inspector values and event wirings the game's flow
// needs. Serialized references a builder leaves unassigned get blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Registry
    {
        const int PlaceholderDepth = 3;

        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Func<Object>> s_Resources = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly HashSet<KeyValuePair<object, string>> s_Nulls = new HashSet<KeyValuePair<object, string>>();

        /// <summary>Adds a scene at the next build index; the builder makes its root objects.</summary>
        public static void AddScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>A Resources path; a builder that makes a GameObject makes a prefab asset.</summary>
        public static void AddResource(string path, Func<Object> build) { s_Resources[path] = build; s_Loaded.Remove(path); }

        /// <summary>A persistent listener, as the inspector wires it: kept when the object is instantiated.</summary>
        public static void Wire(UnityEventBase unityEvent, Object target, string methodName) { unityEvent.AddPersistentListener(target, methodName); }

        /// <summary>A persistent listener with the inspector's static argument (an int, a bool or an object), passed in place of the event's.</summary>
        public static void Wire(UnityEventBase unityEvent, Object target, string methodName, object argument) { unityEvent.AddPersistentListener(target, methodName, argument); }

        /// <summary>An inspector value: sets a serialized field, private ones too, by name. A reference
        /// set to null stays null (gets no placeholder).</summary>
        public static void SetField(object target, string field, object value)
        {
            if (value == null) s_Nulls.Add(new KeyValuePair<object, string>(target, field));
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f == null) continue;
                f.SetValue(target, value);
                return;
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static void Clear()
        {
            s_Scenes.Clear();
            s_Resources.Clear();
            s_Loaded.Clear();
            s_Nulls.Clear();
        }

        internal static int SceneCount { get { return s_Scenes.Count; } }
        internal static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return s_Scenes[index].Key; }

        internal static List<GameObject> BuildScene(int index)
        {
            var before = new HashSet<GameObject>(GameObject.AllObjects());
            s_Scenes[index].Value();
            var roots = GameObject.AllObjects().Where(g => !before.Contains(g) && g.transform.parent == null).ToList();
            foreach (var root in roots) AddPlaceholders(root, 0, new HashSet<Type>());
            return roots;
        }

        internal static Object LoadResource(string path, Type type)
        {
            Object asset;
            if (!s_Loaded.TryGetValue(path, out asset))
            {
                Func<Object> build;
                if (!s_Resources.TryGetValue(path, out build)) return null;
                asset = Engine.BuildAsset(() =>
                {
                    var built = build();
                    var go = built as GameObject;
                    if (go != null) AddPlaceholders(go, 0, new HashSet<Type>());
                    return built;
                });
                s_Loaded[path] = asset;
            }
            var prefab = asset as GameObject;
            if (type == null || type.IsInstanceOfType(asset)) return asset;
            if (prefab != null && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            return null;
        }

        /// <summary>Each unassigned serialized reference of the game's components gets a blank: a child
        /// object holding the component, or a blank asset.</summary>
        static void AddPlaceholders(GameObject go, int depth, HashSet<Type> chain)
        {
            foreach (var c in go.m_Components.ToList())
            {
                if (c.GetType().Assembly == typeof(Object).Assembly) continue;
                foreach (var f in SerializedFields.Of(c.GetType()))
                {
                    var t = f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(t) || f.GetValue(c) as Object != null || s_Nulls.Contains(new KeyValuePair<object, string>(c, f.Name))) continue;
                    var blank = Blank(go, f.Name, t, depth, chain);
                    if (blank != null) f.SetValue(c, blank);
                }
            }
            foreach (var child in go.transform.Children())
                AddPlaceholders(child.gameObject, depth, chain);
        }

        static Object Blank(GameObject owner, string name, Type t, int depth, HashSet<Type> chain)
        {
            if (t.IsAbstract || t.ContainsGenericParameters) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (depth >= PlaceholderDepth || chain.Contains(t)) return null;
                var child = new GameObject(name, t == typeof(RectTransform) ? new[] { t } : new Type[0]);
                child.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return child;
                var component = typeof(Transform).IsAssignableFrom(t) ? child.transform : child.AddComponent(t);
                var deeper = new HashSet<Type>(chain) { t };
                AddPlaceholders(child, depth + 1, deeper);
                return component;
            }
            if (t.GetConstructor(Type.EmptyTypes) == null && t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Registry.LoadResource(path, null); }
        public static Object Load(string path, Type systemTypeInstance) { return Registry.LoadResource(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return (T)Registry.LoadResource(path, typeof(T)); }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var done = new AsyncOperation();
            done.Complete();
            return done;
        }
    }
}
