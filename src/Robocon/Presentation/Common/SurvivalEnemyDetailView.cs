/*
 * Shows the level and nickname of the current survival enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalEnemyDetailView : BaseGamerProgressView<Text> {
        /// <summary>
        /// Argument 0 is the enemy level and argument 1 its nickname, so a level 7 enemy named Rex
        /// gives Enemy lvl 7: Rex.
        /// </summary>
        public string format = "Enemy lvl {0}: {1}";
        #region MVP
        protected override void OnAllChecked(GamerDailyModel progressModel) {
            GamerProgressSurvival gamerSurvivalProgress = progressModel.Progress.Survival;
            SurvivalEnemy enemy = gamerSurvivalProgress.CurrentEnemy;
            _uiComponent.text = string.Format(this.format, enemy.Level, enemy.Nickname);
        }
        #endregion
    }
}
