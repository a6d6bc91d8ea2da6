using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one reward of a daily bonus campaign and its day number in the campaign (from 1).
    /// </summary>
    public class BonusRewardModel : MonoEventModel<BonusRewardModel>
    {
        private DailyBonusReward _reward;
        private int _index;

        public override bool IsEmpty
        {
            get
            {
                return _reward == null;
            }
        }

        public DailyBonusReward Reward
        {
            get
            {
                return _reward;
            }
        }

        /// <summary>
        /// The day of the reward in the campaign, counted from 1.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// A null reward empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(DailyBonusReward reward, int index)
        {
            _reward = reward;
            _index = index;
            RaiseEvent(this);
        }
    }
}
