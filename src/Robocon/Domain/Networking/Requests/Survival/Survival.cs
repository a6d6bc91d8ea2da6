/*
 * Survival mode request bodies. ResetRequest inherits the difficulty field and constructor from
 * SetDifficultyRequest and overrides only the virtual path. Starting sends the deck, and
 * completing sends the battle status, summaries of the robots on both sides and the counts of used
 * skills.
 */
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Networking.Requests.Survival
{
    public class SetDifficultyRequest : IRequest
    {
        [JsonProperty("difficulty")]
        public int Difficulty { get; set; }

        /// <summary>
        /// Virtual so that the subclass below can reuse the same difficulty payload at a different
        /// endpoint.
        /// </summary>
        public virtual string path
        {
            get
            {
                return "/dailyprogress/survival/difficulty";
            }
        }

        public SetDifficultyRequest(int difficulty)
        {
            Difficulty = difficulty;
        }
    }

    public class ResetRequest : SetDifficultyRequest
    {
        public override string path
        {
            get
            {
                return "/dailyprogress/survival/reset";
            }
        }

        public ResetRequest(int difficulty) : base(difficulty)
        {
        }
    }

    public class StageStartRequest : IRequest
    {
        [JsonProperty("deck")]
        public Deck Deck;

        public string path
        {
            get
            {
                return "/survival/start";
            }
        }

        public StageStartRequest(Deck deck)
        {
            Deck = deck;
        }
    }

    public class StageEndRequest : IRequest
    {
        [JsonProperty("battleStatus")]
        public BattleResultType Status;

        [JsonProperty("enemySummary")]
        public Dictionary<int, RobotInfo> EnemyRobots = new Dictionary<int, RobotInfo>();

        [JsonProperty("playerSummary")]
        public Dictionary<int, RobotInfo> PlayerRobots = new Dictionary<int, RobotInfo>();

        [JsonProperty("playerUsedSkills")]
        public Dictionary<int, int> PlayerUsedSkills = new Dictionary<int, int>();

        public string path
        {
            get
            {
                return "/survival/complete";
            }
        }
    }
}
