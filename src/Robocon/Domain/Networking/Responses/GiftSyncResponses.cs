/*
 * Sync replies for listing gifts and for claiming them. The claim reply can flatten the extra
 * results of every claimed gift into a single array.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class GiftListResponse : SyncResponse
    {
        [JsonProperty("gifts")]
        public Gift[] Gifts;
    }
    public class GiftClaimResponse : SyncResponse
    {
        [JsonProperty("giftClaimedResult")]
        public Gift[] GiftClaimedResults { get; set; }

        public ExtraResult[] GetAllExtraResults()
        {
            var results = new List<ExtraResult>();
            // A null claim list yields an empty array. Results keep gift order, then each gift's
            // own order.
            if (GiftClaimedResults != null)
            {
                foreach (var gift in GiftClaimedResults)
                {
                    results.AddRange(gift.ExtraResults);
                }
            }
            return results.ToArray();
        }
    }
}
