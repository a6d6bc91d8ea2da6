/*
 * Confirms buying arena energy with the cost pattern passed in as the popup's model. Initialize
 * hands that pattern to a CostPatternModel component on the same object. OnTap takes one of three
 * paths. An affordable tap with purchases left calls PurchaseService and closes. An affordable tap
 * with none left shows a warning with a store button. An unaffordable tap opens the bank popup.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;


namespace BridaFen.Robocon.App.PopupControllers
{
	public class ArenaEnergyPurchaseConfirmationPopupController : BasePopupController<ThriftMasterData.CostPattern>
	{
		public override void Initialize()
		{
			var costPatternModel = GetComponent<CostPatternModel>();
			costPatternModel.SetModel(_modelData);
		}

		public void OnTap()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer.IsAffordable (_modelData)) 
			{
				// Remaining purchases are the daily maximum minus the count already used for this
				// pattern. For example, a maximum of 3 with 3 used gives 0, which blocks the
				// purchase.
				if(gamer.MaxEnergyPurchase - gamer.GetCurrentCostCount(_modelData.PatternId) <= 0){
					MessagePopupRequestData messageData = new MessagePopupRequestData (MessageType.Warning);
					messageData.Message = "You have used your maximum purchases available today. You need a higher VIP Level to unlock more.";
					messageData.AddButton ("GO TO STORE", () => _onBank ());
					SingletonUnit<PopupSystemController>.instance.Push (new PopupRequestModel<MessagePopupRequestData> (
						"Popups/MessagePopup",
						messageData
					));
					return;
				}

				// No callbacks are passed, so the popup closes straight after sending the request
				// and does not wait for the result.
				Singleton<PurchaseService>.instance.ArenaEnergyPurchase (_modelData.PatternId, null, null);


				Close ();
			}
			else
			{
				_onBank ();
			}
		}

		private void _onBank()
		{
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel(
				"Popups/ASCBankPopup",
				BlockerType.None));
		}
	}
}
