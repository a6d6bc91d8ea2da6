/*
 * Arena battle result deserialized from the server: currency, experience, level-up flag, unit
 * results, loot and two reward lists. GetRewards merges both reward arrays into one list. Outcome
 * has no JSON key mapping of its own.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.ExtraResult;
using BridaFen.Robocon.Domain.Battle;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Responses
{
    public class ArenaBattleEndResponse : SyncResponse
    {
		[JsonProperty("gold")]
		public ItemContents Gold {get; set;}

		[JsonProperty("xp")]
		public int Xp {get; set;}

		[JsonProperty("is_levelup")]
		public bool isLevelUp {get; set;}

		[JsonProperty("units")]
		public Dictionary<string, ResultRobot[]> Units { get; set; }

        [JsonProperty("ep")]
        public int Ep { get; set; }

        [JsonProperty("win_streak")]
        public int WinStreak { get; set; }
		
		[JsonProperty("loot")]
		public ServerGachaResult[] Loot {get; set;}
		
		[JsonProperty("rewards")]
		public ResultReward[] Rewards {get; set;}
		
		[JsonProperty("epReward")]
		public ResultReward[] EPRewards {get; set;}

		/// <summary>
		/// Builds a new list on each call, with regular rewards first and EP rewards after, and
		/// skips an array that is null. For example, three rewards and two EP rewards give five
		/// entries in that order.
		/// </summary>
		public List<RewardProduct> GetRewards()
		{
			var list = new List<RewardProduct>();
			if(Rewards != null)
			{
				foreach (var reward in Rewards)
				{
					list.Add(new RewardProduct(reward));
				}
			}

			if (EPRewards != null)
			{
				foreach (var reward in EPRewards)
				{
					list.Add(new RewardProduct(reward));
				}
			}
			return list;
		}

		public BattleResultType Outcome
		{
			get;
			set;
		}
    }
}
