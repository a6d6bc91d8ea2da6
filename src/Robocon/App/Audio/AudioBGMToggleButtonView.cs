/*
 * Keeps a UI Toggle showing whether music is on by reading IsMusicOn from the AudioManager
 * resolved, as in AudioBGMController, via FindComponentBottom under the InstanceService
 * singleton's AudioManager.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;
using UnityEngine;
using UnityEngine.UI;
namespace BridaFen.Robocon.App.Audio
{
	public class AudioBGMToggleButtonView : MonoBehaviour
	{
		[SerializeField]
		private Toggle _toggle;

		/// <summary>
		/// Refreshing in Awake, Start and OnEnable re-syncs the toggle each time the view is shown;
		/// this code only reads the state into the toggle and never writes it back.
		/// </summary>
		private void Awake()
		{
			this.RefreshToggle();
		}

		private void Start()
		{
			this.RefreshToggle();
		}

		private void OnEnable()
		{
			this.RefreshToggle();
		}

		private void RefreshToggle()
		{
			if (this._toggle == null)
			{
				return;
			}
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
			this._toggle.isOn = audioManager2.IsMusicOn;
		}
	}
}
