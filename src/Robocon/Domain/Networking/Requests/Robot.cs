/*
 * Robot requests. Unlock, upgrade and OS upgrade each send just "robot_id", while using a
 * consumable adds the consumable id and a quantity. Each class returns its own constant path under
 * the robot group.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class RobotUnlockRequest
	{
		[JsonProperty("robot_id")]
		public int RobotId { get; set; }

		public string path
		{
			get
			{
				return "/robot/unlock";
			}
		}
	}

	public class RobotUpgradeRequest
	{
		[JsonProperty("robot_id")]
		public int RobotId { get; set; }

		public string path
		{
			get
			{
				return "/robot/upgrade";
			}
		}
	}

	public class OSUpgradeRequest
	{
		[JsonProperty("robot_id")]
		public int RobotId { get; set; }

		public string path
		{
			get
			{
				return "/robot/upgradeos";
			}
		}
	}
	
	public class UseConsumableRequest
	{
		[JsonProperty("robot_id")]
		public int RobotId { get; set; }

		[JsonProperty("consumable_id")]
		public int ConsumableId { get; set; }

		/// <summary>
		/// Sent as given; no range or minimum is enforced here.
		/// </summary>
		[JsonProperty("quantity")]
		public int Quantity { get; set; }
		
		public string path
		{
			get
			{
				return "/robot/useconsumable";
			}
		}
	}
}
