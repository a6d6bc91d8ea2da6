/*
 * Passes while the robot on the GamerRobotModel found through GetObject is below its level cap; no
 * object or an empty one fails, and no Param is read.
 */
using BridaFen.Robocon.Presentation.Common;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class RobotLevelNotAtMaxCondition : BaseTutorialCondition<GamerRobotModel>
    {

        public RobotLevelNotAtMaxCondition(ThriftMasterData.TutorialCondition model)
        {
            SetModel(model);
        }

        public override ConditionType Type
        {
            get { return ConditionType.RobotLevelNotAtMax; }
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

            // Strictly below: level 29 against a LevelMax of 30 passes, 30 does not.
            return (_object.Robot.CurrentLevel < _object.Robot.LevelMax);
        }
    }
}
