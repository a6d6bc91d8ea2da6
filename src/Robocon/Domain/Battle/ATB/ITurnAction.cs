/*
 * An executable turn step that also names its source participant, action type and cost.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public interface ITurnAction : ITurnActionStep
    {

        ParticipantRef Source { get; }

        TurnActionType Type { get; }

        float Cost { get; }
    }
}
