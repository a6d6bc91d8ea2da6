using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one robot module, the part that builds and upgrades a robot family.
    /// </summary>
    public class RobotModuleModel : MonoEventModel<RobotModuleModel>
    {
        private RobotModule _part;

        public override bool IsEmpty
        {
            get
            {
                return _part == null;
            }
        }

        public RobotModule Part
        {
            get
            {
                return _part;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(RobotModule part)
        {
            _part = part;
            RaiseEvent(this);
        }
    }
}
