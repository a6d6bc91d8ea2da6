/*
 * Sends store-list and store-item requests through RoboconSupernovaService and passes the results
 * to caller callbacks. Each call adds its success callback to a shared multicast delegate for that
 * request kind. The first successful reply of that kind invokes every callback collected so far
 * and then clears them. For example, if GetAvailableStores is called twice before any reply, the
 * first reply answers both callbacks and the second reply finds none. A null Result clears the
 * handlers without calling them.
 */
using System;
using System.Runtime.CompilerServices;
using BridaFen.Robocon.Domain.Networking;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.App.Services
{
	public class StoreService : BaseService<StoreService>
	{
		private Action<StoresResponse> _availableStoresSuccessHandlers;
		/// <summary>
		/// Private event whose accessors are synchronized on the instance, so handlers added or
		/// removed from several threads are not lost.
		/// </summary>
		private event Action<StoresResponse> _getAvailableStoresSuccessAction
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _availableStoresSuccessHandlers += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _availableStoresSuccessHandlers -= value; }
		}
		
		private Action<StoreItemsResponse> _storeItemsSuccessHandlers;
		private event Action<StoreItemsResponse> _getStoreItemsSuccessAction
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _storeItemsSuccessHandlers += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _storeItemsSuccessHandlers -= value; }
		}

		public void GetAvailableStores(Action<StoresResponse> onServiceSuccess = null, Action<int, string> onServiceError = null)
		{
			GetAvailableStoresRequest request = new GetAvailableStoresRequest();
			
			// Adding a null callback leaves the delegate unchanged, so omitting the optional
			// parameter adds nothing.
			_getAvailableStoresSuccessAction += onServiceSuccess;
			onError += onServiceError;

			Singleton<RoboconSupernovaService>.instance.
				SupernovaGetRequest<SupernovaResponseData<StoresResponse>>(request.path, 
				             OnGetAvailableStoresSuccess, OnError);
		}
		
		public void GetStoreItems(int storeId, Action<StoreItemsResponse> onServiceSuccess = null, Action<int, string> onServiceError = null)
		{
			GetStoreItemsRequest request = new GetStoreItemsRequest();
			request.StoreId = storeId;
			_getStoreItemsSuccessAction += onServiceSuccess;
			onError += onServiceError;

			Singleton<RoboconSupernovaService>.instance.
				SupernovaPostRequest<SupernovaResponseData<StoreItemsResponse>>(request.path, request, 
				             OnGetStoreItemsSuccess, OnError);
		}
		
		private void OnGetAvailableStoresSuccess(SupernovaResponseData<StoresResponse> res)
		{
			StoresResponse response = res.Result;
			if (_availableStoresSuccessHandlers != null && response != null)
				_availableStoresSuccessHandlers(response);
			// Handlers are cleared even when Result is null, so each callback serves at most one
			// reply.
			_availableStoresSuccessHandlers = null;
		}

		private void OnGetStoreItemsSuccess(SupernovaResponseData<StoreItemsResponse> res)
		{
			StoreItemsResponse response = res.Result;
			if (_storeItemsSuccessHandlers != null && response != null)
				_storeItemsSuccessHandlers(response);
			_storeItemsSuccessHandlers = null;
		}
	}
}
