using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one store of the master data.
    /// </summary>
    public class StoreModel : MonoEventModel<StoreModel>
    {
        private Store _store;

        public override bool IsEmpty
        {
            get
            {
                return _store == null;
            }
        }

        public Store Store
        {
            get
            {
                return _store;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Store store)
        {
            _store = store;
            RaiseEvent(this);
        }
    }
}
