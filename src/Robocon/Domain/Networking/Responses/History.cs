/*
 * BattleHistoryResponse reads the battle_history list from a sync reply. History wraps such a
 * list, keeping the given reference rather than a copy.
 */
using System.Collections.Generic;

using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class BattleHistoryResponse : SyncResponse
    {
        [JsonProperty("battle_history")]
        public List<BattleHistory> BattleHistory { get; set; }
    }
    public class History
    {
        public List<BattleHistory> BattleHistory;

        public History(List<BattleHistory> battleHistory)
        {
            this.BattleHistory = battleHistory;
        }
    }
}
