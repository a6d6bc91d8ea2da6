/*
 * Base class for the robot behavior tree tasks. OnAwake finds the IChip on the task's GameObject
 * or, failing that, on a parent, and Participant reads the battle participant through it, so
 * subclasses must call base.OnAwake before using Participant.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


namespace BridaFen.Robocon.Domain.Battle.AI
{
    [TaskCategory("Robot")]
    public class RobotAction : BehaviorDesigner.Runtime.Tasks.Action
    {
        protected IChip chip;

        public BattleParticipant Participant => chip.Participant;

        public override void OnAwake()
        {
            this.chip = this.gameObject.GetComponent(typeof(IChip)) as IChip ?? this.gameObject.GetComponentInParent(typeof(IChip)) as IChip;
        }

        protected void LogForTeam(string log, int teamId = 0)
        {
            if (this.chip.Participant.TeamID == teamId)
            {
            }
        }
    }
}
