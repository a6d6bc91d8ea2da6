/*
 * Shows how much forward speed the robot would gain at its next grade, through _format. With no
 * next grade nothing is written, so the earlier text stays.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextSpeedView : BaseGamerRobotView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(GamerRobotModel model)
        {
            ThriftMasterData.Robot nextGrade = model.Robot.Master.NextGrade;
            if (nextGrade == null)
            {
                return;
            }

            // The next grade is simulated at the current level and boosts, so only the grade
            // change shows; for example, 12 against 10 gives 2.
            RobotStats r = new RobotStats(nextGrade);
            r.SetSimulatedLevel(model.Robot.CurrentLevel);
            r.SetSimulatedBoosts(model.RobotStats.CoreModuleBoost());
            _uiComponent.text = string.Format(_format, r.Speed.Forward - model.RobotStats.Speed.Forward);
        }
    }
}
