/*
 * Builds the robot's picture of the battle from its targeting component. It saves all allies and
 * the visible enemies, the centre of gravity of each team and the vector between them, and a list
 * of enemies to target. Enemies under an active CrossFire effect take priority, then visible
 * enemies whose taunt reaches this robot; otherwise every visible enemy is targetable. The task
 * always succeeds and rewrites every output on each update.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.Skills;
using System.Collections.Generic;
using System.Linq;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{

    [TaskCategory("Robot")]
    [TaskDescription("Saves list of known living allies, and visible living enemies, and the Center of Gravity for both teams.")]
    public class GetOtherRobots : RobotAction
    {
        [TooltipAttribute("Location of friendly team's center of gravity.")]
        public SharedVector3 allyCoGOutput;
        [TooltipAttribute("Location of enemy team's center of gravity.")]
        public SharedVector3 enemyCoGOutput;

        [RequiredField]
        [TooltipAttribute("Direction from Ally CoG to Enemy CoG.")]
        public SharedVector3 battleVectorOutput;

        [RequiredField]
        [TooltipAttribute("List of Friendly robots to save")]
        public SharedRobotList alliesOutput;

        [RequiredField]
        [TooltipAttribute("Where to save list of enemy robots that can be seen")]
        public SharedRobotList visibleEnemiesOutput;

        [RequiredField]
        [TooltipAttribute("Where to save list of enemy robots that can be targeted")]
        public SharedRobotList targetableEnemiesOutput;

        private IBodyComponent _body;
        private ITargetingComponent _targeting;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
            _targeting = Participant.GetComponent<ITargetingComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            List<BattleParticipant> taunters = new List<BattleParticipant>();
            List<BattleParticipant> blitzers = new List<BattleParticipant>();

            // ToList builds new lists, so later changes to the targeting component's collections
            // do not alter the saved ones.
            alliesOutput.Value = _targeting.AllAllies.ToList();

            visibleEnemiesOutput.Value = _targeting.VisibleEnemies.ToList();

            // Iterates all enemies, not only visible ones, so a CrossFire enemy becomes a blitzer
            // even when it cannot be seen.
            foreach (BattleParticipant enemy in _targeting.AllEnemies)
            {
                ISkillEffectManager skillEffectManager = enemy.GetComponent<ISkillEffectManager>();
                if (skillEffectManager != null)
                {
                    int n = skillEffectManager.CountActive(SkillEffectFlags.CrossFire);
                    if (n > 0)
                    {
                        blitzers.Add(enemy);
                        continue;
                    }
                }

                // Taunting only counts for enemies this robot can see.
                if (!visibleEnemiesOutput.Value.Contains(enemy))
                {
                    continue;
                }

                IBodyComponent body = enemy.GetComponent<IBodyComponent>();
                if (body == null)
                {
                    continue;
                }

                // Squared distance is compared directly with TauntRadius2, so that value acts as a
                // squared radius: with 25, an enemy 4 units away (16) is a taunter and one 6 units
                // away (36) is not.
                float distanceToEnemy = (body.Origin - _body.Origin).sqrMagnitude;

                if (enemy.IsTaunted && enemy.TauntRadius2 >= distanceToEnemy)
                {
                    taunters.Add(enemy);
                    continue;
                }
            }

            Vector3 ally = GetCenterOfGravity(alliesOutput.Value);
            // The enemy centre uses all enemies, visible or not, while the ally centre uses the
            // saved ally list.
            Vector3 enemy2 = GetCenterOfGravity(_targeting.AllEnemies);
           
            Vector3 battleVec = enemy2 - ally;
    
            allyCoGOutput.Value = ally;
            enemyCoGOutput.Value = enemy2;
            battleVectorOutput.Value = battleVec;

            // Blitzers override taunters, which override plain visibility; in the last case both
            // shared variables refer to the same list instance.
            if (blitzers.Count > 0)
            {
                targetableEnemiesOutput.Value = blitzers;
            }
            else if (taunters.Count > 0)
            {
                targetableEnemiesOutput.Value = taunters;
            }
            else
            {
                targetableEnemiesOutput.Value = visibleEnemiesOutput.Value;
            }
            
            return TaskStatus.Success;
        }

        /// <summary>
        /// Averages the x and z of each body's CenterOfMass with y fixed at 0; robots without a
        /// body are skipped, and an empty set gives Vector3.zero. For bodies at (0,y,0) and (4,y,2)
        /// the result is (2,0,1).
        /// </summary>
        private Vector3 GetCenterOfGravity(IEnumerable<BattleParticipant> robots)
        {
            float x = 0;
            float z = 0;
            float count = 0;

            foreach (var robot in robots)
            {
                IBodyComponent body = robot.GetComponent<IBodyComponent>();

                if (body == null)
                {
                    continue;
                }

                count += 1.0f;
                x += body.CenterOfMass.x;
                z += body.CenterOfMass.z;
            }

            if (count > 0)
            {
                return new Vector3(x / count, 0, z / count);
            }

            return Vector3.zero;
        }

        public override void OnReset()
        {

        }
    }
}
