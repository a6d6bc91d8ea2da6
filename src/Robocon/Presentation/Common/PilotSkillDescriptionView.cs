/*
 * Shows a skill's description, long or short per an editor flag, with placeholders filled from the
 * level-dependent skill model and the result upper-cased.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// View that represents the dynamically modified robot skill description.
    /// </summary>
    public class PilotSkillDescriptionView : BasePilotSkillView<Text>
    {
        #region UNITY_EDITOR_SETTINGS

        [SerializeField]
        private bool _shortDesc;

        #endregion UNITY_EDITOR_SETTINGS

        protected override void OnAllChecked(PilotSkillModel model)
        {
            try
            {
                // The complete skill model is the only format argument, so the template's
                // placeholders refer to index 0.
                _uiComponent.text = string.Format(!_shortDesc ? model.PilotSkill.Skill.Desc : model.PilotSkill.Skill.DescShort, model.CompleteSkillModel).ToUpper();
            }
            catch(FormatException e)
            {
                // A malformed template throws FormatException; the raw long description is shown
                // instead, even when the short one was selected.
                Debug.LogErrorFormat("Exception displaying formatted text: {0}", e);
                _uiComponent.text = model.PilotSkill.Skill.Desc.ToUpper();
            }
        }
    }
}
