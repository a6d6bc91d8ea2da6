/*
 * Login reply bundling the gamer's sync state, profile, campaign progress, daily progress, event
 * status, gifts, arena registration and event progress. None of its properties carry a
 * JsonProperty name, so Newtonsoft binds them by property name.
 */
using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class LoginResponse : SupernovaResponse
    {
        public GamerSync GamerSync { get; set; }
        public Gamer Gamer { get; set;}
        public CampaignProgress CampaignProgress { get; set; }
        public GamerProgressDaily GamerProgressDaily { get; set; }
        public EventStatus EventStatus { get; set; }
        public GamerGifts GamerGifts { get; set; }
        public ArenaRegistration ArenaRegistration { get; set; }
        public GamerEventProgress GamerEventProgress { get; set; }
    }
}
