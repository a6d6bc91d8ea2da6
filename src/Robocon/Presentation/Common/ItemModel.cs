using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data item (its id, name and value) for the item views.
    /// </summary>
    public class ItemModel : MonoEventModel<ItemModel>
    {
        private Item _item;

        public override bool IsEmpty
        {
            get
            {
                return _item == null;
            }
        }

        public Item Item
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Item item)
        {
            _item = item;
            RaiseEvent(this);
        }
    }
}
