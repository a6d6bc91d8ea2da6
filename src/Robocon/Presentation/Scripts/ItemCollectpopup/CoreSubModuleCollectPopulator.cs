/*
 * Lists the stores and stages from which a core submodule can be collected; no gacha source is
 * queried for this type. OnModelUpdate runs LoadAll only when CoreSubmodule is present. LoadAll
 * returns early until the loader is loaded and the model is non-empty.
 */
using System;
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup
{
    public class CoreSubModuleCollectPopulator : ItemCollectPopulator<BridaFen.Robocon.Presentation.Common.CoreSubModuleModel>
    {

        protected override void OnModelUpdate(Presentation.Common.CoreSubModuleModel model)
        {
            if (this._model == null)
            {
                return;
            }

            if (this._model.CoreSubmodule == null)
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

            // Old rows are removed before the store and stage rows are rebuilt.
            this._loader.ClearContent();

            //add store item
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Domain.Model.Gamer>();
            foreach (var store in gamer.stores.Values)
            {
                foreach (var item in store.Items)
                {
                    var bitem = masterData.GetStoreBucketItemByID(item.ItemId);
                    // Only unsold items whose bucket entry has type CoreSubmodule and this
                    // submodule's id count. Each such item adds a row for its store.
                    if (!item.Sold && bitem.Type == Domain.Model.Const.ProductType.CoreSubmodule && bitem.ProductId == this._model.CoreSubmodule.Id)
                    {
                        this.InstantiateStoreCollect(store);
                    }
                }
            }

            // add stage
            var stages = masterData.GetStageByReward(Domain.Model.Const.ProductType.CoreSubmodule, this._model.CoreSubmodule.Id);
            foreach (var stage in stages)
            {
                this.InstantiateStageCollect(stage);
            }
            // Runs after the stage rows, so every row is in place.
            this.ElementCount();
        }
    }
}
