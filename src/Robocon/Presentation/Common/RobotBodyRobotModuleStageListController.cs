/*
 * Lists every source of the robot module a body requires: available gachas, store items not yet
 * sold, and stages that reward it. Each entry is instantiated from one prefab loaded by _loader.
 * The list is rebuilt when the prefab load completes and on every model update. Both paths go
 * through OnResourceLoaded, which waits until the prefab is loaded and a body is bound. It then
 * clears the old entries and adds gachas, then stores, then stages, so they appear in that order.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.Const;
using BridaFen.Robocon.Domain.Networking.Responses;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class RobotBodyRobotModuleStageListController : MonoEventController<RobotBodyModel>
    {
        [SerializeField]
        private PrefabAutomaticInstantiator _loader;

        protected override void Awake()
        {
            base.Awake();
            // The load is asynchronous and its callback may come before a model is bound; in that
            // case OnModelUpdate builds the list later.
            _loader.Load(OnResourceLoaded);
        }

        protected override void OnModelUpdate(RobotBodyModel model)
        {
            // If the prefab is still loading, the IsLoaded check returns early, and the load
            // callback builds the list once it completes.
            OnResourceLoaded(_loader.Resource);
        }

        private void OnResourceLoaded(UnityEngine.Object prefab)
        {
            if (!_loader.IsLoaded)
            {
                return;
            }

            if (_model == null)
            {
                return;
            }

            if (_model.Body == null)
            {
                return;
            }

            // Clearing before adding keeps entries from an earlier body or update from piling up.
            _loader.ClearContent();

            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            Gamer gamer = SuperNovaModelManager.Instance.Get<Domain.Model.Gamer>();
            AvailableGachas availableGachas = SuperNovaModelManager.Instance.Get<AvailableGachas>();
            // Only gachas of product type RobotModule for the body's required module id are
            // listed.
            List<ServerGacha> listGacha = availableGachas.GetGachas(ProductType.RobotModule, _model.Body.ReqModule);

            foreach (ServerGacha gacha in listGacha)
            {
                InstantiateGachaCollect(gacha);
            }

            // A store gets one entry per matching unsold item, so a store offering the module in
            // two items is listed twice.
            foreach (GamerStore gamerStore in gamer.stores.Values)
            {
                foreach (GamerStore.GamerStoreItem _item in gamerStore.Items)
                {
                    StoreBucketItem storeBucketItem = masterData.GetStoreBucketItemByID(_item.ItemId);
                    // The item's master entry is used without a null check, so every store item id
                    // must exist in master data.
                    if (!_item.Sold && storeBucketItem.Type == ProductType.RobotModule && storeBucketItem.ProductId == _model.Body.ReqModule)
                    {
                        InstantiateStoreCollect(gamerStore);
                    }
                }
            }

            List<ThriftMasterData.Stage> listStages = masterData.GetStageByReward(ProductType.RobotModule, _model.Body.ReqModule);

            foreach (ThriftMasterData.Stage stage in listStages)
            {
                InstantiateStage(stage);
            }
        }

        private void InstantiateStage(ThriftMasterData.Stage stage)
        {
            GameObject instance = _loader.InstantiateResource();
            if (instance == null)
            {
                Debug.LogError("Instance of Object is null");
                return;
            }

            // When no StageModel is found, the instance stays in the list without a model or a
            // name.
            StageModel model = ComponentUtility.FindComponentBottom<StageModel>(instance, true);

            if (model != null)
            {
                model.SetModel(stage);

                if (stage.Name != null)
                {
                    // Renames the GameObject after the stage; for example, stage "Mine" becomes
                    // "[Mine]". A null name keeps the prefab's instance name.
                    model.name = string.Format("[{0}]", stage.Name);
                }
            }
        }

        private void InstantiateGachaCollect(ServerGacha gacha)
        {
            // A null result means no component of that type was obtained, and the gacha is
            // skipped.
            ServerGachaModel serverGachaModel = _loader.InstantiateResource<ServerGachaModel>();

            if (serverGachaModel == null)
            {
                return;
            }

            serverGachaModel.SetModel(gacha);

            if (gacha.Name != null)
            {
                serverGachaModel.name = string.Format("[{0}]", gacha.Name);
            }
        }


        /// <summary>
        /// Setup and display a store collect
        /// </summary>
        /// <param name="gamerStore">Gamer store</param>
        private void InstantiateStoreCollect(GamerStore gamerStore)
        {
            StoreModel model = _loader.InstantiateResource<StoreModel>();

            if (model == null)
            {
                return;
            }

            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            // The store model is set only when master data knows this store id.
            if (!masterData.Store.ContainsKey(gamerStore.StoreId))
                return;

            ThriftMasterData.Store masterStore = masterData.Store[gamerStore.StoreId];
            model.SetModel(masterStore);

            if (masterStore.Name != null)
            {
                // Names the entry after the master store in brackets, in the same way as the stage
                // and gacha entries.
                model.name = string.Format("[{0}]", masterStore.Name);
            }
        }
    }
}
