/*
 * Fills the survival map. Each stage button, and the mini-map item at the same index, gets the
 * master data stage whose ID sits at that index in the current region.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common {

    public class SurvivalMapPopulatorView : BaseGamerProgressView {
        [SerializeField] private List<SurvivalStageModel> _buttons;
        [SerializeField] private List<SurvivalStageModel> _miniMapItems;

        #region MVP
        protected override void OnAllChecked(GamerDailyModel model) {
            var ids = model.Progress.Survival.Region.StageIds;
            MasterData md = SuperNovaModelManager.Instance.Get<MasterData>();
            // The button count drives the loop, so the region's stage IDs and the mini-map list
            // need at least that many entries.
            for(int i = 0 ; i < _buttons.Count ; i++) {
                int id = ids[i];
                SurvivalStage data = md.SurvivalStage[id];
                _buttons[i].SetModel(data);
                _miniMapItems[i].SetModel(data);
            }

        }
        #endregion
    }
}
