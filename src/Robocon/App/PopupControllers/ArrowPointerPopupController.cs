/*
 * Pointer popup that finds a UI object by path and aims an arrow at a phantom button placed over
 * it. Initialize sets the tracker's target and starts two coroutines. One re-aligns the phantom
 * button and arrow every 0.2 seconds once the target is acquired. The other closes the popup if
 * nothing is acquired within 5 seconds. A temporary popup also has a Duration-based close, which
 * is cancelled as soon as the target is found.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ArrowPointer;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class ArrowPointerPopupController : BasePopupController<ArrowPointerDataModel>
	{
		[SerializeField] private ArrowAdjuster _arrowAdjuster;
		[SerializeField] private PhantomButtonAdjuster _phantomAdjuster;
		[SerializeField] private TargetTracker _objectTracker;
		[SerializeField] private Button _closeButton;

		WaitForSeconds _refreshWait;
		const float _refreshTime = 0.2f;
		const float _timeOut = 5.0f;

		private void Awake()
		{
			_refreshWait = new WaitForSeconds(_refreshTime);
		}

		public override void Initialize()
		{
			_objectTracker.SetTarget (_modelData.ButtonPath);
			StartCoroutine (RefreshTarget ());
			StartCoroutine (TimeoutTimer ());

			if (_modelData.Temporary)
			{
				// The timed close uses the method name "Close", which is why UpdateTarget and
				// Close can cancel it with CancelInvoke.
				Invoke("Close", _modelData.Duration);
				_closeButton.interactable = true;
			}
			else
			{
				_closeButton.interactable = false;
			}
		}

		IEnumerator RefreshTarget()
		{
			while(true)
			{
				UpdateTarget ();
				yield return _refreshWait;
			}
		}

		IEnumerator TimeoutTimer()
		{
			float currentTime = 0f;
			while(true)
			{
				if(_objectTracker.IsTargetAquired)
				{
					break;
				}

				// Time.deltaTime is scaled time, so with a time scale of zero this never reaches
				// the timeout.
				currentTime += Time.deltaTime;
				if(currentTime >= _timeOut)
				{
					Close();
					yield break;
				}

				yield return null;
			}

			yield return null;
		}

		void UpdateTarget()
		{
			if (!_objectTracker.IsTargetAquired)
				return;

			_phantomAdjuster.ExecuteButtonAction (_modelData.ExecuteAction);
			_phantomAdjuster.SetTarget (_objectTracker.Target);
			_arrowAdjuster.SetTarget (_phantomAdjuster.PhantomButton.gameObject);

			//temporaryの場合　ターゲットが見つかりしだい、タイムアウトをキャンセルする
			if (_modelData.Temporary)
			{
				CancelInvoke("Close");
			}
		}

		public override void Close()
		{
			// Stops a pending timed close from firing again after the popup has already closed.
			CancelInvoke("Close");
			base.Close();
		}

		public override void HandleBackButton(out bool handled)
		{
			// Marks the back button as handled without doing anything, so it cannot dismiss the
			// pointer.
			handled = true;
		}
	}
}
