using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a CostPatternModel.
    /// </summary>
    public abstract class BaseCostPatternView : SingleEventView<CostPatternModel>
    {
        /// <summary>
        /// The model must hold a cost pattern, so subclasses read Cost without their own null tests.
        /// </summary>
        protected override bool CheckModel(CostPatternModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Cost != null;
        }
    }
}
