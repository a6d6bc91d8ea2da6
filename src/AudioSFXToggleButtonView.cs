/*
 * Makes a UI toggle mirror the AudioManager's current SFX flag, re-reading it on Awake, Start and
 * every enable.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.MVP.Common;

public class AudioSFXToggleButtonView : MonoBehaviour
{
	[SerializeField]
	private Toggle _toggle;

	private void Awake()
	{
		RefreshToggle();
	}

	private void Start()
	{
		RefreshToggle();
	}

	private void OnEnable()
	{
		RefreshToggle();
	}

	/// <summary>
	/// Any missing piece (toggle, audio object or AudioManager) leaves the toggle as it is, and a
	/// later lifecycle call tries again.
	/// </summary>
	private void RefreshToggle()
	{
		if (_toggle == null)
			return;

		var manager = BridaFen.Common.Singleton.Singleton<InstanceService>.instance.AudioManager;
		if (manager == null)
			return;

		var am = manager.FindComponentBottom<AudioManager>(true);
		if (am == null)
			return;

		_toggle.isOn = am.IsSFXOn;
	}
}
