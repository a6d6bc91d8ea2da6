/*
 * Sends one group string under the key "group" to a fixed bonus-trigger path.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
    public class DailyBonusRequest
    {

        [JsonProperty("group")]
        public string group { get; set; }

        public string path
        {
			get {
                return "triggerBonus"; 
            }
        }
    }
}
