/*
 * Wraps a SupernovaService as the app's single network entry point. Before Initialize,
 * MasterDataVersion, OnBeforeRequest and OnAfterResponse are only stored in fields. Initialize
 * creates the inner service for the configured server, copies those stored values in, routes each
 * server error callback to ServerErrorHandler, and builds a BOTRestClient on the inner client.
 * From then on, the three setters also forward to the inner service. The request methods and the
 * other ISupernovaService members delegate without a null check, so Initialize must run before
 * them.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Networking;
using BridaFen.Robocon.Presentation.Common.DataModel;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Supernova.Client;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Networking.Responses;
using LCD;

namespace BridaFen.Robocon.App.Services
{
    internal class RoboconSupernovaService : Singleton<RoboconSupernovaService>, ISupernovaService
    {
        /// <summary>
        /// Null until Initialize runs; members that dereference it without a guard throw a
        /// NullReferenceException before then.
        /// </summary>
        private ISupernovaService _baseService;
        /// <summary>
        /// Kept locally so a version set before Initialize reaches the inner service's constructor.
        /// </summary>
        private int? _masterDataVersion;
        private Action _onBeforeRequest;
        private Action _onAfterResponse;
        
        /// <summary>
        /// Built in Initialize on top of the inner service's SupernovaClient.
        /// </summary>
        private BOTRestClient _restClient;
        
        public int? MasterDataVersion
        {
            get { return _masterDataVersion; }
            set
            {
                // Forwards only once the inner service exists, but always keeps the local copy so
                // Initialize can apply it later.
                if (_baseService != null)
                {
                    _baseService.MasterDataVersion = value;
                }

                _masterDataVersion = value;
            }
        }

        public Action OnBeforeRequest
        {
            get { return _onBeforeRequest; }
            // Follows the same store-then-forward pattern as MasterDataVersion, so a hook set
            // early is applied in Initialize.
            set
            {
                if (_baseService != null)
                {
                    _baseService.OnBeforeRequest = value;
                }

                _onBeforeRequest = value;
            }
        }

        public Action OnAfterResponse
        {
            get { return _onAfterResponse; }
            set
            {
                if (_baseService != null)
                {
                    _baseService.OnAfterResponse = value;
                }

                _onAfterResponse = value;
            }
        }

        public void Initialize()
        {
            // Forces exactly one trailing slash: "api", "api/" and "api//" all become "api/".
            var gameServer = AppConfig.gameServer.TrimEnd('/') + "/";
            // The stored version may still be null here if nothing set it before Initialize.
            _baseService = new SupernovaService(gameServer, AppConfig.SimpleVersionCode, _masterDataVersion);
            // Copies hooks assigned before Initialize, which until now lived only in the local
            // fields.
            _baseService.OnBeforeRequest = _onBeforeRequest;
            _baseService.OnAfterResponse = _onAfterResponse;
            // Every server-side failure category is routed to the matching ServerErrorHandler
            // method.
            _baseService.OnDataModelUpdated = ServerErrorHandler.HandleDataModelUpdateRequired;
            _baseService.OnBinaryUpdateAvailable = ServerErrorHandler.HandleClientUpdateRequired;
            _baseService.OnUnauthorized = ServerErrorHandler.HandleUnauthorized;
            _baseService.OnUnrecoverableError = ServerErrorHandler.HandleUnrecoverableError;
            _baseService.OnMaintenanceMode = ServerErrorHandler.HandleMaintenance;
            _baseService.OnTimeout = ServerErrorHandler.HandleTimeout;

            // The REST client is created only after the inner service exists, because it wraps
            // that service's client.
            _restClient = new BOTRestClient(_baseService.SupernovaClient);
        }

        public void Update()
        {
            // Guarded so that calling Update before Initialize does nothing.
            if (_baseService != null)
            {
                _baseService.SynchronizeThreads();
            }
        }

        protected override void OnDestroy()
        {
            // Initialize may never have run, so the inner service is destroyed only if it exists;
            // the base teardown runs either way.
            if (_baseService != null)
            {
                _baseService.Destroy();
            }

            base.OnDestroy();
        }


        /// <summary>
        /// Forwards unchanged, so the inner service decides how the reply is parsed and which
        /// callback receives it.
        /// </summary>
        public void SupernovaGetRequest<T>(string endpoint, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null)
            where T : SupernovaResponse
        {
            _baseService.SupernovaGetRequest(endpoint, onSuccess, onError, queryParams);
        }

        public void SupernovaPostRequest<T>(string endpoint, object postData, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null)
            where T : SupernovaResponse
        {
            _baseService.SupernovaPostRequest(endpoint, postData, onSuccess, onError, queryParams);
        }

        #region ISupernovaService delegations

        /// <summary>
        /// These members read and write the inner service directly. Setting one after Initialize
        /// replaces the ServerErrorHandler routing for that case.
        /// </summary>
        public Action<int, string, Action> OnDataModelUpdated
        {
            get { return _baseService.OnDataModelUpdated; }
            set { _baseService.OnDataModelUpdated = value; }
        }

        public Action<SupernovaError> OnBinaryUpdateAvailable
        {
            get { return _baseService.OnBinaryUpdateAvailable; }
            set { _baseService.OnBinaryUpdateAvailable = value; }
        }

        public Action<SupernovaError, Action> OnUnauthorized
        {
            get { return _baseService.OnUnauthorized; }
            set { _baseService.OnUnauthorized = value;}
        }

        public Action<SupernovaError> OnUnrecoverableError
        {
            get { return _baseService.OnUnrecoverableError; }
            set { _baseService.OnUnrecoverableError = value; }
        }

        public Action<SupernovaError> OnMaintenanceMode
        {
            get { return _baseService.OnMaintenanceMode; }
            set { _baseService.OnMaintenanceMode = value; }
        }
        public Action<SupernovaError, Action> OnTimeout
        {
            get { return _baseService.OnTimeout; }
            set { _baseService.OnTimeout = value; }
        }
        #endregion


        public SupernovaRestClient SupernovaClient
        {
            get { return _baseService.SupernovaClient; }
            set { _baseService.SupernovaClient = value; }
        }
        
        public void SynchronizeThreads()
        {
            _baseService.SynchronizeThreads();
        }

        /// <summary>
        /// Unlike OnDestroy, this has no null check, so it needs Initialize to have run.
        /// </summary>
        public void Destroy()
        {
            _baseService.Destroy();
        }

        public void Reset(string host, string binaryVersion, int? masterDataVersion = null)
        {
            // The local copy is updated first so the MasterDataVersion getter matches what the
            // inner service was reset with. The hooks are left as they were.
            _masterDataVersion = masterDataVersion;
            _baseService.Reset(host, binaryVersion, masterDataVersion);
        }
    }
}
