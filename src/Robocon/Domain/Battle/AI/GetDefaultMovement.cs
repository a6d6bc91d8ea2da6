/*
 * Picks a point for the robot to run to, one battle vector away from its current position, and
 * writes it to locationTargetOutput, snapped onto the navmesh within 4 units when possible; it
 * always succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Linq;
using BridaFen.Robocon.Domain.Battle.Skills;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Takes Vector to enemy team CoG and calculates a position to run to to approach them.")]
    public class GetDefaultMovement : RobotAction
    {
        [TooltipAttribute("Vector from Ally CoG to enemy CoG")]
        public SharedVector3 battleVector;
        [TooltipAttribute("Position of enemy CoG")]
        public SharedVector3 enemyCoG;

        [TooltipAttribute("Variable to save target location to")]
        public SharedVector3 locationTargetOutput;

        private IBodyComponent _body;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
        }

        public override TaskStatus OnUpdate()
        {
            Vector3 target = (_body.Origin + battleVector.Value);

            Vector3 toAlly = _body.Origin - target;
            Vector3 toEnemy = _body.Origin - enemyCoG.Value;

            // toAlly is minus the battle vector, so a negative dot product means stepping along
            // the battle vector would move away from the enemy centre. For example, battle vector
            // (10,0,0), robot at the origin and enemy CoG at (-5,0,0) give -50, so the robot heads
            // straight for the enemy CoG instead.
            if (Vector3.Dot(toAlly, toEnemy) < 0f)
            {
                target = enemyCoG.Value;
            }

            locationTargetOutput.Value = target;
            Debug.DrawLine(locationTargetOutput.Value, locationTargetOutput.Value + Vector3.up * 10,Color.yellow);

            NavMeshHit hit;
            if (NavMesh.SamplePosition(locationTargetOutput.Value, out hit, 4.0f, -1))
            {
                locationTargetOutput.Value = hit.position;
            }

            return TaskStatus.Success;
        }

        public override void OnReset()
        {

        }
    }
}
