/*
 * Plays a sound effect through the AudioManager cached in Awake from the InstanceService
 * singleton, either on the lifecycle events whose flags are set or when other code calls a public
 * PlaySFX overload. Each set flag plays the effect once per matching event.
 */
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Audio;
using UnityEngine;
namespace BridaFen.Robocon.App.Common.Audio
{
	public class AudioPlaySFX : MonoBehaviour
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
		private string _sfxClipName;

		[SerializeField]
		private AudioClip _sfxClip;

		private AudioManager _audioManager;

		private void Awake()
		{
			this._audioManager = Singleton<InstanceService>.instance.AudioManager.GetComponent<AudioManager>();
			if (this._awake)
			{
				this.PlaySFX();
			}
		}

		private void Start()
		{
			if (this._start)
			{
				this.PlaySFX();
			}
		}

		private void OnEnable()
		{
			if (this._enable)
			{
				this.PlaySFX();
			}
		}

		private void OnDisable()
		{
			if (this._disable)
			{
				this.PlaySFX();
			}
		}

		/// <summary>
		/// Prefers the assigned clip over the name; with neither, it logs an error and plays
		/// nothing.
		/// </summary>
		public void PlaySFX()
		{
			if (this._sfxClip == null)
			{
				if (string.IsNullOrEmpty(this._sfxClipName))
				{
					Debug.LogErrorFormat("PlaySFX _sfxClip is null or empty", new object[0]);
					return;
				}
				this.PlaySFX(this._sfxClipName);
			}
			else
			{
				this.PlaySFX(this._sfxClip);
			}
		}

		/// <summary>
		/// The overloads ignore the configured clip and play what is passed, and they still need
		/// Awake to have cached the manager.
		/// </summary>
		public void PlaySFX(string sfxClip)
		{
			if (this._audioManager == null)
			{
				Debug.LogErrorFormat("PlaySFX _audioManager is null", new object[0]);
				return;
			}
			this._audioManager.PlaySFX(sfxClip);
		}

		public void PlaySFX(AudioClip sfxClip)
		{
			if (this._audioManager == null)
			{
				Debug.LogErrorFormat("PlaySFX _audioManager is null", new object[0]);
				return;
			}
			this._audioManager.PlaySFX(sfxClip);
		}
	}
}
