using BridaFen.MVP.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one store banner of the master data.
    /// </summary>
    public class StoreBannerModel : MonoEventModel<StoreBannerModel>
    {
        private StoreBanner _banner;

        public override bool IsEmpty
        {
            get
            {
                return _banner == null;
            }
        }

        public StoreBanner Banner
        {
            get
            {
                return _banner;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(StoreBanner banner)
        {
            _banner = banner;
            RaiseEvent(this);
        }
    }
}
