/*
 * Tells the tutorial whether the player's cash covers the next level of one robot skill slot on
 * the robot model found through GetObject. The slot key comes from the condition's Param.
 * IsConditionMet runs a chain of checks and returns false at the first one that fails: an object
 * must be found and not empty, a skill whose key text equals the slot must exist, and that skill
 * must have a next level. Only then is the Gamer's cash compared with that level's cost.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class EnoughCashForSkillLevelUpCondition : BaseTutorialCondition<GamerRobotModel>
    {
        /// <summary>
        /// Skill matched to the slot during the latest check; set back to null at the start of each
        /// lookup.
        /// </summary>
        private GamerRobotSkill _selectedModel;
        /// <summary>
        /// Compared with each skill key's ToString text, so Param must match that text exactly,
        /// case included; stays null when Param is missing.
        /// </summary>
        private string _slot;

        public EnoughCashForSkillLevelUpCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.EnoughCashForSkillLevelUp; }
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

            // Without a next level there is no cost to compare, so the condition fails.
            if (_selectedModel.NextLevel == null)
            {
                return false;
            }

            var myGamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (myGamer == null)
            {
                return false;
            }
            // Equal amounts count: cash 500 against a cost of 500 passes.
            return myGamer.Cash >= _selectedModel.NextLevel.Cost;
        }

        private bool GetSelectedModel()
        {
            // The skill is looked up again on each check, so a change of robot is followed.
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
