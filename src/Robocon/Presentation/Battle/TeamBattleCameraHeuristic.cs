/*
 * Gives each robot slot a camera weight by side. With a focus, robots sharing the focus's TeamID
 * get AllyWeight and the rest get OpponentWeight; without a focus, IsPlayerRobot decides which
 * side counts as ally. Dead or empty slots get zero.
 */
using System;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    /// <summary>
    /// Camera weights by team: the allies of the focus (the player's robots when nothing is
    /// focused) get one weight, their opponents another; dead robots get zero.
    /// </summary>
    public class TeamBattleCameraHeuristic : BattleCameraHeuristicBase, IBattleCameraHeuristic
    {
        [Serializable]
        public class TeamConfig : ConfigBase
        {
            [SerializeField, Range(0f, 1f)]
            float _allyWeight = 1f;
            [SerializeField, Range(0f, 1f)]
            float _opponentWeight = 1f;

            public float AllyWeight { get { return _allyWeight; } }

            public float OpponentWeight { get { return _opponentWeight; } }
        }

        private readonly TeamConfig _config;

        public TeamBattleCameraHeuristic(TeamConfig config)
        {
            // A null config sets both weights to 1, so every living robot counts the same.
            _config = config ?? new TeamConfig();
        }

        public string Name { get { return "Team"; } }

        public IBattleCameraHeuristicConfig Config { get { return _config; } }

        public float[] ComputeWeights(bool[] livings, IBattleParticipant focus)
        {
            // Writes into the shared _weights array and returns it, so the values change on the
            // next call. livings must cover every index of _robots.
            for (int i = 0; i < _robots.Length; i++)
            {
                IBattleParticipant robot = _robots[i];
                if (!livings[i] || robot == null)
                {
                    _weights[i] = 0f;
                    continue;
                }

                // Example: a focus on team 2, robots of teams 1, 2 and 2, ally weight 1 and
                // opponent weight 0.5 give 0.5, 1 and 1.
                bool ally = focus != null ? robot.TeamID == focus.TeamID : robot.IsPlayerRobot;
                _weights[i] = ally ? _config.AllyWeight : _config.OpponentWeight;
            }
            return _weights;
        }
    }
}
