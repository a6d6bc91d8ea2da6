/*
 * Behavior tree task that sorts robots by squared distance from its own body and splits them into
 * those whose skill effect mask matches a configured flag set and those whose mask does not. It
 * then writes the nearest robot of the preferred group to the shared target. Without invert the
 * matching group is preferred; with invert the non-matching one is. When the preferred group is
 * empty, the nearest robot of the other group is used, so a non-empty list always yields a target.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.ObjectDrawers;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle.Skills;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Chooses closest robot that has skills of the specified type(s)
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Chooses closest robot that has skills of the specified type(s)")]
    public class ChooseRobotBySkills : RobotAction
    {
        private enum Comparison
        {
            Or,
            And
        }

        [Tooltip("List of robots to choose from")]
        public SharedRobotList robotList;
        [Tooltip("Targetted robot")]
        [RequiredField]
        public SharedRobot targetOutput;
        /// <summary>
        /// Held as an int bit mask so that several SkillEffectFlags can be combined in the
        /// inspector.
        /// </summary>
        [Tooltip("One or multiple skill effects to check")]
        [EnumFlags(typeof(SkillEffectFlags))]
        [SerializeField]
        private SharedInt _skillEffect;
        [Tooltip("Comparison type to be used. Or: check if the robot has a skill with any of the skill effects, And: check if the robot has all skill effects contained in his skills.")]
        [SerializeField]
        private Comparison _comparison;
        [Tooltip("Prevent robot from choosing itself.")]
        public bool excludeSelf = true;
        [SerializeField]
        [Tooltip("Select from robots that DON'T ")]
        private bool _invert;
        
        private IBodyComponent _body;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            // Neither branch changes the order of the shared list, because the sort below builds a
            // new list.
            var hostileRobots = excludeSelf
                ? robotList.Value.Where(r => r != Participant).ToList()
                : robotList.Value;

            if (hostileRobots.Count() == 0)
            {
                targetOutput.Value = null;
                return TaskStatus.Success; // No need to fail, just invalidate the target
            }
            
            // Order them by closest
            hostileRobots = hostileRobots.OrderBy(r =>
            {
                var bodyComponent = r.GetComponent<IBodyComponent>();

                // Robots without a body get infinite distance and sort to the end of both groups.
                return bodyComponent == null ? float.PositiveInfinity : (bodyComponent.Origin - _body.Origin).sqrMagnitude;
            }).ToList();
            
            // Both lists are filled in distance order, so element 0 of each is its nearest robot.
            var robotsWithSkills = new List<BattleParticipant>();
            var robotIterator = new List<BattleParticipant>();
            foreach (var r in hostileRobots)
            {
                switch (_comparison)
                {
                    case Comparison.Or:
                        // Or matches on any shared bit: a mask of 0b101 against flags 0b011 gives
                        // 0b001, which is a match.
                        if (((int)r.skillEffectMask & _skillEffect.Value) != 0)
                        {
                            robotsWithSkills.Add(r);
                        }
                        else
                        {
                            robotIterator.Add(r);
                        }
                        break;
                    case Comparison.And:
                        // And needs every flag bit: the same 0b101 against 0b011 gives 0b001, not
                        // 0b011, so there is no match. With flags 0, every robot matches And and
                        // none matches Or.
                        if (((int)r.skillEffectMask & _skillEffect.Value) == _skillEffect.Value)
                        {
                            robotsWithSkills.Add(r);
                        }
                        else
                        {
                            robotIterator.Add(r);
                        }
                        break;
                    default:
                        // An unknown comparison value fails the task and leaves the target
                        // unchanged.
                        return TaskStatus.Failure;
                }
            }
            
            // When we don't invert then choose robots with our skills first
            if (!_invert)
            {
                if (robotsWithSkills.Count > 0)
                {
                    targetOutput.Value = robotsWithSkills[0];
                }
                else
                {
                    // The list was not empty, so if no robot matched, all of them are in
                    // robotIterator and index 0 exists.
                    targetOutput.Value = robotIterator[0];
                }
            }
            // When we invert then choose robots without our skills
            else if (_invert)
            {
                if (robotIterator.Count > 0)
                {
                    targetOutput.Value = robotIterator[0];
                }
                else
                {
                    targetOutput.Value = robotsWithSkills[0];
                }
            }

            return TaskStatus.Success;
        }

        public override void OnReset() {}
    }
}
