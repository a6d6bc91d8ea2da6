using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a CoreModuleAssignmentModel.
    /// </summary>
    public abstract class BaseCoreModuleAssignmentView : SingleEventView<CoreModuleAssignmentModel>
    {
        /// <summary>
        /// The model must hold an assignment, so subclasses read CoreModuleAssignment without their own null tests.
        /// </summary>
        protected override bool CheckModel(CoreModuleAssignmentModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.CoreModuleAssignment != null;
        }
    }
}
