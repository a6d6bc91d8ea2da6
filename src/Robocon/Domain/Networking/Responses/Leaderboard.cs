/*
 * LeaderboardResponse reads a leaderboard as a dictionary of named lists of entries. Each entry
 * holds a numeric name, a score, a rank and a Data block of player details. Leaderboard holds such
 * a dictionary, keeping the given reference rather than a copy.
 */
using System.Collections.Generic;

using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class LeaderboardResponse : SyncResponse
    {
        [JsonProperty("leaderboard")]
        public Dictionary<string, List<Entry>> Leaderboard { get; set; }

        /// <summary>
        /// One ranked row. Its readable player details are in Data, since Name is a long.
        /// </summary>
        public class Entry
        {
            [JsonProperty("name")]
            public long Name { get; set; }

            [JsonProperty("score")]
            public int Score { get; set; }

            [JsonProperty("rank")]
            public int Rank { get; set; }

            [JsonProperty("data")]
            public Data Data { get; set; }
        }

        /// <summary>
        /// Player profile fields that are sent along with each entry.
        /// </summary>
        public class Data
        {

            [JsonProperty("playerName")]
            public string PlayerName { get; set; }

            [JsonProperty("playerLevel")]
            public int PlayerLevel { get; set; }

            [JsonProperty("playerIcon")]
            public int PlayerIcon { get; set; }

            [JsonProperty("playerEp")]
            public int PlayerEp { get; set; }
        }
    }
    public class Leaderboard
    {
        public Dictionary<string, List<LeaderboardResponse.Entry>> LeaderBoard;

        public Leaderboard(Dictionary<string, List<LeaderboardResponse.Entry>> leaderboard)
        {
            this.LeaderBoard = leaderboard;
        }
    }
}
