/*
 * Base for GamerRobotModel views without a bound UI component; CheckModel fails when the inherited
 * check fails or when either Robot or RobotStats is null.
 */
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseGamerRobotView : SingleEventView<GamerRobotModel>
    {
        protected BaseGamerRobotView()
        {
        }

        protected override bool CheckModel(GamerRobotModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            // The OnAllChecked overrides in this namespace read Robot and RobotStats with no null
            // tests of their own, so both tests here have to stay.
            if (model.Robot == null)
            {
                return false;
            }
            if (model.RobotStats == null)
            {
                return false;
            }
            return true;
        }
    }
}
