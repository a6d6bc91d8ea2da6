/*
 * Applies the same gate as the non-generic base, for views bound to one UIBehaviour of type V; the
 * subclasses here reach that component through _uiComponent.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;
using BridaFen.Common;


namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BaseCompleteRobotView<V> : SingleEventView<V, CompleteRobotModel>
        where V : UIBehaviour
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
            // An empty model fails even when the base class accepts it, so subclasses that read
            // model.Robot.Status are not handed an empty model by this check.
            if (model.IsEmpty)
            {
                return false;
            }
            return true;
        }
    }
}
