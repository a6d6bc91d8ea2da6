using System;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A part of a battle participant. The participant calls its components in order of Priority,
    /// highest first.
    /// </summary>
    public interface IBattleParticipantComponent
    {
        int Priority { get; }

        void Setup(IBattleParticipant participant);

        void OnStartExecution();

        void OnPause();

        void OnUnPause();

        void OnTurnBegan();

        void OnTurnEnded();

        /// <summary>
        /// The callback must be invoked once the component is done reacting to the death.
        /// </summary>
        void OnDeath(Action callback);

        void OnStopExecution();

        void Teardown();
    }
}
