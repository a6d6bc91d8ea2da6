/*
 * Tutorial condition that counts as met while the battle service singleton reports its wave as
 * started; it reads that state on every check and keeps no state of its own.
 */
using ThriftMasterData;

namespace BridaFen.Robocon.App.Tutorial.Conditions
{
    public class WaveStartedCondition : BaseTutorialCondition
    {
        public WaveStartedCondition(TutorialCondition model) { SetModel(model); }

        public override ConditionType Type { get { return ConditionType.WaveStarted; } }

        public override bool isConditionMet()
        {
            return BridaFen.Common.Singleton.Singleton<BridaFen.Robocon.Services.BattleService>.instance.WaveState == Services.WaveState.Started;
        }
    }
}
