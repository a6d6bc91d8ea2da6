/*
 * Counts how many of four readiness flags are set on the robot (module crafting, module
 * assignment, core upgrade and robot upgrade) and shows that count in a badge. The badge is hidden
 * when none are set.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNotificationBadgeView : BaseGamerRobotView
    {
        [SerializeField]
        private GameObject _badge;
        [SerializeField]
        private Text _text;

        protected override void OnAllChecked(GamerRobotModel model)
        {
            // For example, crafting ready plus robot upgradable gives 2, shown as "2". When the
            // count is 0 the text keeps its old value behind the hidden badge.
            int count = 0;
            GamerRobot robot = model.Robot;

            if (robot.CoreModuleCraftingReady)
                count++;

            if (robot.CoreModuleAsignmentReady)
                count++;

            if (robot.IsReadyForCoreUpgrade)
                count++;

            if (robot.CanUpgradeRobot)
                count++;

            if (count > 0)
            {
                _text.text = count.ToString();
                _badge.SetActive(true);
            }
            else
            {
                _badge.SetActive(false);
            }
        }
    }
}
