/*
 * Uses one arena energy boost item when its button is tapped. OnTap adds the item's Value to the
 * gamer's current arena energy and compares the sum with the cap from the key-value settings. Over
 * the cap it pushes a warning popup; otherwise it asks GamerService to use one of the item, with
 * OnSuccess as the callback. OnSuccess refreshes the GamerItemModel above this object from the
 * gamer's inventory.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup
{
    public class ArenaEnergyUseController : MonoBehaviour
    {
        [SerializeField] private ItemModel _itemModel;

        public void OnTap()
        {
            
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

            //get the player current arena energy
            int currentArenaEnergy = gamer.Stats.ArenaEnergy;
            //get the max current arena energy
            int maxArenaEnergy = KeyValue.GetIntValue("max_max_arena_energy", 0);
            double arenaEnergyReturn = _itemModel.Item.Value;

            // Example: current 8, item value 5, cap 10 gives 13 > 10, so the warning shows;
            // landing exactly on the cap is allowed.
            if (currentArenaEnergy + arenaEnergyReturn > maxArenaEnergy)
            {
                var messagePopupData = new MessagePopupRequestData(MessageType.Warning);
                messagePopupData.Message = string.Format("You cannot add {0} more energy, you already have {1}.", arenaEnergyReturn, currentArenaEnergy);
                PopupSystemController.instance.Push(new PopupRequestModel<MessagePopupRequestData>("Popups/MessagePopup", messagePopupData));
            }
            else {
                GamerService.instance.UseArenaEnergyBoostService(_itemModel.Item.Id, 1, OnSuccess, null);
            }

            
        }

        void OnSuccess()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            GamerItemModel gamerItemModel = gameObject.GetComponentInParent<GamerItemModel>();
            if (gamerItemModel == null) {
                return;
            }

            // Inventory entries are keyed by the item id as a string.
            if (gamer.Items.ContainsKey(_itemModel.Item.Id.ToString()))
            {
                var INV = gamer.Items[_itemModel.Item.Id.ToString()];
                gamerItemModel.SetModel(INV);
            }
            else
            {
                // When the inventory has no entry under this item's id, the model is cleared
                // instead of keeping the old entry.
                gamerItemModel.SetModel(null);
            }

        }
    }
}
