/*
 * Holds a gamer's item entry and passes its master item to a child item model. The child is
 * updated before the event is raised, and a null entry clears it.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GamerItemModel : MonoEventModel<GamerItemModel>
	{
		[SerializeField]
		private ItemModel _itemModel;

		private GamerItem _item;

		public GamerItem Item
		{
			get
			{
				return this._item;
			}
		}

		public override bool IsEmpty
		{
			get
			{
				return this._item == null;
			}
		}

		/// <summary>
		/// Null and non-null paths both raise the event, so listeners always hear about a change to
		/// empty.
		/// </summary>
		public void SetModel(GamerItem item)
		{
			if (item == null)
			{
				this._item = null;
				this.UpdateItemModel(null);
				base.RaiseEvent(this);
				return;
			}
			this._item = item;
			this.UpdateItemModel(this._item.Item);
			base.RaiseEvent(this);
		}

		private void UpdateItemModel(ThriftMasterData.Item item)
		{
			if (this._itemModel == null)
			{
				return;
			}
			this._itemModel.SetModel(item);
		}
	}
}
