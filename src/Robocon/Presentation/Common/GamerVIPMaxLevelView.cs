/*
 * Writes the fixed _format text once the gamer is at the last VIP level in master data.
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Common;

namespace BridaFen.Robocon.Presentation.Common {
    using Text = UnityEngine.UI.Text;
    using System.Collections.Generic;

    public class GamerVIPMaxLevelView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            List<ThriftMasterData.VIPLevel> levels = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().VIPLevel;
            // The level after the current one is checked against the list size. Current level 15
            // with 16 entries gives 16, which is out of range, so the gamer is at the top.
            int lv = model.Gamer.CurrentVipLevel + 1;
            if (lv >= levels.Count) {
                // The format gets no arguments, so the text is written as set. Below the top level
                // the text is left as it was.
                _uiComponent.text = string.Format(_format);
            }
        }
    }
}
