/*
 * Two abstract bases for views bound to a PilotModuleModel, one generic over the UI component it
 * drives and one without. Both accept a model only when it is non-null and holds a PilotModule, so
 * OnAllChecked overrides can read model.PilotModule directly.
 */
using UnityEngine.EventSystems;

using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view that works specifically with PilotModuleModels.
    /// </summary>
    public abstract class BasePilotModuleView<V> : SingleEventView<V, PilotModuleModel> where V : UIBehaviour
    {
        protected override bool CheckModel(PilotModuleModel model)
        {
            if (model == null)
            {
                return false;
            }

            if (model.PilotModule == null)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Variant with no typed UI component, used by views that drive an asset loader instead.
    /// </summary>
    public abstract class BasePilotModuleView : SingleEventView<PilotModuleModel>
    {
        protected override bool CheckModel(PilotModuleModel model)
        {
            if (model == null)
            {
                return false;
            }

            if (model.PilotModule == null)
            {
                return false;
            }

            return true;
        }
    }
}
