/*
 * Skill level-up requests for a robot or a pilot, each naming the owner and the slot whose skill
 * is raised.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class RobotSkillLevelUpRequest
	{
		[JsonProperty("robotId")]
		public int RobotId { get; set; }

		[JsonProperty("slot")]
		public int Slot { get; set; }

		public string path
		{
			get
			{
				return "/skill/robot/levelup";
			}
		}
	}

	public class PilotSkillLevelUpRequest
	{
		[JsonProperty("pilotId")]
		public int PilotId { get; set; }

		/// <summary>
		/// Typed as a string, so it serializes as a JSON string, unlike the integer slot in the
		/// robot variant.
		/// </summary>
		[JsonProperty("slot")]
		public string Slot { get; set; }

		public string path
		{
			get
			{
				return "/skill/pilot/levelup";
			}
		}
	}
}
