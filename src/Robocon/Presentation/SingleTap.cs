/*
 * Detects single taps on a UI object. A press starts tracking one pointer, and drags from that
 * pointer add up their movement on each axis. A release from the same pointer fires the tap only
 * within the maximum duration and the movement limit. A tap is sent to the plain UnityEvent, then
 * the UnityEvent that carries the PointerEventData, then the C# event.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


namespace BridaFen.Robocon.Presentation
{
	[Serializable]
	public class TapEvent : UnityEvent<PointerEventData> {}

	/// Attach to an object with an image with a raycast target enabled
	/// Will trigger events when the user taps (pointer downs and then pointer ups with little movement in between)
	public class SingleTap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		[TooltipAttribute("After N seconds, this is no longer considered a tap")]
		[SerializeField] private float _maxTapDuration = 0.5f;

		[SerializeField] private float _maxTapDistanceMoved = 24;
		[SerializeField] private TapEvent _onTapWithData;
		[SerializeField] private UnityEvent _onTap;

		public event Action<PointerEventData> OnTap;

		private float _maxTapDistanceMovedSqr;
		
		private bool _isPointerDown;
		private int _pointerId;
		private float _pointerDownTimestamp;
		private Vector2 _pointerAccumulatedMovement;

		private void Awake()
		{
			// Squared once so the release test can compare against sqrMagnitude without a square
			// root. Changing _maxTapDistanceMoved after Awake therefore has no effect.
			_maxTapDistanceMovedSqr = _maxTapDistanceMoved * _maxTapDistanceMoved;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// Ignores a second pointer while one is being tracked, and ignores presses that begin
			// during a drag or a scroll.
			if (_isPointerDown
				|| eventData.dragging
				|| eventData.IsScrolling())
			{
				return;
			}

			_isPointerDown = true;
			_pointerId = eventData.pointerId;
			// Uses unscaled time so the duration check still works when the time scale is 0.
			_pointerDownTimestamp = Time.unscaledTime;
			_pointerAccumulatedMovement = Vector2.zero;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (!_isPointerDown
				|| eventData.pointerId != _pointerId)
			{
				return;
			}

			// Tracking ends before the checks, so a release that is too slow or moved too far
			// still frees the object for the next press.
			_isPointerDown = false;

			if (Time.unscaledTime - _pointerDownTimestamp > _maxTapDuration)
			{
				return;
			}

			if (_pointerAccumulatedMovement.sqrMagnitude > _maxTapDistanceMovedSqr)
			{
				return;
			}

			TriggerTapEvents(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!_isPointerDown
				|| eventData.pointerId != _pointerId)
			{
				return;
			}

			// Absolute deltas accumulate, so 20 pixels right and 20 back count as 40 on x. With
			// the default limit of 24, that gives 1600 > 576, so it is not a tap.
			_pointerAccumulatedMovement += new Vector2(Math.Abs(eventData.delta.x), Math.Abs(eventData.delta.y));
		}

		private void TriggerTapEvents(PointerEventData eventData)
		{
			_onTap?.Invoke();
			_onTapWithData?.Invoke(eventData);

			OnTap?.Invoke(eventData);
		}
	}
}
