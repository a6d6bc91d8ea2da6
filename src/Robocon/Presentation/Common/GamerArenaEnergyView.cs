/*
 * Shows the gamer's calculated arena energy in a Text and refreshes it every second. The refresh
 * comes from a clock component that Start adds to this view's own GameObject. The subscription
 * made in Start is paired with the unsubscription in OnDestroy.
 */
using UnityEngine.UI;
using UnityEngine;

using Text = UnityEngine.UI.Text;

using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;

using BridaFen.Common;
using BridaFen.Supernova.Client;


namespace BridaFen.Robocon.Presentation.Common {
    public class GamerArenaEnergyView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;
        [SerializeField]
        private string _altFormat;
        /// <summary>
        /// The null check in Start means only one clock is added and subscribed.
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
            // A non-empty _format wins and receives only the energy as {0}. _altFormat also gets
            // the max as {1}, so "{0}/{1}" gives "3/10". When both are empty the text is left
            // unchanged.
            if( !string.IsNullOrEmpty( _format ) ) {
                _uiComponent.text = string.Format( _format, model.Gamer.Stats.CalculatedArenaEnergy );
            }
            else if( !string.IsNullOrEmpty( _altFormat ) ) {
                _uiComponent.text = string.Format( _altFormat, model.Gamer.Stats.CalculatedArenaEnergy, model.Gamer.Stats.MaxArenaEnergy );
            }
        }

        /// <summary>
        /// The seconds value is ignored. Each tick re-renders from the stored _model, so the
        /// calculated energy is read again.
        /// </summary>
        public void OnClockUpdate( long seconds ) {
            OnAllChecked( _model );
        }
    }
}
