/*
 * Picks the waypoint of a stored path that the robot should head to, writes it to output and draws
 * a debug marker. It fails on a missing path or an index outside it.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    [TaskDescription("Uses NavMeshAgent to calculate a path")]
    public class SelectWaypoint : RobotAction
    {
        [TooltipAttribute("Path to select waypoint from")]
        public SharedPath path;
        [TooltipAttribute("Index of the waypoint")]
        public SharedInt waypointIndex;

        [TooltipAttribute("Variable to store the waypoint location")]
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
            int currentIndex = waypointIndex.Value;
            if (path.Value == null || currentIndex < 0 || path.Value.Length <= currentIndex)
            {
                return TaskStatus.Failure;
            }

            // Once the robot is within about 0.22 units of the indexed corner (squared distance
            // 0.05) and a later corner exists, the next one is output instead. For example, index
            // 1 of four corners with the robot 0.1 away gives corner 2. waypointIndex itself is
            // left unchanged.
            if (path.Value.Length > currentIndex + 1 && (_body.Origin - path.Value[currentIndex]).sqrMagnitude <= 5.0e-02f)
            {
                currentIndex += 1;
            }

            output.Value = path.Value[currentIndex];
            Debug.DrawLine(output.Value, output.Value + Vector3.up * 10, Color.blue);
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            this.output = null;
        }
    }
}
