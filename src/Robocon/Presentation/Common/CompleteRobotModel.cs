/*
 * Holds a CompleteRobot and hands its parts to optional child models: the whole robot to the gamer
 * robot model, the master data to the body model, the pilot to the pilot model, and the filtered
 * stats to the stats model. After the children are updated it raises its own event. Child fields
 * left unassigned in the inspector are skipped.
 */
using BridaFen.MVP.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class CompleteRobotModel : MonoEventModel<CompleteRobotModel>
    {
        [SerializeField]
        private GamerRobotModel _robotModel;
        [SerializeField]
        private CompletePilotModel _pilotModel;
        [SerializeField]
        private FilteredStatsModel _statsModel;
        [SerializeField]
        private RobotBodyModel _bodyModel;

        public Domain.Model.CompleteRobot Robot { get { return _robot; } }
        /// <summary>
        /// Empty means no robot has been set, including after SetModel(null).
        /// </summary>
        public override bool IsEmpty { get { return _robot == null; } }

        private Domain.Model.CompleteRobot _robot;

        /// <summary>
        /// Wraps a wave enemy in a CompleteRobot and goes through SetModel, so enemies fill the
        /// same child models as player robots.
        /// </summary>
        public void SetWaveEnemy(ThriftMasterData.WaveEnemy enemy) {
            var robotModel = new Domain.Model.CompleteRobot(enemy);
            SetModel(robotModel);
        }

        /// <summary>
        /// Children are updated before RaiseEvent, so listeners of this model already see filled
        /// child models when they are notified.
        /// </summary>
        public void SetModel(Domain.Model.CompleteRobot robot)
        {
            _robot = robot;
            // The robot model receives the CompleteRobot even when it is null, so it can clear
            // itself.
            UpdateRobotModel(robot);
            // A null robot clears the body, pilot and stats models with null instead of reading
            // members from it.
            if (robot == null) {
                UpdateBodyModel(null);
                UpdatePilotModel(null);
                UpdateStatsModel(null);
            } else {
                UpdateBodyModel(robot.Master);
                UpdatePilotModel(robot.Pilot);
                UpdateStatsModel(robot.FilteredStats);
            }
            RaiseEvent(this);
        }

        /// <summary>
        /// Each Update helper forwards to its child only when the serialized reference is set.
        /// </summary>
        private void UpdateBodyModel(ThriftMasterData.Robot robot) {
            if (_bodyModel != null) {
                _bodyModel.SetModel(robot);
            }
        }
        
        private void UpdateRobotModel(Domain.Model.CompleteRobot robot) {
            if (_robotModel != null) {
                _robotModel.SetModel(robot);
            }
        }
        
        private void UpdatePilotModel(Domain.Model.CompletePilot pilot) {
            if (_pilotModel != null) {
                _pilotModel.SetModel(pilot);
            }
        }

        private void UpdateStatsModel(Domain.Battle.Stats.FilteredStats stats) {
            if (_statsModel != null) {
                _statsModel.SetModel(stats);
            }
        }
    }
}
