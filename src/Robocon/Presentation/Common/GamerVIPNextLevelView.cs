/*
 * Shows the gamer's next VIP level number in a Text, or deactivates the Text's GameObject when
 * master data has no next level.
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Common;

using Text = UnityEngine.UI.Text;
using System.Collections.Generic;


namespace BridaFen.Robocon.Presentation.Common {
    public class GamerVIPNextLevelView : BaseGamerView<Text> {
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
            // With 16 entries and current level 14, lv is 15 and is shown. At level 15, lv is 16,
            // which is out of range.
            int lv = model.Gamer.CurrentVipLevel + 1;
            if (lv >= levels.Count) {
                _uiComponent.gameObject.SetActive(false);
            }
            else {
            // {0} receives the next level number, so "Next VIP {0}" with lv 15 reads "Next VIP
            // 15".
            _uiComponent.text = string.Format( _format, lv );
        }
        }
    }
}
