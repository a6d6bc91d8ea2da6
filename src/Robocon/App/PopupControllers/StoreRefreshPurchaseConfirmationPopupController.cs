/*
 * Confirms paying to refresh a store's stock. Initialize resolves the gamer and cost views, shows
 * the store, and then shows the cost pattern the gamer currently faces for the store's cost
 * pattern id. OnRefresh checks that same displayed cost against the gamer's funds.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;


namespace BridaFen.Robocon.App.PopupControllers
{
	public class StoreRefreshPurchaseConfirmationPopupController : BasePopupController<Store>
	{
		[SerializeField]
		private GamerModel _gamer;

		[SerializeField]
		private StoreModel _store;

		[SerializeField]
		private CostPatternModel _model;

		public override void Initialize()
		{
			if (_gamer == null)
			{
				_gamer = ComponentUtility.EnsureComponent<GamerModel>(this);
			}

			if (_gamer.Gamer == null)
			{
				return;
			}

			if (_model == null)
			{
				_model = ComponentUtility.FindComponentBottom<CostPatternModel>(this, true);
				if (_model == null)
				{
					Debug.LogError("Could not find CostPatternModel");
					return;
				}
			}

			// The gamer and cost views are resolved before this check, so a null store still
			// returns with the store view unfilled.
			if (_modelData == null)
			{
				Debug.LogError("Store Data is null");
				return;
			}

			_store.SetModel(_modelData);

			var costPatternId = _modelData.CostPatternId;
			Gamer gamer = _gamer.Gamer;
			// The pattern comes from the gamer rather than the store, so the price shown is the
			// same one OnRefresh later checks through _model.Cost.
			CostPattern pattern = gamer.GetCurrentCostPattern(costPatternId);

			_model.SetModel(pattern);
		}

		/// <summary>
		/// The refresh button: pays for the store's new stock, then closes; short of its cost, the
		/// bank opens, as the energy and skill-point purchases do.
		/// </summary>
		public void OnRefresh()
		{
			if (!_gamer.Gamer.IsAffordable(_model.Cost))
			{
				BridaFen.MVP.Popups.PopupSystemController.instance.Push(new BridaFen.MVP.Popups.Messages.PopupRequestModel("Popups/ASCBankPopup", BridaFen.MVP.Popups.Messages.BlockerType.None));
				return;
			}
			Singleton<PurchaseService>.instance.StoreRefreshPurchase(_modelData.Id, _modelData.CostPatternId, response => Close());
		}
	}
}
