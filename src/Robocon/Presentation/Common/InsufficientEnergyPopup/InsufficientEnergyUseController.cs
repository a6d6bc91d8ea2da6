/*
 * Lets the player spend one energy-boost item with a tap, then refreshes the parent item view from
 * the gamer model once the service reports success.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup
{
    public class InsufficientEnergyUseController : MonoBehaviour
    {
        [SerializeField]
        private ItemModel _itemModel;
        
        /// <summary>
        /// Sends the item id and the argument 1 to the gamer service, with OnSuccess as the success
        /// callback and no failure callback.
        /// </summary>
        public void OnTap()
        {
            Singleton<GamerService>.instance.UseCampaignEnergyBoostService(_itemModel.Item.Id, 1, OnSuccess, null);
        }

        private void OnSuccess()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var gamersItem = GetComponentInParent<GamerItemModel>();
            if (gamersItem == null)
            {
                return;
            }

            // If the gamer still owns the item, the view gets the updated entry; otherwise it is
            // cleared with null, for example after the last unit is spent. With no GamerItemModel
            // in the parents, nothing is refreshed.
            if (gamer.Items.ContainsKey(_itemModel.Item.Id.ToString()))
            {
                var model = gamer.Items[_itemModel.Item.Id.ToString()];
                gamersItem.SetModel(model);
            }
            else
            {
                gamersItem.SetModel(null);
            }
        }
    }
}
