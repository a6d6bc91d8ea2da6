/*
 * Styles a survival stage button from the daily progress and one stage. Only the current stage is
 * clickable and rotating; complete stages show the complete marker, and locked stages show the
 * lock marker.
 */
using UnityEngine;
using BridaFen.Robocon.Domain.Model;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Common.Animation;
using ThriftMasterData;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalStageButtonView : BaseGamerProgressView<Button, SurvivalStageModel> {
        [SerializeField] private GameObject _completeObject;
        [SerializeField] private GameObject _lockObject;
        #region MVP
        protected override void OnAllChecked(GamerDailyModel progressModel, SurvivalStageModel stageModel) {
            GamerProgressSurvival progressSurvival = progressModel.Progress.Survival;
            SurvivalStage stage = stageModel.Stage;
            StageStatus status = progressSurvival.GetStageState(stage);

            bool isCurrentStage = ( status == StageStatus.Current );
            this._uiComponent.interactable = isCurrentStage;
            // Expects a SimpleRotate on the same GameObject, since the result is used without a
            // null check.
            SimpleRotate rotate = this.GetComponent<SimpleRotate>();
            rotate.Rotating = isCurrentStage;

            bool isCompleteStage = ( status == StageStatus.Complete );
            // Each marker follows its own status test, so a status other than Current, Complete or
            // Locked leaves both markers hidden and the button disabled.
            this._completeObject.SetActive(isCompleteStage);

            bool isLockedStage = ( status == StageStatus.Locked );
            this._lockObject.SetActive(isLockedStage);
        }
        #endregion
    }
}
