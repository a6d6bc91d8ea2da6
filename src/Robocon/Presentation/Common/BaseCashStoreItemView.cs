using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a CashStoreItemModel.
    /// </summary>
    public abstract class BaseCashStoreItemView : SingleEventView<CashStoreItemModel>
    {
        /// <summary>
        /// The model must hold a store item, so subclasses read CashStoreItem without their own null tests.
        /// </summary>
        protected override bool CheckModel(CashStoreItemModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.CashStoreItem != null;
        }
    }
}
