/*
 * Shows the results of a gacha pull. Initialize logs an error and stops when the request or its
 * results are missing, and hides the offer panel when no offer came with the request. It then
 * passes the results to the instantiator and the offer to the offer model, skipping either one
 * whose component is unassigned. OK pops scenes until the gacha scene is on top.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class GachaResultSceneController : BaseSceneController<GachaResultRequestData>
    {
        [SerializeField]
        private ServerGachaOfferModel    _offer;
        [SerializeField]
        private ServerGachaResultInstantiator _resultInstantiator;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                Debug.LogError("Empty Data model");
                return;
            }

            if (_modelData.Results == null)
            {
                Debug.LogError("Empty Result Data");
                return;
            }

            if (_modelData.FromOffer == null)
            {
                Debug.LogWarning("Empty Offer Data");
                // Execution continues after hiding, so the offer model still receives the null
                // offer below.
                _offer.gameObject.SetActive(false);
            }

            UpdateInstantiator();
            UpdateCurrentGachaOffer();
        }

        private void UpdateInstantiator()
        {
            if (_resultInstantiator == null)
            {
                return;
            }

            _resultInstantiator.SetResults(_modelData.Results);
        }

        private void UpdateCurrentGachaOffer()
        {
            if (_offer == null)
            {
                return;
            }
            _offer.SetModel(_modelData.FromOffer);
        }

        public void OnOK()
        {
            SingletonUnit<SceneSystemController>.instance.PopUntil("GachaScene");
        }
    }
}
