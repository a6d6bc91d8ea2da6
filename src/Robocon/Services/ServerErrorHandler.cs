/*
 * Turns a failed server call into a user-facing reaction chosen by HTTP status. The first
 * HandleError returns true when the status has a dedicated response: a retry popup, maintenance,
 * token refresh, forced update, database update, or an immediate retry. It returns false for any
 * other status, which is reported to analytics and shown a generic restart popup. The overload
 * forwards the error code and message to the caller's callback only in that false case.
 */
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Supernova.Client;
using BridaFen.Common.Singleton;
using System;
using System.Net;
using BridaFen.MVP.Popups;
using UnityEngine;
using BridaFen.MVP.Popups.Messages;

namespace BridaFen.Robocon.Services
{
    public static class ServerErrorHandler
    {
        public static bool HandleError(SupernovaError error, Action retry)
        {
		// A numeric status of 0 is handled the same as 408 Request Timeout, with a blocking popup
		// whose only button re-runs the call.
		if(error.StatusCode == HttpStatusCode.RequestTimeout || (int)error.StatusCode == 0) {
			var data = new MessagePopupRequestData(MessageType.Error);
			data.Message = string.Format("Network request timed out");
			data.HideCloseButton = true;
			data.AddButton("Retry", retry);
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data, BlockerType.Blocker));
			return true;
		}else if(error.StatusCode == HttpStatusCode.ServiceUnavailable) {
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel("Popups/MaintenancePopup", BlockerType.Blocker));
			return true;
		}else if(error.StatusCode == HttpStatusCode.Unauthorized) {
			// Because the else branch sets SessionExpired, a second 401 arriving while that flag
			// is still set ends at the restart popup instead of refreshing the token again.
			if(error.ErrorCode == 1001001 || SupernovaService.instance.SessionExpired)
			{
				// session expired or refresh token expired
				var data = new MessagePopupRequestData(MessageType.Error);
				data.Message = String.Format("Session is expired!  Please restart.\n");
				data.AddButton("Restart", StartupService.instance.Restart);
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data, BlockerType.Blocker));
			}
			else
			{
				// session is expired
                SupernovaService.instance.SessionExpired = true;
				LCDService.instance.RefreshToken(retry);
			}
			return true;
		}else if(error.StatusCode == HttpStatusCode.PreconditionFailed) {
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<SupernovaError>("Popups/ForceUpdatePopup", error, BlockerType.Blocker));
			return true;
		}else if(error.StatusCode == HttpStatusCode.Accepted) {
			// 202 Accepted re-runs the call at once with no popup.
			retry();
			return true;
		}else if(error.StatusCode == HttpStatusCode.Conflict) {
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<SupernovaError>("Popups/UpdateDatabasePopup", error, retry, BlockerType.Blocker));
			return true;
		}else {
			// Only this fallback branch reports to analytics, sending the raw status code and the
			// error name.
			AnalyticsService.instance.GenerateErrorEvent((int)error.StatusCode, error.Name);

			var data = new MessagePopupRequestData(MessageType.Error);
			data.Message = String.Format("Something has gone wrong.  Please restart.\n");
			data.AddButton("Restart", StartupService.instance.Restart);
			data.HideCloseButton = true;
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data, BlockerType.Blocker));

			return false;
		}
        }

        public static void HandleError(SupernovaError error, Action retry, Action<int, string> callback)
        {
		// A true result means a popup or retry already took over, so the caller's callback is not
		// invoked.
		if(HandleError(error, retry)) {
			return;
		}

		if(callback != null) {
			callback(error.ErrorCode, error.Message);
		}
        }
    }
}
