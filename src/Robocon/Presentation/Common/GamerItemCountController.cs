/*
 * Shows how many of one item the player holds. Whenever either the gamer model or the item model
 * changes, it looks the item up in the gamer's inventory and writes the quantity into a count
 * model that views display.
 */
using UnityEngine;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.App.Services;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerItemCountController : MonoEventController<GamerModel, ItemModel> {
        #region Fields
        [SerializeField]
        private GamerObjectCountModel _countModel;
        #endregion
        #region MVP

        protected override void OnModelUpdate(ItemModel model) {
            UpdateCount();
        }

        protected override void OnModelUpdate(GamerModel model) {
            UpdateCount();
        }

        /// <summary>
        /// Quits without touching the count until both models, their payloads and the count model
        /// all exist.
        /// </summary>
        private void UpdateCount() {
            if(_model == null) {
                return;
            }
            if(_model.Gamer == null) {
                return;
            }
            if(_model2 == null) {
                return;
            }
            if(_model2.Item == null) {
                return;
            }
            if(_countModel == null) {
                return;
            }
            Gamer gamer = _model.Gamer;
            // Inventory keys are strings, so the numeric item ID is converted first; an item that
            // is not in the dictionary shows 0.
            string itemId = _model2.Item.Id.ToString();
            if(gamer.Items.ContainsKey(itemId)) {
                _countModel.SetCount(gamer.Items[itemId].Quantity);
            }
            else {
                _countModel.SetCount(0);
            }
        }

        #endregion
    }
}
