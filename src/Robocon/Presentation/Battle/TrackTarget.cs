using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Keeps an effect on its target while enabled: each frame the object is put at the target's
    /// anchor (its centre of mass or its origin) plus the offset it had at setup. An effect shown
    /// on the UI (2D) is put where the world point shows on the UI camera, or on the screen when
    /// there is none.
    /// </summary>
    public class TrackTarget : MonoBehaviour
    {
        [SerializeField]
        private TrackTargetAnchorType _anchorType = TrackTargetAnchorType.CenterOfMass;

        /// <summary>
        /// When set, the object also turns with its target.
        /// </summary>
        [SerializeField]
        private bool _trackRotation;

        private ITrackable _target;
        private Camera _worldCamera;
        private Camera _uiCamera;
        private bool _is2D;
        private Vector3 _offset;
        private Quaternion _rotationOffset = Quaternion.identity;

        public ITrackable Target
        {
            get
            {
                return _target;
            }
        }

        /// <summary>
        /// Puts the object at position and rotation, and remembers where that is from the target
        /// (when there is one), to keep it there while tracking.
        /// </summary>
        public void Setup(Vector3 position, Quaternion rotation, ITrackable target, Camera worldCamera, Camera uiCamera = null, bool is2D = false)
        {
            _target = target;
            _worldCamera = worldCamera;
            _uiCamera = uiCamera;
            _is2D = is2D;

            if (_target != null && _target.IsValid)
            {
                _offset = position - Anchor(_target);
                _rotationOffset = Quaternion.Inverse(_target.Rotation) * rotation;
            }
            else
            {
                _offset = Vector3.zero;
                _rotationOffset = Quaternion.identity;
            }

            Place(position);
            transform.rotation = rotation;
        }

        /// <summary>
        /// Puts the object on the target's anchor and keeps it there. A null world camera means
        /// Camera.main.
        /// </summary>
        public void Setup(ITrackable target, Camera worldCamera = null, Camera uiCamera = null, bool is2D = false)
        {
            _target = target;
            _worldCamera = worldCamera ?? Camera.main;
            _uiCamera = uiCamera;
            _is2D = is2D;
            _offset = Vector3.zero;
            _rotationOffset = Quaternion.identity;

            if (_target != null && _target.IsValid)
            {
                Place(Anchor(_target));
            }
        }

        private void LateUpdate()
        {
            // A target that is gone leaves the object where it was last put.
            if (_target == null || !_target.IsValid)
            {
                return;
            }

            Place(Anchor(_target) + _offset);
            if (_trackRotation)
            {
                transform.rotation = _target.Rotation * _rotationOffset;
            }
        }

        private Vector3 Anchor(ITrackable target)
        {
            return _anchorType == TrackTargetAnchorType.Origin ? target.Origin : target.CenterOfMass;
        }

        private void Place(Vector3 worldPosition)
        {
            if (_is2D && _worldCamera != null)
            {
                // Without a UI camera the UI is an overlay, whose positions are screen points.
                Vector3 screen = _worldCamera.WorldToScreenPoint(worldPosition);
                Vector3 ui = _uiCamera != null ? _uiCamera.ScreenToWorldPoint(screen) : screen;
                transform.position = new Vector3(ui.x, ui.y, transform.position.z);
                return;
            }
            transform.position = worldPosition;
        }
    }
}
