/*
 * Wraps one ResultRobotStats snapshot for views. SetModel stores every value it gets, null
 * included, and raises the event each time; IsEmpty reports whether the stored value is null.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Model;


namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public class ResultRobotStatsModel : MVP.Common.MonoEventModel<ResultRobotStatsModel>
    {
        private ResultRobotStats _unitStatResult;

        public BridaFen.Robocon.Domain.Model.ResultRobotStats Result
        {
            get { return _unitStatResult; }
        }

        public override bool IsEmpty
        {
            get { return _unitStatResult == null; }
        }

        public void SetModel(BridaFen.Robocon.Domain.Model.ResultRobotStats result)
        {
            _unitStatResult = result;
            RaiseEvent(this);
        }
    }
}
