/*
 * Abstract bases for views bound to a PilotModel. Both accept a model only when it is non-null and
 * carries a Pilot, which lets OnAllChecked overrides read model.Pilot directly.
 */
using UnityEngine.EventSystems;

using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Base view for views that display a pilot.
    /// </summary>
    public abstract class BasePilotView<V> : SingleEventView<V, PilotModel> where V : UIBehaviour
    {
        protected override bool CheckModel(PilotModel model)
        {
            if (model == null)
            {
                return false;
            }

            if (model.Pilot == null)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Variant with no typed UI component, used by views that drive asset loaders or toggle
    /// GameObjects.
    /// </summary>
    public abstract class BasePilotView : SingleEventView<PilotModel>
    {
        protected override bool CheckModel(PilotModel model)
        {
            if (model == null)
            {
                return false;
            }

            if (model.Pilot == null)
            {
                return false;
            }

            return true;
        }
    }
}
