/*
 * Holds the gacha shown by a store entry and passes it on to child models. The banner goes to a
 * banner model. The server-side gacha, looked up by id among the available gachas from the model
 * manager, goes to a server gacha model. Child models are updated before this model raises its own
 * event, so listeners find them current.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
	public class GachaModel : MonoEventModel<GachaModel>
	{
		[SerializeField]
		private ServerGachaModel _serverGachaModel;

		[SerializeField]
		private StoreBannerModel _banner;

		private Gacha _model;

		public Gacha Gacha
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

		public void SetModel(Gacha gacha)
		{
			if (gacha == null)
			{
				// A null gacha also clears the banner and server gacha, so their views don't keep
				// showing the previous entry.
				this._model = null;
				this.UpdateBanner(null);
				this.UpdateServerGacha(null);
				base.RaiseEvent(this);
				return;
			}
			this._model = gacha;
			this.UpdateBanner(this._model.Banner);
			AvailableGachas availableGachas = SuperNovaModelManager.Instance.Get<AvailableGachas>();
			// The id links this static gacha to its live server entry, which holds data such as
			// offers and the help URL.
			ServerGacha serverGacha = availableGachas.GetGacha(gacha.Id);
			this.UpdateServerGacha(serverGacha);
			base.RaiseEvent(this);
		}

		private void UpdateBanner(StoreBanner banner)
		{
			if (this._banner == null)
			{
				return;
			}
			this._banner.SetModel(banner);
		}

		private void UpdateServerGacha(ServerGacha serverGacha)
		{
			if (this._serverGachaModel != null)
			{
				this._serverGachaModel.SetModel(serverGacha);
			}
		}
	}
}
