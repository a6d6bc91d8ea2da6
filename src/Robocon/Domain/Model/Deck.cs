using System;
using System.Collections.Generic;
using BridaFen.Common;
using LightweightMatrixCSharp;
using Newtonsoft.Json;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// A team of up to DECK_SIZE robots, each with its pilot, as stored on the server. Slot i holds
    /// robot family RobotFamilyIds[i] and pilot family PilotIds[i]; 0 marks an empty place. The
    /// deck's type follows from its id, the key it is stored under.
    /// </summary>
    public class Deck : ICloneable, IAffinityWeights
    {
        public Deck()
        {
            RobotFamilyIds = new int[Const.DECK_SIZE];
            PilotIds = new int[Const.DECK_SIZE];
        }

        public Deck(string id) : this()
        {
            Id = id;
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("robots")]
        public int[] RobotFamilyIds { get; set; }

        [JsonProperty("pilots")]
        public int[] PilotIds { get; set; }

        /// <summary>
        /// The same array as RobotFamilyIds, under its older name.
        /// </summary>
        [JsonIgnore]
        public int[] RobotBodyIds
        {
            get { return RobotFamilyIds; }
        }

        /// <summary>
        /// The type whose DeckTypeID is this deck's id; DEFAULT for any other id.
        /// </summary>
        [JsonIgnore]
        public Const.DeckType Type
        {
            get
            {
                foreach (var pair in Const.DeckTypeID)
                {
                    if (pair.Value == Id)
                    {
                        return pair.Key;
                    }
                }
                return Const.DeckType.DEFAULT;
            }
        }

        [JsonIgnore]
        public bool IsSurvival
        {
            get { return Type == Const.DeckType.SURVIVAL; }
        }

        /// <summary>
        /// For a survival deck, the HP and skill gauge each robot family kept from earlier fights
        /// today; null for every other deck.
        /// </summary>
        [JsonIgnore]
        public Dictionary<int, RobotInfo> RobotsStatus
        {
            get
            {
                if (!IsSurvival)
                {
                    return null;
                }
                GamerProgressDaily daily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();
                if (daily == null || daily.Survival == null)
                {
                    return null;
                }
                return daily.Survival.RobotsStatus;
            }
        }

        public bool HasRobotBody(int familyId)
        {
            return familyId != 0 && Array.IndexOf(RobotFamilyIds, familyId) >= 0;
        }

        /// <summary>
        /// True when some slot holds a robot that can still fight: one with no saved status, or
        /// with HP left.
        /// </summary>
        [JsonIgnore]
        public bool HasUsableRobot
        {
            get
            {
                Dictionary<int, RobotInfo> status = RobotsStatus;
                foreach (int familyId in RobotFamilyIds)
                {
                    if (familyId == 0)
                    {
                        continue;
                    }
                    RobotInfo info;
                    if (status == null || !status.TryGetValue(familyId, out info) || info == null || info.HP > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True when a slot holds a robot but no pilot.
        /// </summary>
        [JsonIgnore]
        public bool IsRobotMissingPilot
        {
            get
            {
                for (int i = 0; i < RobotFamilyIds.Length; i++)
                {
                    if (RobotFamilyIds[i] != 0 && (i >= PilotIds.Length || PilotIds[i] == 0))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Puts the robot in the slot, or empties the slot for null. A robot family stands in one
        /// slot only, so it leaves any other slot it was in.
        /// </summary>
        public void SetDeckRobot(int slot, GamerRobot robot)
        {
            if (slot < 0 || slot >= RobotFamilyIds.Length)
            {
                return;
            }
            int familyId = robot == null ? 0 : robot.Master.FamilyId;
            Place(RobotFamilyIds, slot, familyId);
        }

        /// <summary>
        /// Puts the pilot in the slot, or empties it for null; like robots, a pilot family sits
        /// in one slot only.
        /// </summary>
        public void SetDeckPilot(int slot, GamerPilot pilot)
        {
            if (slot < 0 || slot >= PilotIds.Length)
            {
                return;
            }
            int familyId = (pilot == null || pilot.MasterPilot == null) ? 0 : pilot.MasterPilot.FamilyId;
            Place(PilotIds, slot, familyId);
        }

        static void Place(int[] ids, int slot, int familyId)
        {
            if (familyId != 0)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    if (ids[i] == familyId)
                    {
                        ids[i] = 0;
                    }
                }
            }
            ids[slot] = familyId;
        }

        /// <summary>
        /// Exchanges the robots of two slots; the pilots stay where they are.
        /// </summary>
        public void SwapRobot(int slotA, int slotB)
        {
            Swap(RobotFamilyIds, slotA, slotB);
        }

        /// <summary>
        /// Exchanges the pilots of two slots; the robots stay where they are.
        /// </summary>
        public void SwapPilot(int slotA, int slotB)
        {
            Swap(PilotIds, slotA, slotB);
        }

        static void Swap(int[] ids, int a, int b)
        {
            int tmp = ids[a];
            ids[a] = ids[b];
            ids[b] = tmp;
        }

        /// <summary>
        /// A copy with its own slot arrays.
        /// </summary>
        public object Clone()
        {
            Deck clone = new Deck(Id);
            clone.RobotFamilyIds = (int[])RobotFamilyIds.Clone();
            clone.PilotIds = (int[])PilotIds.Clone();
            return clone;
        }

        /// <summary>
        /// Column of the share of the deck's robots in each affinity, e.g. 3 thermal robots out of
        /// 4 give 0.75 in the thermal row. An empty deck weighs every affinity alike.
        /// </summary>
        public Matrix GetAffinityWeights()
        {
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            int count = md.Affinity.Count;
            Matrix weights = new Matrix(count, 1);
            Dictionary<int, Robot> robots = md.GetUniqueRobotsDictionary();
            int total = 0;
            foreach (int familyId in RobotFamilyIds)
            {
                Robot robot;
                if (familyId == 0 || !robots.TryGetValue(familyId, out robot))
                {
                    continue;
                }
                weights[robot.AffinityId, 0] += 1;
                total++;
            }
            for (int i = 0; i < count; i++)
            {
                weights[i, 0] = total == 0 ? 1.0 / count : weights[i, 0] / total;
            }
            return weights;
        }
    }
}
