/*
 * Chooses camera points from the focus each tick. When a living focus has a position, the strategy
 * frames it together with the nearest living, placed participant of another team, both weighted 1.
 * Otherwise it frames every living, placed participant. The points go to
 * BattleCameraFraming.Frame, and the rig moves only when that succeeds. Setup resets the rig pose
 * and Teardown clears the battle, so Tick then returns at once.
 */
using System.Collections.Generic;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Follows the focus: it frames the focused robot with the nearest living robot of another
    /// team. Without a focus it keeps every living robot in view.
    /// </summary>
    public class VladBattleCameraStrategy : BattleCameraStrategyBase
    {
        private readonly BattleCameraFraming _framing;
        private Domain.Battle.Battle _battle;
        private readonly List<Vector3> _points = new List<Vector3>();
        private readonly List<float> _weights = new List<float>();

        public VladBattleCameraStrategy(Transform rig) : base(rig)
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

            // The lists are reused across ticks and must be cleared, or points from earlier frames
            // would stay in the framing.
            _points.Clear();
            _weights.Clear();

            // A dead focus, or one with no position, leaves focusPosition null and sends Tick to
            // the show-everyone branch.
            Vector3? focusPosition = Focus != null && !Focus.IsDead ? BattleCameraFraming.PositionOf(Focus) : null;
            IBattleParticipant[] participants = BattleCameraFraming.Participants(_battle);
            if (focusPosition.HasValue)
            {
                _points.Add(focusPosition.Value);
                _weights.Add(1f);

                Vector3? nearest = null;
                foreach (IBattleParticipant participant in participants)
                {
                    Vector3? position = BattleCameraFraming.PositionOf(participant);
                    // Every participant on the focus's team, the focus itself included, is
                    // skipped, so only opponents can be chosen.
                    if (participant.IsDead || !position.HasValue || participant.TeamID == Focus.TeamID)
                    {
                        continue;
                    }
                    // Strict less-than keeps the first of several equally distant opponents, in
                    // participant order.
                    if (!nearest.HasValue || Vector3.Distance(focusPosition.Value, position.Value) < Vector3.Distance(focusPosition.Value, nearest.Value))
                    {
                        nearest = position;
                    }
                }
                // With no living opponent left, only the focus is framed, as a single point.
                if (nearest.HasValue)
                {
                    _points.Add(nearest.Value);
                    _weights.Add(1f);
                }
            }
            else
            {
                // Every participant counts the same here, as in ShowAllRobotsBattleCameraStrategy.
                foreach (IBattleParticipant participant in participants)
                {
                    Vector3? position = BattleCameraFraming.PositionOf(participant);
                    if (participant.IsDead || !position.HasValue)
                    {
                        continue;
                    }
                    _points.Add(position.Value);
                    _weights.Add(1f);
                }
            }

            Vector3 center;
            float radius;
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
