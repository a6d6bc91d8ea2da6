/*
 * Shows a stage's position within the current survival region as a one-based fraction of the
 * region's stage count.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using System.Collections.Generic;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalStageNumView : BaseGamerProgressView<Text, SurvivalStageModel> {
        public string format = "{0} / {1}";
        #region MVP
        protected override void OnAllChecked(GamerDailyModel progressModel, SurvivalStageModel stageModel) {
            GamerProgressSurvival progressSurvival = progressModel.Progress.Survival;
            SurvivalStage stage = stageModel.Stage;

            List<int> stageIDs = progressSurvival.Region.StageIds;
            // IndexOf is zero-based, hence the +1. The third of five stages shows 3 / 5, and a
            // stage missing from the region shows 0 / 5.
            int current = stageIDs.IndexOf(stage.Id) + 1;
            int stages = stageIDs.Count;

            _uiComponent.text = string.Format(this.format, current, stages);
        }
        #endregion
    }
}
