/*
 * Checks that the robot skill in the slot named by Param has a next level open at the robot's
 * current level, on the GamerRobotModel found through GetObject. The checks run in order and any
 * failure returns false: an object, a non-empty one, a skill whose key text matches the slot, and
 * a non-null NextLevel. The last step asks that next level whether it is available for
 * RobotStats.Level.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SkillSlotNotAtMaxLevelCondition : BaseTutorialCondition<GamerRobotModel>
    {
        private GamerRobotSkill _selectedModel;
        /// <summary>
        /// Compared with each skill key's ToString text, case included; null without a Param.
        /// </summary>
        private string _slot;

        public SkillSlotNotAtMaxLevelCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.SkillSlotNotAtMaxLevel; }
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

            // A skill with no next level never passes this condition.
            if (_selectedModel.NextLevel == null)
            {
                return false;
            }

            return _selectedModel.NextLevel.IsAvailableForCharacterLevel(_object.RobotStats.Level);
        }

        private bool GetSelectedModel()
        {
            // The skill is looked up again on each check, so a change of robot shown is followed.
            _selectedModel = null;
            var skills = _object.Robot.Skills;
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
