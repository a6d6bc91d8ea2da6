/*
 * Handles the buy button of a cash store item. OnBuy stops if the model or gamer is missing. At
 * the cash purchase limit it shows a warning offering the bank, and if the price exceeds the
 * gamer's credits it opens the bank popup. Otherwise it asks PurchaseService for a soft currency
 * purchase, and on success the cut-in popup shows the item bought.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.CashBankPopup
{
    public class CashBankItemController : MonoBehaviour
    {
        [SerializeField] private CashStoreItemModel _model;

		public void OnBuy()
		{
			if(_model == null)
			{
				return;
			}

			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            if (gamer == null)
            {
                return;
            }
			// Example: CurrentCashPurchase 3 with MaxCashPurchase 3 blocks the purchase; this
			// limit is checked before the price.
			if(gamer.CurrentCashPurchase >= gamer.MaxCashPurchase) {

                var data = new MessagePopupRequestData(MessageType.Warning);
                data.Message = "You need a higher VIP Level to unlock this feature.";
                data.AddButton("GO TO STORE", _onBank);
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", data));
                return;
            }

            // A price equal to the credits goes on to the purchase.
            if (_model.Price > gamer.Credits)
            {
                PopupSystemController.instance.Push(new PopupRequestModel("Popups/ASCBankPopup", BlockerType.None));
            }
            else {
                PurchaseService.instance.SoftCurrencyPurchase(_model.CashStoreItem.CostPatternId, _model.CashStoreItem.Quantity, _onPurchaseSuccess, null);

            }
		}

		void _onPurchaseSuccess()
		{
            PopupSystemController.instance.Push(new PopupRequestModel<CashStoreItem>("Popups/CashPurchaseCutIn", _model.CashStoreItem));
        }

		void _onBank()
		{
            PopupSystemController.instance.Push(new PopupRequestModel("Popups/ASCBankPopup", BlockerType.None));
        }
    }
}
