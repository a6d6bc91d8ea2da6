/*
 * Posts campaign and arena energy boost use and nickname changes, each adding the caller's
 * callbacks to the inherited success and error events before sending. Boost replies go straight to
 * the inherited OnSuccess, while a nickname reply is checked first.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class GamerService : BaseService<GamerService>
    {
        public GamerService():base() { }
        public GamerService(ISupernovaService superService) : base(superService) { }

        public void UseCampaignEnergyBoostService(int boostId, int quantity, Action onServiceSuccess = null, Action<int, string> onServiceError = null)
        {
            // boostId and quantity are copied into the request as given; the request type alone
            // sets the server path, which is the only difference from the arena method.
            UseCampaignEnergyBoostRequest request = new UseCampaignEnergyBoostRequest();
            request.BoostId = boostId;
            request.Quantity = quantity;

            this.onSuccess += onServiceSuccess;
            this.onError += onServiceError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        public void UseArenaEnergyBoostService(int boostId, int quantity, Action onServiceSuccess = null, Action<int, string> onServiceError = null)
        {
            UseArenaEnergyBoostRequest request = new UseArenaEnergyBoostRequest();
            request.BoostId = boostId;
            request.Quantity = quantity;

            this.onSuccess += onServiceSuccess;
            this.onError += onServiceError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        public void ChangeNicknameService(string nickname, Action onServiceSuccess = null, Action<int,string> onServiceError = null)
        {
            UpdateNicknameRequest request = new UpdateNicknameRequest();
            request.Nickname = nickname;

            this.onSuccess += onServiceSuccess;
            this.onError += onServiceError;

            // Replies on the success path still carry a Success flag, so OnSuccessCheck inspects
            // it before OnSuccess is called.
            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccessCheck, OnError);
        }

        private void OnSuccessCheck(SupernovaResponseData<SyncResponse> res)
        {
            // Success false is reported through CallError with code 200 and a fixed message, and
            // OnSuccess is not called.
            if (!res.Success)
            {
                CallError(200, "Nickname is taken or is not accepted");
            }
            else
            {
                OnSuccess(res);
            }
        }
    }
}
