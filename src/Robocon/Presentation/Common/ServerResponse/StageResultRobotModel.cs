/*
 * Holds one robot's stage result and pushes it to three optional child models: the robot body plus
 * before and after stats. It then raises its own change event.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;

using StageResultRobot = BridaFen.Robocon.Domain.Model.ResultRobot;
using StageResultRobotStats = BridaFen.Robocon.Domain.Model.ResultRobotStats;
using BridaFen.Robocon.Domain.Model;

using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse {
  public class StageResultRobotModel : MonoEventModel<StageResultRobotModel> {
    [SerializeField]
    GamerRobotModel _robot;
    [SerializeField]
    StageResultRobotStatsModel _before;
    [SerializeField]
    StageResultRobotStatsModel _after;

    /// <summary>
    /// Null means empty; IsEmpty, Result and DeltaXP all read this field.
    /// </summary>
    StageResultRobot _robotResult;

    public override bool IsEmpty {
      get { return _robotResult == null; }
    }

    /// <summary>
    /// Children are updated in the order robot, after, before, and only then is this model's event
    /// raised. Child events therefore fire before listeners of this model see the change.
    /// </summary>
    public void SetModel(StageResultRobot result) {
      if (result == null) {
        // A null result clears the field and passes null to every child, so each one is emptied
        // too.
        _robotResult = null;

        UpdateRobot(null);
        UpdateAfter(null);
        UpdateBefore(null);
        RaiseEvent(this);
        return;
      }
      
      _robotResult = result;

      UpdateRobot(_robotResult);
      UpdateAfter(_robotResult.After);
      UpdateBefore(_robotResult.Before);
      RaiseEvent(this);
    }

    void UpdateRobot(StageResultRobot model) {
      if (_robot == null) {
        return;
      }

      if (model == null) {
        _robot.SetModel(null);
        return;
      }

      var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
      // Robot bodies are keyed by the family id. If no entry matches, the robot model is left
      // unchanged.
      if (gamer.RobotBodys.ContainsKey(model.FamilyId)) {
        _robot.SetModel(gamer.RobotBodys[model.FamilyId]);
      }
    }

    void UpdateBefore(StageResultRobotStats model) {
      if (_before == null) {
        return;
      }

      _before.SetModel(model);
    }

    void UpdateAfter(StageResultRobotStats model) {
      if (_after == null) {
        return;
      }

      _after.SetModel(model);
    }

    public StageResultRobot Result {
      get { return _robotResult; }
    }

    /// <summary>
    /// No null check here: callers must make sure a result is set. For example, Xp going from 100
    /// before to 135 after gives 35.
    /// </summary>
    public int DeltaXP {
      get { return _robotResult.After.Xp - _robotResult.Before.Xp; }
    }
  }
}
