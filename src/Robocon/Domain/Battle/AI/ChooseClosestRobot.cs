/*
 * Behavior tree task that picks the nearest robot from a shared list and writes it to a shared
 * target. A held target is replaced only by one that is clearly closer. Distances are squared and
 * measured between body origins, and robots without a body sort last.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Gets the closest robot from a list of robots
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Gets the closest robot from a list of robots")]
    public class ChooseClosestRobot : RobotAction
    {
        [Tooltip("List of robots to choose from")]
        public SharedRobotList robotList;
        [Tooltip("Targetted robot")]
        [RequiredField]
        public SharedRobot targetOutput;
        [Tooltip("Prevent robot from choosing itself.")]
        public bool excludeSelf = true;

        private IBodyComponent _body;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            var hostiles = excludeSelf ? robotList.Value.Where(r=>r != Participant) : robotList.Value;
            // Reuses the sequence if it is already an array, otherwise materialises it once so
            // Count and the sort do not run the filter again.
            var robots = hostiles as BattleParticipant[] ?? hostiles.ToArray();

            if (robots.Count() == 0)
            {
                targetOutput.Value = null;
                return TaskStatus.Success; // No need to fail, just invalidate the target
            }

            // Get the closest enemy
            var closestEnemy = robots.OrderBy(r =>
            {
                
                var bodyComponent = r.GetComponent<IBodyComponent>();

                // Squared magnitude keeps the same order as real distance without taking a square
                // root.
                return bodyComponent == null ? float.PositiveInfinity : (bodyComponent.Origin - _body.Origin).sqrMagnitude;
            }).FirstOrDefault();
            
            // Early return if we choose the same one to avoid unnecessary update
            if (closestEnemy == targetOutput.Value || targetOutput.Value == null)
            {
                // Taken directly when nothing is held yet or when the nearest robot is already the
                // current target.
                targetOutput.Value = closestEnemy;
                return TaskStatus.Success;
            }

            var newCombatant = closestEnemy.GetComponent<IBodyComponent>();
            var oldCombatant = targetOutput.Value.GetComponent<IBodyComponent>();

            // If the held target has no body, the new nearest robot replaces it.
            if(oldCombatant == null) {
                targetOutput.Value = closestEnemy;
                return TaskStatus.Success;
            }

            var origin = _body.Origin;
            var newOffset = newCombatant.Origin - origin;
            var newDistance = newOffset.sqrMagnitude;
                        
            var oldOffset = oldCombatant.Origin - origin;
            var oldDistance = oldOffset.sqrMagnitude;
            
            var distanceMargin = oldDistance - newDistance;

            // If the old target's squared distance exceeds the new one's by more than 1, choose new
            if (distanceMargin > 1) {
                targetOutput.Value = closestEnemy;
            }
            
            return TaskStatus.Success;
        }

        public override void OnReset() {}
    }
}
