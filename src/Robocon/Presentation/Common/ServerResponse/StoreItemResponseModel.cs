using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Networking.Responses;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    /// <summary>
    /// Holds one store item as the server sends it.
    /// </summary>
    public class StoreItemResponseModel : MonoEventModel<StoreItemResponseModel>
    {
        private StoreItemResponse _item;

        public override bool IsEmpty
        {
            get
            {
                return _item == null;
            }
        }

        public StoreItemResponse Item
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(StoreItemResponse item)
        {
            _item = item;
            RaiseEvent(this);
        }
    }
}
