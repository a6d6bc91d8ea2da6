/*
 * Deserializes the server's event list and answers questions about it, such as whether each event
 * has started, ended, been finalized or been destroyed, by comparing against
 * ServerTime.CurrentServerUnixTime, and which event covers a given stage or region. Each Event
 * keeps its type-specific payload as an untyped object that GetContents re-reads into a chosen
 * class such as EventSD. The WorldId in EventSD links the event to master-data regions and stages.
 * Instance methods scan this object's Events, while the static helpers and the series properties
 * fetch the shared EventStatus from SuperNovaModelManager, so they only see events once that
 * instance has been stored there.
 */
using BridaFen.Common;
using BridaFen.Supernova.Client;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Model
{
    public class EventStatus
    {
        /// <summary>
        /// Every lookup below scans this array in order, so when several events match, the earliest
        /// one in the array wins; a null array makes the lookups throw.
        /// </summary>
        [JsonProperty("events")]
        public Event[] Events { get; set; }

        /// <summary>
        /// These values are compared with Event.Type using ordinal string equality, so the case
        /// must match exactly.
        /// </summary>
        public static class EventType
        {
            public const string SD = "SD";
            public const string PVP = "Pvp";
        }

        public class Event
        {
			[JsonProperty("id")]
            public int Id { get; set; }

			[JsonProperty("analyticId")]
            public int AnalyticId { get; set; }

			[JsonProperty("seriesId")]
            public int? SeriesId { get; set; }

			[JsonProperty("name")]
            public string Name { get; set; }

			[JsonProperty("description")]
            public string Description { get; set; }

			[JsonProperty("startAt")]
            public int StartAt { get; set; }

			[JsonProperty("endAt")]
            public int EndAt { get; set; }

			[JsonProperty("finalizeAt")]
            public int? FinalizeAt { get; set; }

			[JsonProperty("destroyAt")]
            public int? DestroyAt { get; set; }

			[JsonProperty("type")]
            public string Type { get; set; }

			[JsonProperty("enableEP")]
            public bool EnableEp { get; set; }

			[JsonProperty("enableLB")]
            public bool EnableLb { get; set; }

			[JsonProperty("mainEvent")]
            public bool IsMainEvent { get; set; }

			[JsonProperty("active")]
            public bool IsActive { get; set; }

			[JsonProperty("iconPrefab")]
            public string IconPrefab { get; set; }

			/// <summary>
			/// Typed as object so that callers choose the shape later through GetContents instead
			/// of casting it directly.
			/// </summary>
			[JsonProperty("contents")]
            public object Contents { get; set; }

            /// <summary>
            /// Round-trips Contents through JSON text to convert it into T. Fields absent from the
            /// payload keep T's defaults, and each call builds a new T, so changes to the result do
            /// not flow back into Contents.
            /// </summary>
            public T GetContents<T>()
            {
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(Contents));
            }

            /// <summary>
            /// The check is inclusive at the boundary: with EndAt 2000, the event counts as ended
            /// once the server time reaches exactly 2000.
            /// </summary>
            public bool IsEnded
            {
                get { return ServerTime.CurrentServerUnixTime >= EndAt; }
            }

            public bool IsStarted
            {
                get { return ServerTime.CurrentServerUnixTime >= StartAt; }
            }

            /// <summary>
            /// A null FinalizeAt means the event is never finalized, so such an event stays
            /// unfinalized indefinitely; the same rule applies to DestroyAt below.
            /// </summary>
            public bool IsFinalized
            {
                get { return FinalizeAt != null && ServerTime.CurrentServerUnixTime >= FinalizeAt; }
            }

            public bool IsDestroyed
            {
                get { return DestroyAt != null && ServerTime.CurrentServerUnixTime >= DestroyAt; }
            }

            /// <summary>
            /// Gives the latest EndAt across every event that shares this SeriesId, or just this
            /// event's EndAt when it has no series. The nested class has no link to its parent, so
            /// it searches the shared EventStatus from SuperNovaModelManager, and events not stored
            /// there are not considered.
            /// </summary>
            public int SeriesEndAt
            {
                get
                {
                    if (!SeriesId.HasValue)
                    {
                        return EndAt;
                    }

                    // The search starts from this event's own value, so the result is never
                    // earlier than it, even if this event is missing from the shared list.
                    // Example: an own EndAt of 100 and a series sibling ending at 250 gives 250,
                    // while a sibling ending at 80 leaves 100.
                    var maxEndAt = EndAt;
                    EventStatus eventStatus = SuperNovaModelManager.Instance.Get<EventStatus>();
                    if (eventStatus != null)
                    {
                        foreach (var item in eventStatus.Events)
                        {
                            if (item.SeriesId == SeriesId && item.EndAt > maxEndAt)
                            {
                                maxEndAt = item.EndAt;
                            }
                        }
                    }

                    return maxEndAt;
                }
            }

            /// <summary>
            /// Mirrors SeriesEndAt but takes the earliest StartAt in the series, again seeded with
            /// this event's own StartAt.
            /// </summary>
            public int SeriesStartAt
            {
                get
                {
                    if (!SeriesId.HasValue)
                    {
                        return StartAt;
                    }

                    var minStartAt = StartAt;
                    EventStatus eventStatus = SuperNovaModelManager.Instance.Get<EventStatus>();
                    if (eventStatus != null)
                    {
                        foreach (var item in eventStatus.Events)
                        {
                            if (item.SeriesId == SeriesId && item.StartAt < minStartAt)
                            {
                                minStartAt = item.StartAt;
                            }
                        }
                    }

                    return minStartAt;
                }
            }

	        public bool ShouldShowEventProgress
	        {
		        get
		        {
					// True only for the main event, and only when EnableEp or EnableLb is set.
					return IsMainEvent && (EnableEp || EnableLb);
		        }
	        }

            /// <summary>
            /// Requires the event to be active, started and not yet ended. Example: with StartAt
            /// 1000 and EndAt 2000, the event is live for server times 1000 through 1999.
            /// </summary>
            public bool IsLive
            {
                get { return IsActive && IsStarted && !IsEnded; }
            }

            /// <summary>
            /// Unlike IsLive, this stays true after EndAt until FinalizeAt is reached, and stays
            /// true forever for an active event without a FinalizeAt.
            /// </summary>
            public bool IsClosing
            {
                get { return IsActive && IsStarted && !IsFinalized; }
            }
        }

        /// <summary>
        /// Payload shape read from Contents for events whose type is SD; only the two JSON fields
        /// are stored, and the regions are derived from WorldId.
        /// </summary>
        public class EventSD
        {
            [JsonProperty("eventId")]
            public int EventId { get; set; }

            [JsonProperty("worldId")]
            public int WorldId { get; set; }

            /// <summary>
            /// The list is rebuilt on every read by filtering all master-data regions by WorldId,
            /// so accessing it inside a loop repeats the full scan; an empty list means no region
            /// belongs to this world.
            /// </summary>
            public List<ThriftMasterData.Region> Regions
            {
                get
                {
                    var returnList = new List<ThriftMasterData.Region>();
                    ThriftMasterData.MasterData masterData = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
                    foreach (ThriftMasterData.Region region in masterData.Region.Values)
                    {
                        if (region.WorldId == WorldId)
                        {
                            returnList.Add(region);
                        }
                    }

                    return returnList;
                }
            }
        }

        /// <summary>
        /// Returns the first SD event that is still closing (active, started, not finalized) whose
        /// world matches the stage's world, or null if none matches. The stage is looked up inside
        /// the loop, once per candidate, and only after the event passes the type and time checks.
        /// </summary>
        public Event GetLiveEventForStage(long stageId)
        {
            foreach (var ev in Events)
            {
                if (ev.Type == EventType.SD && ev.IsClosing)
                {
                    var c = ev.GetContents<EventSD>();
                    ThriftMasterData.Stage stage = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().Stage[stageId];
                    if (c.WorldId == stage.WorldId)
                    {
                        return ev;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Static counterpart keyed by region. It uses the stricter IsLive window and checks
        /// membership through EventSD.Regions, returning null when no shared EventStatus is stored
        /// or when no live SD event includes the region.
        /// </summary>
        public static Event GetLiveEventForRegion(int regionId)
        {
            EventStatus eventStatus = SuperNovaModelManager.Instance.Get<EventStatus>();
            if (eventStatus != null)
            {
                foreach (var ev in eventStatus.Events)
                {
                    if (ev.Type == EventType.SD && ev.IsLive)
                    {
                        var c = ev.GetContents<EventSD>();
                        if (c.Regions.Find(r => r.Id == regionId) != null)
                        {
                            return ev;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches any SD event regardless of its timing flags, by testing whether the stage's
        /// region belongs to the event's world.
        /// </summary>
        public bool IsEventStage(long stageId)
        {
            foreach (var ev in Events)
            {
                if (ev.Type == EventType.SD)
                {
                    var c = ev.GetContents<EventSD>();
                    var regionId = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().Stage[stageId].RegionId;
                    if (c.Regions.Find(r => r.Id == regionId) != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides purely from master data: a region whose WorldId is above 1 counts, and an
        /// unknown region id returns false without throwing.
        /// </summary>
        public static bool IsEventRegion(int regionId)
        {
            ThriftMasterData.Region region;
            if (SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().Region.TryGetValue(regionId, out region))
            {
                return region.WorldId > 1;
            }

            return false;
        }

        public static bool IsEventRegionAvailable(int regionId)
        {
            return GetLiveEventForRegion(regionId) != null;
        }

        /// <summary>
        /// Hard-coded to true, so IsEventTypeAvailableForGamer reduces to IsEventTypeAvailable.
        /// </summary>
        public static bool IsEventsEnabledForGamer
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the first live event of the given type in array order; the comparison is exact,
        /// so pass an EventType constant.
        /// </summary>
        public Event GetAnyLiveEventByType(string type)
        {
            foreach (var ev in Events)
            {
                if (ev.Type == type && ev.IsLive)
                {
                    return ev;
                }
            }

            return null;
        }

        public bool IsEventTypeAvailable(string type)
        {
            return GetAnyLiveEventByType(type) != null;
        }

        public bool IsEventTypeAvailableForGamer(string type)
        {
            return IsEventsEnabledForGamer && IsEventTypeAvailable(type);
        }
    }
}
