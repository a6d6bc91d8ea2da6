/*
 * Abstract bases for views bound to a PilotSkillModel, generic and non-generic over the UI
 * component. Their CheckModel first defers to the inherited check and then also demands a non-null
 * PilotSkill, so OnAllChecked overrides may read model.PilotSkill directly.
 */
using UnityEngine.EventSystems;

using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    public abstract class BasePilotSkillView<T> : SingleEventView<T, PilotSkillModel> where T : UIBehaviour
    {
        protected override bool CheckModel(PilotSkillModel model)
        {
            // The inherited check decides first; PilotSkill is read only after it passes.
            if (!base.CheckModel(model))
            {
                return false;
            }

            if (model.PilotSkill == null)
            {
                return false;
            }

            return true;
        }
    }

    public abstract class BasePilotSkillView : SingleEventView<PilotSkillModel>
    {
        protected override bool CheckModel(PilotSkillModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }

            if (model.PilotSkill == null)
            {
                return false;
            }

            return true;
        }
    }
}
