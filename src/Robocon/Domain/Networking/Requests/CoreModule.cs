/*
 * Request bodies for equipping and crafting core modules. Json.NET attributes map the C#
 * properties to snake_case keys, and each class returns a constant endpoint path.
 */
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Networking.Requests
{
	public class CoreModuleEquipRequest
	{
		[JsonProperty("module_id")]
		public int CoreModuleId { get; set; }
		[JsonProperty("robot_family_id")]
		public int RobotFamilyId { get; set; }
		[JsonProperty("slot")]
		public int Slot { get; set; }

		public string path
		{
			get
			{
				return "/coremodule/equip";
			}
		}
	}

	public class CoreModuleCraftRequest
	{
		[JsonProperty("module_id")]
		public int CoreModuleId { get; set; }

		public string path
		{
			get
			{
				return "/coremodule/craft";
			}
		}
	}
}
