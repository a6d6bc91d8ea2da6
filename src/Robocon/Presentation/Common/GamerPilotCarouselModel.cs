/*
 * Keeps an assigned GamerPilotModel in step with the current item of this carousel model by
 * listening to this model's own change event.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerPilotCarouselModel : CarouselModel<GamerPilot> {
        //==============================================================
        // Inspector Fields
        //==============================================================
        [SerializeField]
        private GamerPilotModel _gamerPilotModel;

        //==============================================================
        // Unity Events
        //==============================================================
        private void Awake() {
            // Subscribing in Awake and removing the listener in OnDestroy ties it to this
            // component's lifetime.
            Subscribe( OnCarouselChanged );
        }

        private void OnDestroy() {
            Unsubscribe( OnCarouselChanged );
        }

        //==============================================================
        // Members
        //==============================================================
        private void OnCarouselChanged( CarouselModel<GamerPilot> model ) {
            // A null model is ignored.
            if( model == null ) {
                return;
            }

            if( _gamerPilotModel != null ) {
                // The gamer pilot model receives whatever item is current at the moment of the
                // change. An unassigned _gamerPilotModel is skipped.
                _gamerPilotModel.SetModel( model.Carousel.Current );
            }
        }
    }
}
