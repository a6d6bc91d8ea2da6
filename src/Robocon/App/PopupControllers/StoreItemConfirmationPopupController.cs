using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using UnityEngine;
using UnityEngine.UI;


namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Confirmation for buying one store item.
	/// </summary>
	public class StoreItemConfirmationPopupController : BasePopupController<StoreItemResponse>
	{

		[SerializeField]
		private StoreItemResponseModel _model;

		[SerializeField]
		private Button _button;

		public override void Initialize()
		{
			if (_model == null)
			{
				_model = ComponentUtility.FindComponentBottom<StoreItemResponseModel>(this, true);
				if (_model == null)
				{
					// With no model to fill, the button is left as set in the scene.
					return;
				}	
			}

			if (_modelData == null)
			{
				return;
			}

			// Disable button if the item is already sold
			_button.interactable = !_modelData.IsSold;
			
			// Runs after the button state is set; a missing button reference throws here and the
			// model is not filled.
			_model.SetModel(_modelData);
		}

		/// <summary>
		/// The buy button: buys the item, then closes; short of its price, the bank opens, as the
		/// energy and skill-point purchases do.
		/// </summary>
		public void OnBuy()
		{
			if (!BridaFen.Common.SuperNovaModelManager.Instance.Get<Domain.Model.Gamer>().IsAffordable(_modelData.Item))
			{
				BridaFen.MVP.Popups.PopupSystemController.instance.Push(new BridaFen.MVP.Popups.Messages.PopupRequestModel("Popups/ASCBankPopup", BridaFen.MVP.Popups.Messages.BlockerType.None));
				return;
			}
			Singleton<PurchaseService>.instance.StoreBucketItemPurchase(_modelData.Item.Id, response => Close());
		}
	}
}
