using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Common.Singleton {
	/// <summary>
	/// Makes the game objects that host the singletons, kept across scene loads, and destroys them
	/// all on DestroyAll (a restart of the game).
	/// </summary>
	public static class SingletonManager {
		static GameObject _root;
		static readonly List<GameObject> _singleObjects = new List<GameObject>();

		/// <summary>
		/// A child of the shared "SingletonManager" root.
		/// </summary>
		static public GameObject CreateGameObject(string name) {
			if (_root == null) {
				_root = new GameObject("SingletonManager");
				Object.DontDestroyOnLoad(_root);
			}
			var obj = new GameObject(name);
			obj.transform.SetParent(_root.transform, false);
			return obj;
		}

		/// <summary>
		/// A root object of its own.
		/// </summary>
		static public GameObject CreateSingleGameObject(string name) {
			var obj = new GameObject(name);
			Object.DontDestroyOnLoad(obj);
			_singleObjects.Add(obj);
			return obj;
		}

		/// <summary>
		/// Destroys every singleton at the end of the frame; each one's OnDestroy clears its instance.
		/// </summary>
		static public void DestroyAll() {
			if (_root != null) {
				Object.Destroy(_root);
				_root = null;
			}
			foreach (var obj in _singleObjects) {
				if (obj != null) {
					Object.Destroy(obj);
				}
			}
			_singleObjects.Clear();
		}
	}
}
