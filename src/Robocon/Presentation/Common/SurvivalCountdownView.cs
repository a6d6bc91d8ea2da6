/*
 * Shows the time left in the server day as a live countdown. The first checked model update writes
 * the text at once and attaches a clock component that rewrites it every second.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Common.Clock;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Presentation.Common {
    public class SurvivalCountdownView : BaseGamerProgressView<Text> {
        [SerializeField] private string _format;

        private LocalCoroutineClock _myClock;

        #region MVP
        protected override void OnAllChecked(GamerDailyModel model) {
            OnClockUpdate(0);

            // The clock is created only once, so later model updates do not add more clocks or
            // subscriptions.
            if(_myClock == null) {
                _myClock = gameObject.AddComponent<LocalCoroutineClock>();
                _myClock.SubscribeToSeconds(OnClockUpdate);
            }
        }
        #endregion

        private void OnClockUpdate(long seconds) {
            var time = ServerTime.DayTimeLeft;
            this._uiComponent.text = string.Format(this._format, time.Hours, time.Minutes, time.Seconds);
        }
    }
}
