/*
 * Requests the gacha list, a gacha's offers or a spin, and handles every reply in
 * OnServerResponse. All three add their success callback to one private event, so a reply with a
 * result invokes every callback stored since the last such reply, then clears them. When a reply
 * carries available gachas, the AvailableGachas model is replaced and its cooldowns are passed to
 * BadgeService.RaiseInSeconds. Spins also sync the wallet on reply and drop stored callbacks on
 * error.
 */
using System;
using System.Collections.Generic;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class GachaService : BaseService<GachaService>
    {
        public GachaService():base() { }
        public GachaService(ISupernovaService superService) : base(superService) { }

        /// <summary>
        /// Shared by all three request methods.
        /// </summary>
        private event Action<GachaResponse> _getAvailableGachaSuccessAction;

        public void GetGachaList(Action<GachaResponse> onSuccess = null, Action<int, string> onError = null)
        {
            GachaListRequest request = new GachaListRequest();

            _getAvailableGachaSuccessAction += onSuccess;
            this.onError += onError;

            // A GET with no body; the request object only supplies the path.
            _supernovaService.SupernovaGetRequest<SupernovaResponseData<GachaResponse>>(request.path, OnServerResponse, OnError);
        }

        public void GetGachaOffers(int gachaId, Action<GachaResponse> onSuccess = null, Action<int, string> onError = null)
        {
            GachaOfferRequest request = new GachaOfferRequest();
            request.GachaId = gachaId;

            _getAvailableGachaSuccessAction += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<GachaResponse>>(request.path, request, OnServerResponse, OnError);
        }

        public void SpinGacha(int offerId, Action<GachaResponse> onSuccess = null, Action<int, string> onError = null)
        {
            GachaSpinRequest request = new GachaSpinRequest();
            request.OfferId = offerId;

            _getAvailableGachaSuccessAction += onSuccess;
            this.onError += onError;

            // Unlike the list and offer requests, both outcomes go through spin-specific wrappers.
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<GachaResponse>>(request.path, request, OnSpinResponse, OnSpinError);
        }

        /// <summary>
        /// A spin may be paid in credits: the wallet is synced, as after the other services' purchases.
        /// </summary>
        private void OnSpinResponse(SupernovaResponseData<GachaResponse> res)
        {
            LCDService.instance.SyncWalletBalance();
            // The wallet sync runs first, and it runs even for a reply whose result is null.
            OnServerResponse(res);
        }

        /// <summary>
        /// A refused spin drops its success callback, so that the next reply doesn't run it.
        /// </summary>
        private void OnSpinError(int errorCode, string errorDescription)
        {
            _getAvailableGachaSuccessAction = null;
            OnError(errorCode, errorDescription);
        }

        public void OnServerResponse(SupernovaResponseData<GachaResponse> res)
        {
            GachaResponse resData = res.Result;
            if (resData == null)
            {
                return;
            }

            // A result without AvailableGachas leaves the stored model as it was and raises no
            // badges.
            if (resData.AvailableGachas != null)
            {
                AvailableGachas availableGacha = new AvailableGachas(resData.AvailableGachas);
                SuperNovaModelManager.Instance.Set<AvailableGachas>(availableGacha);

                List<float> cooldowns = availableGacha.GetCooldowns();

                BadgeService.instance.RaiseInSeconds(cooldowns);
            }

            // Callbacks are cleared only after a reply with a result, so each runs once per such
            // reply.
            if (_getAvailableGachaSuccessAction != null)
            {
                _getAvailableGachaSuccessAction.Invoke(resData);
                _getAvailableGachaSuccessAction = null;
            }
        }
    }
}
