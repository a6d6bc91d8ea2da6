/*
 * Pairs an item id and quantity from JSON with the matching Item from the shared MasterData,
 * returning null when the id is not there.
 */
using Newtonsoft.Json;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Model
{
	public class GamerItem
	{
		public GamerItem()
		{
		}

		[JsonProperty("itemId")]
		public int ItemId { get; set; }

		[JsonProperty("quantity")]
		public int Quantity { get; set; }

		public Item Item
		{
			get
			{
				var mdata = SuperNovaModelManager.Instance.Get<MasterData>();
				if (!mdata.Item.ContainsKey(ItemId))
					return null;
				return mdata.Item[ItemId];
			}
		}
	}
}
