/*
 * Forwards an SFX on/off choice to the AudioManager found under InstanceService's audio object,
 * and does nothing if either lookup yields null.
 */
using UnityEngine;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.MVP.Common;

public class AudioSFXController : MonoBehaviour
{
	public void EnableSFX(bool enable)
	{
		var manager = BridaFen.Common.Singleton.Singleton<InstanceService>.instance.AudioManager;
		if (manager == null)
			return;
		var am = manager.FindComponentBottom<AudioManager>(true);
		if (am == null)
			return;

		am.SetSFXOn(enable);
	}
}
