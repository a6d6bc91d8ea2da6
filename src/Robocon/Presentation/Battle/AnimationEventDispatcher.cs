/*
 * Passes animation-event calls, which Unity clips make by method name, on to subscribers through
 * two C# events; with no subscribers each call does nothing.
 */
using System;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
	public class AnimationEventDispatcher : MonoBehaviour
	{
		public event Action<string> AnimEventFired;
		public event Action<AnimationEvent> PlayOneShotFired;


		public void AnimEvent(string eventName)
		{
			if (AnimEventFired != null)
			{
				AnimEventFired(eventName);
			}
		}


		public void PlayOneShot(AnimationEvent animEvent)
		{
			if (PlayOneShotFired != null)
			{
				PlayOneShotFired(animEvent);
			}
		}
	}
}
