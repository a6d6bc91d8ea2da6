/*
 * Confirms buying campaign energy through a cost pattern. Initialize fills the cost view found on
 * the same GameObject. OnTap checks three things in order: that the energy would stay within the
 * configured ceiling, that the gamer can afford the pattern, and that the purchase count for this
 * pattern is below the gamer's limit. Passing all three calls the purchase service and closes the
 * popup. The ceiling and limit failures show warnings, and unaffordability opens the ASC bank.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.PopupControllers
{
    public class EnergyPurchaseConfirmationPopupController : BasePopupController<CostPattern>
    {
        public override void Initialize()
        {
            CostPatternModel costModel = GetComponent<CostPatternModel>();
            costModel.SetModel(_modelData);
        }

        public void OnTap()
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            // Check if above the max campaign energy level
            GamerStats gamerStats = gamer.Stats;
            var energyWithBonus = gamerStats.CalculatedCampaignEnergy;
            var energyCost = _modelData.Quantity; // how much energy the pattern gives

            // For example, 90 current energy plus a pattern giving 30 makes 120; with a ceiling of
            // 100 the warning is shown and nothing is bought.
            var result = energyWithBonus + energyCost;
            var maxEnergy = KeyValue.GetIntValue("max_max_campaign_energy");

            if (result > maxEnergy)
            {
                // give warning that they cannot charge above their vip max energy level
                MessagePopupRequestData messageData = new MessagePopupRequestData(MessageType.Warning);
                messageData.Message = string.Format("You cannot charge campaign energy above {0}.", maxEnergy);
                PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
                psc.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
            }
            else if (gamer.IsAffordable(_modelData))
            {
                // The remaining purchases are MaxEnergyPurchase minus the count already used for
                // this pattern. For example, a max of 3 with 3 used leaves 0, which shows the
                // limit message with a store button.
                if (gamer.MaxEnergyPurchase - gamer.GetCurrentCostCount(_modelData.PatternId) > 0)
                {
                    Singleton<PurchaseService>.instance.EnergyPurchase(_modelData.PatternId);
                    Close();
                }
                else
                {
                    MessagePopupRequestData messageData = new MessagePopupRequestData(MessageType.Warning);
                    messageData.Message = "You have used your maximun purchases available today. You need a higher VIP Level to unlock more.";
                    messageData.AddButton("GO TO STORE", _onBank);
                    PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
                    psc.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messageData));
                }
            }
            else
            {
                // When the cost cannot be afforded, the player goes straight to the ASC bank.
                _onBank();
            }
        }
        
        /// <summary>
        /// Opens the ASC bank popup; it also serves as the store button's action in the limit
        /// message.
        /// </summary>
        private void _onBank()
        {
            PopupSystemController psc = SingletonUnit<PopupSystemController>.instance;
            psc.Push(new PopupRequestModel("Popups/ASCBankPopup"));
        }
    }
}
