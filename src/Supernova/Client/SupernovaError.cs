using System.Net;
using Newtonsoft.Json;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// A failed request. The server's error body is a JSON object with errorCode (see
    /// SupernovaErrorCode), name and message; a 409 adds the master data version and URL to update
    /// to, and a 412 the store page of the newer binary. StatusCode is the HTTP status, or
    /// RequestTimeout when no answer came.
    /// </summary>
    public class SupernovaError {
        [JsonIgnore]
        public HttpStatusCode StatusCode { get; set; }

        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("masterDataVersion")]
        public int MasterDataVersion { get; set; }

        [JsonProperty("masterDataUrl")]
        public string MasterDataUrl { get; set; }

        [JsonProperty("androidAppstoreUrl")]
        public string AndroidAppstoreUrl { get; set; }

        public override string ToString() {
            return string.Format("{0} {1} ({2}): {3}", (int)StatusCode, Name, ErrorCode, Message);
        }
    }
}
