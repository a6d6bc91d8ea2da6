/*
 * Claim sync reply that adds a flag read from the isLevelUp field.
 */
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
  public class ClaimResponse : SyncResponse
  {
    [JsonProperty("isLevelUp")]
    public bool IsLevelUp;
  }
}
