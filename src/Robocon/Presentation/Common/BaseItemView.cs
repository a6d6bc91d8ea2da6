using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of an ItemModel bound to a UI component.
    /// </summary>
    public abstract class BaseItemView<V> : SingleEventView<V, ItemModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold an item, so subclasses read Item without their own null tests.
        /// </summary>
        protected override bool CheckModel(ItemModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Item != null;
        }
    }
}
