/*
 * Wraps a single stage result stats value and raises a change event every time it is set,
 * including to null, which makes IsEmpty true.
 */
using BridaFen.MVP.Common;

using StageResultRobotStats = BridaFen.Robocon.Domain.Model.ResultRobotStats;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse {
  public class StageResultRobotStatsModel : MonoEventModel<StageResultRobotStatsModel> {
    StageResultRobotStats _unitStatResult;

    public override bool IsEmpty {
      get { return _unitStatResult == null; }
    }

    public void SetModel(StageResultRobotStats result) {
      _unitStatResult = result;
      RaiseEvent(this);
    }

    public StageResultRobotStats Result {
      get { return _unitStatResult; }
    }
  }
}
