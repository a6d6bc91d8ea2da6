/*
 * Holds the stored amounts and last-recovery unix times for campaign energy, arena energy and
 * skill points as sent by the server. It projects the current amount and the time until full from
 * server time. Each resource goes through the same two helpers: CalculateEnergy adds whole
 * recovery intervals elapsed since the last recovery, and CalculateMaxAt gives the unix time at
 * which the missing amount is refilled. The caps and the skill point rate come from the registered
 * GamerSync, or from an empty one that yields zeros. The energy rates come from key-value config.
 * The Max properties derived from VIP points or XP are separate from the caps these calculations
 * use.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using BridaFen.Supernova.Client;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    public class GamerStats
    {
        public GamerStats()
        {
        }

        [JsonProperty("lastCampaignEnergyRecoverTime")]
        public int LastCampaignEnergyRecoverTime { get; set; }

        [JsonProperty("lastBattleEnergyRecoverTime")]
        public int LastArenaEnergyRecoverTime { get; set; }

        [JsonProperty("lastSkillPointsRecoverTime")]
        public int LastSkillPointRecoverTime { get; set; }

        [JsonProperty("campaignEnergy")]
        public int CampaignEnergy { get; set; }

        [JsonProperty("battleEnergy")]
        public int ArenaEnergy { get; set; }

        [JsonProperty("skillPoints")]
        public int SkillPoints { get; set; }

        public TimeSpan MaxArenaEnergyETA
        {
            get
            {
                // Gives a zero span once the full time has passed; otherwise the span is the full
                // time minus the current UTC server time.
                if ((MaxArenaEnergyAt - ServerTime.CurrentServerUnixTime) <= 0)
                {
                    return new TimeSpan();    // This sets all values to 0
                }
                return ServerTime.UnixTimeStampToDateTime(MaxArenaEnergyAt) - ServerTime.CurrentServerTimeUTC;
            }
        }

        public int CalculatedArenaEnergy
        {
            get
            {
                // Recovery rate is in seconds per point, read from key-value config. The cap comes
                // from GamerSync, not from MaxArenaEnergy.
                return CalculateEnergy(LastArenaEnergyRecoverTime, GetGamerSync().MaxArenaEnergy, CalculateRecoverRate("arena_energy_recharge_time"), ArenaEnergy);
            }
        }

        public int MaxArenaEnergy
        {
            get
            {
                return VIPLevel_Extensions.GetMaxArenaEnergy(VIPLevel_Extensions.GetVIPLevelFromPoints(GivenVIPPoints));
            }
        }

        public long MaxArenaEnergyAt
        {
            get
            {
                return CalculateMaxAt(LastArenaEnergyRecoverTime, GetGamerSync().MaxArenaEnergy, CalculateRecoverRate("arena_energy_recharge_time"), ArenaEnergy);
            }
        }

        /// <summary>
        /// Integer read that falls back to 0, while the calculations use CalculateRecoverRate,
        /// which throws when the key is missing.
        /// </summary>
        public int ArenaEnergyRecoverRate { get { return KeyValue.GetIntValue("arena_energy_recharge_time", 0); } }

        public TimeSpan MaxEnergyETA
        {
            get
            {
                if ((MaxCampaignEnergyAt - ServerTime.CurrentServerUnixTime) <= 0)
                {
                    return new TimeSpan();    // This sets all values to 0
                }
                return ServerTime.UnixTimeStampToDateTime(MaxCampaignEnergyAt) - ServerTime.CurrentServerTimeUTC;
            }
        }

        public int CalculatedCampaignEnergy
        {
            get
            {
                return CalculateEnergy(LastCampaignEnergyRecoverTime, GetGamerSync().MaxEnergy, CalculateRecoverRate("campaign_energy_recharge_time"), CampaignEnergy);
            }
        }

        public int MaxCampaignEnergy
        {
            get
            {
                // Based on the Xp property of this object, which is not serialized and has to be
                // set by the caller.
                return PlayerLevel.GetMaxEnergyForXp(Xp);
            }
        }

        public long MaxCampaignEnergyAt
        {
            get
            {
                return CalculateMaxAt(LastCampaignEnergyRecoverTime, GetGamerSync().MaxEnergy, CalculateRecoverRate("campaign_energy_recharge_time"), CampaignEnergy);
            }
        }

        public int CampaignEnergyRecoverRate { get { return KeyValue.GetIntValue("campaign_energy_recharge_time", 0); } }

        public int GivenVIPPoints { get; set; }

        public long Xp { get; set; }

        long CalculateMaxAt(int lastRecoveryAt, int maxEnergy, float recoverRate, int current)
        {
            // Unix time when current reaches maxEnergy. With last 1000, max 5, current 2 and rate
            // 300, the result is 1000 + 900 = 1900. At or above the cap, the missing amount clamps
            // to 0 and the result is lastRecoveryAt.
            return lastRecoveryAt + Mathf.RoundToInt(Mathf.Max(maxEnergy - current, 0) * recoverRate);
        }

        int CalculateEnergy(int lastRecoveryAt, int maxEnergy, float recoverRate, int current)
        {
            long now = ServerNow;
            if (lastRecoveryAt >= now)
            {
                return current;
            }
            // Counts whole intervals only. With last 1000, now 1650 and rate 300, floor(650 / 300)
            // gives 2 points. With current 2 and max 5, the result is 4.
            int recoveredPower = Mathf.FloorToInt((now - lastRecoveryAt) / recoverRate);
            int calculated = current + recoveredPower;
            calculated = Mathf.Clamp(calculated, 0, maxEnergy);
            // Just in case the user has more energy current than the maxEnergy
            calculated = Mathf.Max(current, calculated);
            return calculated;
        }

        float CalculateRecoverRate(string key)
        {
            // The value is parsed with Convert.ToSingle, which uses the current culture; a missing
            // or empty key throws ArgumentException.
            string speed = KeyValue.GetValue(key);
            if (string.IsNullOrEmpty(speed))
            {
                throw new ArgumentException(key + " not defined in keyvalue");
            }
            return Convert.ToSingle(speed);
        }

        long ServerNow
        {
            get
            {
                return ServerTime.CurrentServerUnixTime;
            }
        }

        GamerSync GetGamerSync()
        {
            GamerSync sync = SuperNovaModelManager.Instance.Get<GamerSync>();
            // Falls back to a new GamerSync, whose caps and rate all read as 0.
            return sync = sync == null ? new GamerSync() : sync;
        }

        public TimeSpan ETANextPoint
        {
            get
            {
                if ((MaxSkillPointsAt - ServerTime.CurrentServerUnixTime) <= 0)
                {
                    return new TimeSpan();    // This sets all values to 0
                }

                long diff = MaxSkillPointsAt - ServerTime.CurrentServerUnixTime;
                GamerSync sync = GetGamerSync();

                // Time to the next single point is the time to full modulo the per-point rate.
                // Full in 950 s at 300 s per point gives 50 s. An exact multiple gives a zero
                // span.
                int remainder = (int)(diff % sync.SkillPointRecoverRate);
                long remainderTicks = remainder * TimeSpan.TicksPerSecond;
                return new TimeSpan(remainderTicks);
            }
        }

        public TimeSpan MaxSkillPointsETA
        {
            get
            {
                if ((MaxSkillPointsAt - ServerTime.CurrentServerUnixTime) <= 0)
                {
                    return new TimeSpan();    // This sets all values to 0
                }
                return ServerTime.UnixTimeStampToDateTime(MaxSkillPointsAt) - ServerTime.CurrentServerTimeUTC;
            }
        }

        public int CalculatedSkillPoints
        {
            get
            {
                GamerSync sync = GetGamerSync();
                // Skill points use the cap and rate from GamerSync instead of the key-value config
                // that the energy resources use.
                return CalculateEnergy(LastSkillPointRecoverTime, sync.MaxSkillPoints, sync.SkillPointRecoverRate, SkillPoints);
            }
        }

        public int MaxSkillPoints
        {
            get
            {
                return VIPLevel_Extensions.GetMaxSkillPoints(VIPLevel_Extensions.GetVIPLevelFromPoints(GivenVIPPoints));
            }
        }

        public long MaxSkillPointsAt
        {

            get
            {
                GamerSync sync = GetGamerSync();
                return CalculateMaxAt(LastSkillPointRecoverTime, sync.MaxSkillPoints, sync.SkillPointRecoverRate, SkillPoints);
            }
        }

        public int SkillPointsRecoverRate
        {
            get
            {
                GamerSync sync = GetGamerSync();
                return Mathf.RoundToInt(sync.SkillPointRecoverRate);
            }
        }

    }
}
