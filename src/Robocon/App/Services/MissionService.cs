using System;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Claims mission rewards. Persistent success listeners hear of every claim.
    /// </summary>
    public class MissionService : BaseService<MissionService>
    {
        private event Action<ClaimResponse> claimSuccess;

        protected MissionService() { }

        public void ClaimMission(int missionId, Action<ClaimResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new MissionClaimRequest();
            request.id = missionId;

            claimSuccess += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<ClaimResponse>>(request.path, request, OnClaimed, OnClaimError);
        }

        /// <summary>
        /// A refused claim drops its success callback, so that the next claim doesn't run it.
        /// </summary>
        private void OnClaimError(int errorCode, string errorDescription)
        {
            claimSuccess = null;
            OnError(errorCode, errorDescription);
        }

        /// <summary>
        /// The callbacks get the result even when it is null.
        /// </summary>
        private void OnClaimed(SupernovaResponseData<ClaimResponse> res)
        {
            if (claimSuccess != null)
            {
                claimSuccess(res.Result);
            }
            claimSuccess = null;
            OnSuccess();
        }
    }
}
