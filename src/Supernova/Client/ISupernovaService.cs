/*
 * Client service for Supernova requests. It offers typed GET and POST calls with success callbacks
 * and optional error callbacks, plus settable hooks for error cases and for before-request and
 * after-response. It also holds a nullable master data version and provides reset, thread-sync and
 * destroy operations.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.Supernova.Client
{
    public interface ISupernovaService
    {
        int? MasterDataVersion { get; set; }

        Action<int, string, Action> OnDataModelUpdated { get; set; }

        Action<SupernovaError> OnBinaryUpdateAvailable { get; set; }

        /// <summary>
        /// OnUnauthorized and OnTimeout also receive an Action alongside the error; the other error
        /// hooks get only the error.
        /// </summary>
        Action<SupernovaError, Action> OnUnauthorized { get; set; }

        Action<SupernovaError> OnUnrecoverableError { get; set; }

        Action<SupernovaError> OnMaintenanceMode { get; set; }

        Action<SupernovaError, Action> OnTimeout { get; set; }

        Action OnBeforeRequest { get; set; }

        Action OnAfterResponse { get; set; }

	    void SupernovaGetRequest<T>(string endpoint, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null) where T : SupernovaResponse;

	    void SupernovaPostRequest<T>(string endpoint, object postData, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null) where T : SupernovaResponse;

        SupernovaRestClient SupernovaClient { get; set; }

        void SynchronizeThreads();
        
        void Destroy();

        void Reset(string host, string binaryVersion, int? masterDataVersion = null);
    }
}
