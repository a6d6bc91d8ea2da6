/*
 * Static helpers for finding, adding and switching on Unity components. The SetActive overloads
 * turn whole GameObjects on or off and skip nulls instead of throwing. The Find extension methods
 * exist for both Component and GameObject receivers. Each tries the object itself first, then its
 * children, its parents or both in a fixed order, and returns the first hit or null.
 * EnsureComponent runs the downward search and adds the component when none is found, and
 * SearchComponent picks a scene object by matching its hierarchy path string.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace BridaFen.MVP.Common
{
    public static class ComponentUtility
    {
        public static void SetActive(Component source, bool active)
        {
            // Unity's overloaded == also treats destroyed components as null, so a destroyed
            // source is skipped here as well.
            if (source == null) { return; }
            if (source.gameObject == null) { return; }

            source.gameObject.SetActive(active);
        }

        public static void SetActive(Component[] sources, bool active)
        {
            if (sources == null) { return; }

            for (int i = 0; i < sources.Length; i++)
            {
                var src = sources[i];
                if (src == null) { continue; }
                if (src.gameObject == null) { continue; }

                src.gameObject.SetActive(active);
            }
        }

        #region SearchHierarchyPath
        /// <summary>
        /// Returns the first T whose GetHierarchyPath result equals hierarchyPath exactly (an
        /// ordinal, case-sensitive match). A null or empty path, or no match, gives null.
        /// </summary>
        public static T SearchComponent<T>(string hierarchyPath) where T : Component
        {
            if (string.IsNullOrEmpty(hierarchyPath)) { return null; }
            // By Unity's default, FindObjectsOfType leaves out inactive objects, so those can
            // never match; the scan is repeated on every call.
            var array = Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

            foreach (var item in array)
            {
                var path = item.transform.GetHierarchyPath();
                if (string.Equals(path, hierarchyPath))
                {
                    return item;
                }
            }

            return null;
        }
        #endregion

        #region FindComponents

        /// <summary>
        /// Gathers every T on this object and its descendants; T only has to be a class type, so an
        /// interface type works too.
        /// </summary>
        public static List<T> FindComponentsBottom<T>(this Component from) where T : class
        {
            List<T> tmpList = new List<T>();

            var array = from.GetComponents(typeof(T)).Cast<T>().ToArray();
            if(array != null){ tmpList.AddRange(array); }

            array = from.GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
            if(array != null){ tmpList.AddRange(array); }

            return tmpList;
        }

        /// <summary>
        /// Checks this object first and then climbs through its parents; the first match wins,
        /// otherwise the result is null.
        /// </summary>
        public static T FindComponentUp<T>(this Component from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        /// <summary>
        /// Checks this object first and then its descendants; returns null if neither holds a T.
        /// </summary>
        public static T FindComponentBottom<T>(this Component from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        /// <summary>
        /// Search order is self, then descendants, then ancestors, so a match below wins over one
        /// above: a T on both a child and the parent returns the child's.
        /// </summary>
        public static T FindComponentBottomUp<T>(this Component from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        /// <summary>
        /// Covers the same places as FindComponentBottomUp, but after self it searches ancestors
        /// before descendants, so a T on both the parent and a child returns the parent's.
        /// </summary>
        public static T FindComponentTopDown<T>(this Component from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        /// <summary>
        /// Climbs to the top transform and runs the GameObject FindComponentBottom from there, so
        /// any T under the same root can be found, even in a sibling branch.
        /// </summary>
        public static T FindComponentFromRoot<T>(this Component from, bool warning = true) where T : class
        {
            var rt = from.transform.root;
            return rt.gameObject.FindComponentBottom<T>(warning);
        }

        /// <summary>
        /// Returns an existing T on this object or a descendant before adding one, so a T found on
        /// a child is returned and nothing is added here.
        /// </summary>
        public static T EnsureComponent<T>(this Component from) where T : Component
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

			result = from.GetComponentInChildren(typeof(T)) as T;
			if (result != null) { return result; }

            result = from.gameObject.AddComponent<T>() as T;

            return result;
        }
        #endregion

        #region GameObject: FindComponents

        /// <summary>
        /// GameObject versions of the Component helpers above, with the same search orders.
        /// </summary>
        public static List<T> FindComponentsBottom<T>(this GameObject from) where T : class
        {
            List<T> tmpList = new List<T>();

            var array = from.GetComponents(typeof(T)).Cast<T>().ToArray();
            if(array != null){ tmpList.AddRange(array); }

            array = from.GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
            if(array != null){ tmpList.AddRange(array); }

            return tmpList;
        }
        public static T FindComponentBottom<T>(this GameObject from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        public static T FindComponentUp<T>(this GameObject from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        public static T FindComponentBottomUp<T>(this GameObject from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        public static T FindComponentTopDown<T>(this GameObject from, bool warning = true) where T : class
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInParent(typeof(T)) as T;
            if (result != null) { return result; }

            result = from.GetComponentInChildren(typeof(T)) as T;
            if (result != null) { return result; }

            return null;
        }

        public static T EnsureComponent<T>(this GameObject from) where T : Component
        {
            T result = from.GetComponent(typeof(T)) as T;
            if (result != null) { return result; }

			result = from.GetComponentInChildren(typeof(T)) as T;
			if (result != null) { return result; }

            result = from.gameObject.AddComponent<T>() as T;

            return result;
        }
        #endregion

    }
}
