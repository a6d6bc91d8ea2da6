using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a ASCStoreItemModel.
    /// </summary>
    public abstract class BaseASCStoreItemView : SingleEventView<ASCStoreItemModel>
    {
        /// <summary>
        /// The model must hold a store item, so subclasses read ASCStoreItem without their own null tests.
        /// </summary>
        protected override bool CheckModel(ASCStoreItemModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.ASCStoreItem != null;
        }
    }
}
