/*
 * Keeps the camera rig on every robot still in play. Each tick it collects the positions of
 * participants that are alive and placed, gives each a weight of 1, and moves the rig toward the
 * framing BattleCameraFraming.Frame computes. Setup stores the battle and resets the rig to its
 * default pose. Teardown clears the battle, so later ticks return at once.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Keeps every living robot of the battle in view, each counting the same.
    /// </summary>
    public class ShowAllRobotsBattleCameraStrategy : BattleCameraStrategyBase
    {
        private readonly BattleCameraFraming _framing;
        private Domain.Battle.Battle _battle;
        private readonly List<Vector3> _points = new List<Vector3>();
        private readonly List<float> _weights = new List<float>();

        public ShowAllRobotsBattleCameraStrategy(Transform rig) : base(rig)
        {
            _framing = new BattleCameraFraming(rig);
        }

        public override void Setup(Domain.Battle.Battle battle)
        {
            _battle = battle;
            _framing.Reset(Config, _defaultPosition, _defaultRotation);
        }

        public override void Tick(float deltaTime)
        {
            if (_battle == null)
            {
                return;
            }

            // The lists are reused across ticks, so they must be cleared first or positions from
            // earlier frames would stay in the framing.
            _points.Clear();
            _weights.Clear();
            foreach (IBattleParticipant participant in BattleCameraFraming.Participants(_battle))
            {
                Vector3? position = BattleCameraFraming.PositionOf(participant);
                // Participants without a position are skipped just like dead ones, so they never
                // pull the camera toward an undefined point.
                if (participant.IsDead || !position.HasValue)
                {
                    continue;
                }
                _points.Add(position.Value);
                _weights.Add(1f);
            }

            Vector3 center;
            float radius;
            // When Frame reports false, for example when no robot was collected, the rig stays
            // where it is this tick.
            if (BattleCameraFraming.Frame(_points, _weights, out center, out radius))
            {
                _framing.MoveTo(Config, center, radius, deltaTime);
            }
        }

        public override void Teardown()
        {
            _battle = null;
        }
    }
}
