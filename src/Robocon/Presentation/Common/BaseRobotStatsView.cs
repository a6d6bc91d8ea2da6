using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a RobotStatsModel bound to a UI component.
    /// </summary>
    public abstract class BaseRobotStatsView<V> : SingleEventView<V, RobotStatsModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold stats, so subclasses read Stats without their own null tests.
        /// </summary>
        protected override bool CheckModel(RobotStatsModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Stats != null;
        }
    }
}
