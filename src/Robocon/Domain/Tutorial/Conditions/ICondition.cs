/*
 * Tutorial condition set from a TutorialCondition model, reporting its ConditionType and whether
 * it is met.
 */
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public interface ICondition
    {
		void SetModel(TutorialCondition condition);

        TutorialCondition Model { get; }

        ConditionType Type { get; }

        bool IsConditionMet();
    }
}
