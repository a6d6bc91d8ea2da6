using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one mission (an achievement of the master data) of the player.
    /// </summary>
    public class MissionModel : MonoEventModel<MissionModel>
    {
        private Achievement _mission;

        public override bool IsEmpty
        {
            get
            {
                return _mission == null;
            }
        }

        public Achievement Mission
        {
            get
            {
                return _mission;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Achievement mission)
        {
            _mission = mission;
            RaiseEvent(this);
        }
    }
}
