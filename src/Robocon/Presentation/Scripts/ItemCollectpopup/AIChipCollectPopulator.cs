/*
 * Fills the item collect popup with the ways to obtain an AI. It lists unsold store items whose
 * bucket entry is an AI with the same id, then the stages that reward that AI. LoadAll runs only
 * once the loader is loaded and the model holds an AI. It clears earlier content first and ends
 * with ElementCount.
 */
using System;
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup
{
    public class AIChipCollectPopulator : ItemCollectPopulator<BridaFen.Robocon.Presentation.Common.AIModel>
    {
        /// <summary>
        /// Reloads when a prefab arrives; a null prefab leaves the content as it is.
        /// </summary>
        private void OnResourceLoaded(UnityEngine.Object prefab)
        {
            if (prefab == null)
            {
                return;
            }

            this.LoadAll();
        }

        protected override void OnModelUpdate(Presentation.Common.AIModel model)
        {
            if(this._model== null)
            {
                return;
            }

            if(this._model.AIMasterModel == null)
            {
                return;
            }

            this.LoadAll();
        }

        protected override void LoadAll()
        {
            if (!this._loader.IsLoaded)
            {
                return;
            }

            if (this._model == null)
            {
                return;
            }

            if (this._model.IsEmpty)
            {
                return;
            }

            // Clearing before adding keeps repeated loads from duplicating rows.
            this._loader.ClearContent();

            //add store item
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Domain.Model.Gamer>();
            foreach (var store in gamer.stores.Values)
            {
                foreach (var item in store.Items)
                {
                    var bitem = masterData.GetStoreBucketItemByID(item.ItemId);
                    // One row is added per matching item, so a store with two such unsold items
                    // appears twice.
                    if (!item.Sold && bitem.Type == Domain.Model.Const.ProductType.AI && bitem.ProductId == this._model.AIMasterModel.Id)
                    {
                        this.InstantiateStoreCollect(store);
                    }
                }
            }

            // add stage
            var stages = masterData.GetStageByReward(Domain.Model.Const.ProductType.AI, this._model.AIMasterModel.Id);
            foreach (var stage in stages)
            {
                this.InstantiateStageCollect(stage);
            }
            this.ElementCount();
        }
    }
}
