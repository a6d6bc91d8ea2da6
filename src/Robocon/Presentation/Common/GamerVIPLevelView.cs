/*
 * Writes the gamer's VIP level and the highest level index from master data into a Text.
 */
using UnityEngine.UI;
using UnityEngine;
using BridaFen.Common;

using Text = UnityEngine.UI.Text;
using System.Collections.Generic;


namespace BridaFen.Robocon.Presentation.Common {
    public class GamerVIPLevelView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            // The level list is read from the master data held by SuperNovaModelManager each time
            // the view renders.
            List<ThriftMasterData.VIPLevel> levels = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>().VIPLevel;
            // Count - 1 treats the list as starting at level 0, so 16 entries give 15 as the top
            // level.
            _uiComponent.text = string.Format( _format, model.Gamer.CurrentVipLevel, ((levels.Count - 1)));
        }
    }
}
