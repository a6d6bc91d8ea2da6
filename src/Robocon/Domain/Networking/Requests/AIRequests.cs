/*
 * Request bodies for the AI endpoints: equipping and unequipping an AI on a robot family, swapping
 * between two families, and starting, finishing and claiming a craft in a slot. Each class exposes
 * its endpoint through the lowercase path property.
 */
using Newtonsoft.Json;


namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class AIEquipRequest
	{
		public AIEquipRequest()
		{
		}
		[JsonProperty("ai_id")]
		public int AIId { get; set; }
		[JsonProperty("robot_family_id")]
		public int RobotFamilyId { get; set; }

		/// <summary>
		/// Every path in this file begins with a slash.
		/// </summary>
		public string path { get { return "/ai/equip"; } }
	}

	public class AIUnequipRequest
	{
		public AIUnequipRequest()
		{
		}
		[JsonProperty("robot_family_id")]
		public int RobotFamilyId { get; set; }

		public string path { get { return "/ai/unequip"; } }
	}

	public class AISwapRequest
	{
		public AISwapRequest()
		{
		}
		/// <summary>
		/// The two keys robota_family_id and robotb_family_id name the robot families on each side
		/// of the swap.
		/// </summary>
		[JsonProperty("robota_family_id")]
		public int RobotAFamilyId { get; set; }
		[JsonProperty("robotb_family_id")]
		public int RobotBFamilyId { get; set; }

		public string path { get { return "/ai/swap"; } }
	}

	public class AICraftStartRequest
	{
		public AICraftStartRequest()
		{
		}
		[JsonProperty("ai_id")]
		public int AIId { get; set; }
		/// <summary>
		/// Start, finish and claim each carry a slot number, and finish and claim send nothing
		/// else.
		/// </summary>
		[JsonProperty("slot")]
		public int Slot { get; set; }

		public string path { get { return "/ai/craft/start"; } }
	}

	public class AICraftFinishRequest
	{
		public AICraftFinishRequest()
		{
		}
		[JsonProperty("slot")]
		public int Slot { get; set; }

		public string path { get { return "/ai/craft/finish"; } }
	}

	public class AICraftClaimRequest
	{
		public AICraftClaimRequest()
		{
		}
		[JsonProperty("slot")]
		public int Slot { get; set; }

		public string path { get { return "/ai/craft/claim"; } }
	}
}
