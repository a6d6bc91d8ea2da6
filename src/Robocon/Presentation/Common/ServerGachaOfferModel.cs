using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one offer (price, currency and spin count) of a server gacha.
    /// </summary>
    public class ServerGachaOfferModel : MonoEventModel<ServerGachaOfferModel>
    {
        private ServerGachaOffer _gachaOffer;

        public override bool IsEmpty
        {
            get
            {
                return _gachaOffer == null;
            }
        }

        public ServerGachaOffer GachaOffer
        {
            get
            {
                return _gachaOffer;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ServerGachaOffer gachaOffer)
        {
            _gachaOffer = gachaOffer;
            RaiseEvent(this);
        }
    }
}
