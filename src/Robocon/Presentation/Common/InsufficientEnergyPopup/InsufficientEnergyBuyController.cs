/*
 * When tapped, pushes the energy purchase confirmation popup with the serialized cost pattern.
 * Close is passed as the popup's callback; when it fires, it closes an
 * InsufficientEnergyPopupController found on this object or its parents.
 */
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.PopupControllers;
using ThriftMasterData;
using UnityEngine;


namespace BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup
{
    public class InsufficientEnergyBuyController : MonoBehaviour
    {
        [SerializeField] private CostPatternModel _costModel;

        public void OnTap()
        {
            PopupSystemController.instance.Push(new PopupRequestModel<CostPattern>(
                "Popups/EnergyPurchaseConfirmationPopup",
                _costModel.Cost,
                Close));

          
        }

        void Close()
        {
            var popupController = GetComponentInParent<InsufficientEnergyPopupController>();
            if (popupController != null)
            {
                popupController.Close();
            }
            
        }


}
}
