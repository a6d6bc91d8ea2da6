/*
 * Camera heuristic that weights robots by whether the focused participant's user-interactable
 * skill would hit them, based on an active target search. All weights are first reset to zero.
 * Each robot then gains the pre-phase weight if it is among the pre-phase targets and the
 * primary-phase weight if it is among the primary targets.
 */
using System;
using System.Linq;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FocusUserSkillTargetBattleCameraHeuristic : BattleCameraHeuristicBase
    {
        [Serializable]
        public class FocusUserSkillTargetConfig : ConfigBase
        {
            [SerializeField, Range(0, 1)]
            float _prePhaseTargetsWeight = 1f;
            [SerializeField, Range(0, 1)]
            float _primaryPhaseTargetsWeight = 1f;

            public float PrePhaseTargetsWeight => _prePhaseTargetsWeight;

            public float PrimaryPhaseTargetsWeight => _primaryPhaseTargetsWeight;
        }

        public FocusUserSkillTargetConfig config;

        public string Name => "FocusUserSkillTarget";

        public IBattleCameraHeuristicConfig Config => config;

        public float[] ComputeWeights(bool[] livings, BattleParticipant focus)
        {
            // The reset happens before any early return, so a missing skill or a failed search
            // yields all zeros rather than the previous call's values.
            for (int i = 0; i < _robots.Length; i++)
            {
                _weights[i] = 0;
            }

            ITargetingComponent targetingComponent = focus?.GetComponent<ITargetingComponent>();
            Domain.Battle.Skills.Skill skill = focus?.userInteractableSkill;
            if (targetingComponent == null
                || skill == null
                || !targetingComponent.GetTargets(skill, out var preTargets,
                    out var primaryTargets, true))
            {
                return _weights;
            }

            for (int i = 0; i < _robots.Length; i++)
            {
                BattleParticipant robot = _robots[i];

                if (!livings[i] || robot == null)
                {
                    _weights[i] = 0;
                }

                // The two weights add up. With the default config a robot in both lists gets 2,
                // outside the 0 to 1 range of each single weight.
                if (preTargets != null && preTargets.Contains(robot))
                {
                    _weights[i] += config.PrePhaseTargetsWeight;
                }

                if (primaryTargets != null && primaryTargets.Contains(robot))
                {
                    _weights[i] += config.PrimaryPhaseTargetsWeight;
                }
            }

            return _weights;
        }
    }
}
