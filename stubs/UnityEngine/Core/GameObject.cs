// Engine stand-in: GameObject with its components, active state, tags, layers and the Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_All = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_Destroying;
        /// <summary>Part of a prefab asset: never found, never awoken; Instantiate makes live copies.</summary>
        internal bool m_IsAsset;
        internal int m_SceneHandle;
        Transform m_Transform;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => t == typeof(RectTransform));
            SetTransform(rect ? new RectTransform() : new Transform());
            m_SceneHandle = Engine.ActiveSceneHandle;
            m_IsAsset = Engine.BuildingAsset;
            if (!m_IsAsset) s_All.Add(this);
            foreach (var t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform)))
                AddComponent(t);
        }

        /// <summary>A bare object for Instantiate: the cloner sets its transform and components.</summary>
        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            SetTransform(transform);
        }

        internal void Register()
        {
            m_IsAsset = Engine.BuildingAsset;
            if (!m_IsAsset) s_All.Add(this);
        }

        internal void SetTransform(Transform t)
        {
            if (m_Transform != null) m_Components.Remove(m_Transform);
            m_Transform = t;
            t.m_GameObject = this;
            m_Components.Insert(0, t);
        }

        internal static IEnumerable<GameObject> AllObjects() { return s_All.Where(g => g.IsAlive).ToList(); }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here. Unity accepts only layers 0 to 31 and logs an error
        /// for any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored and compared here. Unity throws when a tag that is not defined in
        /// the project is set, and logs an error when CompareTag is given one.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        public bool isStatic { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (before != activeInHierarchy) Engine.HierarchyActivityChanged(this, !before);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (!(m_Transform is RectTransform) && componentType == typeof(RectTransform))
                    ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            if (componentType.IsAbstract)
            {
                Debug.LogError("Cannot add component of abstract type " + componentType.Name);
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            // No DisallowMultipleComponent check is made here, so a second copy is always added.
            // Unity refuses it with an error and returns null.
            var component = Component.Create(componentType, this);
            m_Components.Add(component);
            SerializedFields.ApplyDefaults(component);
            Engine.ComponentAdded(component);
            return component;
        }

        void ReplaceTransform(Transform t)
        {
            var old = m_Transform;
            t.CopyFrom(old);
            SetTransform(t);
            old.m_GameObject = null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.IsAlive);
        }

        public Component GetComponent(string type)
        {
            return m_Components.FirstOrDefault(c => c.GetType().Name == type && c.IsAlive);
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public Component[] GetComponents(Type type)
        {
            return m_Components.Where(c => type.IsInstanceOfType(c) && c.IsAlive).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return ComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return ComponentsInChildren(type, includeInactive).ToArray();
        }

        IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in GetComponents(type)) yield return c;
            foreach (var child in m_Transform.Children())
                foreach (var c in child.gameObject.ComponentsInChildren(type, includeInactive))
                    yield return c;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            for (var t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
            return found.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.OfType<MonoBehaviour>().ToList())
                received |= Engine.SendMessageTo(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The options argument is ignored, and no missing-receiver error is ever logged. Unity
        /// logs one under RequireReceiver when nothing handles the message.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (var t = m_Transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The options argument is ignored here too, so a broadcast that nothing receives logs
        /// nothing. Unity logs an error under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var go in m_Transform.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
                go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = AllObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                if (root == null) return null;
                var t = root.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, and an empty array from
            // FindGameObjectsWithTag. Unity throws for such a tag.
            return AllObjects().FirstOrDefault(g => g.m_Tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return AllObjects().Where(g => g.m_Tag == tag && g.activeInHierarchy).ToArray();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed || m_Destroying) return;
            m_Destroying = true;
            foreach (var child in m_Transform.Children().ToList()) child.gameObject.DestroyNow();
            if (activeInHierarchy) Engine.HierarchyActivityChanged(this, false, thisOnly: true);
            foreach (var c in m_Components.ToList()) c.DestroyNow();
            if (m_Transform.parent != null) m_Transform.SetParent(null, false, notify: false);
            m_Destroyed = true;
            s_All.Remove(this);
        }
    }
}
