/*
 * Pools clones of one prefab on top of SyncObjectPool. Each clone is instantiated under this
 * component's transform with a numbered name and an identity local transform. A clone is activated
 * when handed out. On return it is re-parented here, its transform is optionally reset, and it is
 * deactivated when autoDisableClones is set.
 */
namespace BridaFen.Common.ObjectPool.Sync {
	using UnityEngine;

	public class GameObjectSyncPool : SyncObjectPool<GameObject> {
		[SerializeField]
		GameObject prefab = null;
		[SerializeField]
		bool resetTransform = false;
		
		int creationCount = 0;
		
		protected override string Name {
			get {
				return (prefab != null) ? prefab.name : base.Name;
			}
		}
		
		public GameObject Prefab {
			get {
				return prefab;
			}
			
			set {
				// The prefab can be replaced only while none is set or the pool is not yet ready;
				// otherwise the change is ignored with a warning.
				if (prefab == null || !IsReady) {
					prefab = value;
				} else {
					Debug.LogWarning(">>>GameObjectSyncPool.Prefab:: Prefab already set. Cannot change the prefab if the pool is already filled");
				}
			}
		}
		
		protected override GameObject createObject() {
			// Instantiate new object
			GameObject newObj = GameObject.Instantiate<GameObject>(prefab);
			// The counter is pre-incremented for each clone, so the third clone of a prefab named
			// Crate is named "-[3]Crate".
			newObj.gameObject.name = "-[" + (++creationCount) + "]" + prefab.name;
			newObj.transform.SetParent(transform);
			newObj.transform.localScale = Vector3.one;
			newObj.transform.localRotation = Quaternion.identity;
			newObj.transform.localPosition = Vector3.zero;
			
			if (autoDisableClones) {
				newObj.SetActive(false);
			}
			
			return newObj;
		}
		
		protected override void processAskedObject(GameObject asked) {
			asked.SetActive(true);
		}
		
		protected override void processReturnedObject(GameObject returned) {
			returned.transform.SetParent(transform);
			if (resetTransform) {
				returned.transform.localScale = Vector3.one;
				returned.transform.localRotation = Quaternion.identity;
				returned.transform.localPosition = Vector3.zero;
			}
			if (autoDisableClones) {
				returned.SetActive(false);
			}
		}
	}
}
