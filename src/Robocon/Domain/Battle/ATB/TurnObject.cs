using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A participant's place in the turn order: its gauge fills at the pace of its agility, and a
    /// full gauge makes its turn ready. Made and driven by the TurnController.
    /// </summary>
    public class TurnObject : ITurnObject
    {
        private readonly TurnController _controller;

        internal TurnObject(TurnController controller, IBattleParticipant participant, float maxGauge, float gauge, int order)
        {
            _controller = controller;
            Participant = participant;
            MaxGauge = maxGauge;
            Gauge = gauge;
            Order = order;
        }

        public event Action Began;

        public event Action Ended;

        public IBattleParticipant Participant { get; private set; }

        public float MaxGauge { get; private set; }

        public float Gauge { get; internal set; }

        /// <summary>
        /// From the moment the turn begins until it ends.
        /// </summary>
        public bool IsActive { get; internal set; }

        public bool IsReady { get { return Gauge >= MaxGauge; } }

        /// <summary>
        /// From Complete until the chosen action has run.
        /// </summary>
        public bool IsExecuting { get; internal set; }

        /// <summary>
        /// Set when the participant leaves the turn order; the turn then never begins again.
        /// </summary>
        public bool IsCancelled { get; internal set; }

        /// <summary>
        /// The battle-wide number of this participant's latest turn; 0 before its first one.
        /// </summary>
        public int LastTurnNumber { get; internal set; }

        /// <summary>
        /// Order of registration, which breaks ties between equal gauges.
        /// </summary>
        internal int Order { get; private set; }

        internal ITurnAction Action { get; set; }

        /// <summary>
        /// Gauge gained per second of turn time: the agility, at least 1.
        /// </summary>
        internal float Speed
        {
            get
            {
                var stats = Participant.Stats;
                return stats == null ? 1f : Math.Max(1f, stats.Agility);
            }
        }

        /// <summary>
        /// Turn time until the gauge is full.
        /// </summary>
        internal float TimeToReady { get { return IsReady ? 0f : (MaxGauge - Gauge) / Speed; } }

        public void Complete(ITurnAction action)
        {
            _controller.Complete(this, action);
        }

        internal void RaiseBegan()
        {
            if (Began != null)
                Began();
        }

        internal void RaiseEnded()
        {
            if (Ended != null)
                Ended();
        }

        public override string ToString()
        {
            return string.Format("Turn of {0} ({1:0}/{2:0})", Participant, Gauge, MaxGauge);
        }
    }
}
