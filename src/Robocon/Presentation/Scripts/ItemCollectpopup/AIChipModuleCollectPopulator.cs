/*
 * Lists the ways to get an AI chip module in the item collect popup, in this order: available
 * gachas that offer it, stores holding an unsold bucket item of that type and id, and stages that
 * reward it. LoadAll needs a loaded loader and a non-empty model, and clears old content first.
 * OnModelUpdate triggers LoadAll only when the module itself is set.
 */
using System;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup
{
    public class AIChipModuleCollectPopulator : ItemCollectPopulator<BridaFen.Robocon.Presentation.Common.AIChipModuleModel>
    {
        protected override void OnModelUpdate(Presentation.Common.AIChipModuleModel model)
        {
            if (this._model == null)
            {
                return;
            }

            if (this._model.AIChipModule == null)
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

            // Without this clear, each model update would stack another copy of every row.
            this._loader.ClearContent();

            
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var availbleGachas = SuperNovaModelManager.Instance.Get<AvailableGachas>();

            // add gacha item
            var gachas = availbleGachas.GetGachas(Domain.Model.Const.ProductType.AIChipModule, this._model.AIChipModule.Id);
            foreach (var gacha in gachas)
            {
                this.InstantiateGachaCollect(gacha);
            }

            //add store item
            foreach (var store in gamer.stores.Values)
            {
                foreach (var item in store.Items)
                {
                    var bitem = masterData.GetStoreBucketItemByID(item.ItemId);
                    // Both type and id are checked, so an item of another type with the same id is
                    // skipped. Each match adds its store once more.
                    if (!item.Sold && bitem.Type == Domain.Model.Const.ProductType.AIChipModule && bitem.ProductId == this._model.AIChipModule.Id)
                    {
                        this.InstantiateStoreCollect(store);
                    }
                }
            }

            // add stage item
            var stages = masterData.GetStageByReward(Domain.Model.Const.ProductType.AIChipModule, this._model.AIChipModule.Id);
            foreach (var stage in stages)
            {
                this.InstantiateStageCollect(stage);
            }
            // ElementCount runs after all three sources are added.
            this.ElementCount();
        }
    }
}
