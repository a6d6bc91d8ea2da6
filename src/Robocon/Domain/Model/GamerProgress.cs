/*
 * Holds a player's daily progress, daily-mode limits and survival-mode state from JSON. It joins
 * that data with master tables, server time and the Gamer model. AttemptRun checks a mode's clear
 * limit and cooldown and shows a popup when one blocks the run. GamerProgressSurvival works out
 * whether a run is lost, how many resets remain, and which stages are complete, current or locked.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Supernova.Client;
using ThriftMasterData;
using System.Linq;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerProgressDaily
	{
		public GamerProgressDaily()
		{
		}

		[JsonProperty("_id")]
		public long Id { get; set; }

		[JsonProperty("stages")]
		public Dictionary<string, GamerProgressDailyStage> Stages { get; set; }

		[JsonProperty("modes")]
		public Dictionary<int, GamerProgressDailyMode> Modes { get; set; }

		[JsonProperty("survival")]
		public GamerProgressSurvival Survival { get; set; }
	}

	public class GamerProgressDailyStage
	{
		public GamerProgressDailyStage()
		{
		}

		[JsonProperty("count")]
		public int Count { get; set; }

		[JsonProperty("lastday")]
		public int LastDay { get; set; }

		[JsonProperty("stageResets")]
		public int StageResets { get; set; }
	}

	public class GamerProgressDailyMode
	{
		/// <summary>
		/// The default -1 has no master entry until ModeId is set, unless the DailyMode table holds
		/// -1, so Mode throws before then.
		/// </summary>
		public GamerProgressDailyMode()
		{
			ModeId = -1;
		}

		public GamerProgressDailyMode(int id)
		{
			ModeId = id;
		}

		[JsonProperty("modeId")]
		public int ModeId { get; set; }

		[JsonProperty("count")]
		public int Count { get; set; }

		[JsonProperty("lastday")]
		public int LastDay { get; set; }

		[JsonProperty("nextClearTime")]
		public int NextClearTime { get; set; }

		[JsonProperty("stageResets")]
		public int StageResets { get; set; }

		/// <summary>
		/// Checks the clear limit first and the cooldown second, and pushes at most one popup. A
		/// ClearLimit of zero or less means no limit. For example, ClearLimit 3 with Count 3 shows
		/// NoChancesLeftPopup and returns false.
		/// </summary>
		public Boolean AttemptRun(Stage stage)
		{
			var dailyMode = this;
			var daily = Mode;
			if(daily.ClearLimit > 0 && dailyMode.Count >= daily.ClearLimit)
			{
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<Stage>("Popups/NoChancesLeftPopup", stage));
				return false;
			}

			var timeLeft = TimeLeft;
			if(timeLeft > TimeSpan.Zero)
			{
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TimeSpan>("Popups/CountdownPopup", timeLeft));
				return false;
			}

			return true;
		}

		/// <summary>
		/// NextClearTime is taken as seconds since 1970-01-01 and compared with server UTC. A clear
		/// time in the past gives TimeSpan.Zero, never a negative value.
		/// </summary>
		public TimeSpan TimeLeft
		{
			get
			{
				var now = ServerTime.CurrentServerTimeUTC;
				var clear = new DateTime(1970, 1, 1).AddSeconds(NextClearTime);
				var timeLeft = clear - now;

				if(timeLeft.TotalSeconds > 0)
					return timeLeft;
				else
					return TimeSpan.Zero;
			}
		}

		/// <summary>
		/// Direct indexer, so a ModeId missing from DailyMode throws.
		/// </summary>
		public DailyMode Mode
		{
			get
			{
				var mdata = SuperNovaModelManager.Instance.Get<MasterData>();
				return mdata.DailyMode[ModeId];
			}
		}

	}

	public class RobotInfo
	{
		public RobotInfo()
		{
		}

		[JsonProperty("robotId")]
		public int ID
		{
			get;
			set;
		}

		[JsonProperty("hp")]
		public float HP
		{
			get;
			set;
		}

		[JsonProperty("skillGauge")]
		public int SkillGauge
		{
			get;
			set;
		}
	}

	public class SurvivalEnemy
	{
		public SurvivalEnemy()
		{
		}

		[JsonProperty("id")]
		public long ID {
			get;
			set;
		}

		[JsonProperty("nickname")]
		public string Nickname {
			get;
			set;
		}

		[JsonProperty("lvl")]
		public int Level {
			get;
			set;
		}

		[JsonProperty("deck")]
		public Deck Deck {
			get;
			set;
		}

		[JsonProperty("robotsStatus")]
		public Dictionary<int, RobotInfo> RobotsStatus
		{
			get;
			set;
		}

		[JsonProperty("robots")]
		public Dictionary<int, GamerRobot> Robots
		{
			get;
			set;
		}

		[JsonProperty("pilots")]
		public Dictionary<int, GamerPilot> Pilots
		{
			get;
			set;
		}
	}

	public class GamerProgressSurvival
	{
		public GamerProgressSurvival()
		{
		}

		[JsonProperty("day")]
		public int Day
		{
			get;
			set;
		}

		[JsonProperty("difficulty")]
		public int Difficulty
		{
			get;
			set;
		}

		[JsonProperty("robotsStatus")]
		public Dictionary<int, RobotInfo> RobotsStatus
		{
			get;
			set;
		}

		[JsonProperty("enemy")]
		public SurvivalEnemy CurrentEnemy
		{
			get;
			set;
		}

		[JsonProperty("enemiesBeaten")]
		public long[] EnemiesBeaten
		{
			get;
			set;
		}

		/// <summary>
		/// The region is chosen by Difficulty, and an unknown difficulty throws.
		/// </summary>
		public SurvivalRegion Region
		{
			get
			{
				var mdata = SuperNovaModelManager.Instance.Get<MasterData>();
				return mdata.SurvivalRegion[Difficulty];
			}
		}

		/// <summary>
		/// True only when every robot that passes the region's deck filter has a status entry with
		/// HP of zero or below. No eligible robots, or fewer status entries than eligible robots,
		/// means not lost.
		/// </summary>
		public bool Lost
		{
			get
			{
				var rules = Region.DeckLimit;
				var filters = new HashSet<Func<GamerRobot, bool>>();
				filters.Add(rules.Filter);
				var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
				var grob = gamer.GetGamerRobots(filters, null);
				int count = grob.Count;
				if(count == 0)
					return false;
				if(RobotsStatus.Keys.Count < count)
					return false;
				foreach(var gr in grob)
				{
					var robot = gr.Master;
					int familyId = robot.FamilyId;
					// Status is keyed by family id; a missing key counts as not lost.
					RobotInfo robotState;
					if(!RobotsStatus.TryGetValue(familyId, out robotState) || robotState.HP > 0)
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Remaining resets are MaxSurvivalClear minus the current cost count for the configured
		/// pattern, never below zero; for example, 3 − 1 gives 2, and 1 − 3 gives 0.
		/// </summary>
		public int ResetChances
		{
			get
			{
				int costPattern = KeyValue.GetIntValue("survival_zone_reset_cost_pattern", 0);
				var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
				int currentCost = gamer.GetCurrentCostCount(costPattern);
				int maxClear = gamer.MaxSurvivalClear;

				return Math.Max(0, maxClear - currentCost);
			}
		}

		/// <summary>
		/// Compares the stage's position in the region with the number of enemies beaten. With 2
		/// beaten, positions 0 and 1 are Complete, 2 is Current and 3 onward are Locked.
		/// EnemiesBeaten must not be null.
		/// </summary>
		public StageStatus GetStageState(SurvivalStage stage)
		{
			var list = Region.StageIds;
			var sid = stage.Id;
			var index = list.IndexOf(sid);
			var beaten = EnemiesBeaten.Length;
			if(index < beaten)
				return StageStatus.Complete;
			else if (index > beaten)
				return StageStatus.Locked;
			else
				return StageStatus.Current;
		}
	}
}
