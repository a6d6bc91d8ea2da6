using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds the filtered stats of a robot (with its pilot's bonuses when it has one) for the
    /// stat views.
    /// </summary>
    public class FilteredStatsModel : MonoEventModel<FilteredStatsModel>
    {
        private IFilteredStats _stats;

        public override bool IsEmpty
        {
            get
            {
                return _stats == null;
            }
        }

        public IFilteredStats Stats
        {
            get
            {
                return _stats;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(IFilteredStats stats)
        {
            _stats = stats;
            RaiseEvent(this);
        }
    }
}
