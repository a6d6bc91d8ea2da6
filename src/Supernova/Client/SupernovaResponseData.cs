using Newtonsoft.Json;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// The common answer shape: {"success": true, "result": {...}}.
    /// </summary>
    public class SupernovaResponseData<T> : SupernovaResponse {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("result")]
        public T Result { get; set; }
    }
}
