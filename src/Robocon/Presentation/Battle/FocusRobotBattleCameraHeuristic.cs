/*
 * Gives each robot slot a camera weight for HeuristicBattleCameraStrategy. The focused robot gets
 * FocusWeight, other living robots get OthersWeight, and dead or empty slots get zero. The
 * strategy calls Setup with the robot list, then calls ComputeWeights every tick and scales the
 * result by this heuristic's own Weight.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Camera weights around the focus: the focused robot gets one weight, the other living robots
    /// another. Without a focus every robot gets zero.
    /// </summary>
    public class FocusRobotBattleCameraHeuristic : BattleCameraHeuristicBase, IBattleCameraHeuristic
    {
        [Serializable]
        public class FocusRobotConfig : ConfigBase
        {
            [SerializeField, Range(0f, 1f)]
            float _focusWeight = 1f;
            [SerializeField, Range(0f, 1f)]
            float _othersWeight = 0f;

            public float FocusWeight { get { return _focusWeight; } }

            public float OthersWeight { get { return _othersWeight; } }
        }

        private readonly FocusRobotConfig _config;

        public FocusRobotBattleCameraHeuristic(FocusRobotConfig config)
        {
            // A null config falls back to the defaults of focus 1 and others 0, so by default only
            // the focused robot draws the camera.
            _config = config ?? new FocusRobotConfig();
        }

        public string Name { get { return "FocusRobot"; } }

        public IBattleCameraHeuristicConfig Config { get { return _config; } }

        public float[] ComputeWeights(bool[] livings, IBattleParticipant focus)
        {
            // Fills the shared _weights array in place and returns that same array, so the caller
            // must read it before the next call. livings must be index-aligned with _robots and at
            // least as long.
            for (int i = 0; i < _robots.Length; i++)
            {
                IBattleParticipant robot = _robots[i];
                // Example with the default config and three living robots: a focus on the second
                // robot gives 0, 1, 0. With no focus the result is 0, 0, 0.
                if (focus == null || !livings[i] || robot == null)
                {
                    _weights[i] = 0f;
                    continue;
                }
                _weights[i] = robot == focus ? _config.FocusWeight : _config.OthersWeight;
            }
            return _weights;
        }
    }
}
