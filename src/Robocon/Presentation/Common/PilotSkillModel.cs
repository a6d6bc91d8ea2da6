/*
 * Scene-side model for one pilot skill at a given level. SetModel stores both, builds a domain
 * PilotSkillModel from them for level-dependent values, forwards the skill and that model to an
 * optional linked SkillModel, and then raises its own event, so listeners see every field already
 * updated.
 */
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Represents a Model exposed to views interested in PilotSkills.
    /// </summary>
    public class PilotSkillModel : MonoEventModel<PilotSkillModel>
    {
        [SerializeField]
        private SkillModel _skillModel;

        private PilotSkill _pilotSkill;
        private int _level;
        /// <summary>
        /// Fully qualified because it shares its simple name with this class.
        /// </summary>
        private BridaFen.Robocon.Domain.Battle.Skills.PilotSkillModel _completeSkillModel;

        public void SetModel(PilotSkill pilotSkill, int level)
        {
            _pilotSkill = pilotSkill;
            _level = level;

            _completeSkillModel = _pilotSkill != null ? new BridaFen.Robocon.Domain.Battle.Skills.PilotSkillModel(_pilotSkill, level) : null;

            // A null skill leaves the linked SkillModel as it was rather than clearing it.
            if (pilotSkill != null && _skillModel != null)
            {
                _skillModel.SetModel(pilotSkill.Skill, _completeSkillModel);
            }

            RaiseEvent(this);
        }

        public override bool IsEmpty
        {
            get
            {
                return _pilotSkill == null;
            }
        }

        public PilotSkill PilotSkill
        {
            get
            {
                return _pilotSkill;
            }
        }

        public BridaFen.Robocon.Domain.Battle.Skills.PilotSkillModel CompleteSkillModel
        {
            get
            {
                return _completeSkillModel;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
        }
    }
}
