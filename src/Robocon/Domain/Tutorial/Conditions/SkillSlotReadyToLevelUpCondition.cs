/*
 * Decides whether the robot skill in the slot named by Param can be levelled now, using the
 * GamerRobotModel from GetObject and a GamerModel found in the current scene. The checks run in
 * order and stop at the first failure. They need the object, the GamerModel, a skill whose key
 * text matches the slot, and a non-empty object. The Gamer must then have more than zero
 * calculated skill points, the skill must have a next level open at the robot's level, and it must
 * be unlocked for the robot's OSVer.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SkillSlotReadyToLevelUpCondition : BaseTutorialCondition<GamerRobotModel>
    {
        /// <summary>
        /// Cached after the first find; while null, each check searches the scene again.
        /// </summary>
        private GamerModel _gamerModel;
        private GamerRobotSkill _skillModel;
        private string _slot;

        public SkillSlotReadyToLevelUpCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.SkillSlotReadyToLevelUp; }
        }

        public override bool IsConditionMet()
        {
            if (!GetObject())
            {
                return false;
            }
            if (!GetGamer())
            {
                return false;
            }
            // The skill is looked up before the empty check, afresh for the robot shown now.
            if (!GetSkillModel())
            {
                return false;
            }

            if (_object.IsEmpty)
            {
                return false;
            }

            // Missing Stats counts the same as having no points.
            var hasNotSkillPoints = (_gamerModel.Gamer.Stats == null || _gamerModel.Gamer.Stats.CalculatedSkillPoints <= 0);
            if (hasNotSkillPoints)
            {
                return false;
            }
            
            // Starts true so that a skill without a next level fails the condition.
            var notReadyForNextLevel = true;
            if (_skillModel.NextLevel != null)
            {
                notReadyForNextLevel = !_skillModel.NextLevel.IsAvailableForCharacterLevel(
                    _object.RobotStats.Level);
            }
            if (notReadyForNextLevel)
            {
                return false;
            }

            // Even with points and an open level, a skill not unlocked for the robot's OSVer
            // fails.
            if (!_skillModel.Unlocked(_object.Robot.OSVer))
            {
                return false;
            }

            return true;
        }

        private bool GetGamer()
        {
            if (_gamerModel == null)
            {
                _gamerModel = GetComponentInCurrentScene<GamerModel>();
            }
            return (_gamerModel != null);
        }

        private bool GetSkillModel()
        {
            _skillModel = null;
            // With no Robot the method returns false without searching.
            if (_object.Robot != null)
            {
                var robotSkills = _object.Robot.Skills;
                foreach (var key in robotSkills.Keys)
                {
                    if (string.Equals(key.ToString(), _slot))
                    {
                        _skillModel = robotSkills[key];
                        return true;
                    }
                }
            }
            return _skillModel != null;
        }
    }
}
