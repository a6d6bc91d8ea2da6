/*
 * Behavior tree task that ranks robots by damage per second and writes the highest or the lowest
 * to the shared target. Damage per second is taken as attack rate times the summed attack value.
 * Melee, ranged or the larger of the two can be ranked, and the task fails only on an unknown rank
 * type, leaving the target unchanged.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Choose Robot based on their melee, ranged, or highest DPS
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Choose Robot based on their melee, ranged, or highest DPS")]
    public class ChooseRobotByDPS : RobotAction
    {
        public enum DPSType
        {
            Melee,
            Ranged,
            Greater
        }
        
        [Tooltip("List of robots to choose from")]
        public SharedRobotList robotList;
        [Tooltip("Targeted robot")]
        [RequiredField]
        public SharedRobot targetOutput;
        [Tooltip("Targeted robot")]
        public DPSType dpsType;
        [Tooltip("Choose robots by highest DPS. If not checked, will choose robot with the lowest DPS")]
        public bool chooseHighest = true;
        [Tooltip("Prevent robot from choosing itself.")]
        public bool excludeSelf = true;

        public override TaskStatus OnUpdate()
        {
            var hostiles = excludeSelf ? robotList.Value.Where(r => r != Participant) : robotList.Value;
            // Materialised once so that Count and the sort do not run the filter again.
            var robots = hostiles as BattleParticipant[] ?? hostiles.ToArray();
            
            if (robots.Count() == 0)
            {
                targetOutput.Value = null;
                return TaskStatus.Success; // No need to fail, just invalidate the target
            }

            System.Linq.IOrderedEnumerable<BattleParticipant> orderedRobots;
            
            switch (dpsType)
            {
                case DPSType.Melee:
                    orderedRobots = robots.OrderBy(r => r.stats.MeleeAttack.RateOfAttack * r.stats.MeleeAttack.GetSum());
                    break;
                case DPSType.Ranged:
                    orderedRobots = robots.OrderBy(r => r.stats.RangedAttack.RateOfAttack * r.stats.RangedAttack.GetSum());
                    break;
                case DPSType.Greater:
                    // Melee rate 2 with sum 30 scores 60 and ranged rate 1 with sum 50 scores 50,
                    // so Greater ranks this robot at 60.
                    orderedRobots = robots.OrderBy(r => UnityEngine.Mathf.Max(r.stats.MeleeAttack.RateOfAttack * r.stats.MeleeAttack.GetSum(), r.stats.RangedAttack.RateOfAttack * r.stats.RangedAttack.GetSum()));
                    break;
                default:
                    return TaskStatus.Failure;
            }

            // The sort is ascending, so the highest score is last; OrderBy is stable, so among
            // equal scores the last listed robot wins for highest and the first listed for lowest.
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

        public override void OnReset() { }
    }
}
