/*
 * Describes a robot's outcome as sent by the server: its id and family, its stats before and
 * after, and whether it levelled up. ResultRobotStats holds the level, level limit, xp and hp for
 * one side of that comparison.
 */
using Newtonsoft.Json;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class ResultRobot
	{
		public ResultRobot()
		{
		}
		[JsonProperty("id")]
		public int Id { get; set; }
		[JsonProperty("familyId")]
		public int FamilyId { get; set; }
		[JsonProperty("before")]
		public ResultRobotStats Before { get; set; }
		[JsonProperty("after")]
		public ResultRobotStats After { get; set; }
		/// <summary>
		/// The JSON key here is is_levelup in snake case, unlike the camelCase keys above.
		/// </summary>
		[JsonProperty("is_levelup")]
		public bool isLevelUp { get; set; }
	}
	
	public class ResultRobotStats
	{
		public ResultRobotStats()
		{
		}

		[JsonProperty("level")]
		public int Level { get; set; }
		[JsonProperty("level_limit")]
		public int LevelLimit { get; set; }
		[JsonProperty("xp")]
		public int Xp { get; set; }
		[JsonProperty("hp")]
		public int Hp { get; set; }
	}
}
