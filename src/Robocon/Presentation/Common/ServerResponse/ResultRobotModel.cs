/*
 * Holds one robot's result from a server response and passes it on to child models: the robot body
 * model and the before and after stats models. SetModel stores the result, updates each child
 * whose serialized reference is set, and then raises its own event, so listeners see the children
 * already updated. A null result clears the field and every present child before the event is
 * raised.
 */
using BridaFen.MVP.Common;
using UnityEngine;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public class ResultRobotModel : MonoEventModel<ResultRobotModel>
    {
        [SerializeField]
        private GamerRobotModel _robot;
        [SerializeField]
        private ResultRobotStatsModel _before;
        [SerializeField]
        private ResultRobotStatsModel _after;
        private ResultRobot _robotResult;

        public ResultRobot Result
        {
            get { return _robotResult; }
        }

        public override bool IsEmpty
        {
            get { return _robotResult == null; }
        }

        public void SetModel(ResultRobot result)
        {
            if (result == null)
            {
                _robotResult = null;
                this.UpdateRobot(null);
                this.UpdateAfter(null);
                this.UpdateBefore(null);
                RaiseEvent(this);
            }
            else
            {
                _robotResult = result;
                this.UpdateRobot(_robotResult);
                this.UpdateAfter(_robotResult.After);
                this.UpdateBefore(_robotResult.Before);
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// This is the Xp gained between Before and After, so 120 before and 150 after gives 30.
        /// Reading it while the result is null throws a NullReferenceException, so IsEmpty must be
        /// false first.
        /// </summary>
        public int DeltaXP
        {
            get { return _robotResult.After.Xp - _robotResult.Before.Xp; }
        }

        private void UpdateRobot(ResultRobot model)
        {
            if (_robot == null)
            {
                return;
            }
            if (model == null)
            {
                _robot.SetModel(null);
            }
            else
            {
                var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
                var dict = gamer.RobotBodys;
                // When the Gamer's RobotBodys has no entry for this FamilyId, the robot model is
                // not cleared and keeps whatever it last held.
                if (dict.ContainsKey(model.FamilyId))
                {
                    _robot.SetModel(dict[model.FamilyId]);
                }
            }
        }

        private void UpdateBefore(ResultRobotStats model)
        {
            if (_before == null)
            {
                return;
            }
            _before.SetModel(model);
        }

        private void UpdateAfter(ResultRobotStats model)
        {
            if (_after == null)
            {
                return;
            }
            _after.SetModel(model);
        }
    }
}
