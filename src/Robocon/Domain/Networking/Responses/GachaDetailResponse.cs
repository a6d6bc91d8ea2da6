/*
 * Sync reply carrying one gacha's details from the JSON gacha field.
 */
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses {
  public class GachaDetailResponse : SyncResponse {
    [JsonProperty("gacha")]
    public ServerGacha GachaDetail { get; set; }
  }
}
