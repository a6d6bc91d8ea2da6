/*
 * Keeps one GameObjectSyncPool per key of type T, each on its own child object, so callers can get
 * and return objects by key. Subclasses supply editor entries through the two abstract members.
 * When initOnAwake is set, Awake turns each entry into a pool with its capacity and growth flag,
 * and initialises the entries marked autoInit. A missing key logs a warning and gives null or
 * false. Returning an object without a key searches the pools for the one that owns it.
 */
namespace BridaFen.Common.ObjectPool.Sync {
	using System.Collections.Generic;
	using UnityEngine;

	public abstract class TypedGameObjectSyncPool<T> : MonoBehaviour {
		[SerializeField]
		bool initOnAwake = false;
		
		Dictionary<T, GameObjectSyncPool> pools = new Dictionary<T, GameObjectSyncPool>();
		
		void Awake() {
			if (initOnAwake) {
				int editorElementCount = this.editorElementCount();
				for (int i = 0; i < editorElementCount; ++i) {
					var editorElement = getEditorElementAt(i);
					// A repeated key reuses the first pool, so a later entry only overwrites that
					// pool's growth flag and capacity and keeps its prefab.
					GameObjectSyncPool pool = AddPool(editorElement.type, editorElement.prefab);
					pool.AutoIncreasePool = editorElement.autoIncrease;
					pool.Capacity = editorElement.initCount;
					if (editorElement.autoInit) {
						pool.InitPool();
					}
				}
			}
		}
		
		public GameObjectSyncPool AddPool(T type, GameObject prefab) {
			// An existing key returns its pool unchanged and ignores the new prefab.
			if (!pools.ContainsKey(type)) {
				GameObject newObj = new GameObject();
				newObj.transform.parent = transform;
				GameObjectSyncPool newPool = newObj.AddComponent<GameObjectSyncPool>();
				// Setting name on the component renames its GameObject; for example, key Enemy
				// gives "-[Pool]Enemy".
				newPool.name = "-[Pool]" + type.ToString();
				
				newPool.Prefab = prefab;
				
				pools.Add(type, newPool);
			}
			
			return pools[type];
		}
		
		/// <summary>
		/// This will Init all the pools found under pools.
		/// </summary>
		public void InitAllPools() {
			foreach (var type in pools.Keys) {
				pools[type].InitPool();
			}
		}
		
		/// <summary>
		/// This will Init all the pools found under pools with the passed
		/// max count. This is will overwrite the individual pool's max count.
		/// </summary>
		public void InitAllPools(int max) {
			foreach (var type in pools.Keys) {
				// Passes max to every pool's InitPool overload in place of each pool's own count.
				pools[type].InitPool(max);
			}
		}
		
		public bool Contains(T type) {
			if (pools.ContainsKey(type)) {
				return true;
			}
			return false;
		}
		
		public bool IsFromThisPool(GameObject obj) {
			foreach (var type in pools.Keys) {
				if (pools[type].IsFromThisPool(obj))
					return true;
			}
			return false;
		}
		
		public GameObjectSyncPool GetPool(T type) {
			if (pools.ContainsKey(type)) {
				return pools[type];
			} else {
				Debug.LogWarningFormat(">>>TypedGameObjectSyncPool<{0}>.GetPool:: Pool for [{1}] does not exist. Please call AddPool first.", typeof(T).Name, type);
			}
			return null;
		}
		
		public GameObject GetObject(T type) {
			if (pools.ContainsKey(type)) {
				return pools[type].GetObject();
			} else {
				Debug.LogWarningFormat(">>>TypedGameObjectSyncPool<{0}>.GetObject:: Pool for [{1}] does not exist. Please call AddPool first.", typeof(T).Name, type);
			}
			return null;
		}
		
		public bool ReturnObject(T type, GameObject usedObject) {
			if (pools.ContainsKey(type)) {
				return pools[type].ReturnObject(usedObject);
			} else {
				Debug.LogWarningFormat(">>>TypedGameObjectSyncPool<{0}>.ReturnObject:: Pool for [{1}] does not exist. Please call AddPool first.", typeof(T).Name, type);
			}
			return false;
		}
		
		public bool ReturnObject(GameObject usedObject) {
			// Only the first pool that claims the object takes it back.
			foreach (var type in pools.Keys) {
				if (pools[type].IsFromThisPool(usedObject)) {
					return pools[type].ReturnObject(usedObject);
				}
			}
			Debug.LogWarningFormat(">>>TypedGameObjectSyncPool<{0}>.ReturnObject:: The given object is not from any pools", typeof(T).Name);
			return false;
		}
		
		protected abstract int editorElementCount();
		protected abstract EditorTypedGameObjectPoolElement getEditorElementAt(int index);
		
		/// <summary>
		/// One editor-configured pool: its key, its prefab, its initial capacity, and whether it
		/// initialises and grows automatically.
		/// </summary>
		protected class EditorTypedGameObjectPoolElement {
			public T type;
			public GameObject prefab;
			public int initCount;
			public bool autoInit;
			public bool autoIncrease;
		}
	}
}
