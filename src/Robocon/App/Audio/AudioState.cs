/*
 * Serializable pairing of a state type with the snapshot transitions it applies.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

namespace BridaFen.Robocon.App.Audio
{
	[Serializable]
	public class AudioState
	{
		public AudioStateType type;
		public MixerState[] mixerStates;
	}
}
