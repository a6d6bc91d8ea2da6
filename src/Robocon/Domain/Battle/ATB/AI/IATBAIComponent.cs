/*
 * Participant component with an IsOn switch and an int ScoringStrategy, the same type that
 * IScoringStrategyRepository.Get takes as an id.
 */
namespace BridaFen.Robocon.Domain.Battle.ATB.AI
{
	public interface IATBAIComponent : IBattleParticipantComponent
	{

        int ScoringStrategy { get; set; }

		bool IsOn { get; set; }
	}
}
