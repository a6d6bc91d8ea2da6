namespace BridaFen.Robocon.Domain.Battle.ATB
{
    /// <summary>
    /// A turn that only moves: the participant walks its path and waits there.
    /// </summary>
    public class WaitTurnAction : TurnActionSequenceStep, ITurnAction
    {
        private readonly ParticipantRef _source;
        private readonly float _cost;

        public WaitTurnAction(ParticipantRef source, GridPath path, float cost)
            : base(new FollowPathTurnActionStep(source, path))
        {
            _source = source;
            _cost = cost;
            Path = path;
        }

        public ParticipantRef Source { get { return _source; } }

        public TurnActionType Type { get { return TurnActionType.Wait; } }

        public float Cost { get { return _cost; } }

        /// <summary>
        /// From the participant's cell to where it waits; one cell long when it stays.
        /// </summary>
        public GridPath Path { get; private set; }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ (int)TurnActionType.Wait;
        }

        public override bool Equals(object other)
        {
            var typed = other as WaitTurnAction;
            if (typed == null)
            {
                return false;
            }
            return _cost == typed._cost && base.Equals(typed);
        }

        public override string ToString()
        {
            return string.Format("Wait ({0}, cost {1}) {2}", _source, _cost, base.ToString());
        }
    }
}
