using System;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// Plays a participant's animations.
    /// </summary>
    public interface IAnimationComponent : IBattleParticipantComponent
    {
        /// <summary>
        /// Bits of the AnimationStateType values that are active now.
        /// </summary>
        int ActiveStateMask { get; }

        /// <summary>
        /// Plays the trigger and calls back on callbackEvent or on the timeout: true when the event
        /// fired, false when the timeout ran out first.
        /// </summary>
        void TriggerBlockingAnimation(string trigger, int? variant, string callbackEvent, float timeout = 0, Action<bool> callback = null);

        void TriggerNonBlockingAnimation(string trigger, int? variant);

        void SetBoolParameter(string parameter, bool value);

        void TriggerMovingAnimation(float speed);

        void StopMovingAnimation();
    }
}
