/*
 * Static helpers that switch GameObjects and Canvases on, off or to the opposite state, one at a
 * time or in lists and arrays. GameObjects are changed through SetActive. Canvases are changed
 * only through their enabled flag, which hides the Canvas while its GameObject and other
 * components stay active. Null containers and null entries are skipped instead of throwing.
 */
using System.Collections.Generic;

using UnityEngine;

namespace BridaFen.MVP.Common
{
    public static class GameObjectUtility
    {
        #region SetActive

        public static void SetActive(GameObject go, bool active)
        {
            if (go == null) { return; }

            go.SetActive(active);
        }

        public static void SetActive(Canvas c, bool active)
        {
            if (c == null) { return; }

            c.enabled = active;
        }
        /// <summary>
        /// The IList overloads take a List or anything else that implements IList; each null
        /// element is skipped.
        /// </summary>
        public static void SetActive(IList<GameObject> list, bool active)
        {
            if (list == null) { return; }

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item == null){ continue; }

                item.SetActive(active);
            }
        }

        public static void SetActive(IList<Canvas> list, bool active)
        {
            if (list == null) { return; }

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item == null){ continue; }

                item.enabled = active;
            }
        }

        public static void SetActive(GameObject[] array, bool active)
        {
            if (array == null) { return; }

            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                if (item == null){ continue; }

                item.SetActive(active);
            }
        }

        public static void SetActive(Canvas[] array, bool active)
        {
            if (array == null) { return; }

            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                if (item == null){ continue; }

                item.enabled = active;
            }
        }
        #endregion

        #region ToggleActive

        /// <summary>
        /// activeSelf reads only the object's own flag and ignores its parents. A child under an
        /// inactive parent still flips its flag: false becomes true, though the child stays hidden.
        /// </summary>
        public static void ToggleActive(GameObject go)
        {
            if (go == null) { return; }

            go.SetActive(!go.activeSelf);
        }

        /// <summary>
        /// The new value is the negation of isActiveAndEnabled, which is also false when the
        /// Canvas's GameObject is inactive. So an enabled Canvas on an inactive GameObject reads
        /// false and is set to enabled again, staying true.
        /// </summary>
        public static void ToggleActive(Canvas c)
        {
            if (c == null) { return; }

            c.enabled = !c.isActiveAndEnabled;
        }
        public static void ToggleActive(IList<GameObject> list)
        {
            if (list == null) { return; }

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item == null){ continue; }

                item.SetActive(!item.activeSelf);
            }
        }

        /// <summary>
        /// Each element follows the same isActiveAndEnabled rule as the single-Canvas overload.
        /// </summary>
        public static void ToggleActive(IList<Canvas> list)
        {
            if (list == null) { return; }

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item == null){ continue; }

                item.enabled = !item.isActiveAndEnabled;
            }
        }

        public static void ToggleActive(GameObject[] array)
        {
            if (array == null) { return; }

            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                if (item == null){ continue; }

                item.SetActive(!item.activeSelf);
            }
        }

        public static void ToggleActive(Canvas[] array)
        {
            if (array == null) { return; }

            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];
                if (item == null){ continue; }

                item.enabled = !item.isActiveAndEnabled;
            }
        }
        #endregion

    }
}
