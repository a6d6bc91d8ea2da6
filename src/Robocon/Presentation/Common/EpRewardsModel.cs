using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one reward of an arena league, given at a number of event points.
    /// </summary>
    public class EpRewardsModel : MonoEventModel<EpRewardsModel>
    {
        private EpRewards _epRewards;

        public override bool IsEmpty
        {
            get
            {
                return _epRewards == null;
            }
        }

        public EpRewards EpRewards
        {
            get
            {
                return _epRewards;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(EpRewards epRewards)
        {
            _epRewards = epRewards;
            RaiseEvent(this);
        }
    }
}
