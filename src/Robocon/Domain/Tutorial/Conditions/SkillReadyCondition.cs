/*
 * Reports whether the team-0 battle participant whose RobotID equals the id in Param can trigger a
 * skill right now. The BattleModel is found in the current scene and the participant is searched
 * for, each cached on this instance after the first success. The condition passes if the
 * participant's normal skill can trigger, checked first, or else its super skill, asking the
 * participant's simulation skill service.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SkillReadyCondition : BaseTutorialCondition
    {
        /// <summary>
        /// Cached once found; while the search returns null, later checks search the scene again.
        /// </summary>
        private BattleModel _battleModel;
        /// <summary>
        /// Kept for the life of this condition once matched; nothing clears it.
        /// </summary>
        private IBattleParticipant _selectedParticipant;
        private int _id;
        public SkillReadyCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
            if (model == null || string.IsNullOrEmpty(_model.Param))
            {
                return;
            }
            _id = ConvertToInt(_model.Param);
        }

        public override ConditionType Type
        {
            get { return ConditionType.SkillReadyCondition; }
        }

        public override bool IsConditionMet()
        {
            if (!CheckBattle())
            {
                return false;
            }

            if (!CheckParticipant())
            {
                return false;
            }

            // Either skill is enough; a missing skill is skipped rather than failing the check.
            if (_selectedParticipant.NormalSkill != null &&
                _selectedParticipant.Simulation.SkillService.CanTrigger(_selectedParticipant.NormalSkill))
            {
                return true;
            }

            if (_selectedParticipant.SuperSkill != null &&
                _selectedParticipant.Simulation.SkillService.CanTrigger(_selectedParticipant.SuperSkill))
            {
                return true;
            }

            return false;
        }

        private bool CheckBattle()
        {
            if (_battleModel == null)
            {
                _battleModel = GetComponentInCurrentScene<BattleModel>();
            }
            return (_battleModel != null);
        }

        private bool CheckParticipant()
        {
            if (_selectedParticipant == null)
            {
                // The first team-0 participant with Stats and a matching RobotID is kept; null
                // entries and entries without Stats are skipped.
                var enumerator = _battleModel.GetTeam(0).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var myParticipant = enumerator.Current;
                    if (myParticipant == null)
                    {
                        continue;
                    }
                    if (myParticipant.Stats == null)
                    {
                        continue;
                    }
                    if (myParticipant.Stats.RobotID == _id)
                    {
                        _selectedParticipant = myParticipant;
                        break;
                    }
                }
            }

            return (_selectedParticipant != null);
        }
    }
}
