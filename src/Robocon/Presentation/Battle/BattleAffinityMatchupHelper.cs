/*
 * Shows a positive or negative affinity icon on a robot when that robot is a possible target of
 * the current action. GetAffinity looks up the acting participant's and the target's robots in the
 * master data and returns the multiplier between their affinities, or 1.0 when any piece is
 * missing. ConfigureAffinityIcons shows the positive icon above 1.0 and the negative icon below
 * it. OnDestroy unsubscribes OnModelUpdate from the model.
 */
using System.Linq;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class BattleAffinityMatchupHelper : SingleEventView<BoardModel>
    {
        /// <summary>
        /// Binds the view to the model (set when the teams are spawned).
        /// </summary>
        public void SetModel(BoardModel model)
        {
            Model = model;
        }

        [SerializeField]
        private Common.BattleParticipantModel _robotParticipantModel;
        [SerializeField]
        private GameObject _positiveAffinity;
        [SerializeField]
        private GameObject _negativeAffinity;

        protected override void OnAllChecked(BoardModel model)
        {
            var affinityMatch = GetAffinity(model);
            ConfigureAffinityIcons(affinityMatch);
        }

        private float GetAffinity(BoardModel model)
        {
            if (model.CurrentTurn == null)
                return 1.0f;

            // Each early return gives 1.0, which hides both icons.
            var possibleTargets = model.CurrentTurn.possibleTargetsByCurrentActionType;

            if (possibleTargets == null)
                return 1.0f;

            var targetArray = possibleTargets.ToArray();

            if (targetArray == null || !targetArray.Any())
                return 1.0f;

            if (_robotParticipantModel == null)
                return 1.0f;

            // Reference comparison: this robot counts only if its participant is in the possible
            // targets.
            var target = targetArray.FirstOrDefault(t => t == _robotParticipantModel.Participant);

            if (target == null)
                return 1.0f;

            var masterData = SuperNovaModelManager.Instance.Get<MasterData>();

            Robot fromRobot, toRobot;
            // A robot id missing from the master data falls back to neutral.
            if (!masterData.Robot.TryGetValue(model.CurrentTurn.currentParticipant.Stats.RobotID, out fromRobot))
                return 1.0f;
            if (!masterData.Robot.TryGetValue(target.Stats.RobotID, out toRobot))
                return 1.0f;

            // The attacker's multiplier table is indexed by the target's affinity id. Example: 1.5
            // shows the positive icon, 0.5 the negative one, and exactly 1.0 neither.
            return (float)fromRobot.Affinity.Mults[toRobot.Affinity.Id];
        }

        private void ConfigureAffinityIcons(float affinityMatch)
        {
            _positiveAffinity.SetActive(affinityMatch > 1.0f);
            _negativeAffinity.SetActive(affinityMatch < 1.0f);
        }

        public void OnDestroy()
        {
            if (_model != null)
            {
                _model.Unsubscribe(OnModelUpdate);
            }
        }
    }
}
