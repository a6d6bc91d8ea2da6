/*
 * Builds the arena energy recharge panel in two stages. Start loads the purchase prefab through
 * _loader2. OnPurchaseResourceLoaded then creates a cost entry from the gamer's current recharge
 * cost pattern and hides it when arena energy is at the cap or no pattern exists. Only after that
 * does it start _loader. When _loader finishes, LoadAll adds one row per master data item of type
 * Arena energy. A row is bound to the gamer's inventory entry if the item is owned, or otherwise
 * to the bare item.
 */
using BridaFen.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using System.Collections.Generic;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.InsufficientEnergyPopup
{
    public class ArenaEnergyPopulator : MonoBehaviour
    {
        [SerializeField] private PrefabAutomaticInstantiator _loader;
        [SerializeField] private PrefabAutomaticInstantiator _loader2;

        void Start()
        {
            // Only _loader2 starts here; _loader is started after the cost entry is built, so item
            // rows follow it.
            if (_loader2.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader2.Subscribe(OnPurchaseResourceLoaded);
                _loader2.Load();
            }
        }

        void OnResourceLoaded(Object prefab)
        {
            if (prefab == null)
            {
                return;
            }

            LoadAll();
        }

        void LoadAll()
        {
            if (!_loader.IsLoaded)
            {
                return;
            }
            var masterdata = SuperNovaModelManager.Instance.Get<MasterData>();
            List<Item> items = masterdata.GetItemsByType("Arena energy");
            for (int i = 0; i < items.Count; i++)
            {
                InstantiateGamerItem(items[i]);
            }
        }

        void InstantiateGamerItem(Item item)
        {
            var g = _loader.InstantiateResource<GamerItemModel>(true);
            if (g == null)
            {
                return;
            }

            var gmrMd = SuperNovaModelManager.Instance.Get<Gamer>();

            if (gmrMd.Items.ContainsKey(item.Id.ToString()))
            {
                var INV = gmrMd.Items[item.Id.ToString()];
                g.SetModel(INV);
            }
            else
            {

                // For an unowned item the row shows the item through its ItemModel while the
                // GamerItemModel is emptied.
                ItemModel child = g.gameObject.GetComponent<ItemModel>() as ItemModel;
                g.SetModel(null);
                child.SetModel(item);
              
            }

           
            g.name = string.Format("[{0}]", item.Name);
        }

        void OnPurchaseResourceLoaded(Object prefab)
        {
            if (!_loader2.IsLoaded)
            {
                return;
            }

            // Earlier cost entries are cleared before the prefab is checked, so a null prefab
            // leaves the panel with none.
            _loader2.ClearContent();

            if (prefab == null)
            {
                return;
            }

            var model = _loader2.InstantiateResource<CostPatternModel>(true);
            if (model == null)
            {
                return;
            }

            //check the player arena energy
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            //get the player current arena energy
            int currentArenaEnergy = gamer.Stats.ArenaEnergy;
            //get the max current arena energy
            int maxArenaEnergy = KeyValue.GetIntValue("max_max_arena_energy", 0);

            // Example: energy 10 with cap 10 hides the buy entry, since no more energy can be
            // added.
            if (currentArenaEnergy >= maxArenaEnergy) {
                model.gameObject.SetActive(false);
            }

            //check if the player has atleast a cost pattern
            int costPatternId = KeyValue.GetIntValue("arena_energy_recharge_cost_pattern", 0);
            CostPattern cp = gamer.GetCurrentCostPattern(costPatternId);
            if (cp == null) {
                model.gameObject.SetActive(false);
            }

            model.SetModel(cp);

            // Starts loading the item rows only after the cost entry exists, and only once, while
            // _loader is still in state None.
            if (_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
            

        }
    }
}
