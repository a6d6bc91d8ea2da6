/*
 * Invokes one of several serialized UnityEvents by index, ignoring indices outside the array.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class TriggerEventControllerMulti:MonoBehaviour
	{
		[SerializeField] UnityEvent[] _events;

		public void TriggerEvent(int index)
		{
			if(0 > index || index >= _events.Length)
				return;

			if(_events[index]!=null)
				_events[index].Invoke();
		}
	}
}
