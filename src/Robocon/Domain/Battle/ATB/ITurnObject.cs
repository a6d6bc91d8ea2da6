/*
 * A participant's turn. It raises Began and Ended events and exposes a gauge against MaxGauge,
 * several state flags and the last turn number. It is closed with Complete, which is passed the
 * chosen action.
 */
using System;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public interface ITurnObject
    {

		event Action Began;

        event Action Ended;

        IBattleParticipant Participant { get; }

        float MaxGauge { get; }

        float Gauge { get; }

        bool IsActive { get; }

        bool IsReady { get; }

        bool IsExecuting { get; }

        bool IsCancelled { get; }

        int LastTurnNumber { get; }

		void Complete(ITurnAction action);
    }
}
