using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a ServerGachaOfferModel bound to a UI component.
    /// </summary>
    public abstract class BaseServerGachaOfferView<V> : SingleEventView<V, ServerGachaOfferModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold an offer, so subclasses read GachaOffer without their own null tests.
        /// </summary>
        protected override bool CheckModel(ServerGachaOfferModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.GachaOffer != null;
        }
    }

    /// <summary>
    /// A view of a ServerGachaOfferModel.
    /// </summary>
    public abstract class BaseServerGachaOfferView : SingleEventView<ServerGachaOfferModel>
    {
        /// <summary>
        /// The model must hold an offer, so subclasses read GachaOffer without their own null tests.
        /// </summary>
        protected override bool CheckModel(ServerGachaOfferModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.GachaOffer != null;
        }
    }
}
