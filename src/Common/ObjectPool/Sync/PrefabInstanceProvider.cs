/*
 * Hands out instances from an assigned GameObjectSyncPool and parents each one under a target
 * object, which defaults to this object. Awake turns on the pool's auto-growth and initialises it,
 * so the pool must be assigned before Awake runs. ClearContent gives every child of the target
 * back to the pool. Subscribe and Unsubscribe forward ready callbacks to the pool.
 */
namespace BridaFen.Common.ObjectPool.Sync {
	using System;
	using UnityEngine;

	public class PrefabInstanceProvider : MonoBehaviour {
        [SerializeField]
		GameObjectSyncPool _pool = null;
		[SerializeField]
		GameObject _targetContent = null;
		[SerializeField]
		bool _setAsFirstSibling = false;
		[SerializeField]
		bool _resetTransform = false;
		
		protected void Awake() {
			if (_targetContent == null) {
				_targetContent = gameObject;
			}
			
			if (_pool == null) {
				Debug.LogErrorFormat("No GameObject Pool Assigned");
			}
			
			_pool.AutoIncreasePool = true;
			_pool.InitPool();
		}
		
		/// <summary>
		/// Flag indicating the object is ready
		/// </summary>
		public bool IsReady {
			get {
				return _pool.IsReady;
			}
		}
		
		/// <summary>
		/// Looks for T on the instance itself, then in its children, then in its parents, and
		/// returns the first match. It returns null if no instance is available or no match is
		/// found, and logs a warning in the second case. Either way the instance stays taken from
		/// the pool.
		/// </summary>
		public T InstantiateResource<T>() where T : Component {
			GameObject bundleRes = InstantiateResource();
			if (bundleRes == null) {
				return null;
			}
			T component = bundleRes.GetComponent<T>();
			if (component != null) {
				return component;
			}
			
			component = bundleRes.GetComponentInChildren<T>();
			if (component != null) {
				return component;
			}
			
			component = bundleRes.GetComponentInParent<T>();
			if (component != null) {
				return component;
			}
			
			Debug.LogWarningFormat("Could not find component [{0}]", typeof(T).Name);
			return null;
		}
		
		public GameObject InstantiateResource() {
			if (_pool == null) {
				return null;
			}
			
			GameObject home = _pool.GetObject();
			if (home == null) {
				return null;
			}
			
			home.transform.SetParent(_targetContent.transform);
			if (_setAsFirstSibling) {
				home.transform.SetAsFirstSibling();
			}
			// The reset runs after re-parenting, so the values are local to the target.
			if (_resetTransform) {
				home.transform.localPosition = Vector3.zero;
				home.transform.localScale = Vector3.one;
				home.transform.localRotation = Quaternion.identity;
			}
			
			return home;
		}
		
		public void ClearContent() {
			int childCount = _targetContent.transform.childCount;
			// Counting down keeps the remaining indices valid if returning a child moves it out of
			// the target.
			for (int count = childCount - 1; count >= 0; count--) {
				Transform child = _targetContent.transform.GetChild(count);
				_pool.ReturnObject(child.gameObject);
			}
		}
		
		public void ReturnObject(GameObject obj) {
			_pool.ReturnObject(obj);
		}
		
		public void Subscribe(Action action) {
			_pool.SubscribeOnReady(action);
		}
		
		public void Unsubscribe(Action action) {
			_pool.UnsubscribeOnReady(action);
		}
	}
}
