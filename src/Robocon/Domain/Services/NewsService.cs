/*
 * Marks every news item, or one item by id, as read on the server, adding the caller's callbacks
 * to the inherited success and error events and routing the reply to the inherited handlers.
 */
using System;
using BridaFen.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Services
{
    public class NewsService : BaseService<NewsService>
    {
        public NewsService():base() { }
        public NewsService(ISupernovaService superService) : base(superService) { }

        public void MarkAllRead(Action onSuccess = null, Action<int, string> onError = null)
        {
            NewsMarkAllAsReadRequest request = new NewsMarkAllAsReadRequest();

            this.onSuccess += onSuccess;
            this.onError += onError;

			// Only the request's path is used; the post body is null.
			_supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, null, OnSuccess, OnError);
        }

        public void MarkRead(int newsId, Action onSuccess = null, Action<int, string> onError = null)
        {
            NewsMarkAsReadRequest request = new NewsMarkAsReadRequest();
            // One id is wrapped in a one-element array, e.g. newsId 7 sends Ids [7].
            request.Ids = new int[]{ newsId };

            this.onSuccess += onSuccess;
            this.onError += onError;

            _supernovaService.SupernovaPostRequest<SupernovaResponseData<SyncResponse>>(request.path, request, OnSuccess, OnError);
        }
    }
}
