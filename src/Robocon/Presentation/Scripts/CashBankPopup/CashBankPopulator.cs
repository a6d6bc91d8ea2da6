/*
 * Lists every cash store item from the master data. Start begins loading the prefab only from
 * state None. The load callback calls LoadAll, which clears earlier entries and instantiates one
 * CashStoreItemModel per item, setting its model and naming it after the item.
 */
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Presentation.Common;   
using ThriftMasterData;
using UnityEngine;
using BridaFen.Common;


namespace BridaFen.Robocon.Presentation.Scripts.CashBankPopup
{
    public class CashBankPopulator : MonoBehaviour
    {
        [SerializeField] private PrefabAutomaticInstantiator _loader;
        
        void Start()
        {
            if(_loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None)
            {
                _loader.Subscribe(OnResourceLoaded);
                _loader.Load();
            }
        }

        void OnResourceLoaded(Object prefab)
        {
            // A null prefab gives nothing to instantiate, so the list is left as it is.
            if(prefab == null)
            {
                return;
            }

            LoadAll();
        }

        void LoadAll()
        {
            if(!_loader.IsLoaded)
            {
                return;
            }

            _loader.ClearContent();

            var masterData = BridaFen.Common.SuperNovaModelManager.Instance.Get<MasterData>();
            foreach (var item in masterData.CashStoreItem.Values)
            {
                InstantiateCashStoreItem(item);
            }
        }

        void InstantiateCashStoreItem(CashStoreItem item)
        {
            var model = _loader.InstantiateResource<CashStoreItemModel>(true);
            if (model == null)
            {
                return;
            }

            model.SetModel(item);
            model.name = string.Format("[{0}]", item.Name);
        }
    }
}
