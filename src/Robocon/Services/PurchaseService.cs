/*
 * Sends purchase requests for energy, soft currency, skill points, store refreshes and store
 * bucket items to the server. Each method fills a request and adds the caller's success callback
 * to one of three delegates: the inherited onSuccess, or the private costPurchaseSuccess or
 * storePurchaseSuccess. It adds the error callback to the inherited onError, then posts through
 * SupernovaService. Replies with a typed payload go to OnCostPurchased or OnStorePurchased, which
 * invoke the typed delegate, call the inherited OnSuccess and then clear that delegate; the others
 * go straight to OnSuccess.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.EvreRix;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;
using System;
using ThriftMasterData;

namespace BridaFen.Robocon.Services
{
    public class PurchaseService : BaseService<PurchaseService>
    {

        /// <summary>
        /// Typed success delegates; callbacks from several pending calls accumulate here until the
        /// next reply routed to the matching handler clears them all.
        /// </summary>
        private event Action<CostPurchaseResponse> costPurchaseSuccess;
        private event Action<StorePurchaseResponse> storePurchaseSuccess;

        protected PurchaseService()
        {
        }


        public void EnergyPurchase(int patternId, Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            EnergyPurchasePurchaseRequest request = new EnergyPurchasePurchaseRequest();
            request.PatternId = patternId;
            // count is the next purchase number for this cost pattern: with 2 purchases already
            // recorded on the Gamer, 3 is sent.
            request.count = ModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;
            this.costPurchaseSuccess += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        public void SoftCurrencyPurchase(int patternId, int Quantity, Action onSuccess = null, Action<int, string> onError = null)
        {
            SoftCurrencyPurchaseRequest request = new SoftCurrencyPurchaseRequest();
            request.PatternId = patternId;
            request.count = ModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;
            request.quantity = Quantity;
            this.onSuccess += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>("purchase/softCurrency", request, OnSuccess, OnError);
        }

        public void SkillPointPurchase(Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            SoftCurrencyPurchaseRequest request = new SoftCurrencyPurchaseRequest();
            // The cost pattern comes from the key-value config with 0 passed as the fallback, and
            // quantity is fixed at 1.
            request.PatternId = KeyValue.GetIntValue("skill_point_recharge_cost_pattern", 0);
            request.count = ModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;
            request.quantity = 1;
            this.costPurchaseSuccess += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CostPurchaseResponse>>("purchase/skillPoint", request, OnCostPurchased, OnError);
        }

        public void StoreRefreshPurchase(int StoreId, int PatternId, Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            StoreRefreshPurchaseRequest request = new StoreRefreshPurchaseRequest();
            request.StoreId = StoreId;
            // PatternId only feeds the count lookup; it is never set on the request itself.
            request.count = ModelManager.Instance.Get<Gamer>().GetCurrentCostCount(PatternId) + 1;
            this.costPurchaseSuccess += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CostPurchaseResponse>>("purchase/refreshStore", request, OnCostPurchased, OnError);
        }

        public void StoreBucketItemPurchase(int ItemId, Action<StorePurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            StoreBucketItemPurchaseRequest request = new StoreBucketItemPurchaseRequest();
            request.StoreBucketItemId = ItemId;
            this.storePurchaseSuccess += onSuccess;
            this.onError += onError;
            SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<StorePurchaseResponse>>("purchase/storeBucketItem", request, OnStorePurchased, OnError);
        }

        private void OnStorePurchased(TypedRestResponse<SupernovaResponseData<StorePurchaseResponse>> response)
        {
            StorePurchaseResponse data = response.Resource().Result;
            // A null Result skips the typed callback, but OnSuccess still runs and the delegate is
            // cleared either way.
            if (storePurchaseSuccess != null && data != null)
            {
                storePurchaseSuccess(data);
            }
            OnSuccess();
            // Clearing after OnSuccess also drops any callback added to storePurchaseSuccess while
            // those handlers were running.
            storePurchaseSuccess = null;
        }

        private void OnCostPurchased(TypedRestResponse<SupernovaResponseData<CostPurchaseResponse>> response)
        {
            CostPurchaseResponse data = response.Resource().Result;
            // Same order as the store handler: typed callback only with a non-null Result, then
            // OnSuccess, then the delegate is cleared.
            if (costPurchaseSuccess != null && data != null)
            {
                costPurchaseSuccess(data);
            }
            OnSuccess();
            costPurchaseSuccess = null;
        }
    }
}
