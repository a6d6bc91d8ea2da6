using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data robot body and the range of its stats between its lowest and highest
    /// level.
    /// </summary>
    public class RobotBodyModel : MonoEventModel<RobotBodyModel>
    {
        private Robot _body;
        private RobotBodyStats _bodyStats;

        public override bool IsEmpty
        {
            get
            {
                return _body == null;
            }
        }

        public Robot Body
        {
            get
            {
                return _body;
            }
        }

        /// <summary>
        /// Worked out on first use for the current body; null while the model is empty.
        /// </summary>
        public RobotBodyStats BodyStats
        {
            get
            {
                if (_bodyStats == null && _body != null)
                {
                    _bodyStats = new RobotBodyStats(_body);
                }
                return _bodyStats;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Robot body)
        {
            _body = body;
            _bodyStats = null;
            RaiseEvent(this);
        }
    }
}
