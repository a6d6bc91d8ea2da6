/*
 * Arena matchmaking data. The response deserializes a reset time and a list of opponents, and
 * ArenaMatch copies both into properties with private setters.
 */
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class ArenaMatchResponse : SyncResponse
    {
        [JsonProperty("resetTime")]
        public int ResetTime { get; set; }

        [JsonProperty("opponents")]
        public List<Opponent> Opponents { get; set; }
    }

    public class ArenaMatch
    {
        public ArenaMatch(ArenaMatchResponse match)
        {
            ResetTime = match.ResetTime;
            // Assigns the list reference rather than copying it, so any change to the list shows
            // through both objects.
            Opponents = match.Opponents;
        }

        public int ResetTime { get; private set; }
        public List<Opponent> Opponents { get; private set; }
    }
}
