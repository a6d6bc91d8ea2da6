/*
 * Sends read-state updates for news items to the server. Both methods add the caller's callbacks
 * to the service's inherited onSuccess and onError delegates. They then post through
 * SupernovaService, expecting a SyncResponse payload, and route the reply to the inherited
 * OnSuccess and OnError handlers.
 */
using BridaFen.Robocon.Domain.Networking.Models;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;
using System;

namespace BridaFen.Robocon.Services
{
	public class NewsService : BaseService<NewsService>
	{

		protected NewsService()
		{
		}

		public void MarkAllRead(Action onSuccess = null, Action<int, string> onError = null)
		{
			// The request object is used only for its path; the body posted is null.
			NewsMarkAllAsReadRequest request = new NewsMarkAllAsReadRequest();
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, null, OnSuccess, OnError);
		}

		public void MarkRead(int newsId, Action onSuccess = null, Action<int, string> onError = null)
		{
			NewsMarkAsReadRequest request = new NewsMarkAsReadRequest();
			request.Ids = new int[] { newsId };
			this.onSuccess += onSuccess;
			this.onError += onError;
			SupernovaService.instance.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
		}

		
	}
}
