using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds the battle rewards of an arena league.
    /// </summary>
    public class ArenaBattleRewardsModel : MonoEventModel<ArenaBattleRewardsModel>
    {
        private ArenaBattleRewards _rewards;

        public override bool IsEmpty
        {
            get
            {
                return _rewards == null;
            }
        }

        public ArenaBattleRewards Rewards
        {
            get
            {
                return _rewards;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ArenaBattleRewards rewards)
        {
            _rewards = rewards;
            RaiseEvent(this);
        }
    }
}
