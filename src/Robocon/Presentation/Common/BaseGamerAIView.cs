using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of an AIModel bound to a UI component.
    /// </summary>
    public abstract class BaseGamerAIView<V> : SingleEventView<V, AIModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold a chip (not one explicitly set to null), so subclasses read
        /// AIMasterModel without their own null tests.
        /// </summary>
        protected override bool CheckModel(AIModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return !model.AIIsNull && model.AIMasterModel != null;
        }
    }

    /// <summary>
    /// A view of an AIModel.
    /// </summary>
    public abstract class BaseGamerAIView : SingleEventView<AIModel>
    {
        /// <summary>
        /// The model must hold a chip (not one explicitly set to null), so subclasses read
        /// AIMasterModel without their own null tests.
        /// </summary>
        protected override bool CheckModel(AIModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return !model.AIIsNull && model.AIMasterModel != null;
        }
    }
}
