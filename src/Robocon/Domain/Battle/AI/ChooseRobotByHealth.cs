/*
 * Behavior tree task that sorts robots by remaining health, either absolute or as a share of
 * maximum, and writes the lowest to the shared target, or the highest when chooseHighest is set.
 * chooseHighest defaults to false, so the weakest robot is picked unless the task is set up
 * otherwise. An empty list clears the target.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Gets the weakest robot from a list of robots
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Gets the weakest robot from a list of robots")]
    public class ChooseRobotByHealth : RobotAction
    {
        [Tooltip("List of robots to choose from")]
        public SharedRobotList robotList;
        [Tooltip("Targetted robot")]
        [RequiredField]
        public SharedRobot targetOutput;
        [Tooltip("Choose robots by highest health. If not checked, will choose the lowest health robot")]
        public bool chooseHighest;
        [Tooltip("Prevent robot from choosing itself.")]
        public bool excludeSelf = true;
        [Tooltip("Compare robots by their healthiness as a precentage of maximum. If not checked, will compare absolute current health instead.")]
        public bool checkByPercentage;

        public override TaskStatus OnUpdate()
        {
            var hostiles = excludeSelf ? robotList.Value.Where(r => r != Participant) : robotList.Value;
            var robots = hostiles as BattleParticipant[] ?? hostiles.ToArray();
            
            if (robots.Count() == 0)
            {
                targetOutput.Value = null;
                return TaskStatus.Success; // No need to fail, just invalidate the target
            }

            System.Linq.IOrderedEnumerable<BattleParticipant> orderedRobots;
            // The two modes can disagree: a robot with 90 of 100 remaining ranks above one with
            // 300 of 1000 by percentage but below it by absolute health.
            if (checkByPercentage)
            {
                orderedRobots = robots.OrderBy(r => r.RemainingHealthPercentage);
            }
            else
            {
                orderedRobots = robots.OrderBy(r => r.RemainingHealth);
            }

            // Ascending order puts the highest value last, and ties resolve by list order because
            // OrderBy is stable.
            if (chooseHighest)
            {
                targetOutput.Value = orderedRobots.LastOrDefault();
            }
            else
            {
                targetOutput.Value = orderedRobots.FirstOrDefault();
            }

            return TaskStatus.Success;
        }

        public override void OnReset() {}
    }
}
