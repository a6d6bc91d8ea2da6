using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds one skill of a gamer robot (the skill and its level).
    /// </summary>
    public class GamerRobotSkillModel : MonoEventModel<GamerRobotSkillModel>
    {
        private GamerRobotSkill _gamerRobotSkill;

        public override bool IsEmpty
        {
            get
            {
                return _gamerRobotSkill == null;
            }
        }

        public GamerRobotSkill GamerRobotSkill
        {
            get
            {
                return _gamerRobotSkill;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(GamerRobotSkill gamerRobotSkill)
        {
            _gamerRobotSkill = gamerRobotSkill;
            RaiseEvent(this);
        }
    }
}
