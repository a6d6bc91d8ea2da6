/*
 * Abstract base for popups that list collectable stages, gachas or stores from one prefab loader.
 * Awake starts the loader, and the load callback calls the subclass's LoadAll. LoadAll calls the
 * Instantiate helpers, each of which counts a created view and calls OnFinishLoad. ElementCount
 * then shows the empty or the non-empty panel from that count, so subclasses call it after their
 * instantiations.
 */
using System;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.ItemCollectpopup
{
    public abstract class ItemCollectPopulator<T> : MonoEventController<T> where T : MonoEventModel<T>
    {
        #region Variable

        [SerializeField]
        protected PrefabAutomaticInstantiator  _loader;

        [SerializeField]
        private GameObject _noItemPanel;

        [SerializeField]
        private GameObject _yesItemPanel;

        /// <summary>
        /// Set to true by OnFinishLoad once any view has been counted.
        /// </summary>
        protected bool _isReady;

        /// <summary>
        /// Counts views that received a model; ElementCount reads it to choose a panel.
        /// </summary>
        private int _loadedItems;

        #endregion

        #region Unity lifecycle

        protected override void Awake()
        {
            base.Awake();
            if (_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
        }
        
        #endregion

        #region Function

        /// <summary>
        /// A null prefab means LoadAll is never called, so nothing is listed.
        /// </summary>
        private void OnResourceLoaded(UnityEngine.Object prefab)
        {
            if (prefab == null)
            { 
                return;
            }
        
            LoadAll();
        }

        protected abstract void LoadAll();

        protected void InstantiateStageCollect(Stage stage)
        {	
            var visual = _loader.InstantiateResource<StageModel>();
            if (visual == null)
            {
                return;
            }

            visual.SetModel(stage);
            // A null name keeps the instantiated object's default name; otherwise a stage named
            // Forest becomes "[Forest]".
            if (stage.Name != null)
            {
                visual.name = string.Format("[{0}]", stage.Name);
            }

            _loadedItems++;
            OnFinishLoad();
        }

        protected void InstantiateGachaCollect(ServerGacha gacha)
        {	
            var visual = _loader.InstantiateResource<ServerGachaModel>();
            if (visual == null)
            {
                return;
            }
			
            visual.SetModel(gacha);
            if (gacha.Name != null)
            {
                visual.name = string.Format("[{0}]", gacha.Name);
            }

            _loadedItems++;
            OnFinishLoad();
        }
        
        protected void InstantiateStoreCollect(GamerStore gamerStore)
        {	
            var visual = _loader.InstantiateResource<StoreModel>();
            if (visual == null)
            {
                return;
            }
			
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            // When the store id is missing from master data, the method returns after the view was
            // already instantiated. That view keeps no model and is not counted.
            if (!masterData.Store.ContainsKey(gamerStore.StoreId))
            {
                return;
            }
            var store = masterData.Store[gamerStore.StoreId];
            
            visual.SetModel(store);
            if (store.Name != null)
            {
                visual.name = string.Format("[{0}]", store.Name);
            }

            _loadedItems++;
            OnFinishLoad();
        }
        
        
        /// <summary>
        /// Virtual, so subclasses can react to each counted view. An override that skips the base
        /// call leaves _isReady false.
        /// </summary>
        protected virtual void OnFinishLoad()
        {
            _isReady = true;
        }

        protected void ElementCount()
        {
            // Zero counted views shows the no-item panel; one or more shows the item panel.
            if (_loadedItems <= 0)
            {
                _noItemPanel.SetActive(true);
                _yesItemPanel.SetActive(false);
            }
            else
            {
                _noItemPanel.SetActive(false);
                _yesItemPanel.SetActive(true);
            }
        }

        #endregion
    }
}
