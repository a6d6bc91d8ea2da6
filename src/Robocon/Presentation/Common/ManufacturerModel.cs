using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one robot manufacturer, whose filter selects its robots.
    /// </summary>
    public class ManufacturerModel : MonoEventModel<ManufacturerModel>
    {
        private Manufacturer _manufacturer;

        public override bool IsEmpty
        {
            get
            {
                return _manufacturer == null;
            }
        }

        public Manufacturer Manufacturer
        {
            get
            {
                return _manufacturer;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Manufacturer manufacturer)
        {
            _manufacturer = manufacturer;
            RaiseEvent(this);
        }
    }
}
