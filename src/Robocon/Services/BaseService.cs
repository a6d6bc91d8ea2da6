/*
 * Gives singleton services shared callback lists for server requests: one-shot success handlers,
 * persistent success handlers and one-shot error handlers. Subclasses add handlers, post a request
 * and pass OnSuccess and OnError as its callbacks, which empty the one-shot lists as they fire.
 */
using System;
using System.Resources;
using System.Runtime;
using BridaFen.EvreRix;
using BridaFen.Supernova.Client;
using BridaFen.Common.Singleton;
namespace BridaFen.Robocon.Services{
	public class BaseService<T> : SingletonDestroyable<T> where T : class
	{
		protected event System.Action onSuccess;
		protected event System.Action onPersistentSuccess;
		protected event System.Action<int, string> onError;

		public BaseService()
		{
		}

		public void SubscribeOnceOnSuccess(System.Action action)
		{
			onSuccess += action;
		}

		public void SubscribePermanentOnSuccess(System.Action action)
		{
			onPersistentSuccess += action;
		}

		public void UnsubscribePermanentOnSuccess(System.Action action)
		{
			onPersistentSuccess -= action;
		}

		protected void OnSuccess(TypedRestResponse<SupernovaResponseData<Robocon.Domain.Networking.Responses.SyncResponse>> res)
		{
			// Error handlers are dropped on success so they cannot fire for a later failure; the
			// response itself is not read.
			onError = null;
			// The one-shot list is cleared before invoking it, so a handler may subscribe for the
			// next success.
			if (onSuccess != null)
			{
				System.Action once = onSuccess;
				onSuccess = null;
				once();
			}

			if (onPersistentSuccess != null)
			{
				onPersistentSuccess();
			}
		}

		protected void OnSuccess()
		{
			onError = null;
			if (onSuccess != null)
			{
				System.Action once = onSuccess;
				onSuccess = null;
				once();
			}

			if (onPersistentSuccess != null)
			{
				onPersistentSuccess();
			}
		}

		/// <summary>
		/// The error list is handed to ServerErrorHandler with the retry action and then cleared;
		/// one-shot success handlers stay queued.
		/// </summary>
		protected void OnError(SupernovaError error, System.Action retry)
		{
			ServerErrorHandler.HandleError(error, retry, onError);
			onError = null;
		}

		/// <summary>
		/// Lets subclasses report an error without a server response; it runs the queued handlers
		/// once and does nothing when none are queued.
		/// </summary>
		protected void CallError(int errorCode, string error)
		{
			if (onError == null)
			{
				return;
			}

			onError(errorCode, error);
			onError = null;
		}
	}

}
