using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one item of the cash bank, where the player buys cash with credits; its price follows
    /// the item's cost pattern and the number of purchases already made.
    /// </summary>
    public class CashStoreItemModel : MonoEventModel<CashStoreItemModel>
    {
        private CashStoreItem _item;

        public override bool IsEmpty
        {
            get
            {
                return _item == null;
            }
        }

        public CashStoreItem CashStoreItem
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// The price in credits of the next purchase, read from the player's current state; 0 when
        /// it cannot be known.
        /// </summary>
        public int Price
        {
            get
            {
                if (_item == null)
                {
                    return 0;
                }
                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                CostPattern cost = gamer != null ? gamer.GetCurrentCostPattern(_item.CostPatternId) : null;
                return cost != null ? cost.Cost : 0;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(CashStoreItem item)
        {
            _item = item;
            RaiseEvent(this);
        }
    }
}
