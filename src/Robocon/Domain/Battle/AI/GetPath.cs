/*
 * Computes a navmesh path from the robot's origin to a target point and stores its corners and
 * corner count in shared variables. The target is first snapped onto the navmesh within 4 units
 * using the locomotion component's area mask. The task fails when that snap or the path
 * calculation fails, and succeeds otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Uses NavMeshAgent to calculate a path")]
    public class GetPath : RobotAction
    {
        [TooltipAttribute("Where to finda  path to")]
        public SharedVector3 targetPosition;
        
        [TooltipAttribute("Variable to store the path")]
        [RequiredField]
        public SharedPath output;

        [TooltipAttribute("Variable to store the length of the path")]
        public SharedInt pathLength;
      
        private IBodyComponent _body;
        private ILocomotionComponent _locomotion;

        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override TaskStatus OnUpdate()
        {
      
            NavMeshHit hit;
            if (!NavMesh.SamplePosition(targetPosition.Value, out hit, 4.0f, _locomotion.NavMeshMask))
            {
                return TaskStatus.Failure;
            }
            
            NavMeshPath pathHolder = new NavMeshPath();
            if (NavMesh.CalculatePath(_body.Origin, hit.position, _locomotion.NavMeshMask, pathHolder) == false)
            {
                return TaskStatus.Failure;
            }

            output.Value = pathHolder.corners;
            DrawPath(output.Value);

            // pathLength counts corners, not distance: a straight unobstructed path has two
            // corners, start and end.
            pathLength.Value = pathHolder.corners.Length;
            return TaskStatus.Success;
        }

        /// <summary>
        /// Draws each segment between consecutive corners for one frame, alternating magenta and
        /// cyan so neighbouring segments can be told apart; fewer than two corners draws nothing.
        /// </summary>
        public void DrawPath(Vector3[] path)
        {
            for (int i = 1; i < path.Length; ++i)
            {
                Color lineColor;
                if ((i % 2) == 0)
                {
                    lineColor = Color.cyan;
                }
                else
                {
                    lineColor = Color.magenta;
                }
                Debug.DrawLine(path[i-1], path[i], lineColor);
            }
        }

        public override void OnReset()
        {
            this.output = null;

        }
    }
}
