/*
 * Builds the insufficient-energy popup in two loads: first the recharge cost view, then the list
 * of campaign energy items. Start starts _loader2. Its callback shows the recharge cost pattern
 * and only then starts _loader, whose callback lists each master-data item of type "Campaign
 * energy". Each loader is started only while its state is None, so a loader already started is not
 * subscribed again here.
 */
using System;
using BridaFen.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.InsufficientEnergyPopup
{
    public class InsufficientEnergyPopulator : MonoBehaviour
    {
        #region Variable

        [SerializeField]
        private PrefabAutomaticInstantiator _loader;

        [SerializeField]
        private PrefabAutomaticInstantiator _loader2;

        #endregion

        #region Unity lifecycle

        private void Start()
        {
            if (_loader2.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader2.Subscribe(OnPurchaseResourceLoaded);
                _loader2.Load();
            }
        }

        #endregion
    
        #region Function

        private void OnResourceLoaded(UnityEngine.Object prefab)
        {
            if (prefab == null)
            { 
                return;
            }
        
            LoadAll();
        }
    
        private void LoadAll()
        {
            // Does nothing unless _loader has finished loading.
            if (!_loader.IsLoaded)
            {
                return;
            }
			
            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            var items = masterData.GetItemsByType("Campaign energy");
            for (var i = 0; i < items.Count; i++)
            {
                InstantiateGamerItem(items[i]);
            }
        }
        
        private void InstantiateGamerItem(Item item)
        {
            var visual = _loader.InstantiateResource<GamerItemModel>();
            if (visual == null)
            {
                return;
            }

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            // Owned items get the gamer's entry. For an unowned item, the gamer model is cleared
            // and the ItemModel on the same object receives the master-data item, so the view can
            // still show it.
            if (gamer.Items.ContainsKey(item.Id.ToString()))
            {
                var model = gamer.Items[item.Id.ToString()];
                visual.SetModel(model);
            }
            else
            {
                var dynamicitem = visual.gameObject.GetComponent<ItemModel>();
                visual.SetModel(null);
                dynamicitem.SetModel(item);
            }
            // An item named Battery becomes "[Battery]".
            visual.name = string.Format("[{0}]", item.Name);
        }
        
        private void OnPurchaseResourceLoaded(UnityEngine.Object prefab)
        {
            if (!_loader2.IsLoaded)
            {
                return;
            }
        
            // Earlier content is cleared before the null check, so a null prefab leaves the cost
            // area empty.
            _loader2.ClearContent();
            if (prefab == null)
            { 
                return;
            }
            
            var visual = _loader2.InstantiateResource<CostPatternModel>();
            if (visual == null)
            {
                return;
            }
            
            // The cost pattern id comes from the campaign_energy_recharge_cost_pattern key-value
            // entry, and is 0 when that entry is absent.
            var costPatternId = KeyValue.GetIntValue("campaign_energy_recharge_cost_pattern", 0);
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var costPattern = gamer.GetCurrentCostPattern(costPatternId);
            
            visual.SetModel(costPattern);
            
            // _loader is started only after the cost pattern is set, so the item list follows the
            // cost view.
            if (_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
        }
        #endregion
    }
}
