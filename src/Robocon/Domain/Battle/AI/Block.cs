using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    /// <summary>
    /// Peforms the Defensive Block Action
    /// </summary>
    [TaskCategory("Robot")]
    [TaskDescription("Peforms the Defensive Block Action")]
    public class Block : RobotAction
    {
        private ILocomotionComponent _locomotion;
        private float blockTime;

        public override void OnAwake()
        {
            base.OnAwake();
            _locomotion = Participant.GetComponent<ILocomotionComponent>();
        }

        public override void OnStart()
        {
            // The countdown starts from the stat each time the task starts, so blocking again is a
            // full block.
            blockTime = Participant.stats.BlockDuration;
            Participant.BeginBlock();
            // Assumes locomotion is present, unlike Aim and BackUp, which check for null.
            _locomotion.Stop();
        }

        public override TaskStatus OnUpdate()
        {
            blockTime -= UnityEngine.Time.deltaTime;

            // If block time remaining then return running
            while (blockTime > 0)
            {
                _locomotion.Stop();
                return TaskStatus.Running;
            }

            // Else, we're finished blocking
            Participant.EndBlock();
            return TaskStatus.Success;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            // Ended before the countdown finished (e.g. aborted), so release the block here.
            if (blockTime > 0)
            {
                Participant.EndBlock();
            }
        }

        public override void OnReset() {}
    }
}
