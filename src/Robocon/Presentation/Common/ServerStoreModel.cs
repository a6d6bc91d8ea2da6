/*
 * Wraps a server store entry for banner views. SetModel stores it, forwards its Store to a child
 * StoreModel when that reference is set, and raises the change event; null clears both. OpenStore
 * pushes the StoreScene with the current store as its request data.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using UnityEngine;
using ThriftMasterData;
using BridaFen.MVP;
using BridaFen.Robocon.Domain.Networking.Responses;


namespace BridaFen.Robocon.Presentation.Common
{
    public class ServerStoreModel : MonoEventModel<ServerStoreModel>
    {
        [SerializeField]
        private StoreModel _store;
        private ServerStore _model;

        public ServerStore ServerStore
        {
            get { return _model; }
        }

        public override bool IsEmpty
        {
            get { return _model == null; }
        }

        public void SetModel(ServerStore model)
        {
            if (model == null)
            {
                _model = null;
                this.UpdateStoreModel(null);
                RaiseEvent(this);
            }
            else
            {
                _model = model;
                this.UpdateStoreModel(model.Store);
                RaiseEvent(this);
            }

        }

        /// <summary>
        /// The banner's button: opens the store.
        /// </summary>
        public void OpenStore()
        {
            // This reads _model.Store directly, so SetModel must first have been called with a
            // non-null value; with no model it throws a NullReferenceException.
            SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<Store>("StoreScene", _model.Store));
        }

        private void UpdateStoreModel(Store store)
        {
            if (_store == null)
            {
                return;
            }
            _store.SetModel(store);
        }
    }
}
