/*
 * ResultReward mirrors a reward entry in server JSON. RewardProduct reduces either a ResultReward
 * or a ServerGachaResult to the same product id, type and quantity, so both sources can be handled
 * as one shape.
 */
using Newtonsoft.Json;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class ResultReward
	{
		public ResultReward()
		{
		}
		[JsonProperty("rewardId")]
		public int RewardId { get; set; }
		[JsonProperty("productId")]
		public int ProductId { get; set; }
		[JsonProperty("productType")]
		public int ProductType { get; set; }
		[JsonProperty("quantity")]
		public int Quantity { get; set; }
	}
	/// <summary>
	/// The values are copied at construction, so later changes to the source object do not reach
	/// this one.
	/// </summary>
	public class RewardProduct
	{
		public int ProductId;
		public int ProductType;
		public int Quantity;
		public RewardProduct(ResultReward reward)
		{
			ProductId = reward.ProductId;
			ProductType = reward.ProductType;
			Quantity = reward.Quantity;
		}
		public RewardProduct(ServerGachaResult loot)
		{
			ProductId = loot.ProductId;
			ProductType = loot.ProductType;
			Quantity = loot.Quantity;
		}
	}
}
