/*
 * Gets the list of available stores with a GET and a store's items with a POST through
 * SupernovaService. Caller success callbacks are added to a private event per request kind, and
 * error callbacks to the inherited onError. On a response, the handler unwraps Result and invokes
 * the event only when both the event and the data are non-null. It then clears the event, so
 * overlapping calls of one kind share the first response.
 */
using System;

using BridaFen.Common;
using BridaFen.Common.Singleton;

using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Services
{
	public class StoreService : BaseService<StoreService>
	{
		private event Action<StoresResponse> _getAvailableStoresSuccessAction;
		private event Action<StoreItemsResponse> _getStoreItemsSuccessAction;

		public void GetAvailableStores (Action<StoresResponse> onServiceSuccess = null, Action<int, string> onServiceError = null)
		{
			var request = new GetAvailableStoresRequest ();
			this._getAvailableStoresSuccessAction += onServiceSuccess;
			this.onError += onServiceError;
			// A GET sends no body, so the request object supplies only its path.
			SupernovaService.instance.SupernovaGetRequest<SupernovaResponseData<StoresResponse>> (request.path, this.OnGetAvailableStoresSuccess, OnError);
		}

		public void GetStoreItems (int storeId, Action<StoreItemsResponse> onServiceSuccess = null, Action<int, string> onServiceError = null)
		{
			var request = new GetStoreItemsRequest ();
			request.StoreId = storeId;
			this._getStoreItemsSuccessAction += onServiceSuccess;
			this.onError += onServiceError;
			// The store id travels in the POST body rather than in the path.
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<StoreItemsResponse>> (request.path, request, this.OnGetStoreItemsSuccess, OnError);
		}

		private void OnGetAvailableStoresSuccess (BridaFen.EvreRix.TypedRestResponse<SupernovaResponseData<StoresResponse>> response)
		{
			var getAvailableStoresData = response.Resource ().Result;
			if (this._getAvailableStoresSuccessAction != null && getAvailableStoresData != null) {
				this._getAvailableStoresSuccessAction (getAvailableStoresData);
			}
			// Cleared even when Result is null, so waiting callbacks are dropped and not called
			// later.
			this._getAvailableStoresSuccessAction = null;
		}

		private void OnGetStoreItemsSuccess (BridaFen.EvreRix.TypedRestResponse<SupernovaResponseData<StoreItemsResponse>> response)
		{
			var getStoreItemsData = response.Resource ().Result;
			if (this._getStoreItemsSuccessAction != null && getStoreItemsData != null) {
				this._getStoreItemsSuccessAction (getStoreItemsData);
			}
			// The same clearing applies here, so a null Result drops every pending store items
			// callback.
			this._getStoreItemsSuccessAction = null;
		}
	}
}
