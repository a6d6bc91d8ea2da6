/*
 * On a level-up result, flies one kicker text per buff gained between the robot's before and after
 * levels. The robot is looked up by family id in the shared Gamer model.
 */
using BridaFen.Common;

using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.Animation;

using UnityEngine;

using System.Collections.Generic;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse {
  public class StageResultRobotKickerView : BaseStageResultRobotView {
    [SerializeField]
    KickerTextController _kickerController;

    protected override void OnAllChecked(StageResultRobotModel model) {
      // Results without a level-up show nothing.
      if (!model.Result.isLevelUp) {
        return;
      }
      
      var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
      var gamerRobot = gamer.GamerRobotForId(model.Result.FamilyId);
      
      var master = gamerRobot.Master;
      // Buff names map to the amounts gained across this level span.
      Dictionary<string, float> data = master.GetBuffs(model.Result.Before.Level, model.Result.After.Level);
      
      foreach (var pair in data) {
        // For example, a pair with key X and value 2.5 becomes "X +2.5".
        _kickerController.FlyText(string.Format("{0} +{1}", pair.Key, pair.Value));
      }
    }
  }
}
