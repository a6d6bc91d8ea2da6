/*
 * Queues kicker texts and spawns them one at a time under a target transform, each spawn an
 * instance of a loaded prefab with its Text set, separated by a fixed delay. FlyText enqueues and
 * starts the drain coroutine only if none is running. The coroutine clears its handle once the
 * queue is empty. Since Unity stops coroutines on disable, OnEnable restarts draining for any
 * texts left over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.MVP.ResourceLoader.Messages;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class KickerTextController:MonoBehaviour
	{
		const string RESOURCE_NAME = "KickerText/KickerText";

		[SerializeField] Transform _target;
		[SerializeField] float _delayBetween;

		Coroutine _currentCoroutine;
		Object _resource;

		Queue<string> _stringQueue = new Queue<string>();

		public void FlyText(string text)
		{
			if(string.IsNullOrEmpty(text))
			{
				Debug.LogWarning("Attempting to animate an empty text");
				return;
			}

			_stringQueue.Enqueue(text);

			// A running coroutine picks up the new text on its next loop, so no second one starts.
			if(_currentCoroutine != null)
				return;

			_currentCoroutine=StartCoroutine(LaunchCoroutine());
		}

		/// <summary>
		/// Drops the texts queued and flown (the screen that closes calls it), so the next screen starts clean.
		/// </summary>
		public void Clear()
		{
			_stringQueue.Clear();
			foreach (Transform kicker in _target)
				Destroy(kicker.gameObject);
		}

		void OnEnable()
		{
			if(_currentCoroutine == null && _stringQueue.Count>0)
				_currentCoroutine=StartCoroutine(LaunchCoroutine());
		}

		void OnDisable()
		{
			// Unity stops running coroutines on deactivation, so the handle no longer refers to a live run.
			_currentCoroutine=null;
		}

		private IEnumerator LaunchCoroutine()
		{
			while(_stringQueue.Count>0)
			{
				string text = _stringQueue.Dequeue();

				InstantiateObject(text);

				// The wait also follows the last text, so a text queued during it is still drained
				// by this run.
				yield return new WaitForSeconds(_delayBetween);
			}

			_currentCoroutine=null;
		}

		private void InstantiateObject(string text)
		{
			// The prefab is requested for every text; a failed load logs an error and drops only
			// that text.
			if(!LoadResource())
				return;

			GameObject newObject = Instantiate(_resource) as GameObject;

			Text textComponent = ComponentUtility.FindComponentBottom<Text>(newObject, true);

			textComponent.text = text;

			newObject.transform.SetParent(_target);

			newObject.transform.SetZeroDeltaAnchored();
		}

		bool LoadResource()
		{
			LoadResponse response = ResourceLoaderController.instance.LoadPrefabNow(RESOURCE_NAME);

			if (response.CurrentState==LoadState.AlreadyLoaded || response.CurrentState==LoadState.Loaded)
			{
				_resource = ResourceLoaderController.instance.GetResource(RESOURCE_NAME,ResourceType.Prefab);
				return true;
			}

			Debug.LogErrorFormat("Error Loading Prefab {0}", response.Error);

			return false;
		}
	}
}
