/*
 * Tells the tutorial whether the pilot skill slot named by Param can be levelled, checked on the
 * GamerPilotModel from GetObject. IsConditionMet needs, in order, the object, a Gamer from
 * SuperNovaModelManager, a skill whose key text matches the slot on the object's GamerPilot, a
 * non-empty object, and Stats with more than zero calculated skill points. The matched skill is
 * looked up but not inspected any further.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class PilotSkillSlotReadyToLevelUpCondition : BaseTutorialCondition<GamerPilotModel>
    {
        /// <summary>
        /// Fetched once and then cached; a lookup that returned null is tried again on the next
        /// check.
        /// </summary>
        private Gamer _gamer;
        private GamerPilotSkill _skillModel;
        private string _slot;

        public PilotSkillSlotReadyToLevelUpCondition(ThriftMasterData.TutorialCondition model)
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
            get { return ConditionType.PilotSkillSlotReadyToLevelUp; }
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
            // The skill is looked up before the screen's empty check, afresh for the pilot shown now.
            if (!GetSkillModel())
            {
                return false;
            }

            if (_object.IsEmpty)
            {
                return false;
            }
            
            // Zero points fail: CalculatedSkillPoints of 1 passes, 0 does not.
            if (_gamer.Stats == null || _gamer.Stats.CalculatedSkillPoints <= 0)
            {
                return false;
            }

            return true;
        }

        private bool GetGamer()
        {
            if (_gamer == null)
            {
                _gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            }
            return (_gamer != null);
        }

        private bool GetSkillModel()
        {
            _skillModel = null;
            // A null GamerPilot leaves _skillModel null, so the method returns false.
            if (_object.GamerPilot != null)
            {
                var gamerPilotSkills = _object.GamerPilot.Skills;
                foreach (var key in gamerPilotSkills.Keys)
                {
                    if (string.Equals(key.ToString(), _slot))
                    {
                        _skillModel = gamerPilotSkills[key];
                        return true;
                    }
                }
            }
            // Reached only when no key matched, so this returns false.
            return _skillModel != null;
        }
    }
}
