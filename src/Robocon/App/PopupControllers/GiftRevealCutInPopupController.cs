/*
 * Reveals claimed gifts one at a time in a cut-in popup. Initialize checks the request data, its
 * gift array and the gift view model, logging an error and closing when any is missing, then shows
 * the first gift. Each ShowNext call moves to the next gift, and the popup closes once all gifts
 * have been shown, with no scene pushed afterwards.
 */
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;
using BridaFen.Robocon.Presentation.Scripts.GiftResultPopup;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class GiftRevealCutInPopupController : BasePopupController<GiftResultRequestData>
    {
        [SerializeField]
        GiftModel _currentModel;

        /// <summary>
        /// Starts at -1 so the first ShowNext shows gift 0; with an empty array, that first call
        /// closes the popup.
        /// </summary>
        private int _currentIndex = -1;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Expected data is null");
                Close();
                return;
            }

            if (_modelData.Gifts == null)
            {
                Debug.LogError("Expected Array data is null");
                Close();
                return;
            }

            if (_currentModel == null)
            {
                _currentModel = ComponentUtility.FindComponentBottom<GiftModel>(this);
                if (_currentModel == null)
                {
                    Debug.LogError("Could not find ServerGachaResultModel");
                    Close();
                    return;
                }
            }

            ShowNext();
        }

        // You can wire this up to a UI button
        public void ShowNext()
        {
            _currentIndex++;

            Gift[] results = _modelData.Gifts;
            if (_currentIndex >= results.Length)
            {
                Close();
                return;
            }
            _currentModel.SetModel(results[_currentIndex]);
        }

    }
}
