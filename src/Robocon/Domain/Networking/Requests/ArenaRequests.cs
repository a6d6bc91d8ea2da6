/*
 * Request bodies for the arena endpoints. They cover registering for an event in a league, setting
 * a defense deck, making a match, starting and ending a battle, and reading leaderboards. Each
 * class exposes its endpoint through the lowercase path property.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	/*
	 * Request/response POJOs for communicating with the game server. These are what get serialized to JSON to send to the server.
	 */

    public class ArenaRegisterRequest
    {
		public ArenaRegisterRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set; }
		[JsonProperty("leagueId")]
		public int LeagueId { get; set; }

		/// <summary>
		/// This path has no leading slash, while the leaderboard top and neighbors paths have one.
		/// Any change to how paths are joined must handle both forms.
		/// </summary>
		public string path { get { return "arena/register"; } }
    }

	public class ArenaSetDefenseDeckRequest
	{
		public ArenaSetDefenseDeckRequest()
		{
		}

		[JsonProperty("deck")]
		public Model.Deck Deck { get; set; }

		public string path { get { return "arena/deck/setDefense"; } }
	}

	public class ArenaMakeMatchRequest
    {
		public ArenaMakeMatchRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set; }

		public string path { get { return "arena/makeMatch"; } }
    }

	public class ArenaBattleStartRequest
	{
		public ArenaBattleStartRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set; }
		[JsonProperty("deck")]
		public Model.Deck Deck { get; set; }
		/// <summary>
		/// OpponentIndex is a long, while every other number in these bodies is an int.
		/// </summary>
		[JsonProperty("opponentIndex")]
		public long OpponentIndex { get; set; }
		[JsonProperty("arenaEnergy")]
		public int ArenaEnergy { get; set; }

		public string path { get { return "arena/battleStart"; } }
	}

	public class ArenaBattleEndRequest
	{
		public ArenaBattleEndRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set; }
		/// <summary>
		/// The outcome is sent as an int rather than a bool.
		/// </summary>
		[JsonProperty("win")]
		public int Win { get; set; }
		[JsonProperty("playerDamageDealt")]
		public int[] PlayerDamageDealt { get; set; }
		[JsonProperty("opponentDamageDealt")]
		public int[] OpponentDamageDealt { get; set; }
		[JsonProperty("battleStatus")]
		public int BattleStatus { get; set; }
		[JsonProperty("playerUsedSkills")]
		public System.Collections.Generic.Dictionary<int,int> PlayerUsedSkills = new System.Collections.Generic.Dictionary<int,int>();

		public string path { get { return "arena/battleEnd"; } }
	}

	public class ArenaLeaderboardTopRequest
	{
		public ArenaLeaderboardTopRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set;}
		[JsonProperty("leagueId")]
		public int LeagueId { get; set;}
		[JsonProperty("count")]
		public int Count { get; set;}
		/// <summary>
		/// The top and neighbors requests carry the same three fields and differ only in path.
		/// </summary>
		public string path { get { return "/arena/leaderboard/getLeaderboardTop"; } }
	}

	public class ArenaLeaderboardNeighborsRequest
	{
		public ArenaLeaderboardNeighborsRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set;}
		[JsonProperty("leagueId")]
		public int LeagueId { get; set;}
		[JsonProperty("count")]
		public int Count { get; set;}
		
		public string path { get { return "/arena/leaderboard/getNeighbors"; } }
	}
	
	public class ArenaLeaderboardAllRequest
	{
		public ArenaLeaderboardAllRequest()
		{
		}
		[JsonProperty("eventId")]
		public int EventId { get; set; }

		/// <summary>
		/// Only the event id is sent here, with no league or count.
		/// </summary>
		public string path { get { return "arena/leaderboard/getall"; } }
	}
}
