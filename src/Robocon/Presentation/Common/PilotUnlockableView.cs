/*
 * Switches two editor-assigned groups of GameObjects by whether the gamer can unlock the pilot:
 * the first is active exactly when unlocking is possible, the second exactly when it is not.
 */
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.Presentation.Common
{
    public class PilotUnlockableView : BasePilotView
    {
        #region UNITY_EDITOR_SETTINGS

        [SerializeField]
        private GameObject[] _unlockableObjects;

        [SerializeField]
        private GameObject[] _notUnlockableObjects;

        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotModel model)
        {
            var unlockable = model.Pilot.CanGamerUnlock;

            // Either array may be left unassigned; a null array is skipped.
            if (_unlockableObjects != null)
            { 
                foreach (var o in _unlockableObjects)
                {
                    o.SetActive(unlockable);
                }
            }

            if (_notUnlockableObjects != null)
            {
                foreach (var o in _notUnlockableObjects)
                {
                    o.SetActive(!unlockable);
                }
            }
        }
    }
}
