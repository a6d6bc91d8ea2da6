/*
 * Activates the target objects when the server store is locked and deactivates them when it is
 * not. When the model fails its checks, the targets are shown.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
  public class ServerStoreLockedView : BaseServerStoreView {
    [SerializeField]
    GameObject[] _target;
    
    protected override void OnAllChecked(ServerStoreModel model) {
      GameObjectUtility.SetActive(_target, model.ServerStore.IsLocked);
    }
    
    protected override void OnModelNotChecked(ServerStoreModel model) {
      GameObjectUtility.SetActive(_target, true);
    }
  }
}
