/*
 * Copies the AI chip's defense rate, scaled down by ten, into a shared float and always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.Skills;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskDescriptionAttribute("Gets the Defense Rate of a robot and saves it to a variable")]
    [TaskCategory("Robot")]
    public class GetDefenseRate : RobotAction
    {
        [RequiredField]
        [TooltipAttribute("Variable to save location to")]
        public SharedFloat defenseOutput;


        public override TaskStatus OnUpdate()
        {
            // Rewritten on every update, so it follows later changes to the chip; a defense rate
            // of 7 becomes 0.7 in defenseOutput.
            defenseOutput.Value = ((float)Participant.aiChip.DefenseRate / 10f);
            return TaskStatus.Success;
        }

        public override void OnReset()
        {

        }
    }
}
