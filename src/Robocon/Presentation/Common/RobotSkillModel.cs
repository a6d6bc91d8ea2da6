using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one master-data robot skill at a level, and the battle skill model built from them,
    /// whose values fill in the skill's description.
    /// </summary>
    public class RobotSkillModel : MonoEventModel<RobotSkillModel>
    {
        private ThriftMasterData.RobotSkill _robotSkill;
        private int _level;
        private BridaFen.Robocon.Domain.Battle.Skills.RobotSkillModel _completeSkillModel;

        public override bool IsEmpty
        {
            get
            {
                return _robotSkill == null;
            }
        }

        public ThriftMasterData.RobotSkill RobotSkill
        {
            get
            {
                return _robotSkill;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
        }

        public BridaFen.Robocon.Domain.Battle.Skills.RobotSkillModel CompleteSkillModel
        {
            get
            {
                return _completeSkillModel;
            }
        }

        /// <summary>
        /// A null skill empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(ThriftMasterData.RobotSkill robotSkill, int level)
        {
            _robotSkill = robotSkill;
            _level = level;
            _completeSkillModel = robotSkill != null ? new BridaFen.Robocon.Domain.Battle.Skills.RobotSkillModel(robotSkill, level) : null;
            RaiseEvent(this);
        }
    }
}
