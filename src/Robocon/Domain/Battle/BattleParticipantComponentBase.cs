/*
 * Base class for battle participant components. Setup and Teardown are abstract, and every other
 * lifecycle hook is an empty virtual, so a subclass overrides only the events it handles. Priority
 * defaults to 0.
 */
namespace BridaFen.Robocon.Domain.Battle {
    public abstract class BattleParticipantComponentBase : IBattleParticipantComponent {
        #region IBattleParticipantComponent implements
        /// <inheritdoc/>
        public virtual int Priority { get { return 0; } }
        /// <inheritdoc/>
        public abstract void Setup(IBattleParticipant participant);

        /// <inheritdoc />
        public virtual void OnStartExecution() { }

        /// <inheritdoc />
        public virtual void OnPause() { }

        /// <inheritdoc />
        public virtual void OnUnPause() { }

        /// <inheritdoc />
        public virtual void OnTurnBegan() { }

        /// <inheritdoc />
        public virtual void OnTurnEnded() { }

        /// <inheritdoc />
        public virtual void OnDeath(System.Action callback) {
            // By default the death step finishes at once by invoking the callback, if one is
            // given. An override must invoke it itself when its own work is done.
            callback?.Invoke();
        }

        /// <inheritdoc />
        public virtual void OnStopExecution() { }

        /// <inheritdoc/>
        public abstract void Teardown();
        #endregion
    }
}
