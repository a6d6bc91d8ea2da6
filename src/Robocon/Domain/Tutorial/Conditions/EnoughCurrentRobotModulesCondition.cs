/*
 * Checks whether the player holds enough of the module that the shown robot's master data requires
 * for an upgrade, using the GamerRobotModel found through GetObject; a missing or empty object, or
 * a robot with no required module, fails the check.
 */
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class EnoughCurrentRobotModulesCondition : BaseTutorialCondition<GamerRobotModel>
    {
        public EnoughCurrentRobotModulesCondition(TutorialCondition model)
        {
            SetModel(model);
        }

        public override ConditionType Type
        {
            get { return ConditionType.EnoughCurrentRobotModules; }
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

            var MYROBOT = _object.Robot.Master;
            var module = MYROBOT.RequiredModule;
            if (module == null)
            {
                return false;
            }
            // Meeting the count exactly passes: 10 held against an UpgradeModuleCount of 10
            // returns true.
            return module.UserCount >= MYROBOT.UpgradeModuleCount;
        }
    }
}
