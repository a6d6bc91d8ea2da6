/*
 * Behavior tree task that writes a random point on the robot's horizontal plane within maxDistance
 * of its body origin, and succeeds every time.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Chooses a random location near the robot")]
    public class ChooseRandomLocation : RobotAction
    {
        [Tooltip("Maximum Distance")]
        public SharedFloat maxDistance;
        [Tooltip("Variable to store the random location")]
        [RequiredField]
        public SharedVector3 output;

        private IBodyComponent _body;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
        }
        
        public override TaskStatus OnUpdate()
        {
            var randomCirclePulse = Random.insideUnitCircle * maxDistance.Value;
            // Circle x maps to world x and circle y to world z, keeping the origin's height:
            // maxDistance 5 and a sample of (0.2, -0.6) give origin + (1, 0, -3).
            output.Value = new Vector3(_body.Origin.x + randomCirclePulse.x, _body.Origin.y, _body.Origin.z + randomCirclePulse.y);
            return TaskStatus.Success;
        }
    }
}
