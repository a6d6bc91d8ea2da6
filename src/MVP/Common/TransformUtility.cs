using System.Collections.Generic;

using UnityEngine;

namespace BridaFen.MVP.Common
{
    /// <summary>
    /// Resets, reparents and names transforms for objects that are instantiated and attached at run
    /// time.
    /// </summary>
    public static class TransformUtility
    {
        /// <summary>
        /// Local position and rotation to zero, scale to one.
        /// </summary>
        public static void SetZero(this Transform source)
        {
            source.localPosition = Vector3.zero;
            source.localRotation = Quaternion.identity;
            source.localScale = Vector3.one;
        }

        /// <summary>
        /// A stretched RectTransform fills its parent: both offsets to zero.
        /// </summary>
        public static void SetZeroStreched(this Transform source)
        {
            var rect = source as RectTransform;
            if (rect == null) { return; }

            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
        }

        /// <summary>
        /// SetZero, and a RectTransform sits on its anchors with no size delta.
        /// </summary>
        public static void SetZeroDeltaAnchored(this Transform source)
        {
            SetZero(source);
            var rect = source as RectTransform;
            if (rect == null) { return; }

            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
        }

        /// <summary>
        /// Reparents without keeping the world position, as UI elements are, then resets.
        /// </summary>
        public static void SetParentUI(Transform parent, Transform child)
        {
            child.SetParent(parent, false);
            SetZero(child);
        }

        public static void SetLayerRecursively(Transform source, int layer)
        {
            source.gameObject.layer = layer;
            foreach (Transform child in source)
            {
                SetLayerRecursively(child, layer);
            }
        }

        /// <summary>
        /// The names from the root down to this transform, joined by '/'.
        /// </summary>
        public static string GetHierarchyPath(this Transform source)
        {
            var names = new List<string>();
            for (var current = source; current != null; current = current.parent)
            {
                names.Insert(0, current.name);
            }
            return string.Join("/", names.ToArray());
        }
    }
}
