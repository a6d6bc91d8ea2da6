using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// A sports broadcast view: the camera keeps its starting angle and only slides, following the
    /// centre of the living robots (the focus counting double) at the distance that keeps them all
    /// in view.
    /// </summary>
    public class SportViewBattleCameraStrategy : BattleCameraStrategyBase
    {
        private readonly BattleCameraFraming _framing;
        private Domain.Battle.Battle _battle;
        private Vector3 _velocity;
        private readonly List<Vector3> _points = new List<Vector3>();
        private readonly List<float> _weights = new List<float>();

        public SportViewBattleCameraStrategy(Transform rig) : base(rig)
        {
            _framing = new BattleCameraFraming(rig);
        }

        public override void Setup(Domain.Battle.Battle battle)
        {
            _battle = battle;
            _velocity = Vector3.zero;
            _framing.Reset(Config, _defaultPosition, _defaultRotation);
        }

        public override void Tick(float deltaTime)
        {
            if (_battle == null)
            {
                return;
            }

            _points.Clear();
            _weights.Clear();
            foreach (IBattleParticipant participant in BattleCameraFraming.Participants(_battle))
            {
                Vector3? position = BattleCameraFraming.PositionOf(participant);
                if (participant.IsDead || !position.HasValue)
                {
                    continue;
                }
                _points.Add(position.Value);
                _weights.Add(participant == Focus ? 2f : 1f);
            }

            Vector3 center;
            float radius;
            if (!BattleCameraFraming.Frame(_points, _weights, out center, out radius))
            {
                return;
            }

            // The angle stays; the camera stands back along its view from the centre.
            float distance = Mathf.Max(minimumSpace, radius + padding) * axisShiftMultipliers.magnitude;
            Vector3 ideal = center - _rig.forward * distance;
            if (Vector3.Distance(_rig.position, ideal) > movementThreshold)
            {
                _rig.position = Vector3.SmoothDamp(_rig.position, ideal, ref _velocity, smoothTime, maxSpeed, deltaTime);
            }
        }

        public override void Teardown()
        {
            _battle = null;
        }
    }
}
