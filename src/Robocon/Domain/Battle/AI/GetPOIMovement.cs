/*
 * Turns a point of interest into a movement target. It copies locationPOI into
 * locationTargetOutput, snaps it to the nearest navmesh point within 4 units if one exists, and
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
    public class GetPOIMovement : RobotAction
    {
        [TooltipAttribute("Vector from Robot to POI")]
        public SharedVector3 locationPOI;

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

            locationTargetOutput.Value = locationPOI.Value;
            // The debug line is drawn at the unsnapped point, before sampling moves it.
            Debug.DrawLine(locationTargetOutput.Value, locationTargetOutput.Value + Vector3.up * 10, Color.green);

            NavMeshHit hit;
            // Area mask -1 accepts every navmesh area; when no point is found, the raw POI is kept
            // as the target.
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
