/*
 * Holds the gacha bucket for this object and forwards its type and product id to a linked product
 * model. A null bucket clears that link instead.
 */
using BridaFen.MVP.Common;
using System;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaBucketModel : MonoEventModel<GachaBucketModel>
	{
		[SerializeField]
		private ProductLinkModel _link;

		private GachaBucket _model;

		public GachaBucket Bucket
		{
			get
			{
				return this._model;
			}
		}

		public override bool IsEmpty
		{
			get
			{
				return this._model == null;
			}
		}

		public void SetModel(GachaBucket bucket)
		{
			if (bucket == null)
			{
				this._model = null;
				this.UpdateLink();
				base.RaiseEvent(this);
				return;
			}
			// The link is updated before the event is raised, so listeners that read the link see
			// the new bucket.
			this._model = bucket;
			this.UpdateLink();
			base.RaiseEvent(this);
		}

		private void UpdateLink()
		{
			if (this._link == null)
			{
				return;
			}
			if (this._model == null)
			{
				this._link.SetNull();
				return;
			}
			this._link.SetModel(this._model.Type, this._model.ProductId);
		}
	}
}
