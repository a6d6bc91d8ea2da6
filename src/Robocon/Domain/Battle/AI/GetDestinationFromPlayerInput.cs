/*
 * Turns held arrow keys into a destination one walk distance from the robot's origin, for direct
 * player control. It writes the point to output and succeeds, or fails without touching output
 * when no arrow key is held.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Chooses a location near the robot based on Player input. Used for direct control of robot.")]
    public class GetDestinationFromPlayerInput : RobotAction
    {

        [TooltipAttribute("Variable to store the target location")]
        [RequiredField]
        public SharedVector3 output;
        [TooltipAttribute("Walk Distance")]
        public SharedFloat walkDistance = 1f;

        private IBodyComponent _body;


        public override void OnAwake()
        {
            base.OnAwake();
            _body = Participant.GetComponent<IBodyComponent>();
        }
             
        public override TaskStatus OnUpdate()
        {
            
            Vector3 targetPosition = _body.Origin;

            // Keys are tested in the order up, down, right, left, so when several are held only
            // the first wins. Offsets run along world axes, not the robot's facing: up adds
            // walkDistance to z, and right adds it to x.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                targetPosition += new Vector3(0, 0, walkDistance.Value);
                output.Value = targetPosition;
                return TaskStatus.Success;
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                targetPosition += new Vector3(0, 0, -walkDistance.Value);
                output.Value = targetPosition;
                return TaskStatus.Success;
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                targetPosition += new Vector3(walkDistance.Value, 0, 0);
                output.Value = targetPosition;
                return TaskStatus.Success;
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                targetPosition += new Vector3(-walkDistance.Value, 0, 0);
                output.Value = targetPosition;
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }     
        }
    }
}
