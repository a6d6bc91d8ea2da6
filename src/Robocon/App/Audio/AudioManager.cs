/*
 * Central audio control: it maps mixer groups onto registered mixers, applies mixer snapshots for
 * the current audio state, drives four background-music queues, plays one-shot sounds through a
 * single source, and keeps the music and SFX mute flags in PlayerPrefs. Awake builds the mixer and
 * state indexes and applies the default state's snapshots. Start then restores the saved mute
 * flags and fades to the master default snapshot. States are pushed and popped on a stack.
 * Changing State re-applies snapshots only when the value actually differs.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using BridaFen.DiagnosticModule;
using System.Linq;

namespace BridaFen.Robocon.App.Audio
{
	public class AudioManager : MonoBehaviour, IInspectable
	{
		[SerializeField]
		private AudioClipRepository _audioClipRepository;

		[SerializeField, UnityEngine.Serialization.FormerlySerializedAs("gameAudioMixer")]
		private AudioMixer _masterMixer;

		[SerializeField]
		private AudioMixer[] _mixers;
		/// <summary>
		/// Registered mixers keyed by asset name, case-insensitive; it is built in Awake, so
		/// RemapChannel needs Awake to have run.
		/// </summary>
		private Dictionary<string, AudioMixer> _mixerIndex;

		/// <summary>
		/// The master mixer default snapshot transition time.
		/// </summary>
		[SerializeField]
		private float _masterDefaultSnapshotTransitionTime = 1f;

		[SerializeField]
		private AudioMixerSnapshot _masterDefaultSnapshot;

		[SerializeField]
		private AudioClip _defaultFrontendBGM;

		[SerializeField]
		private AudioQueue _frontendBGMQueue;

		[SerializeField]
		private AudioClip _defaultCampainBGM;

		[SerializeField]
		private AudioQueue _campainBGMQueue;

		[SerializeField]
		private AudioClip _defaultWaveBGM;

		[SerializeField]
		private AudioQueue _waveBGMQueue;

		[SerializeField]
		private AudioClip _defaultBossBGM;

		[SerializeField]
		private AudioQueue _bossBGMQueue;

		[SerializeField, UnityEngine.Serialization.FormerlySerializedAs("sfx")]
		private AudioSource _clickAudioSource;

		[SerializeField, UnityEngine.Serialization.FormerlySerializedAs("commonButtonTap")]
		private AudioClip _clickAudioClip;

		[SerializeField]
		private AudioClip _textTypingAudioClip;

		/// <summary>
		/// Both flags start as on and stay that way unless Start finds a saved value.
		/// </summary>
		private bool _isMusicOn = true;

		private bool _isSFXOn = true;

		[SerializeField]
		private AudioState[] _states;
		/// <summary>
		/// Keyed by AudioState.type; two serialized entries with the same type make ToDictionary
		/// throw in Awake.
		/// </summary>
		private Dictionary<AudioStateType, AudioState> _stateIndex;

		public bool IsMusicOn
		{
			get { return _isMusicOn; }
		}
		public bool IsSFXOn
		{
			get { return _isSFXOn; }
		}

		/// <summary>
		/// Stack of states queried to determine the current state
		/// </summary>
		private Stack<AudioStateType> _stateStack = new Stack<AudioStateType>();

		/// <summary>
		/// Handle of the pending coroutine that restores the default clip after a play-once clip,
		/// or null when none is pending.
		/// </summary>
		private Coroutine _defaultBGM;

		[SerializeField]
		private AudioStateType _defaultState;

		private void Awake()
		{
			// Null mixer slots are skipped. Two mixers whose names differ only in case would
			// collide and throw.
			_mixerIndex = _mixers.Where(m => m != null).ToDictionary(m => m.name, m => m, System.StringComparer.OrdinalIgnoreCase);

			// Assigned to the field rather than through State, because the setter returns early
			// when the value is unchanged. The explicit refresh below applies the default state's
			// snapshots unconditionally.
			_state = _defaultState;

			_stateIndex = _states != null
				? _states.ToDictionary(s => s.type, s => s)
				: new Dictionary<AudioStateType, AudioState>();

			RefreshAudioState();
		}

		/// <summary>
		/// Searches the master mixer only, whatever is registered in _mixers.
		/// </summary>
		public AudioMixerSnapshot GetSnapshot(string name)
		{
			return _masterMixer.FindSnapshot(name);
		}

		/// <summary>
		/// Maps a group from any mixer asset to the group with the same name in the registered
		/// mixer of the same name. A null group, or a group without a mixer, yields null.
		/// </summary>
		public AudioMixerGroup RemapChannel(AudioMixerGroup channel)
		{
			if (channel == null)
			{
				return null;
			}

			if (channel.audioMixer == null)
			{
				return null;
			}

			return RemapChannel(channel.audioMixer.name, channel.name);
		}

		/// <summary>
		/// Returns the first group FindMatchingGroups finds for channelPath in the named mixer. An
		/// empty name or path, an unregistered mixer, or no match all give null.
		/// </summary>
		public AudioMixerGroup RemapChannel(string mixerName, string channelPath)
		{
			if (string.IsNullOrEmpty(mixerName) || string.IsNullOrEmpty(channelPath))
			{
				return null;
			}

			AudioMixer mixer;
			if (!_mixerIndex.TryGetValue(mixerName, out mixer) || mixer == null)
			{
				return null;
			}

			var groups = mixer.FindMatchingGroups(channelPath);
			if (!groups.Any())
			{
				return null;
			}

			return groups.FirstOrDefault();
		}

		#region Debug & State
		/// <summary>
		/// Inspector context-menu shortcuts that push states for testing.
		/// </summary>
		[ContextMenu("Push Frontend State")]
		private void PushFrontend()
		{
			this.PushState(AudioStateType.Frontend);
		}
		[ContextMenu("Push Frontend Campaing State")]
		private void PushFrontendCampaing()
		{
			this.PushState(AudioStateType.FrontendCampain);
		}
		[ContextMenu("Push Battle Wave State")]
		private void PushBattleWave()
		{
			this.PushState(AudioStateType.BattleWave);
		}
		[ContextMenu("Push Battle Boss State")]
		private void PushBattleBoss()
		{
			this.PushState(AudioStateType.BattleBoss);
		}

		/// <summary>
		/// The pushed state becomes current. Pushing the state that is already current adds a stack
		/// entry but leaves the snapshots alone.
		/// </summary>
		public void PushState(AudioStateType state, bool resetClip = false)
		{
			_stateStack.Push(state);
			State = state;
		}

		[ContextMenu("Pop State")]
		public void PopState()
		{
			if (_stateStack.Count > 0)
			{
				_stateStack.Pop();
			}

			// After a pop, the new top becomes current. An empty stack falls back to the enum's
			// default value. Example: push Frontend, push BattleBoss, pop; State returns to
			// Frontend and its snapshots are applied.
			State = _stateStack.Count > 0 ? _stateStack.Peek() : default(AudioStateType);
		}
		#endregion

		#region Lifecycle & State

		/// <summary>
		/// Current state of the game
		/// </summary>
		[Inspect]
		private AudioStateType _state;
		public AudioStateType State
		{
			get { return _state; }
			// Only the stack methods change State. Equal values return early so the snapshot
			// transitions are not restarted.
			private set
			{
				if(_state == value)
				{
					return;
				}
				_state = value;
				RefreshAudioState();
			}
		}

		/// <summary>
		/// Handles the state of the game
		/// </summary>
		private void RefreshAudioState()
		{
			AudioState state;

			// A state with no AudioState entry changes nothing. Otherwise every listed snapshot
			// starts its own transition with its own time.
			if (_stateIndex.TryGetValue(_state, out state))
			{
				foreach (var mixerState in state.mixerStates)
				{
					mixerState.snapshot.TransitionTo(mixerState.transitionTime);
				}
			}
		}
		#endregion

		/// <summary>
		/// Each queue pauses or resumes only its currently active source.
		/// </summary>
		public void PauseBGM()
		{
			_frontendBGMQueue.Pause();
			_campainBGMQueue.Pause();
			_waveBGMQueue.Pause();
			_bossBGMQueue.Pause();
		}

		public void UnPauseBGM()
		{
			_frontendBGMQueue.UnPause();
			_campainBGMQueue.UnPause();
			_waveBGMQueue.UnPause();
			_bossBGMQueue.UnPause();
		}

		public void SetFrontendBGMClipPosition(float position)
		{
			_frontendBGMQueue.SetClipPosition(position);
		}

		public void EnqueueFrontendBGM(string clip, float transitionTime = 0)
		{
			EnqueueFrontendBGM(this._audioClipRepository.Get(clip), transitionTime);
		}

		/// <summary>
		/// A null clip, for example a failed repository lookup in the string overload, falls back
		/// to the default frontend clip.
		/// </summary>
		public void EnqueueFrontendBGM(AudioClip clip, float transitionTime = 0)
		{
			_frontendBGMQueue.Enqueue(clip ?? _defaultFrontendBGM, transitionTime);
		}

		public void SetCampainBGMClipPosition(float position)
		{
			_campainBGMQueue.SetClipPosition(position);
		}

		public void EnqueueCampainBGM(string clip, float transitionTime = 0)
		{
			EnqueueCampainBGM(this._audioClipRepository.Get(clip), transitionTime);
		}

		public void EnqueueCampainBGM(AudioClip clip, float transitionTime = 0)
		{
			_campainBGMQueue.Enqueue(clip ?? _defaultCampainBGM, transitionTime);
		}

		/// <summary>
		/// Only Frontend and FrontendCampain have their own queue here; every other state, battle
		/// states included, uses the frontend queue.
		/// </summary>
		private AudioQueue GetQueue(AudioStateType state)
		{
			switch (state)
			{
				case AudioStateType.Frontend:
					return _frontendBGMQueue;
				case AudioStateType.FrontendCampain:
					return _campainBGMQueue;
				default:
					return _frontendBGMQueue;
			}
		}

		/// <summary>
		/// Follows the same mapping as GetQueue, so a state and its default clip always target the
		/// same queue.
		/// </summary>
		private AudioClip GetDefaultClip(AudioStateType state)
		{
			switch (state)
			{
				case AudioStateType.Frontend:
					return _defaultFrontendBGM;
				case AudioStateType.FrontendCampain:
					return _defaultCampainBGM;
				default:
					return _defaultFrontendBGM;
			}
		}

		public void EnqueuePlayOnceBGM(string stringclip, float transitionTime = 0)
		{
			EnqueuePlayOnceBGM(this._audioClipRepository.Get(stringclip), transitionTime);
		}

		/// <summary>
		/// With a null clip, the current state's queue switches to its default clip at once, with
		/// no fade. Otherwise the switch is forced even if the clip is already playing, a pending
		/// restore is cancelled when the enqueue reports success, and a new restore is scheduled
		/// after clip.length seconds. Example: a 12-second jingle in Frontend state returns to
		/// _defaultFrontendBGM after 12 s.
		/// </summary>
		public void EnqueuePlayOnceBGM(AudioClip clip, float transitionTime = 0)
		{
			var queue = GetQueue(this.State);
			if(clip == null)
			{
				queue.Enqueue(GetDefaultClip(this.State), 0);
				return;
			}

			var enqueued = queue.Enqueue(clip, transitionTime, force: true);

			if(enqueued && _defaultBGM != null)
				this.StopCoroutine(_defaultBGM);

			_defaultBGM = this.StartCoroutine(PlayDefaultBGMAfterSeconds(clip.length, queue));
		}

		/// <summary>
		/// WaitForSeconds counts scaled time. The queue is the one captured when the restore was
		/// scheduled, but the default clip is chosen from State at the moment it fires.
		/// </summary>
		IEnumerator<WaitForSeconds> PlayDefaultBGMAfterSeconds(float seconds, AudioQueue q)
		{
			yield return new WaitForSeconds(seconds);

			q.Enqueue(GetDefaultClip(State), 0);

			_defaultBGM = null;
		}

		public void SetWaveBGMClipPosition(float position)
		{
			_waveBGMQueue.SetClipPosition(position);
		}

		public void EnqueueWaveBGM(string clip, float transitionTime = 0)
		{
			EnqueueWaveBGM(this._audioClipRepository.Get(clip), transitionTime);
		}

		public void EnqueueWaveBGM(AudioClip clip, float transitionTime = 0)
		{
			_waveBGMQueue.Enqueue(clip ?? _defaultWaveBGM, transitionTime);
		}

		public void SetBossBGMClipPosition(float position)
		{
			_bossBGMQueue.SetClipPosition(position);
		}

		public void EnqueueBossBGM(string clip, float transitionTime = 0)
		{
			EnqueueBossBGM(this._audioClipRepository.Get(clip), transitionTime);
		}

		public void EnqueueBossBGM(AudioClip clip, float transitionTime = 0)
		{
			_bossBGMQueue.Enqueue(clip ?? _defaultBossBGM, transitionTime);
		}

		/// <summary>
		/// Absent keys leave the flags on and the mixer untouched. A stored 1 means on; any other
		/// stored value means off.
		/// </summary>
		private void Start()
		{
			// Set mute/unmute status
			if (PlayerPrefs.HasKey("Music"))
			{
				if (PlayerPrefs.GetInt("Music") == 1)
				{
					UnMuteBGM();
				}
				else
				{
					MuteBGM();
				}
			}
			if (PlayerPrefs.HasKey("SFX"))
			{
				if (PlayerPrefs.GetInt("SFX") == 1)
				{
					UnMuteSFX();
				}
				else
				{
					MuteSFX();
				}
			}

			_masterDefaultSnapshot.TransitionTo(_masterDefaultSnapshotTransitionTime);
		}

		public void MuteBGM()
		{
			_isMusicOn = false;
			// -80 dB on the exposed MusicVolume parameter is the mixer's floor, effectively
			// silence. The PlayerPrefs change is flushed to disk in OnDestroy.
			_masterMixer.SetFloat("MusicVolume", -80f);
			PlayerPrefs.SetInt("Music", 0);
		}

		public void UnMuteBGM()
		{
			_isMusicOn = true;
			// 0 dB leaves the music group unattenuated.
			_masterMixer.SetFloat("MusicVolume", 0f);
			PlayerPrefs.SetInt("Music", 1);
		}

		public void SetMusicOn(bool music)
		{
			if (music)
			{
				UnMuteBGM();
			}
			else
			{
				MuteBGM();
			}
		}

		public void MuteSFX()
		{
			_isSFXOn = false;
			// Works like MuteBGM but uses the SFXVolume parameter and the SFX key.
			_masterMixer.SetFloat("SFXVolume", -80f);
			PlayerPrefs.SetInt("SFX", 0);
		}

		public void UnMuteSFX()
		{
			_isSFXOn = true;
			_masterMixer.SetFloat("SFXVolume", 0f);
			PlayerPrefs.SetInt("SFX", 1);
		}

		public void SetSFXOn(bool on)
		{
			if (on)
			{
				UnMuteSFX();
			}
			else
			{
				MuteSFX();
			}
		}

		public void OnCommonButtonTap()
		{
			// All one-shot sounds share this one source. PlayOneShot layers them instead of
			// cutting earlier ones off.
			_clickAudioSource.PlayOneShot(_clickAudioClip);
		}

		public void OnTextTyping()
		{
			// Typing sounds play at a quarter of the source's volume.
			_clickAudioSource.PlayOneShot(_textTypingAudioClip, 0.25f);
		}

		public void PlaySFX(string sfx)
		{
			// The clip comes from the repository by key.
			var clip = _audioClipRepository.Get(sfx);
			_clickAudioSource.PlayOneShot(clip);
		}

		public void PlaySFX(AudioClip clip)
		{
			_clickAudioSource.PlayOneShot(clip);
		}

		private void OnDestroy()
		{
			// Writes the mute flags set during the session to disk.
			PlayerPrefs.Save();
		}
	}
}
