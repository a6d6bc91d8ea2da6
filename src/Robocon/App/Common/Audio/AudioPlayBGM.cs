/*
 * Plays a background track from Unity lifecycle events. Each of the four flags lets Awake, Start,
 * OnEnable or OnDisable enqueue the configured BGM on the AudioManager cached from the
 * InstanceService singleton. The flags are independent, so setting several enqueues the track once
 * per matching event.
 */
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Audio;
using UnityEngine;
namespace BridaFen.Robocon.App.Common.Audio
{
	public class AudioPlayBGM : MonoBehaviour
	{
		[SerializeField]
		private bool _awake;

		[SerializeField]
		private bool _start;

		[SerializeField]
		private bool _enable;

		[SerializeField]
		private bool _disable;

		[SerializeField]
		private string _bgmClipName;

		[SerializeField]
		private AudioClip _bgmClip;

		private AudioManager _audioManager;

		private void Awake()
		{
			// Caching here happens before any flagged event, since Awake runs ahead of OnEnable
			// and Start.
			this._audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
			if (this._awake)
			{
				this.PlayBGM();
			}
		}

		private void Start()
		{
			if (this._start)
			{
				this.PlayBGM();
			}
		}

		private void OnEnable()
		{
			if (this._enable)
			{
				this.PlayBGM();
			}
		}

		private void OnDisable()
		{
			if (this._disable)
			{
				this.PlayBGM();
			}
		}

		/// <summary>
		/// An assigned clip takes precedence; the name is used only when no clip is set, and with
		/// neither an error is logged and nothing plays.
		/// </summary>
		private void PlayBGM()
		{
			if (this._bgmClip == null)
			{
				if (string.IsNullOrEmpty(this._bgmClipName))
				{
					Debug.LogErrorFormat("PlayBGM _sfxClip is null or empty", new object[0]);
					return;
				}
				this.PlayBGM(this._bgmClipName);
			}
			else
			{
				this.PlayBGM(this._bgmClip);
			}
		}

		private void PlayBGM(string sfxClip)
		{
			if (this._audioManager == null)
			{
				Debug.LogErrorFormat("PlayBGM _audioManager is null", new object[0]);
				return;
			}
			this._audioManager.EnqueuePlayOnceBGM(sfxClip, 0f);
		}

		private void PlayBGM(AudioClip sfxClip)
		{
			if (this._audioManager == null)
			{
				Debug.LogErrorFormat("PlayBGM _audioManager is null", new object[0]);
				return;
			}
			this._audioManager.EnqueuePlayOnceBGM(sfxClip, 0f);
		}
	}
}
