/*
 * Reports whether the pilot skill whose key text matches Param, on the GamerPilotModel found
 * through GetObject, is below its maximum level. Each check fails early if no object is found, the
 * object is empty, or no skill key matches the slot. Otherwise it returns the inverse of the
 * skill's IsMaxLevel flag.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class PilotSkillSlotNotAtMaxLevelCondition : BaseTutorialCondition<GamerPilotModel>
    {
        private GamerPilotSkill _selectedModel;
        /// <summary>
        /// Compared with each skill key's ToString text, case included; stays null without a Param.
        /// </summary>
        private string _slot;

        public PilotSkillSlotNotAtMaxLevelCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            _slot = _model.Param;
        }

        public override ConditionType Type
        {
            get { return ConditionType.PilotSkillSlotNotAtMaxLevel; }
        }

        public override bool IsConditionMet()
        {
            if (!GetObject())
            {
                return false;
            }

            if (_object.IsEmpty)
            {
                return false;
            }

            if (!GetSelectedModel())
            {
                return false;
            }

            // A skill at its maximum level makes the condition false; every other level passes.
            return !_selectedModel.IsMaxLevel;
        }

        private bool GetSelectedModel()
        {
            // The skill is looked up again on each check, so a later screen showing another pilot
            // reads that one.
            _selectedModel = null;
            var skills = _object.GamerPilot.Skills;
            foreach (var key in skills.Keys)
            {
                if (string.Equals(key.ToString(), _slot))
                {
                    _selectedModel = skills[key];
                    return true;
                }
            }
            return false;
        }
    }
}
