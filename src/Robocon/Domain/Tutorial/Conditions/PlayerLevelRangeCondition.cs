/*
 * Passes when the Gamer's current level lies in an inclusive range that Param gives as two values,
 * minimum then maximum; with fewer than two values both bounds stay 0.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class PlayerLevelRangeCondition : BaseTutorialCondition
    {
        private int _minLevel;
        private int _maxLevel;

        public PlayerLevelRangeCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            // Only the first two values are used.
            var values = CleanArray(_model.Param);
            if (values.Length < 2)
            {
                return;
            }

            _minLevel = ConvertToInt(values[0]);
            _maxLevel = ConvertToInt(values[1]);
        }

        public override ConditionType Type
        {
            get { return ConditionType.PlayerLevelRange; }
        }

        public override bool IsConditionMet()
        {
            var myGamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (myGamer == null)
            {
                return false;
            }
            // Both ends count: with a range of 5 to 10, levels 5 and 10 pass while 4 and 11 fail.
            // If the minimum is above the maximum, no level passes.
            if (myGamer.CurrentLevel >= _minLevel &&
                myGamer.CurrentLevel <= _maxLevel)
            {
                return true;
            }
            return false;
        }
    }
}
