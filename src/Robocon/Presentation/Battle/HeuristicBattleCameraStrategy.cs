/*
 * Moves the camera rig so it frames robots by combined weight. Each tick it asks the team and
 * focus heuristics for per-robot weights and sums them, each scaled by its heuristic's Weight. It
 * then divides by the highest sum and sends the positions and ratios of living, positively
 * weighted robots to BattleCameraFraming. Setup must run before Tick; until then, and after
 * Teardown, Tick returns at once.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Frames the robots that the heuristics (team and focus) weigh most. Each robot's weight is
    /// the sum of the heuristics' weights, each scaled by its heuristic's own weight; the weights,
    /// taken relative to the highest, are damped through the configuration's ROI curve.
    /// </summary>
    public class HeuristicBattleCameraStrategy : BattleCameraStrategyBase
    {
        private readonly BattleCameraFraming _framing;
        private Domain.Battle.Battle _battle;
        private IBattleCameraHeuristic[] _heuristics = new IBattleCameraHeuristic[0];
        private IBattleParticipant[] _robots = new IBattleParticipant[0];
        private readonly List<Vector3> _points = new List<Vector3>();
        private readonly List<float> _weights = new List<float>();

        public HeuristicBattleCameraStrategy(Transform rig) : base(rig)
        {
            _framing = new BattleCameraFraming(rig);
        }

        public override void Setup(Domain.Battle.Battle battle)
        {
            _battle = battle;
            // Both heuristics are built anew for each battle. A missing Config leaves each
            // heuristic on its own defaults.
            _heuristics = new IBattleCameraHeuristic[]
            {
                new TeamBattleCameraHeuristic(Config != null ? Config.TeamHeuristic : null),
                new FocusRobotBattleCameraHeuristic(Config != null ? Config.FocusRobotHeuristic : null)
            };
            // Emptying _robots makes the first Tick see a change, so the heuristics get their
            // robots there.
            _robots = new IBattleParticipant[0];
            _framing.Reset(Config, _defaultPosition, _defaultRotation);
        }

        public override void Tick(float deltaTime)
        {
            if (_battle == null)
            {
                return;
            }

            // A new wave brings new robots: the heuristics are set up again for them.
            IBattleParticipant[] robots = BattleCameraFraming.Participants(_battle);
            // SequenceEqual compares element by element in order, so the same robots in a new
            // order also count as a change and trigger a fresh setup.
            if (!robots.SequenceEqual(_robots))
            {
                _robots = robots;
                foreach (IBattleCameraHeuristic heuristic in _heuristics)
                {
                    heuristic.Teardown();
                    heuristic.Setup(_robots);
                }
            }

            // A robot counts as living only when it is not dead and has a position. The heuristics
            // rely on this array being index-aligned with _robots.
            bool[] livings = _robots.Select(r => !r.IsDead && BattleCameraFraming.PositionOf(r).HasValue).ToArray();
            float[] total = new float[_robots.Length];
            foreach (IBattleCameraHeuristic heuristic in _heuristics)
            {
                float[] weights = heuristic.ComputeWeights(livings, Focus);
                for (int i = 0; i < total.Length; i++)
                {
                    // Example: a team heuristic with Weight 1 and ally weight 1, plus a focus
                    // heuristic with Weight 2 and focus weight 1, gives the focused robot 1 + 2 =
                    // 3.
                    total[i] += weights[i] * heuristic.Config.Weight;
                }
            }

            // When no sum is above zero, for example when every robot is dead, the camera keeps
            // its last pose and the division below never sees zero.
            float max = total.Length > 0 ? total.Max() : 0f;
            if (max <= 0f)
            {
                return;
            }

            _points.Clear();
            _weights.Clear();
            for (int i = 0; i < _robots.Length; i++)
            {
                if (!livings[i] || total[i] <= 0f)
                {
                    continue;
                }
                _points.Add(BattleCameraFraming.PositionOf(_robots[i]).Value);
                // Example: sums of 3 and 0.75 give ratios 1 and 0.25, which then go through the
                // roiDamping curve. The curve is skipped when it is null.
                _weights.Add(roiDamping != null ? roiDamping.Evaluate(total[i] / max) : total[i] / max);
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
            // Each heuristic is torn down so none keeps the old robots. Setup builds new ones for
            // the next battle.
            foreach (IBattleCameraHeuristic heuristic in _heuristics)
            {
                heuristic.Teardown();
            }
            _battle = null;
        }
    }
}
