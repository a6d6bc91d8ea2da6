/*
 * Shows a countdown to the next single arena energy recovery. The countdown is recomputed from
 * server time every second by a clock component that Start adds, and OnDestroy unsubscribes from
 * it.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

using Text = UnityEngine.UI.Text;

using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;

using UTCServerTime = BridaFen.Supernova.Client.ServerTime;

namespace BridaFen.Robocon.Presentation.Common {
    public class GamerTimeNextArenaEneryView : BaseGamerView<Text> {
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
            // Renders only when _format is set. The 0 passed as seconds is ignored.
            if( !string.IsNullOrEmpty( _format ) ) {
                OnClockUpdate( 0 );
            }
        }

        void OnClockUpdate(long seconds)
        {
            long time = 0;

            // At or above maximum energy the time stays 0, so the text shows a zero span.
            if( _model.Gamer.Stats.ArenaEnergy < _model.Gamer.Stats.MaxArenaEnergy ) {
                // The time since the last recovery, taken modulo the rate, is subtracted from the
                // rate. With rate 300, last recovery 1000 and server time 1130, |1000-1130| % 300
                // is 130, and 300-130 gives 170 seconds, shown as 00:02:50.
                time = _model.Gamer.Stats.ArenaEnergyRecoverRate - Math.Abs( _model.Gamer.Stats.LastArenaEnergyRecoverTime - UTCServerTime.CurrentServerUnixTime ) % _model.Gamer.Stats.ArenaEnergyRecoverRate;
            }

            // Whole seconds are converted to ticks so the TimeSpan can be formatted.
            TimeSpan span = new TimeSpan( time * TimeSpan.TicksPerSecond );

            _uiComponent.text = string.Format( _format, span );
        }
    }
}
