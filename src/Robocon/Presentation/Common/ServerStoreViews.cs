/*
 * Views bound to a ServerStoreModel; both abstract bases reject a model whose ServerStore is null.
 * ServerStoreNewView shows its target objects for an unlocked store the Gamer has not yet seen,
 * and hides them once the store has been seen.
 */
using BridaFen.MVP;
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ThriftMasterData;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.Popups;

namespace BridaFen.Robocon.Presentation.Common
{

	public abstract class BaseServerStoreView : SingleEventView<ServerStoreModel>
    {
        protected override bool CheckModel(ServerStoreModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.ServerStore == null)
            {
                return false;
            }
            return true;
        }
    }

    public abstract class BaseServerStoreView<V> : SingleEventView<V, ServerStoreModel> where V : UIBehaviour
    {
        protected override bool CheckModel(ServerStoreModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.ServerStore == null)
            {
                return false;
            }
            return true;
        }
    }

    public class ServerStoreNewView : BaseServerStoreView 
    {
        [SerializeField]
        private GameObject[] _target;

        protected override void OnAllChecked(ServerStoreModel model)
        {
            // A locked store leaves the targets in whatever state they were last set to; it does
            // not hide them.
            if (model.ServerStore.IsLocked)
            {
                // ストアがロックされている場合は何もしない
            }
            else
            {   
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                // HasSeenStore returning true hides the targets, and returning false shows them.
                GameObjectUtility.SetActive(_target, !gamer.HasSeenStore(model.ServerStore.Store));
            }
        }

        protected override void OnModelNotChecked(ServerStoreModel model)
        {
            GameObjectUtility.SetActive(_target, false);
        }
    }
}
