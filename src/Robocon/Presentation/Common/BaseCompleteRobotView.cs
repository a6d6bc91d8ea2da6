/*
 * Base for robot views that take a CompleteRobotModel without a bound UI component; CheckModel
 * keeps the inherited check and adds one more rejection for a model whose IsEmpty is true.
 */
using BridaFen.MVP.Common;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseCompleteRobotView : SingleEventView<CompleteRobotModel>
    {
        protected BaseCompleteRobotView()
        {
        }

        protected override bool CheckModel(CompleteRobotModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            // Only reached once the inherited check has passed, so IsEmpty is read on a model the
            // base class already accepted.
            if (model.IsEmpty)
            {
                return false;
            }
            return true;
        }
    }
}
