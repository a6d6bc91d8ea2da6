using BridaFen.MVP.Common;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// A view of a SkillModel bound to a UI component.
    /// </summary>
    public abstract class BaseSkillView<V> : SingleEventView<V, SkillModel>
        where V : UIBehaviour
    {
        /// <summary>
        /// The model must hold a skill, so subclasses read Skill without their own null tests.
        /// </summary>
        protected override bool CheckModel(SkillModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Skill != null;
        }
    }

    /// <summary>
    /// A view of a SkillModel.
    /// </summary>
    public abstract class BaseSkillView : SingleEventView<SkillModel>
    {
        /// <summary>
        /// The model must hold a skill, so subclasses read Skill without their own null tests.
        /// </summary>
        protected override bool CheckModel(SkillModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            return model.Skill != null;
        }
    }
}
