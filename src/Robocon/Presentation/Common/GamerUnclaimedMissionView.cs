/*
 * Shows or hides a set of GameObjects depending on whether the gamer has unclaimed missions of one
 * kind.
 */
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerUnclaimedMissionView : BaseGamerView {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private bool _lifeTime;
        [SerializeField]
        private GameObject[] _objects;

        //=============================================
        // Overrides
        //=============================================
        protected override void OnAllChecked( GamerModel model ) {
            bool value = false;
            // When _lifeTime is set, lifetime missions are counted; otherwise daily missions are
            // counted. Any count above zero shows the objects.
            if( _lifeTime ) {
                value = model.Gamer.GetUnclaimedLifetimeMissonCount() > 0;
            }
            else {
                value = model.Gamer.GetUnclaimedDailyMissonCount() > 0;
            }

            // Every object in _objects gets the same active state, and an empty array changes
            // nothing.
            for( int i = 0; i < _objects.Length; i++ ) {
                _objects[i].SetActive( value );
            }
        }
    }
}
