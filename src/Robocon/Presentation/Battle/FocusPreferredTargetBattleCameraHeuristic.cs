/*
 * Camera heuristic that gives each robot a weight from the focused participant's targeting
 * preferences, taking the values from its serialized config. Entries of _weights line up by index
 * with _robots and with the living array passed in. The same _weights array is overwritten and
 * returned on each call.
 */
using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FocusPreferredTargetBattleCameraHeuristic : BattleCameraHeuristicBase
    {
        [Serializable]
        public class FocusPreferredTargetConfig : ConfigBase
        {
            [SerializeField, Range(0, 1)]
            float _preferredAllyWeight = 1f;
            [SerializeField, Range(0, 1)]
            float _otherAlliesWeight = 0f;
            [SerializeField, Range(0, 1)]
            float _preferredOpponentWeight = 1f;
            [SerializeField, Range(0, 1)]
            float _otherVisibleOpponentsWeight = .1f;
            [SerializeField, Range(0, 1)]
            float _otherInvisibleOpponentsWeight = 0f;

            public float PreferredAllyWeight => _preferredAllyWeight;

            public float OtherAlliesWeight => _otherAlliesWeight;

            public float PreferredOpponentWeight => _preferredOpponentWeight;

            public float OtherVisibleOpponentsWeight => _otherVisibleOpponentsWeight;

            public float OtherInvisibleOpponentsWeight => _otherInvisibleOpponentsWeight;
        }

        public FocusPreferredTargetConfig config;

        public IBattleCameraHeuristicConfig Config => config;

        public string Name => "FocusPreferedTarget";

        public float[] ComputeWeights(bool[] living, BattleParticipant focus)
        {
            ITargetingComponent targetingComponent =
                focus?.GetComponent<ITargetingComponent>();
            // Without a focus, or when the focus has no targeting component, every robot gets
            // weight zero.
            if (targetingComponent == null)
            {
                for (int i = 0; i < _robots.Length; i++)
                {
                    _weights[i] = 0;
                }

                return _weights;
            }

            for (int i = 0; i < _robots.Length; i++)
            {
                BattleParticipant robot = _robots[i];

                // Dead or missing robots get zero whatever their team.
                if (!living[i] || robot == null)
                {
                    _weights[i] = 0;
                    continue;
                }

                // Teammates get the other-allies weight (zero by default) unless they are the
                // preferred ally. This includes the focus itself when it is not its own preferred
                // ally.
                if (robot.Team == focus.Team)
                {
                    _weights[i] = robot == targetingComponent.PreferredAlly
                        ? config.PreferredAllyWeight
                        : config.OtherAlliesWeight;
                    continue;
                }

                if (robot == targetingComponent.PreferredEnemy)
                {
                    _weights[i] = config.PreferredOpponentWeight;
                    continue;
                }

                // The remaining opponents are split by visibility. With the default config a
                // visible non-preferred enemy gets 0.1 and an invisible one gets 0.
                _weights[i] = targetingComponent.VisibleEnemies.Contains(robot)
                    ? config.OtherVisibleOpponentsWeight
                    : config.OtherInvisibleOpponentsWeight;
            }

            return _weights;
        }
    }
}
