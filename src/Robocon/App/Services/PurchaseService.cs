/*
 * Sends purchase requests to the game server through RoboconSupernovaService and passes the
 * replies back to the caller's callbacks. Each public method builds a request, adds the caller's
 * callbacks to events held on the single service instance, then posts it. Replies typed as
 * SyncResponse go straight to the inherited OnSuccess and OnError. Cost and store replies first
 * pass through OnCostPurchased or OnStorePurchased, which invoke the typed event, then the
 * inherited OnSuccess, then clear the typed event. Callbacks are added with +=, so requests that
 * overlap share whatever subscribers are present when a reply arrives.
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
    public class PurchaseService : BaseService<PurchaseService>
    {
        // ********************************************************************************************************************
        // public

        public void EnergyPurchase(int patternId, Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new EnergyPurchasePurchaseRequest();
            request.PatternId = patternId;
            // The count sent is one more than the count the local Gamer model holds for this
            // pattern; for example, a current count of 2 sends 3.
            request.count = SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;

            costPurchaseSuccess += onSuccess;
            this.onError += onError;

            // The request type supplies its own path, and the reply is read as a SyncResponse and
            // handed to the inherited handlers.
            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        /// <summary>
        /// Follows the same steps as EnergyPurchase but builds the arena request type, so the path
        /// and payload come from that class.
        /// </summary>
        public void ArenaEnergyPurchase(int patternId, Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new ArenaEnergyPurchasePurchaseRequest();
            request.PatternId = patternId;
            request.count = SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;

            costPurchaseSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }

        /// <summary>
        /// Quantity is copied into the request unchanged, while count is derived from the pattern.
        /// The caller's plain Action joins the inherited onSuccess rather than a typed event.
        /// </summary>
        public void SoftCurrencyPurchase(int patternId, int Quantity, Action onSuccess = null, Action<int, string> onError = null)
        {
            var request = new SoftCurrencyPurchaseRequest();
            request.PatternId = patternId;
            request.count = SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;
            request.quantity = Quantity;

            this.onSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>("purchase/softCurrency", request, OnSuccess, OnError);
        }

        public void SkillPointPurchase(Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new SoftCurrencyPurchaseRequest();
            // The cost pattern comes from master data under a fixed key, with 0 passed as the
            // default value.
            request.PatternId = ThriftMasterData.KeyValue.GetIntValue("skill_point_recharge_cost_pattern", 0);
            request.count = SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostCount(request.PatternId) + 1;
            // Reuses the soft-currency request shape with quantity fixed at 1, but posts it to the
            // skill point endpoint and routes the reply through OnCostPurchased.
            request.quantity = 1;

            costPurchaseSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CostPurchaseResponse>>("purchase/skillPoint", request, OnCostPurchased, OnError);
        }

        public void StoreRefreshPurchase(int StoreId, int PatternId, Action<CostPurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new StoreRefreshPurchaseRequest();
            request.StoreId = StoreId;
            // PatternId is used only to derive count; the request itself carries just the store id
            // and that count.
            request.count = SuperNovaModelManager.Instance.Get<Gamer>().GetCurrentCostCount(PatternId) + 1;

            costPurchaseSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<CostPurchaseResponse>>("purchase/refreshStore", request, OnCostPurchased, OnError);
        }

        public void StoreBucketItemPurchase(int ItemId, Action<StorePurchaseResponse> onSuccess = null, Action<int, string> onError = null)
        {
            var request = new StoreBucketItemPurchaseRequest();
            // Only the bucket item id is sent; no cost count is derived for this purchase.
            request.StoreBucketItemId = ItemId;

            storePurchaseSuccess += onSuccess;
            this.onError += onError;

            RoboconSupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<StorePurchaseResponse>>("purchase/storeBucketItem", request, OnStorePurchased, OnError);
        }

        // ********************************************************************************************************************
        // private

        protected PurchaseService() { }

        /// <summary>
        /// Shared by every purchase whose caller expects a CostPurchaseResponse. Only
        /// OnCostPurchased invokes and clears it.
        /// </summary>
        private event Action<CostPurchaseResponse> costPurchaseSuccess;

        private event Action<StorePurchaseResponse> storePurchaseSuccess;

        /// <summary>
        /// The typed callback runs only when it has subscribers and the reply carries a result. The
        /// inherited OnSuccess and the clearing run in every case.
        /// </summary>
        private void OnStorePurchased(SupernovaResponseData<StorePurchaseResponse> res)
        {
            var purchase = res.Result;

            if (storePurchaseSuccess != null && purchase != null)
            {
                storePurchaseSuccess(purchase);
            }

            OnSuccess(); // calls the "generic" onSuccess if there is one

            storePurchaseSuccess = null;
        }

        /// <summary>
        /// Mirrors OnStorePurchased for cost replies: typed callback when a result is present, then
        /// the inherited OnSuccess, then reset.
        /// </summary>
        private void OnCostPurchased(SupernovaResponseData<CostPurchaseResponse> res)
        {
            if (costPurchaseSuccess != null && res.Result != null)
            {
                costPurchaseSuccess(res.Result);
            }

            OnSuccess(); // calls the "generic" onSuccess if there is one

            // Every subscriber present when the reply arrives is invoked and then removed,
            // including ones added by other requests still in flight.
            costPurchaseSuccess = null;
        }
    }
}
