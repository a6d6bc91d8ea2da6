/*
 * Passes only while the battle service's wave state equals WaveState.Started; no Param is read.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class WaveStartedCondition : BaseTutorialCondition
    {
        public WaveStartedCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
        }

        public override ConditionType Type
        {
            get { return ConditionType.WaveStarted; }
        }

        public override bool IsConditionMet()
        {
            // Every other WaveState value fails the check.
            return (Singleton<BattleService>.instance.WaveState == WaveState.Started);
        }
    }
}
