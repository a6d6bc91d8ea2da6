/*
 * Behavior tree task that writes a uniformly chosen robot from the shared list to the shared
 * target. It has no self filter, so the robot itself can be picked.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Chooses a random robot from a given list of robots
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Chooses a random robot from a given list of robots")]
    public class ChooseRandomRobot : RobotAction
    {
        [Tooltip("List of Enemy robots to choose from")]
        public SharedRobotList robotList;
        [Tooltip("Targetted robot")]
        [RequiredField]
        public SharedRobot targetOutput;

        public override TaskStatus OnUpdate()
        {
            var robotCollection = robotList.Value;

            if (robotCollection.Count == 0)
            {
                targetOutput.Value = null;
                return TaskStatus.Success; // No need to fail, just invalidate the target
            }

            // The integer overload of Random.Range excludes the upper bound, so with 4 robots the
            // index is 0 to 3.
            var randomIndex = Random.Range(0, robotCollection.Count);
            
            targetOutput.Value = robotCollection[randomIndex];
            return TaskStatus.Success;
        }

        public override void OnReset() {}
    }
}
