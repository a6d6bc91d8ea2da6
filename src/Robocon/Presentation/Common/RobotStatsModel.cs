using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds the stats of one robot (base values and the values after level and core module
    /// boosts) for the stat views.
    /// </summary>
    public class RobotStatsModel : MonoEventModel<RobotStatsModel>
    {
        private RobotStats _stats;

        public override bool IsEmpty
        {
            get
            {
                return _stats == null;
            }
        }

        public RobotStats Stats
        {
            get
            {
                return _stats;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(RobotStats stats)
        {
            _stats = stats;
            RaiseEvent(this);
        }
    }
}
