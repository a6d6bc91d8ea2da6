using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Switches two sets of objects (or of selectables) by a condition: the first set is active
    /// (interactable) while it holds, the second while it does not. Null entries are skipped.
    /// </summary>
    public static class EnableInteractiveHelper
    {
        public static void SetObjectsActiveStatus(bool condition, GameObject[] onTrue, GameObject[] onFalse)
        {
            SetActive(onTrue, condition);
            SetActive(onFalse, !condition);
        }

        public static void SetObjectsInteractiveStatus(bool condition, Selectable[] onTrue, Selectable[] onFalse)
        {
            SetInteractable(onTrue, condition);
            SetInteractable(onFalse, !condition);
        }

        private static void SetActive(GameObject[] objects, bool active)
        {
            if (objects == null)
            {
                return;
            }
            foreach (GameObject go in objects)
            {
                if (go != null)
                {
                    go.SetActive(active);
                }
            }
        }

        private static void SetInteractable(Selectable[] selectables, bool interactable)
        {
            if (selectables == null)
            {
                return;
            }
            foreach (Selectable selectable in selectables)
            {
                if (selectable != null)
                {
                    selectable.interactable = interactable;
                }
            }
        }
    }
}
