/*
 * An editor asset that lists the prefabs for visual, sound and camera effects, each with a start
 * delay. Visual entries carry a 2D flag and sound entries an audio mixer group. Name exposes the
 * asset's Unity object name.
 */
using System;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
	[CreateAssetMenu]
	public class FXAsset : ScriptableObject, IFXAsset
	{
		public VFXEntry[] vfxs;
		public SFXEntry[] sfxs;
		public CameraFXEntry[] cameraFXs;

		public string Name
		{
			get { return name; }
		}

		[Serializable]
		public abstract class FXEntryBase
		{
			public GameObject prefab;
			public float delay;
		}

		[Serializable]
		public class VFXEntry : FXEntryBase
		{
			public bool is2D;
		}

		[Serializable]
		public class SFXEntry : FXEntryBase
		{
			public UnityEngine.Audio.AudioMixerGroup channel;
		}

		[Serializable]
		public class CameraFXEntry : FXEntryBase
		{}
	}
}
