/*
 * Clones a serialized prefab under the pool's own transform, one clone per frame through the async
 * fill. A clone is activated when it is handed out; when it comes back it is reparented and,
 * depending on the flags, reset and deactivated.
 */
using UnityEngine;

namespace BridaFen.Common.ObjectPool.Async {
  public class GameObjectAsyncPool : AsyncObjectPool<GameObject> {
    [SerializeField]
    private GameObject prefab;

    protected override string Name {
      get { return prefab != null? prefab.name : base.Name; }
    }

    public GameObject Prefab {
      get { return prefab; }
      set {
        // The prefab can still be swapped while the pool is filling or while none is set; only a
        // set prefab on a ready pool is locked.
        if(null != prefab && IsReady) {
          Debug.LogWarning(">>>GameObjectAsyncPool.Prefab:: Prefab already set. Cannot change the prefab if the pool is already filled");
          return;
        }

        prefab = value;
      }
    }

    [SerializeField]
    private bool resetTransform = false;

    private int creationCount = 0;

    protected override GameObject createObject() {
      GameObject go = Instantiate(prefab);
      // The counter is pre-incremented, so the first clone of a prefab named Tree is called
      // -[1]Tree.
      go.gameObject.name = "-[" + ++creationCount + "]" + prefab.name;
      go.transform.SetParent(transform);
      go.transform.localScale = Vector3.one;
      go.transform.localRotation = Quaternion.identity;
      go.transform.localPosition = Vector3.zero;

      if(autoDisableClones) {
        go.SetActive(false);
      }

      return go;
    }

    protected override void processAskedObject(GameObject asked) {
      asked.SetActive(true);
    }

    protected override void processReturnedObject(GameObject returned) {
      returned.transform.SetParent(transform);

      if(resetTransform) {
        returned.transform.localScale = Vector3.one;
        returned.transform.localRotation = Quaternion.identity;
        returned.transform.localPosition = Vector3.zero;
      }

      if(autoDisableClones) {
        returned.SetActive(false);
      }
    }
  }
}
