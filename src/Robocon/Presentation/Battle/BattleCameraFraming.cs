using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// The framing shared by the camera strategies: from weighted points it works out the centre
    /// and radius to keep in view, then moves the rig smoothly to the position that the
    /// configuration's shift multipliers give for that radius, and turns it to look at the centre.
    /// </summary>
    public class BattleCameraFraming
    {
        private readonly Transform _rig;
        private Vector3 _velocity;
        private Vector3? _lastCenter;

        public BattleCameraFraming(Transform rig)
        {
            _rig = rig;
        }

        /// <summary>
        /// The living participants of the battle, in a stable order.
        /// </summary>
        public static IBattleParticipant[] Participants(Domain.Battle.Battle battle)
        {
            if (battle == null)
            {
                return new IBattleParticipant[0];
            }
            return battle.GetParticipants().Where(p => p != null).ToArray();
        }

        /// <summary>
        /// Where a participant stands, or null when it has no body left.
        /// </summary>
        public static Vector3? PositionOf(IBattleParticipant participant)
        {
            if (participant == null)
            {
                return null;
            }
            IBodyComponent body = participant.GetComponent<IBodyComponent>();
            if (body == null || !body.IsValid)
            {
                return null;
            }
            return body.CenterOfMass;
        }

        /// <summary>
        /// The weighted centre of the points, and the radius around it that holds every point with
        /// a weight. False when no point has a weight.
        /// </summary>
        public static bool Frame(IList<Vector3> points, IList<float> weights, out Vector3 center, out float radius)
        {
            center = Vector3.zero;
            radius = 0f;
            float total = 0f;
            for (int i = 0; i < points.Count; i++)
            {
                if (weights[i] <= 0f)
                {
                    continue;
                }
                center += points[i] * weights[i];
                total += weights[i];
            }
            if (total <= 0f)
            {
                return false;
            }
            center /= total;
            for (int i = 0; i < points.Count; i++)
            {
                if (weights[i] > 0f)
                {
                    radius = Mathf.Max(radius, Vector3.Distance(center, points[i]));
                }
            }
            return true;
        }

        /// <summary>
        /// Moves the rig toward the ideal position for a circle of the given radius around center
        /// and turns it to look at the centre. A move below the configuration's threshold is
        /// skipped, so the camera does not jitter.
        /// </summary>
        public void MoveTo(BattleCameraConfiguration config, Vector3 center, float radius, float deltaTime)
        {
            float distance = Mathf.Max(config.MinimumSpace, radius + config.Padding);
            Vector3 shift = config.AxisShiftMultipliers * distance;
            Vector3 lookAt = center + config.LookAtCenterShiftMultipliers * radius;
            Vector3 ideal = lookAt + new Vector3(shift.x, shift.y, -shift.z);

            if (Vector3.Distance(_rig.position, ideal) > config.MovementThreshold)
            {
                _rig.position = Vector3.SmoothDamp(_rig.position, ideal, ref _velocity, config.SmoothTime, config.MaxSpeed, deltaTime);
            }

            LookAt(config, lookAt, radius, deltaTime);
        }

        /// <summary>
        /// A small move of the centre snaps the view to it; a large one (beyond the threshold
        /// times the radius) turns the rig smoothly.
        /// </summary>
        public void LookAt(BattleCameraConfiguration config, Vector3 lookAt, float radius, float deltaTime)
        {
            Vector3 forward = lookAt - _rig.position;
            if (forward.sqrMagnitude <= 0f)
            {
                return;
            }
            Quaternion target = Quaternion.LookRotation(forward);
            bool far = _lastCenter.HasValue && Vector3.Distance(_lastCenter.Value, lookAt) > config.LerpLookAtTreshold * Mathf.Max(radius, 1f);
            _rig.rotation = far ? Quaternion.Slerp(_rig.rotation, target, config.RotationSpeed * deltaTime) : target;
            _lastCenter = lookAt;
        }

        /// <summary>
        /// Puts the rig at the configuration's starting pose (or back at its own default pose).
        /// </summary>
        public void Reset(BattleCameraConfiguration config, Vector3 defaultPosition, Quaternion defaultRotation)
        {
            _velocity = Vector3.zero;
            _lastCenter = null;
            if (config != null && config.UseStartingCamData)
            {
                _rig.position = config.CameraStartingPos;
                _rig.rotation = Quaternion.Euler(config.CameraStartingRot);
            }
            else
            {
                _rig.position = defaultPosition;
                _rig.rotation = defaultRotation;
            }
        }
    }
}
