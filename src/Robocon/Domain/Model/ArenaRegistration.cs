using System.Collections.Generic;
using Newtonsoft.Json;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// The arena events the gamer has registered for, keyed by event id, as sent at login.
    /// </summary>
    public class ArenaRegistration
    {
        public ArenaRegistration()
        {
        }

        [JsonProperty("_id")]
        public long Id { get; set; }

        [JsonProperty("events")]
        public Dictionary<string, ArenaRegistrationEvent> Events { get; set; }

        /// <summary>
        /// The registration for master data's current event; null when no event is running or the
        /// gamer has not registered for it.
        /// </summary>
        public ArenaRegistrationEvent CurrentRegistrationEvent
        {
            get
            {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                Event current = md.GetCurrentEvent();
                if (current == null || Events == null)
                {
                    return null;
                }
                ArenaRegistrationEvent registration;
                Events.TryGetValue(current.Id.ToString(), out registration);
                return registration;
            }
        }

        /// <summary>
        /// The latest event, by id, that the gamer registered for other than the current one; null
        /// when there is none in master data.
        /// </summary>
        public Event PreviousEvent
        {
            get
            {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                Event current = md.GetCurrentEvent();
                Event previous = null;
                if (Events == null)
                {
                    return null;
                }
                foreach (ArenaRegistrationEvent registration in Events.Values)
                {
                    if (current != null && registration.EventId == current.Id)
                    {
                        continue;
                    }
                    Event e = md.GetEvent(registration.EventId);
                    if (e != null && (previous == null || e.Id > previous.Id))
                    {
                        previous = e;
                    }
                }
                return previous;
            }
        }
    }

    /// <summary>
    /// The gamer's registration for one arena event: the league the gamer plays in.
    /// </summary>
    public class ArenaRegistrationEvent
    {
        public ArenaRegistrationEvent()
        {
        }

        [JsonProperty("eventId")]
        public int EventId { get; set; }

        /// <summary>
        /// 0 while registered without a league.
        /// </summary>
        [JsonProperty("leagueId")]
        public int LeagueId { get; set; }

        /// <summary>
        /// Master data of the league; null for league 0 or an unknown id.
        /// </summary>
        public ArenaLeague League
        {
            get
            {
                MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
                ArenaLeague league;
                md.ArenaLeague.TryGetValue(LeagueId, out league);
                return league;
            }
        }
    }
}
