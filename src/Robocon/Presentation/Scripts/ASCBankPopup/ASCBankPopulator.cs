/*
 * Fills the bank popup with one entry per ASC store item the gamer may buy. Start begins the
 * prefab load only if it has not started yet. Both the load callback and each gamer model update
 * call LoadAll, which does nothing until the prefab is loaded and then clears the old entries and
 * rebuilds them from master data. Whichever of the two events arrives last therefore produces the
 * final list.
 */
using UnityEngine;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Common;
using ThriftMasterData;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Presentation.Common;
using System;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Scripts.ASCBankPopup
{
    public class ASCBankPopulator : SingleEventView< GamerModel >
    {
        [SerializeField]
        PrefabAutomaticInstantiator _loader;

        protected override void Start()
        {
            base.Start();
            if( _loader.State == BridaFen.MVP.ResourceLoader.Messages.LoadState.None )
            {
                _loader.Subscribe( OnResourceLoaded );
                _loader.Load();

            }
        }

        protected override void OnAllChecked(GamerModel model)
        {
            LoadAll ();
        }

        private void OnResourceLoaded ( UnityEngine.Object prefab )
        {
            if( prefab == null )
                return;
            
            LoadAll ();
        }

        void LoadAll ()
        {
            if( !_loader.IsLoaded )
                return;

            // Clearing first keeps repeated rebuilds from stacking duplicate entries.
            _loader.ClearContent();
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            foreach( ASCStoreItem item in masterData.ASCStoreItem.Values )
            {
                if( _model.Gamer.IsSKUAvailable( item ) )
                    InstantiateASCStoreItem( item );
            }
        }
        
        /// <summary>
        /// Exceptions while setting up an instance are swallowed, so one failing item does not stop
        /// the loop over the rest.
        /// </summary>
        void InstantiateASCStoreItem ( ASCStoreItem item )
        {
            var model = _loader.InstantiateResource< ASCStoreItemModel >( false );
            if( model == null )
                return;
            try
            {
                model.SetModel( item );
                model.name = string.Format( "[{0}]", item.Name );
                _loader.AttachResource< ASCStoreItemModel >(model);
            } 
            catch( Exception ){}
        }
        
    }
}
