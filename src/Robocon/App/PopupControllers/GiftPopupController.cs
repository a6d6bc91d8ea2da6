/*
 * Lets the player claim all gifts at once. OnClaimAll asks the gift service to claim everything,
 * with GiftCutinShow as the callback. GiftCutinShow copies the claimed results into request data
 * and pushes the gift reveal cut-in popup; a null response shows nothing. Initialize has no work
 * to do.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.GiftResultPopup;
using UnityEngine;
using Gift = BridaFen.Robocon.Domain.Model.Gift;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class GiftPopupController : BasePopupController
    {
        public override void Initialize()
        {

        }

        public void OnClaimAll()
        {
            Singleton<GiftService>.instance.ClaimAllGift(GiftCutinShow);
        }

        public void GiftCutinShow(GiftClaimResponse response)
        {
            if (response == null)
            {
                return;
            }
            GiftResultRequestData data = new GiftResultRequestData();
            data.Gifts = response.GiftClaimedResults;

            PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
            psc.Push(new PopupRequestModel<GiftResultRequestData>("Popups/GiftRevealCutIn", data));   
        }
    }
}
