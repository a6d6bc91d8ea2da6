/*
 * Two arena request bodies, each sending an event id under the key "eventId" and returning a fixed
 * relative path: one for the history, one for renewing status.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
    public class ArenaHistoryRequest
    {

        [JsonProperty("eventId")]
        public int EventId { get; set; }

        public string path
        {
            get
            {
                return "arena/history";
            }
        }
    }
    
        public class RenewStatusRequest
    {

        [JsonProperty("eventId")]
        public int EventId { get; set; }

        public string path
        {
            get
            {
                return "arena/renewStatus";
            }
        }
    }
}
