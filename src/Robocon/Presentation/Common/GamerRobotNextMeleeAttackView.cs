/*
 * Shows how much melee attack the robot would gain at its next grade, through _format. With no
 * next grade nothing is written, so the earlier text stays.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Stats;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextMeleeAttackView : BaseGamerRobotView<Text>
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

            // Next-grade stats use the current level and current core-module boosts, so only the
            // grade differs; for example, a simulated 150 against a current 120 shows 30.
            RobotStats r = new RobotStats(nextGrade);
            r.SetSimulatedLevel(model.Robot.CurrentLevel);
            r.SetSimulatedBoosts(model.RobotStats.CoreModuleBoost());
            _uiComponent.text = string.Format(_format, r.MeleeAttack.GetSum() - model.RobotStats.MeleeAttack.GetSum());
        }
    }
}
