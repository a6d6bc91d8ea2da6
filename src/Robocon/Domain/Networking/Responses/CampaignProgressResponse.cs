/*
 * Wraps a CampaignProgress payload in a SupernovaResponse as its result property.
 */
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class CampaignProgressResponse : SupernovaResponse
    {
        public CampaignProgress result { get; set; }
    }
}
