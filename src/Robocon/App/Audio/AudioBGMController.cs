/*
 * Switches background music on or off: it takes the InstanceService singleton's AudioManager,
 * resolves one through ComponentUtility.FindComponentBottom, and calls SetMusicOn, doing nothing
 * if either lookup is null.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;
using UnityEngine;
namespace BridaFen.Robocon.App.Audio
{
	public class AudioBGMController : MonoBehaviour
	{
		public void EnableBGM(bool enable)
		{
			AudioManager audioManager = Singleton<InstanceService>.instance.AudioManager;
			if (audioManager == null)
			{
				return;
			}
			AudioManager audioManager2 = ComponentUtility.FindComponentBottom<AudioManager>(audioManager, true);
			if (audioManager2 == null)
			{
				return;
			}
			audioManager2.SetMusicOn(enable);
		}
	}
}
