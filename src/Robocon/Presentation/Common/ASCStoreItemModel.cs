using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one item of the ASC bank, the store where the player buys ASC credits through the
    /// platform's billing.
    /// </summary>
    public class ASCStoreItemModel : MonoEventModel<ASCStoreItemModel>
    {
        private ASCStoreItem _item;

        public override bool IsEmpty
        {
            get
            {
                return _item == null;
            }
        }

        public ASCStoreItem ASCStoreItem
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// The item as the platform's bank sells it (by its SKU): the same master-data entry.
        /// </summary>
        public ASCStoreItem LCDStoreItem
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ASCStoreItem item)
        {
            _item = item;
            RaiseEvent(this);
        }
    }
}
