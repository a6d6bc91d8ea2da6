/*
 * Handles a tap on one gift row: the id of the inspector-assigned GiftModel's gift is sent to
 * GiftService.ClaimGift. The callback GiftCutinShow then turns the claim response into a
 * GiftRevealCutIn popup listing the claimed results.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.GiftResultPopup;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene {
    public class HomeGiftItemController : MonoBehaviour {

        [SerializeField]
        private GiftModel _model;

        //========================================================================
        //   Event Handler
        //========================================================================
        public void OnTap() {
            // With no model assigned, the tap is ignored.
            if (_model == null) {
                return;
            }
            Singleton<GiftService>.instance.ClaimGift(_model.Gift.Id, GiftCutinShow);
        }
        //========================================================================
        //   Functions
        //========================================================================
        public void GiftCutinShow(GiftClaimResponse response) {
            // A null response pushes no popup.
            if (response == null) {
                return;
            }

            // The popup's request data carries the response's GiftClaimedResults as its Gifts.
            GiftResultRequestData gift = new GiftResultRequestData();
            gift.Gifts = response.GiftClaimedResults;
            PopupSystemController.instance.Push(new PopupRequestModel<GiftResultRequestData>("Popups/GiftRevealCutIn", gift));
        }
    }
}
