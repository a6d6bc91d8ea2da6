using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data pilot for the pilot views.
    /// </summary>
    public class PilotModel : MonoEventModel<PilotModel>
    {
        private Pilot _pilot;

        public override bool IsEmpty
        {
            get
            {
                return _pilot == null;
            }
        }

        public Pilot Pilot
        {
            get
            {
                return _pilot;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Pilot pilot)
        {
            _pilot = pilot;
            RaiseEvent(this);
        }
    }
}
