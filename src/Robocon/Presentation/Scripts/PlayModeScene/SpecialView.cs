/*
 * Shows a SpecialModel's lock state: when locked, the lock panel is shown and the button disabled,
 * and the reverse when unlocked.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    public class SpecialView : MonoEventView<SpecialModel>
    {
        [SerializeField]
        private GameObject _lockPanel;

        [SerializeField]
        private Button _button;

        protected override void OnModelUpdate(SpecialModel model)
        {
            // Either reference may be left unassigned; each one is updated only if it is set.
            if(this._lockPanel != null)
            {
                this._lockPanel.SetActive(model.IsLocked);
            }

            if (this._button != null)
            {
                this._button.interactable = !model.IsLocked;
            }
        }
    }
}
