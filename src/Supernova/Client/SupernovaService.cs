using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using BridaFen.EvreRix;
using Newtonsoft.Json;
using UnityEngine;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// Client of the game server: JSON requests over HTTP on worker threads, whose answers wait in a
    /// queue until SynchronizeThreads hands them back on the calling (main) thread, read into the
    /// requested response type there. A failure goes to the hook for its status: no answer
    /// (timeout or no connection) to OnTimeout, 401 to OnUnauthorized, 409 (newer master data) to
    /// OnDataModelUpdated, 412 (newer binary) to OnBinaryUpdateAvailable, 503 to
    /// OnMaintenanceMode; the hooks that get an Action can send the request again with it. Any other
    /// failure goes to the request's onError, or without one to OnUnrecoverableError.
    /// </summary>
    public class SupernovaService : ISupernovaService {
        readonly ConcurrentQueue<Action> _answers = new ConcurrentQueue<Action>();
        bool _destroyed;

        public SupernovaService(string host, string binaryVersion, int? masterDataVersion = null) {
            Reset(host, binaryVersion, masterDataVersion);
        }

        /// <summary>
        /// Sent with each request while known, so the server can answer 409 to outdated master data.
        /// </summary>
        public int? MasterDataVersion { get; set; }

        public Action<int, string, Action> OnDataModelUpdated { get; set; }

        public Action<SupernovaError> OnBinaryUpdateAvailable { get; set; }

        public Action<SupernovaError, Action> OnUnauthorized { get; set; }

        public Action<SupernovaError> OnUnrecoverableError { get; set; }

        public Action<SupernovaError> OnMaintenanceMode { get; set; }

        public Action<SupernovaError, Action> OnTimeout { get; set; }

        /// <summary>
        /// Called when a request is sent, and OnAfterResponse when its answer is handed back.
        /// </summary>
        public Action OnBeforeRequest { get; set; }

        public Action OnAfterResponse { get; set; }

        public SupernovaRestClient SupernovaClient { get; set; }

        public void SupernovaGetRequest<T>(string endpoint, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null) where T : SupernovaResponse {
            Send("GET", endpoint, null, onSuccess, onError, queryParams);
        }

        public void SupernovaPostRequest<T>(string endpoint, object postData, Action<T> onSuccess, Action<int, string> onError = null, Dictionary<string, string> queryParams = null) where T : SupernovaResponse {
            Send("POST", endpoint, JsonConvert.SerializeObject(postData), onSuccess, onError, queryParams);
        }

        /// <summary>
        /// Each call reads the current client and master data version, so a retry after an update
        /// goes out with the new ones.
        /// </summary>
        void Send<T>(string method, string endpoint, string body, Action<T> onSuccess, Action<int, string> onError, Dictionary<string, string> queryParams) where T : SupernovaResponse {
            if (_destroyed)
                return;

            var request = new RestRequest(method, endpoint);
            request.Body = body;
            if (queryParams != null) {
                foreach (var param in queryParams)
                    request.Parameters[param.Key] = param.Value;
            }
            if (MasterDataVersion.HasValue)
                request.Headers[SupernovaRestClient.MasterDataVersionHeader] = MasterDataVersion.Value.ToString(CultureInfo.InvariantCulture);

            Action retry = () => Send(method, endpoint, body, onSuccess, onError, queryParams);

            if (OnBeforeRequest != null)
                OnBeforeRequest();

            SupernovaClient.Execute(request, response => _answers.Enqueue(() => HandleResponse(response, onSuccess, onError, retry)));
        }

        /// <summary>
        /// Runs the answers that came back since the last call. An exception of one callback is
        /// logged and the others still run.
        /// </summary>
        public void SynchronizeThreads() {
            Action answer;
            while (!_destroyed && _answers.TryDequeue(out answer)) {
                try {
                    answer();
                }
                catch (Exception e) {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// Answers still on their way are dropped, and later requests are not sent.
        /// </summary>
        public void Destroy() {
            _destroyed = true;
            if (SupernovaClient != null)
                SupernovaClient.CancelAll();
            Action dropped;
            while (_answers.TryDequeue(out dropped)) { }
        }

        public void Reset(string host, string binaryVersion, int? masterDataVersion = null) {
            SupernovaClient = new SupernovaRestClient(host, binaryVersion);
            MasterDataVersion = masterDataVersion;
        }

        void HandleResponse<T>(RestResponse response, Action<T> onSuccess, Action<int, string> onError, Action retry) where T : SupernovaResponse {
            if (OnAfterResponse != null)
                OnAfterResponse();

            string date;
            DateTime serverTime;
            if (response.Headers.TryGetValue("Date", out date) && DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out serverTime))
                ServerTime.SetServerTime(serverTime);

            if (response.IsSuccessful) {
                T result;
                try {
                    // Read here, on the main thread: a JSON patch in the answer updates the stored models.
                    result = JsonConvert.DeserializeObject<T>(response.Body as string ?? string.Empty);
                }
                catch (Exception e) {
                    HandleError(new SupernovaError { StatusCode = response.StatusCode, Name = "InvalidResponse", Message = e.Message }, false, onError, retry);
                    return;
                }
                if (onSuccess != null)
                    onSuccess(result);
                return;
            }

            HandleError(ReadError(response), response.StatusCode == 0 || response.TimedOut, onError, retry);
        }

        static SupernovaError ReadError(RestResponse response) {
            SupernovaError error = null;
            var body = response.Body as string;
            if (response.Error == null && !string.IsNullOrEmpty(body)) {
                try {
                    error = JsonConvert.DeserializeObject<SupernovaError>(body);
                }
                catch (JsonException) {
                }
            }
            if (error == null) {
                error = new SupernovaError {
                    Name = response.Error != null ? response.Error.GetType().Name : response.StatusCode.ToString(),
                    Message = response.Error != null ? response.Error.Message : body
                };
            }
            error.StatusCode = response.StatusCode == 0 ? HttpStatusCode.RequestTimeout : response.StatusCode;
            return error;
        }

        void HandleError(SupernovaError error, bool noAnswer, Action<int, string> onError, Action retry) {
            if ((noAnswer || error.StatusCode == HttpStatusCode.RequestTimeout) && OnTimeout != null) {
                OnTimeout(error, retry);
                return;
            }
            if (error.StatusCode == HttpStatusCode.Unauthorized && OnUnauthorized != null) {
                OnUnauthorized(error, retry);
                return;
            }
            if (error.StatusCode == HttpStatusCode.Conflict && OnDataModelUpdated != null) {
                OnDataModelUpdated(error.MasterDataVersion, error.MasterDataUrl, retry);
                return;
            }
            if (error.StatusCode == HttpStatusCode.PreconditionFailed && OnBinaryUpdateAvailable != null) {
                OnBinaryUpdateAvailable(error);
                return;
            }
            if (error.StatusCode == HttpStatusCode.ServiceUnavailable && OnMaintenanceMode != null) {
                OnMaintenanceMode(error);
                return;
            }

            if (onError != null)
                onError(error.ErrorCode, error.Message);
            else if (OnUnrecoverableError != null)
                OnUnrecoverableError(error);
            else
                Debug.LogError("[SupernovaService] " + error);
        }
    }
}
