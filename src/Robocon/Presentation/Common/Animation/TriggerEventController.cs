/*
 * Exposes one method that invokes a serialized UnityEvent, so other callers can fire it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class TriggerEventController:MonoBehaviour
	{
		[SerializeField] UnityEvent _event;

		public void TriggerEvent()
		{
			if(_event!=null)
				_event.Invoke();
		}
	}
}
