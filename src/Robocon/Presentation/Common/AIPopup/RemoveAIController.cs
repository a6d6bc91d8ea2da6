/*
 * Unequips an AI from a robot. OnAction looks up the robot's body id in the master data Robot
 * table, then calls AIService.Unequip with that entry's family id, the success model's action and
 * null.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.Common;
using BridaFen.Robocon.Services;
using System;
using Thrift.Protocol;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Services = BridaFen.Robocon.Services;

namespace BridaFen.Robocon.Presentation.Common.AIPopup
{
    public class RemoveAIController : MonoBehaviour
    {
        public GamerRobotModel robotModel;

        public ActionModel successModel;

        public void OnAction()
        {
            MasterData masterData = SuperNovaModelManager.Instance.Get<MasterData>();
            Robot robot;
            // The robot model carries a body id while Unequip takes a family id, so the master
            // data entry bridges the two.
            masterData.Robot.TryGetValue(this.robotModel.Robot.RobotBodyId, out robot);
            AIService.instance.Unequip(robot.FamilyId, this.successModel.Action, null);
        }
    }
}
