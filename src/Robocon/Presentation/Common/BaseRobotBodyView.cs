using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a RobotBodyModel bound to a UI component.
    /// </summary>
    public abstract class BaseRobotBodyView<V> : SingleEventView<V, RobotBodyModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold a body, so subclasses read Body without their own null tests.
        /// </summary>
        protected override bool CheckModel(RobotBodyModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Body != null;
        }
    }
}
