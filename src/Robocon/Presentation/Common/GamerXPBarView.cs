/*
 * Shows XP progress within the current player level on a Slider, measured from the level's start
 * XP. It can also write the same numbers into a Text.
 */
using Slider = UnityEngine.UI.Slider;

using BridaFen.Robocon.Domain.Model;

using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerXPBarView : BaseGamerView<Slider> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;
        [SerializeField]
        private Text _xpText;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            int lv;
            long startXp, nextXp;
            ThriftMasterData.PlayerLevel.GetLevelFromXp( model.Gamer.Xp, out lv, out startXp, out nextXp );

            // The bar is relative to the level. With start 100, next 250 and 160 XP, min is 0, max
            // is 150 and the value is 60.
            _uiComponent.minValue = 0;
            _uiComponent.maxValue = nextXp - startXp;
            _uiComponent.value = model.Gamer.Xp - startXp;

            // {0} is the XP gained within the level and {1} the XP the level spans, 60 and 150 in
            // that example.
            if( _format != null && _xpText != null ) {
                _xpText.text = string.Format( _format, model.Gamer.Xp - startXp, nextXp - startXp );
            }
        }
    }
}
