/*
 * Sends the stage requests (campaign start, campaign complete, raid and daily clear reset) through
 * SupernovaService and hands the results back to callers. Each public method adds the caller's
 * success callback to a private event and the error callback to the inherited onError, then posts
 * the request. The matching private handler unwraps the response, invokes the event and then sets
 * it to null, so callbacks run at most once. If two calls of the same kind are in flight, the
 * first response reaches both callers' callbacks and the second finds the event empty.
 */
using System;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

using BridaFen.Common;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.Services
{
    public class StageService : BaseService<StageService>
    {
        /// <summary>
        /// Protected, so outside code cannot create the service with new.
        /// </summary>
        protected StageService()
        {
        }

        /// <summary>
        /// Pending caller callbacks for campaign start; added with += in CampaignStart and cleared
        /// by OnCampaignStart once a response is handled.
        /// </summary>
        private event Action<CampaignProgress> campaignStart;

        private event Action<StageEvent> campaignComplete;

        private event Action<RaidResult> raidSuccess;

        public void CampaignStart(int stage, int[] robotFamilyIds, Action<CampaignProgress> onSuccess = null, Action<int, string> onError = null)
        {
            var campaignStartRequest = new CampaignStartRequest();
            campaignStartRequest.StageId = stage;
            campaignStartRequest.RobotFamilyIds = robotFamilyIds;
            // Added rather than assigned, so a second start before the first response adds to the
            // same event instead of replacing it.
            this.campaignStart += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CampaignProgress>>(campaignStartRequest.path, campaignStartRequest, OnCampaignStart, OnError);
        }

        private void OnCampaignStart(BridaFen.EvreRix.TypedRestResponse<SupernovaResponseData<CampaignProgress>> response)
        {
            var campaignStartData = response.Resource().Result;
            // A progress with Id 0 is not stored in ModelManager but is still passed to the
            // callbacks below. For example, Result with Id 0 skips Set, and then campaignStart
            // still receives it.
            if (campaignStartData != null && campaignStartData.Id != 0)
            {
                ModelManager.Instance.Set<CampaignProgress>(campaignStartData); 
            }
            if (this.campaignStart != null && campaignStartData != null)
            {
                this.campaignStart(campaignStartData);
            }
            // Cleared even when the result was null, so callbacks from a response without data are
            // dropped rather than kept for the next response.
            this.campaignStart = null;
        }

        public void CampaignComplete(int kills, int kia, int time, Action<StageEvent> onSuccess = null, Action<int, string> onError = null)
        {
            var campaignCompleteRequest = new CampaignCompleteRequest();
            campaignCompleteRequest.Kills = kills;
            campaignCompleteRequest.KIA = kia;
            campaignCompleteRequest.Time = time;
            this.campaignComplete += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<StageEvent>(campaignCompleteRequest.path, campaignCompleteRequest, OnCampaignComplete, OnError);
        }

        private void OnCampaignComplete(BridaFen.EvreRix.TypedRestResponse<StageEvent> response)
        {
            // The wallet is resynced before the null check, so it refreshes even when the response
            // body is null.
            LCDService.instance.SyncWalletBalance();
            var campaignCompleteData = response.Resource();
            if (this.campaignComplete != null && campaignCompleteData != null)
            {
                this.campaignComplete(campaignCompleteData);
            }
            this.campaignComplete = null;
        }

        public void CampaignRaid(int stage, int count, Action<RaidResult> onSuccess = null, Action<int, string> onError = null)
        {
            var campaignRaidRequest = new CampaignRaidRequest();
            campaignRaidRequest.StageId = stage;
            campaignRaidRequest.Count = count;
            this.raidSuccess += onSuccess;
            this.onError += onError;
            // The server reply is a RaidResponse wrapper, and OnRaidSuccess unwraps its Result for
            // the callbacks.
            SupernovaService.instance.SupernovaPostRequest<RaidResponse>(campaignRaidRequest.path, campaignRaidRequest, OnRaidSuccess, OnError);
        }

        private void OnRaidSuccess(BridaFen.EvreRix.TypedRestResponse<RaidResponse> response)
        {
            LCDService.instance.SyncWalletBalance();
            var raidResultData = response.Resource();
            if (this.raidSuccess != null && raidResultData != null)
            {
                // Callbacks get the inner Result, not the wrapper. The only null check is on the
                // wrapper.
                this.raidSuccess(raidResultData.Result);
            }
            this.raidSuccess = null;
        }

        public void DailyStageClearReset(int stageId)
        {
            var stageResetRequest = new DailyStageClearResetRequest();
            stageResetRequest.StageId = stageId;
            // Takes no caller callbacks. The reply goes straight to the inherited OnSuccess and
            // OnError handlers.
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(stageResetRequest.path, stageResetRequest, this.OnSuccess, this.OnError);
        }
    }
}
