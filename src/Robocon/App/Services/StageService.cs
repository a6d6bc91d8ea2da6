/*
 * Sends campaign start, completion and raid requests, plus daily clear resets. Start, complete and
 * raid each assign the caller's success callback to a dedicated private event with =, replacing
 * any earlier one, and add the error callback to the inherited onError. Their private handlers do
 * the stage-specific work, call the stored callback, then clear it. Start saves the returned
 * CampaignProgress to the model manager, while complete and raid first ask LCDService to sync the
 * wallet balance. The daily resets go through StageRequest, which adds a wallet sync to the
 * inherited onSuccess and uses the inherited handlers.
 */
using System;
using BridaFen.Common.Singleton;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.App.Services
{
    public class StageService : BaseService<StageService>
    {
        private event Action<CampaignProgress> campaignStart;

        private event Action<StageResultResponse> campaignComplete;

        private event Action<RaidResult> raidSuccess;

        protected StageService() { }

        private void StageRequest(IRequest data)
        {
            // Added with +=, so each call registers one more wallet sync on the inherited success
            // event.
            onSuccess += () =>
            {
                Singleton<LCDService>.instance.SyncWalletBalance();
            };

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(data.path, data, OnSuccess, OnError);
        }
        
        public void CampaignStart(int stage, Deck deck, Action<CampaignProgress> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new CampaignStartRequest();
            request.StageId = stage;
            request.Deck = deck;

            // Assigned with = rather than +=, so only the most recent caller's callback is kept.
            campaignStart = onSuccess;
            this.onError += onError;
            
            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CampaignProgress>>(request.path, request, OnCampaignStart, OnError);
        }

        private void OnCampaignStart(SupernovaResponseData<CampaignProgress> res)
        {
            var campaignProgress = res.Result;
            // A progress with Id 0 is not saved to the model manager, but it is still passed to
            // the callback below.
            if (campaignProgress != null && campaignProgress.Id != 0)
            {
                SuperNovaModelManager.Instance.Set<CampaignProgress>(campaignProgress);
            }

            if (campaignStart != null && campaignProgress != null)
            {
                campaignStart(campaignProgress);
            }

            // The callbacks are cleared on success; after a failure they remain until the next
            // start replaces them.
            campaignStart = null;
        }

        public void CampaignComplete(Domain.Battle.BattleResult result, Action<StageResultResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new CampaignCompleteRequest();
            request.Kills = result.kills;
            request.KIA = result.kia;
            request.Time = result.timeElapsed;
            // The battle result type is cast to its int value for the request.
            request.BattleSttaus = (int)result.type;
            request.PlayerUsedSkills = result.PlayerUsedSkills;
            
            campaignComplete = onSuccess;
            this.onError += onError;
            
            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<StageResultResponse>>(request.path, request, OnCampaignComplete, OnError);
        }

        private void OnCampaignComplete(SupernovaResponseData<StageResultResponse> res)
        {
            Singleton<LCDService>.instance.SyncWalletBalance();

            // Only the reply wrapper is null-checked, so the callback can receive a null Result.
            if (campaignComplete != null && res != null)
            {
                campaignComplete(res.Result);
            }

            campaignComplete = null;
        }

        public void CampaignRaid(int stage, int count, Action<RaidResult> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new CampaignRaidRequest();
            request.StageId = stage;
            request.Count = count;
            raidSuccess = onSuccess;
            this.onError += onError;

            // The reply type is RaidResponse itself rather than one wrapped in
            // SupernovaResponseData.
            RoboconSupernovaService.instance.SupernovaPostRequest<RaidResponse>(request.path, request, OnRaidSuccess, OnError);
        }

        private void OnRaidSuccess(RaidResponse res)
        {
            Singleton<LCDService>.instance.SyncWalletBalance();

            if (raidSuccess != null && res != null)
            {
                raidSuccess(res.Result);
            }

            raidSuccess = null;
        }

        public void DailyStageClearReset(int stageId)
        {
            var request = new DailyStageClearResetRequest();
            request.StageId = stageId;
            // Goes through StageRequest, so success also syncs the wallet balance.
            StageRequest(request);
        }

        public void DailyModeClearReset(int modeId)
        {
            // This request type takes its mode id through its constructor rather than through a
            // property.
            StageRequest(new DailyModeClearResetRequest(modeId));
        }
    }
}
