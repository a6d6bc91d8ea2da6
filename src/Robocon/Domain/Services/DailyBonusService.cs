/*
 * Asks the server to grant the bonus for a group, "LOGIN" unless another is given, and stores the
 * returned gamer gifts in the model manager before running the caller's success callbacks.
 */
using System;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Common;
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Domain.Services
{
    public class DailyBonusService : BaseService<DailyBonusService>
    {
        public DailyBonusService():base() { }
        public DailyBonusService(ISupernovaService superService) : base(superService) { }

        /// <summary>
        /// Collects success callbacks from every TriggerBonus call until the next reply with a
        /// result, which invokes them all at once and then clears them.
        /// </summary>
        private event Action<DailyBonusResponse> _triggerBonusSuccessAction;

        public void TriggerBonus(string bonusGroup = "LOGIN", Action<DailyBonusResponse> onSuccess = null, Action<int, string> onError = null)
        {
            DailyBonusRequest request = new DailyBonusRequest();
            request.group = bonusGroup;
            _triggerBonusSuccessAction += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<DailyBonusResponse>>(request.path, request, OnServerResponse, OnError);
        }

        public void OnServerResponse(SupernovaResponseData<DailyBonusResponse> res)
        {
            DailyBonusResponse resData = res.Result;
            // A reply with no result leaves the gifts model as it was and keeps the stored
            // callbacks for a later reply.
            if (resData == null)
            {
                return;
            }
            SuperNovaModelManager.Instance.Set<GamerGifts>(resData.GamerGifts);
            if (_triggerBonusSuccessAction != null)
            {
                _triggerBonusSuccessAction.Invoke(resData);
                _triggerBonusSuccessAction = null;
            }
        }
    }
}
