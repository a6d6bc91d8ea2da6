/*
 * Turns server and download failures into blocking popups pushed to the shared
 * PopupSystemController. RoboconSupernovaService registers most of these methods as the inner
 * service's error callbacks, and each one builds popup data and pushes it with the Blocker type.
 * Retry actions supplied by the caller are attached to buttons or passed to the popup.
 * Unauthorized errors show no popup and instead ask LCDService to refresh the token, passing the
 * retry along. Where a method takes error text, AppConfig.IsProduction selects a fixed message in
 * place of that text.
 */
using System;
using BridaFen.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using BridaFen.Supernova.Client;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Presentation.Common.DataModel;
using LCD;

namespace BridaFen.Robocon.App.Services
{
    public static class ServerErrorHandler
    {
        /// <summary>
        /// Matches the OnTimeout callback signature; the error itself is ignored and only the retry
        /// is used.
        /// </summary>
        public static void HandleTimeout(SupernovaError error, Action retry)
        {
            HandleTimeout(retry);
        }

        public static void HandleTimeout(Action retry)
        {
            var pushData = new MessagePopupRequestData(MessageType.Error);
            pushData.Message = string.Format("Network request timed out");
            // The close button is hidden and Retry is the only button added.
            pushData.HideCloseButton = true;
            pushData.AddButton("Retry", retry);
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", pushData, MVP.Popups.Messages.BlockerType.Blocker));
        }
        
        /// <summary>
        /// Handle generic asset bundle errors, likely due to network failure when downloading from CDN
        /// </summary>
        public static void HandleAssetBundleInitializationError(string errorMessage, Action retry)
        {
            var pushData = new MessagePopupRequestData(MessageType.Error);
            // Production shows a fixed message, while other builds show the raw error text to help
            // diagnose the failure.
            if (AppConfig.IsProduction)
            {
                pushData.Message = string.Format("Asset download failed");
            }
            else
            {
                pushData.Message = errorMessage;
            }

            pushData.HideCloseButton = true;
            pushData.AddButton("Retry", retry);
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", pushData, MVP.Popups.Messages.BlockerType.Blocker));
        }

        public static void HandleMaintenance(SupernovaError error)
        {
            // The error is not used; the maintenance popup is pushed with no data.
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel("Popups/MaintenancePopup", MVP.Popups.Messages.BlockerType.Blocker));
        }

        public static void HandleClientUpdateRequired(SupernovaError error)
        {
            // Passes the whole error to the popup as its data.
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<SupernovaError>("Popups/ForceUpdatePopup", error, MVP.Popups.Messages.BlockerType.Blocker));
        }

        public static void HandleDataModelUpdateRequired(int newVersion, string newDataURL, Action retry)
        {
            // Packs the new version and download URL for the popup. The retry is handed to the
            // popup model rather than to a button.
            var data = new DataModelDataModel();
            data.versionNumber = newVersion;
            data.downloadURL = newDataURL;

            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<DataModelDataModel>("Popups/UpdateDatabasePopup", data, retry, MVP.Popups.Messages.BlockerType.Blocker));
        }

        public static void HandleUnrecoverableError(SupernovaError error)
        {
            // Records an analytics event with the status code cast to an int and the error name
            // before the popup is shown.
            Singleton<AnalyticsService>.instance.GenerateErrorEvent((Int32)error.StatusCode, error.Name);
            
            HandleAny(error.Message);
        }

        public static void HandleAny(string errorMessage)
        {
            var pushData = new MessagePopupRequestData(MessageType.Error);
            if (AppConfig.IsProduction)
            {
                pushData.Message = string.Format("Something has gone wrong.  Please restart.\n");
            }
            else
            {
                pushData.Message = errorMessage;
            }
            // The method group binds the StartupService instance that exists when the popup is
            // built.
            pushData.AddButton("Restart", Singleton<StartupService>.instance.Restart);
            pushData.HideCloseButton = true;
            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", pushData, MVP.Popups.Messages.BlockerType.Blocker));
        }

        public static void HandleUnauthorized(SupernovaError error, Action retry)
        {
            // No popup here: the token refresh is given the retry so the failed request can be
            // sent again.
            Singleton<LCDService>.instance.RefreshToken(retry);
        }

    }
}
