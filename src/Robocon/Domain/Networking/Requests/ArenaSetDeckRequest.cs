/*
 * JSON body for setting the arena deck, with robot family ids under the "deck" key, sent to a
 * fixed path.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
    public class ArenaSetDeckRequest
    {
        [JsonProperty("deck")]
        public int[] RobotFamilyIds { get; set; }

        public string path
        {
            get
            {
                return "arena/setDeck";
            }
        }
    }
}
