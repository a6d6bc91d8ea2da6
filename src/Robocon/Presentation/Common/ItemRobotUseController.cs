using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Services;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Uses the item (a consumable such as an XP boost) on the robot when tapped, then shows the
    /// robot as the server left it.
    /// </summary>
    public class ItemRobotUseController : MonoEventController<ItemModel, GamerRobotModel>
    {
        /// <summary>
        /// Uses one item; nothing happens without an item and a robot.
        /// </summary>
        public void OnTap()
        {
            Use(1);
        }

        public void Use(int quantity)
        {
            if (_model == null || _model.Item == null || _model2 == null || _model2.Robot == null || quantity <= 0)
            {
                return;
            }
            int robotId = _model2.Robot.RobotBodyId;
            Singleton<RobotService>.instance.UseConsumable(robotId, _model.Item.Id, quantity, () => OnSuccess(robotId), null);
        }

        private void OnSuccess(int robotId)
        {
            if (_model2 == null)
            {
                return;
            }
            Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (gamer == null || gamer.RobotBodys == null)
            {
                return;
            }
            foreach (GamerRobot robot in gamer.RobotBodys.Values)
            {
                if (robot.RobotBodyId == robotId)
                {
                    _model2.SetModel(robot);
                    return;
                }
            }
        }
    }
}
