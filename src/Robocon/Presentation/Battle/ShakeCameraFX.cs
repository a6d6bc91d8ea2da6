/*
 * Starts a shake on the camera's CameraShake component, with an intensity taken from the model.
 * IsRunning is always false, so the base play loop ends in the same step the shake begins, and the
 * pause, unpause and stop hooks do nothing.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class ShakeCameraFX : CameraFXBase
    {
        [SerializeField] private float _defaultIntensity = 0.1f;

        [Inspect] protected override bool IsRunning => false;

        private float _intensity;
        private CameraShake _cameraShake;

        protected override void SetupPrimitive()
        {
            // Without a CameraShake, _intensity keeps its previous value and PlayPrimitive does
            // nothing.
            _cameraShake = Camera.GetComponent<CameraShake>();
            if (_cameraShake == null)
            {
                return;
            }

            // An int model is read in thousandths, so 250 gives 0.25, and a float model is used as
            // is. An AnimationEvent uses a positive intParameter the same way. Any other model, or
            // a non-positive event parameter, uses _defaultIntensity.
            if (Model is int)
            {
                _intensity = (int) Model / 1000f;
            }
            else if (Model is float)
            {
                _intensity = (float) Model;
            }
            else if (Model is AnimationEvent animationEvent)
            {
                _intensity = animationEvent.intParameter > 0 ? animationEvent.intParameter / 1000f : _defaultIntensity;
            }
            else
            {
                _intensity = _defaultIntensity;
            }
        }

        protected override void PlayPrimitive()
        {
            if (_cameraShake != null)
            {
                _cameraShake.BeginCameraShake(_intensity);
            }
        }

        protected override void PausePrimitive()
        {
        }

        protected override void UnPausePrimitive()
        {
        }

        protected override void StopPrimitive()
        {
        }
    }
}
