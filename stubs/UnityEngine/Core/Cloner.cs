// Engine stand-in: Instantiate copies a whole object tree and its components' serialized fields,
// pointing references inside the tree at the copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Makes the copy behind Instantiate: an object with no GameObject is copied through
    /// CloneAsset, anything else copies its whole GameObject tree. The copying runs in two passes.
    /// CloneTree first builds every copy, recording each original against its copy in a map and
    /// each component with its copy in a list. Only then are serialized fields copied through that
    /// map, so references inside the tree land on the copies while references outside it stay as
    /// they were. Last, the copies are registered, their components handed to the engine, and
    /// activation is announced once for the root.
    /// </summary>
    internal static class Cloner
    {
        static readonly FieldInfo s_IdField = typeof(Object).GetField("m_InstanceId", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static void SetId(Object o, int id) { s_IdField.SetValue(o, id); }

        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // A component clones its entire GameObject, and the return below picks out that
            // component's own copy from the map.
            var sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (sourceGo == null)
            {
                var asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(sourceGo.transform, map, pairs);
            // This pass runs after the whole tree exists, so the map can resolve a reference to
            // any original in it.
            foreach (var pair in pairs)
            {
                foreach (var f in SerializedFields.Of(pair.Key.GetType()))
                    if (!(pair.Key is Transform)) f.SetValue(pair.Value, SerializedFields.Copy(f.GetValue(pair.Key), map));
                var b = pair.Key as Behaviour;
                if (b != null) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
            }
            root.gameObject.name = sourceGo.name + "(Clone)";
            if (parent != null) root.SetParent(parent, worldSpace, false);
            if (position.HasValue) root.position = position.Value;
            if (rotation.HasValue) root.rotation = rotation.Value;

            // Registration waits until the name, parent, position and rotation are final.
            foreach (var go in map.Values.OfType<GameObject>()) go.Register();
            foreach (var pair in pairs.Where(p => !(p.Value is Transform))) Engine.AddBehaviour(pair.Value);
            // Once the copy has been parented, it announces activation only if it is active in the
            // hierarchy.
            if (root.gameObject.activeInHierarchy) Engine.HierarchyActivityChanged(root.gameObject, true);
            return map[original];
        }

        static Transform CloneTree(Transform source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var t = (Transform)Activator.CreateInstance(source.GetType(), true);
            t.CopyLocal(source);
            var go = new GameObject(source.gameObject.name, t);
            var src = source.gameObject;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            // Copies join the active scene, whatever scene the source belongs to.
            go.m_SceneHandle = Engine.ActiveSceneHandle;
            map[src] = go;
            map[source] = t;
            pairs.Add(new KeyValuePair<Component, Component>(source, t));
            foreach (var c in src.m_Components.Where(c => !(c is Transform)))
            {
                var copy = Component.Create(c.GetType(), go);
                go.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in source.m_Children)
            {
                var childCopy = CloneTree(child, map, pairs);
                childCopy.m_Parent = t;
                t.m_Children.Add(childCopy);
            }
            return t;
        }
    }
}
