/*
 * Shows the time left until arena energy is full. The value is refreshed every second from server
 * time through a clock component added in Start and released in OnDestroy.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

using Text = UnityEngine.UI.Text;

using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;
using UTCServerTime = BridaFen.Supernova.Client.ServerTime;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerTimeTotalArenaEneryView : BaseGamerView<Text> {
        [SerializeField]
        //=============================================
        // Fields
        //=============================================
        private string _format;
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
            // Renders only when _format is set. The 0 argument is ignored.
            if( !string.IsNullOrEmpty( _format ) ) {
                OnClockUpdate( 0 );
            }
        }

        void OnClockUpdate(long seconds)
        {
            long time = 0;

            // This check uses the calculated energy, so a full pool gives a zero span.
            if( _model.Gamer.Stats.CalculatedArenaEnergy < _model.Gamer.Stats.MaxArenaEnergy ) {
                // The remaining seconds are the full-energy timestamp minus server time, so 5000
                // minus 4100 gives 900 seconds, shown as 00:15:00.
                time = _model.Gamer.Stats.MaxArenaEnergyAt - UTCServerTime.CurrentServerUnixTime;
            }

            // Whole seconds are converted to ticks for TimeSpan formatting.
            TimeSpan span = new TimeSpan( time * TimeSpan.TicksPerSecond );

            _uiComponent.text = string.Format( _format, span );
        }
    }
}
