/*
 * Models a player's event progress as read from JSON: a map of events, each holding league,
 * points, win streak, opponents and battle history. AreOpponentsValid checks the queued opponents
 * against server time. Each Opponent finds its power and strongest robot from its defense deck, or
 * its offense deck if there is no defense deck. It builds CompleteRobot and Unit objects from its
 * own Robots and Pilots maps. The results are computed on the first read of Power or StrongestBot
 * and cached.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BridaFen.Supernova.Client;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerEventProgress
	{
		public GamerEventProgress() { }

		[JsonProperty("_id")]
		public long Id {get; set;}

		[JsonProperty("events")]
		public Dictionary<string, GamerEventProgressEvent> Events {get; set;}
	}

	public class GamerEventProgressEvent
	{
		public GamerEventProgressEvent() { }

		[JsonProperty("leagueId")]
		public int LeagueId {get; set;}

		[JsonProperty("eventPoints")]
		public long EventPoints {get; set;}

		[JsonProperty("dailyEventPoints")]
		public long DailyEventPoints {get; set;}

		[JsonProperty("highestWinStreak")]
		public int HighestWinStreak {get; set;}

		[JsonProperty("winStreak")]
		public long WinStreak {get; set;}

		[JsonProperty("winStreakExpiredAt")]
		public long WinStreakExpiredAt {get; set;}

		[JsonProperty("currentOpponent")]
		public Opponent CurrentOpponent {get; set;}

		[JsonProperty("nextOpponents")]
		public OpponentsList NextOpponents {get; set;}

		[JsonProperty("epRewards")]
		public int[] EpRewards {get; set;}

		[JsonProperty("currentRank")]
		public long CurrentRank {get; set;}

		[JsonProperty("currentParticipants")]
		public long CurrentParticipants {get; set;}

		[JsonProperty("battleHistory")]
		public BattleHistory[] BattleHistory {get; set;}

		/// <summary>
		/// True only when a non-empty opponent list exists and its expiry is still ahead of server
		/// time; an expiry equal to now counts as expired.
		/// </summary>
		public bool AreOpponentsValid()
		{
			long currentUnixTime = ServerTime.CurrentServerUnixTime;
			if(NextOpponents != null && NextOpponents.Opponents != null && NextOpponents.Opponents.Length > 0 &&
			   NextOpponents.ExpiredAt > currentUnixTime)
				return true;
			else
				return false;
		}
	}

	public class OpponentsList
	{
		public OpponentsList()
		{
		}

		[JsonProperty("expiredAt")]
		public long ExpiredAt { get; set;}

		[JsonProperty("opponents")]
		public Opponent[] Opponents { get; set;}
	}

	public class Opponent
	{
		public Opponent() { }

		[JsonProperty("id")]
		public long Id {get; set;}

		[JsonProperty("nickname")]
		public string Nickname {get; set;}

		[JsonProperty("level")]
		public long Level {get; set;}

		[JsonProperty("eventPoints")]
		public long EventPoints { get; set;}

		[JsonProperty("rank")]
		public long Rank {get; set;}

		[JsonProperty("robots")]
		public Dictionary<int, GamerRobot> Robots {get; set;}

		[JsonProperty("pilots")]
		public Dictionary<int, GamerPilot> Pilots {get; set;}

		[JsonProperty("decks")]
		public Dictionary<string, Deck> Decks {get; set;}

		/// <summary>
		/// Prefers the deck stored under the ARENA_DEFENSE id and otherwise returns the
		/// ARENA_OFFENSE deck.
		/// </summary>
		public Deck DefDeck
		{
			get
			{
				Const.DeckType deckType = Const.DeckType.ARENA_DEFENSE;
				string deckTypeId = Const.DeckTypeID[deckType];
				if(Decks.ContainsKey(deckTypeId))
					return Decks[deckTypeId];
				deckType = Const.DeckType.ARENA_OFFENSE;
				deckTypeId = Const.DeckTypeID[deckType];
				// Decks must hold this key, because the dictionary indexer throws
				// KeyNotFoundException when the defense key is also absent.
				return Decks[deckTypeId];
			}
		}

		/// <summary>
		/// Cached by PopulatePower and read only through Power and StrongestBot.
		/// </summary>
		double _power;
		CompleteRobot _strongestBot;

		/// <summary>
		/// Adds up the total strength of each occupied deck slot and remembers the robot with the
		/// highest strength. For example, strengths 300, 500, 500 give a power of 1300 and keep the
		/// slot-1 robot, because a tie does not replace the earlier one.
		/// </summary>
		private void PopulatePower()
		{
			// The cache check uses _strongestBot, so a deck with no robots, or with only
			// zero-strength units, is computed again on every read.
			if(_strongestBot != null)
				return;

			double maxPower = 0;
			CompleteRobot strongestBot = null;

			double power = 0;
			var deck = DefDeck;
			int[] robots = deck.RobotFamilyIds;
			int[] pilots = deck.PilotIds;
			// RobotFamilyIds and PilotIds are parallel by slot, so PilotIds must be at least as
			// long as RobotFamilyIds.
			for(int i = 0; i < robots.Length; i++)
			{
				int robotFamilyId = robots[i];
				// A family id of zero marks an empty slot.
				if(robotFamilyId == 0)
					continue;
				// Robots must contain every non-zero family id in the deck, or the indexer throws.
				var robot = Robots[robotFamilyId];
				
				int pilotId = pilots[i];
				CompletePilot pilot = null;
				// A pilot id that is zero or missing from Pilots leaves the robot without a pilot.
				if(pilotId != 0 && Pilots.ContainsKey(pilotId))
					pilot = new CompletePilot(Pilots[pilotId]);

				var completeRobot = new CompleteRobot(robot, 1, i, pilot);
				var unit = new Unit(completeRobot, pilot);
				double completePower = unit.TotalStrength;
				power += completePower;
				if(completePower > maxPower)
				{
					maxPower = completePower;
					strongestBot = completeRobot;
				}
			}
			
			_power = power;
			_strongestBot = strongestBot;
		}

		public double Power
		{
			get
			{
				PopulatePower();
				return _power;
			}
		}

		public CompleteRobot StrongestBot
		{
			get
			{
				PopulatePower();
				return _strongestBot;
			}
		}
	}

	public class BattleHistory
	{
		public BattleHistory() {}

		[JsonProperty("opponent")]
		public Opponent Opponent {get; set;}

		[JsonProperty("win")]
		public bool Win {get; set;}

		[JsonProperty("deck")]
		public Deck Deck {get; set;}

		[JsonProperty("damageDealt")]
		public int[] DamageDealt {get; set;}

		[JsonProperty("opponentsDamageDealt")]
		public int[] OpponentsDamageDealt {get; set;}

		[JsonProperty("isAttacker")]
		public bool isAttacker {get; set;}

		[JsonProperty("epGain")]
		public int EPGain {get; set;}

		[JsonProperty("battleTime")]
		public long BattleTime {get; set;}
	}
}
