/*
 * Shows a robot upgrade as before and after views. The after view gets the given gamer robot. The
 * before view gets a clone of it whose body id is set to the master robot that upgrades into the
 * current one.
 */
using BridaFen.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common;
using ThriftMasterData;
using UnityEngine;
using System.Collections.Generic;


namespace BridaFen.Robocon.App.PopupControllers
{
    public class UpgradeRobotCutInPopupController : BasePopupController<GamerRobot>
    {
        [SerializeField]
        private GamerRobotModel _afterModel;

        [SerializeField]
        private GamerRobotModel _beforeModel;

        public override void Initialize()
        {
            if (_modelData == null)
            {
                return;
            }

            if (_afterModel == null)
            {
                return;
            }

            if (_beforeModel == null)
            {
                return;
            }

            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            List<Robot> robots = new List<Robot>(masterData.Robot.Values);
            // The previous body is found by scanning all master robots for one whose UpgradeInto
            // equals the current master id, and the first match is used.
            Robot previousRobot = robots.Find(robot => robot.UpgradeInto == _modelData.Master.Id);

            // The data is cloned so that changing RobotBodyId does not touch the robot shown in
            // the after view.
            GamerRobot upgradedModelData = (GamerRobot)_modelData.Clone();
            upgradedModelData.RobotBodyId = previousRobot.Id;

            _afterModel.SetModel(_modelData);
            _beforeModel.SetModel(upgradedModelData);
        }
    }
}
