/*
 * Shows the gamer's calculated campaign energy in a Text and refreshes it every second. The
 * refresh comes from a clock component added in Start and released in OnDestroy.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;


namespace BridaFen.Robocon.Presentation.Common {
    public class GamerCampaignEneryView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;
        [SerializeField]
        private string _altFormat;
        /// <summary>
        /// This clock is created and subscribed once, in Start, only when none is held yet.
        /// </summary>
        private IClock _myClock;
        private void OnDestroy() {
            if (_myClock != null)
                _myClock.UnsubscribeToSeconds(OnClockUpdate);
        }

        protected override void Start() {
            base.Start();

            if(_myClock == null)
            {
                _myClock = gameObject.AddComponent<LocalCoroutineClock>();
                _myClock.SubscribeToSeconds(OnClockUpdate);
            }
        }

        protected override void OnAllChecked( GamerModel model ) {
            // _format takes priority and receives the energy alone as {0}. _altFormat also
            // receives the max as {1}, so 7 of 20 with "{0}/{1}" shows "7/20". When both are empty
            // nothing is written.
            if( !string.IsNullOrEmpty( _format ) ) {
                _uiComponent.text = string.Format( _format, model.Gamer.Stats.CalculatedCampaignEnergy );
            }
            else if( !string.IsNullOrEmpty( _altFormat ) ) {
                _uiComponent.text = string.Format( _altFormat, model.Gamer.Stats.CalculatedCampaignEnergy, model.Gamer.Stats.MaxCampaignEnergy );
            }
        }

        /// <summary>
        /// The seconds argument is unused. Each tick re-runs OnAllChecked on the stored model so
        /// the recalculated energy is shown.
        /// </summary>
        public void OnClockUpdate(long seconds) {
            OnAllChecked( _model );
        }
    }
}
