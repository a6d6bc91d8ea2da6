using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Scenes;
using BridaFen.MVP.Scenes.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;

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

        /// <summary>
        /// The offer's draw button: spins the offer and plays the draw's cut-in with its results;
        /// short of its price, the bank opens, as the energy and skill-point purchases do.
        /// </summary>
        public void Spin()
        {
            var offer = _gachaOffer;
            if (BridaFen.Common.SuperNovaModelManager.Instance.Get<Gamer>().ItemBalance(offer.CurrencyId) < offer.Price)
            {
                BridaFen.MVP.Popups.PopupSystemController.instance.Push(new BridaFen.MVP.Popups.Messages.PopupRequestModel("Popups/ASCBankPopup", BridaFen.MVP.Popups.Messages.BlockerType.None));
                return;
            }
            Singleton<GachaService>.instance.SpinGacha(offer.Id, response =>
                SingletonUnit<SceneSystemController>.instance.Push(new SceneRequestModel<GachaResultRequestData>("CutInGachaScene",
                    new GachaResultRequestData { Results = response.FullResult, FromOffer = offer })));
        }
    }
}
