/*
 * Generic counterpart of the gamer robot base, bound to one UIBehaviour of type V that subclasses
 * drive through _uiComponent; CheckModel applies the same three rejections.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;


namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseGamerRobotView<V> : SingleEventView<V, GamerRobotModel>
        where V : UIBehaviour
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
            // Robot is tested before RobotStats, and the first failure returns false; text and
            // slider subclasses read both fields directly.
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
