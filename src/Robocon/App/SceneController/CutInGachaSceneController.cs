/*
 * Plays a gacha cut-in animation and then shows the result popup. Initialize resets every
 * animation bool to false and, after _delay seconds, PlayAnimation sets them to true, with the
 * background music paused throughout. OnAnimationEnd resumes the music, then pushes the reveal
 * popup with the request data, or closes the scene when there is no data. Skip runs that end path
 * at once and then sets _skipped, so a later end callback only resumes the music.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;
using UnityEngine;
using UnityEngine.Events;

namespace BridaFen.Robocon.App.SceneController
{
    public class CutInGachaSceneController : BaseSceneController<GachaResultRequestData>
    {
        [SerializeField]
        AnimationParameterSetter[] _setters;
        [SerializeField]
        UnityEvent                 _onPlayAnimation;
        [SerializeField]
        UnityEvent                 _onRestartAnimation;
        [SerializeField]
        UnityEvent                 _onSkipAnimation;
        [SerializeField]
        UnityEvent                 _onFinishedAnimation;
        [SerializeField]
        float                      _delay;

        /// <summary>
        /// Set by Skip and cleared by RestartAnimation, so a replay can reach the result popup
        /// again.
        /// </summary>
        bool _skipped;

        public override void Initialize()
        {
            RestartAnimation();
            // Invoke looks the method up by its string name, so renaming PlayAnimation silently
            // stops the delayed start.
            Invoke("PlayAnimation", _delay);
        }

        public void PlayAnimation()
        {

            var audioMana =  (InstanceService.instance.AudioManager).GetComponent<AudioManager>();
            audioMana.PauseBGM();

            for (var i = 0; i < _setters.Length; ++i)
            {
                // Null entries in the setter array are skipped rather than failing the whole loop.
                if (_setters[i] != null)
                {
                    _setters[i].SetBoolParameter(true);
                }
            }

            if (_onPlayAnimation != null)
            {
                _onPlayAnimation.Invoke();
            }
        }

        public void RestartAnimation()
        {
            var audioMana =  (InstanceService.instance.AudioManager).GetComponent<AudioManager>();
            audioMana.PauseBGM();
            _skipped = false;

            for (var i = 0; i < _setters.Length; ++i)
            {
                if (_setters[i] != null)
                {
                    _setters[i].SetBoolParameter(false);
                }
            }

            if (_onRestartAnimation != null)
            {
                _onRestartAnimation.Invoke();
            }
        }

        public void Skip()
        {
            OnAnimationEnd();

            if (_onSkipAnimation != null)
            {
                _onSkipAnimation.Invoke();
            }

            // This is set only after OnAnimationEnd has run, so the skip itself still pushes the
            // popup, while an end event that arrives later returns early.
            _skipped = true;
        }

        public void OnAnimationEnd()
        {
            var audioMana =  (InstanceService.instance.AudioManager).GetComponent<AudioManager>();
            audioMana.UnPauseBGM();
            if (_skipped)
            {
                return;
            }

            // With no request data there is nothing to reveal, so the scene closes instead of
            // pushing an empty popup.
            if (_modelData == null)
            {
                Close();
                return;
            }

            SingletonUnit<PopupSystemController>.instance.Push(
                new PopupRequestModel<GachaResultRequestData>("Popups/GachaRevealCutIn", _modelData)
            );

            if (_onFinishedAnimation != null)
            {
                _onFinishedAnimation.Invoke();
            }
        }
    }
}
