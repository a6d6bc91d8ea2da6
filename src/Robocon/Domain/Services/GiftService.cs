/*
 * Lists gifts and claims one gift or all gifts. Listing and claiming keep separate private success
 * events; each is invoked after a reply with a result, then cleared, then followed by a call to
 * the inherited OnSuccess. A claim reply first removes each claimed gift from the stored
 * GamerGifts model, writes the model back and syncs the wallet. A failed claim clears the claim
 * callbacks, while a failed list keeps its own.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class GiftService : BaseService<GiftService>
    {
        public GiftService():base() { }
        public GiftService(ISupernovaService superService) : base(superService) { }

        private event Action<GiftListResponse> _getGiftListSuccessAction;
        /// <summary>
        /// Shared by ClaimGift and ClaimAllGift, so one claim reply invokes callbacks from both.
        /// </summary>
        private event Action<GiftClaimResponse> _getGiftClaimSuccessAction;

        public void GetGiftList (Action<GiftListResponse> onSuccess = null, Action<int,string> onError = null)
        {
            GiftListRequest request = new GiftListRequest ();

            _getGiftListSuccessAction += onSuccess;
            this.onError += onError;

            // A GET with no body; the request object only supplies the path.
            _supernovaService.SupernovaGetRequest<SupernovaResponseData<GiftListResponse>>(request.path, OnGiftListServerResponse, OnError);
        }

        public void ClaimGift (int claimId, Action<GiftClaimResponse> onSuccess = null, Action<int,string> onError = null)
        {
            GiftClaimRequest request = new GiftClaimRequest ();
            request.claimId = claimId;

            _getGiftClaimSuccessAction += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<GiftClaimResponse>>(request.path, request, OnClaimServerResponse, OnClaimError);
        }

        public void ClaimAllGift (Action<GiftClaimResponse> onSuccess = null, Action<int,string> onError = null)
        {
            GiftClaimAllRequest request = new GiftClaimAllRequest ();

            _getGiftClaimSuccessAction += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<GiftClaimResponse>>(request.path, request, OnClaimServerResponse, OnClaimError);
        }

        private void OnGiftListServerResponse (SupernovaResponseData<GiftListResponse> res)
        {
            GiftListResponse resData = res.Result;
            if (resData == null) {
                return;
            }

            // OnSuccess is called only inside this branch, so a list reply with no stored callback
            // calls nothing.
            if (_getGiftListSuccessAction != null)
            {
                _getGiftListSuccessAction.Invoke (resData);
                _getGiftListSuccessAction = null;
                OnSuccess ();
            }
        }

        /// <summary>
        /// A refused claim drops its success callback, so that the next claim doesn't run it.
        /// </summary>
        private void OnClaimError (int errorCode, string errorDescription)
        {
            _getGiftClaimSuccessAction = null;
            OnError (errorCode, errorDescription);
        }

        private void OnClaimServerResponse (SupernovaResponseData<GiftClaimResponse> res)
        {
            GiftClaimResponse resData = res.Result;
            if (resData == null) {
                return;
            }

            //update Gifts model
            GamerGifts gifts = SuperNovaModelManager.Instance.Get<GamerGifts> ();
            // Remove is given each claimed gift's Id as a string, e.g. Id 42 removes "42".
            foreach (Gift gift in resData.GiftClaimedResults) {
                gifts.Gifts.Remove (gift.Id.ToString ());
            }
            SuperNovaModelManager.Instance.Set (gifts);

            //sync wallet
            LCDService.instance.SyncWalletBalance ();

            // The model update and wallet sync above happen whether or not a claim callback is
            // stored; only the callbacks and OnSuccess depend on this check.
            if (_getGiftClaimSuccessAction != null)
            {
                _getGiftClaimSuccessAction.Invoke (resData);
                _getGiftClaimSuccessAction = null;
                OnSuccess ();
            }
        }
    }
}
