/*
 * Reveals a daily bonus gift in a cut-in popup. The claimed gift's type and id go to a product
 * link view, and its quantity is written into a text label through a format string. Missing data
 * or a missing view model logs an error and closes the popup.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class DailyBonusRevealCutInPopupController : 
        BasePopupController<ClaimGift>
    {
        [SerializeField]
        ProductLinkModel _currentModel;
        [SerializeField]
        private Text _Quantity;

        [SerializeField]
        string _format;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Expected data is null");
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = ComponentUtility.FindComponentBottom<ProductLinkModel>(this);
                if (_currentModel == null)
                {
                    Debug.LogError("Could not find ProductLinkModel");
                    Close();
                    return;
                }
            }

            _currentModel.SetModel(_modelData.Type , _modelData.Id);
            // _format is a composite format whose {0} receives the quantity; for example, "x{0}"
            // with quantity 5 shows "x5".
            _Quantity.text = string.Format(_format, _modelData.Quantity);
        }
    }
}
