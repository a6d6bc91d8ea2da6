/*
 * Holds a partial update of gamer values. Nullable backing fields tell "not sent" apart from a
 * real zero. Public getters turn a missing value into 0, and Sync merges an incoming update into
 * this instance.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    ///  This object contains gamer changes since last sync.
    /// </summary>
    public class GamerSync
    {
        public GamerSync()
        {
        }

        [JsonProperty("_id")]
        public long? _id { get; set; }

        [JsonProperty("tacticsStates")]
        public Dictionary<string, int> TacticsStates { get; set; }

        /// <summary>
        /// Serialized as "maxBattleEnergy" and exposed as MaxArenaEnergy; GamerStats uses it as the
        /// arena energy cap.
        /// </summary>
        [JsonProperty("maxBattleEnergy")]
        public int? _maxBattleEnergy { get; set; }

        [JsonProperty("maxEnergy")]
        public int? _maxEnergy { get; set; }

        [JsonProperty("maxSkillPoints")]
        public int? _maxSkillPoints { get; set; }

        [JsonProperty("skillPointRecoverRate")]
        public float? _skillPointRecoverRate { get; set; }

        [JsonProperty("giftCount")]
        public int? _giftCount { get; set; }

        public long Id
        {
            // The long id is returned as is.
            get { return _id.HasValue ? _id.Value : 0; }
        }

        public int MaxArenaEnergy
        {
            get { return _maxBattleEnergy ?? 0; }
        }

        public int MaxEnergy
        {
            get { return _maxEnergy ?? 0; }
        }

        public int MaxSkillPoints
        {
            get { return _maxSkillPoints ?? 0; }
        }

        public float SkillPointRecoverRate
        {
            // A missing rate reads as 0 seconds per point; GamerStats uses this value as the skill
            // point recovery rate.
            get { return _skillPointRecoverRate ?? 0f; }
        }

        public int GiftCount
        {
            get { return _giftCount ?? 0; }
        }

        /// <summary>
        /// Each field takes the incoming value only when that value is non-null, so fields the
        /// update leaves out keep their old value. TacticsStates is replaced as a whole dictionary,
        /// not merged key by key.
        /// </summary>
        public void Sync(GamerSync sync)
        {
            this._id = sync._id != null ? sync._id : this._id;
            this.TacticsStates = sync.TacticsStates != null ? sync.TacticsStates : this.TacticsStates;
            this._maxBattleEnergy = sync._maxBattleEnergy != null ? sync._maxBattleEnergy : this._maxBattleEnergy;
            this._maxEnergy = sync._maxEnergy != null ? sync._maxEnergy : this._maxEnergy;
            this._giftCount = sync._giftCount != null ? sync._giftCount : this._giftCount;
            this._maxSkillPoints = sync._maxSkillPoints != null ? sync._maxSkillPoints : this._maxSkillPoints;
            this._skillPointRecoverRate = sync._skillPointRecoverRate != null ? sync._skillPointRecoverRate : this._skillPointRecoverRate;
        }
    }
}
