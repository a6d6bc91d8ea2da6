/*
 * Opens the gacha scene. Initialize first looks under this object for the update controller and
 * the model when they are not assigned, then switches to the campaign frontend audio, passes the
 * request's ServerGacha to the model, and asks the controller to update through Reload. If no
 * controller is found, Initialize logs and stops before any audio or model work. OnBack and the
 * back button close the scene only once.
 */
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes.Base;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.App.SceneController
{
    public class GachaSceneController : BaseSceneController<ServerGacha>
    {
        [SerializeField]
        private ServerGachaUpdateController _controller;
        [SerializeField]
        private ServerGachaModel            _model;
        [SerializeField]
        private GameObject                 _showCase;
        [SerializeField]
        private GameObject                 _3DModel;
        /// <summary>
        /// Set by the first OnBack and never cleared here, so later back presses on this instance
        /// do nothing.
        /// </summary>
        bool _close;

        public override void Initialize()
        {
            if (_controller == null)
            {
                _controller = ComponentUtility.FindComponentBottom<ServerGachaUpdateController>(this, true);

                if (_controller == null)
                {
                    Debug.LogError("Could not find Gacha Update Controller");
                    return;
                }
            }
            var audioMana =  (InstanceService.instance.AudioManager).GetComponent<AudioManager>();
            audioMana.EnqueueCampainBGM((AudioClip)null);
            audioMana.PushState(AudioStateType.FrontendCampain, false);
            UpdateModel();
            Reload();
        }

        private void UpdateModel()
        {
            if (_model == null)
            {
                _model = ComponentUtility.FindComponentBottom<ServerGachaModel>(this, true);
                if (_model == null)
                {
                    Debug.LogError("Could not find Gacha Model");
                    return;
                }
            }

            // A missing request leaves whatever the model already held.
            if (_modelData == null)
            {
                return;
            }

            _model.SetModel(_modelData);
        }

        public override void Reload()
        {
            if (_controller == null)
            {
                return;
            }
            _controller.UpdateModel();
        }

        public void OnBack()
        {
            if (_close) return;
            _close = true;
            _showCase.SetActive(false);
            _3DModel.SetActive(false);
            Close();
        }

        /// <summary>
        /// Always reports the press as handled, so the back button only ever runs OnBack here.
        /// </summary>
        public override void HandleBackButton(out bool handled)
        {
            handled = true;
            OnBack();
        }
    }
}
