using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one gift waiting in the player's gift box.
    /// </summary>
    public class GiftModel : MonoEventModel<GiftModel>
    {
        private Gift _gift;

        public override bool IsEmpty
        {
            get
            {
                return _gift == null;
            }
        }

        public Gift Gift
        {
            get
            {
                return _gift;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Gift gift)
        {
            _gift = gift;
            RaiseEvent(this);
        }
    }
}
