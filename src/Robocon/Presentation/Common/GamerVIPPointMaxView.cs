/*
 * Switches between two groups of GameObjects depending on whether the gamer's VIP points have
 * reached the top level.
 */
using BridaFen.Robocon.Domain.Model;

using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerVIPPointMaxView : BaseGamerView {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private GameObject[] _normalView;
        [SerializeField]
        private GameObject[] _maxView;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            int lv; long startPoint, nextPoint;
            VIPLevel_Extensions.GetLevelFromPoints( model.Gamer.VipPoints, out lv, out startPoint, out nextPoint );
            // A next threshold of -1 means there is no further level. In that case _maxView is
            // active and _normalView inactive, and otherwise the reverse holds.
            bool isMaxView = nextPoint == -1;
            BridaFen.MVP.Common.GameObjectUtility.SetActive( _normalView, !isMaxView );
            BridaFen.MVP.Common.GameObjectUtility.SetActive( _maxView, isMaxView );
        }
    }
}
