/*
 * Plays a clip picked from an AudioClipSelector on an AudioSource, routed to the mixer group that
 * the base Setup receives. SFXBase drives the lifecycle and this class supplies the primitives.
 * IsRunning reports the source's isPlaying flag, so the base play loop ends when the clip
 * finishes. When the source or the selector is missing, play, pause, unpause and stop return
 * without acting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class AudioSourceSFX : SFXBase
    {
        [SerializeField] private AudioClipSelector _audioClipSelector;
        private AudioClipSelector.Entry _audioClipEntry;

        [SerializeField] [FormerlySerializedAs("_audiosource")]
        private AudioSource _audioSource;

        /// <summary>
        /// This is true only while the source is playing. The base play loop waits
        /// while IsRunning holds.
        /// </summary>
        [Inspect] protected override bool IsRunning => _audioSource != null && _audioSource.isPlaying;

        protected override void Awake()
        {
            base.Awake();
            // Each lookup runs only when nothing was assigned in the inspector, and it searches
            // this object before its children.
            if (_audioSource == null)
            {
                _audioSource = gameObject.GetComponent<AudioSource>();
                if (_audioSource == null) { _audioSource = gameObject.GetComponentInChildren<AudioSource>(); }
            }

            // Without an AudioSource, the selector lookup is skipped and _audioClipSelector keeps
            // whatever was serialized.
            if (_audioSource == null)
            {
                return;
            }

            if (_audioClipSelector == null)
            {
                _audioClipSelector = gameObject.GetComponent<AudioClipSelector>();
                if (_audioClipSelector == null) { _audioClipSelector = gameObject.GetComponentInChildren<AudioClipSelector>(); }
            }

            if (_audioClipSelector == null)
            {
                return;
            }
        }

        protected override void SetupPrimitive()
        {
            _audioSource.outputAudioMixerGroup = Channel;
        }

        /// <summary>
        /// The integer overload of Random.Range excludes the upper bound, so with 4 entries this
        /// returns 0 to 3. With no entries it returns 0, which Select treats as out of range and
        /// maps to the default entry. Count() enumerates the entries on every call.
        /// </summary>
        protected virtual int ChooseAudioSource()
        {
            return Random.Range(0, _audioClipSelector.Entries.Count());
        }

        protected override void PlayPrimitive(float delay)
        {
            if (_audioSource == null || _audioClipSelector == null)
            {
                return;
            }

            // A null entry (no default and an out-of-range index) skips playback. IsRunning then
            // stays false, so the base loop ends in the same step.
            _audioClipEntry = _audioClipSelector.Select(ChooseAudioSource());
            if (_audioClipEntry == null)
            {
                return;
            }

            // The clip is swapped on every play, so each Play can pick a different entry.
            _audioSource.clip = _audioClipEntry.audioClip;
            if (delay > 0)
            {
                _audioSource.PlayDelayed(delay);
            }
            else
            {
                _audioSource.Play();
            }
        }

        protected override void PausePrimitive()
        {
            if (_audioSource == null)
            {
                return;
            }

            _audioSource.Pause();
        }

        protected override void UnPausePrimitive()
        {
            if (_audioSource == null)
            {
                return;
            }

            _audioSource.UnPause();
        }

        protected override void StopPrimitive()
        {
            if (_audioSource == null)
            {
                return;
            }

            _audioSource.Stop();
        }
    }
}
