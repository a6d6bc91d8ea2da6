/*
 * Fills a Slider with the gamer's VIP points between the start and next thresholds of the current
 * VIP level. It can also write the points and the next threshold into a separate Text.
 */
using Slider = UnityEngine.UI.Slider;

using BridaFen.Robocon.Domain.Model;

using UnityEngine;

using Text = UnityEngine.UI.Text;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerVIPBarView : BaseGamerView<Slider> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;
        [SerializeField]
        private Text _vipText;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            int lv;
            long startPoint, nextPoint;
            VIPLevel_Extensions.GetLevelFromPoints( model.Gamer.VipPoints, out lv, out startPoint, out nextPoint );

            // The slider works on absolute points. With start 1000, next 3000 and 1800 points, the
            // bar is 40% full.
            _uiComponent.minValue = startPoint;

            // A next point of -1 marks the top level. Using the current points as the maximum
            // keeps the bar full even past the top threshold.
            if( nextPoint == -1 ) {
                // next point이 -1이면 현재 위치한 point가 max일 경우. 최대치를 넘어설 경우 최대치를 넘어선 상태로 업데이터 위해서
                nextPoint = model.Gamer.VipPoints;
            }

            _uiComponent.maxValue = nextPoint;
            _uiComponent.value = model.Gamer.VipPoints;

            // The Text is written only when both the format and the Text are assigned. {1} is the
            // next threshold or, at the top level, the points themselves.
            if( _format != null && _vipText != null ) {
                _vipText.text = string.Format( _format, model.Gamer.VipPoints, nextPoint );
            }
        }
    }
}
