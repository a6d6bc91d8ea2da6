/*
 * Binds a participant to the BehaviorTree component on the same GameObject, so the chip's
 * lifecycle drives the tree: Setup stores both, StartExecution enables the tree, StopExecution
 * disables it, and SendEvent forwards named events to it. Setup must run first, because the tree
 * reference is null before it and after Teardown.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

namespace BridaFen.Robocon.Domain.Battle.AI
{
    [RequireComponent(typeof(BehaviorTree))]
    public class BehaviorTreeChip : MonoBehaviour, IChip, IBattleParticipantComponent
    {
        private BehaviorTree behaviorTree;

        #region IBattleParticipantComponent
        public BattleParticipant Participant { get; private set; }
        #endregion IBattleParticipantComponent

        #region IChip
        public Transform Root { get { return transform; } }

        public void Setup(BattleParticipant participant)
        {
            Participant = participant;
            behaviorTree = GetComponent<BehaviorTree>();
        }

        public void Teardown()
        {
            Participant = null;
            behaviorTree = null;
        }

        public void StartExecution()
        {
            behaviorTree.EnableBehavior();
        }

        public void Tick(float deltaTime)
        {
        }

        public void StopExecution()
        {
            // Passing false stops the tree rather than pausing it.
            behaviorTree.DisableBehavior(false);
        }
        #endregion IChip

        #region IAgent

        public void SendEvent(string name)
        {
            behaviorTree.SendEvent(name);
        }

        #endregion IAgent
    }
}
