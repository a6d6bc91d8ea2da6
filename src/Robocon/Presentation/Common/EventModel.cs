using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one event (an arena season) of the master data.
    /// </summary>
    public class EventModel : MonoEventModel<EventModel>
    {
        private ThriftMasterData.Event _event;

        public override bool IsEmpty
        {
            get
            {
                return _event == null;
            }
        }

        public ThriftMasterData.Event Event
        {
            get
            {
                return _event;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ThriftMasterData.Event @event)
        {
            _event = @event;
            RaiseEvent(this);
        }
    }
}
