/*
 * Stores a remaining time and calls RaiseEvent every time SetModel runs, even when the value has
 * not changed. The model is empty until the first SetModel, and no method shown empties it again.
 */
using System;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds a time left (a countdown).
    /// </summary>
    public class TimeSpanModel : MonoEventModel<TimeSpanModel>
    {
        private bool _isSet;
        private TimeSpan _timeLeft;

        public override bool IsEmpty
        {
            get
            {
                return !_isSet;
            }
        }

        public TimeSpan TimeLeft
        {
            get
            {
                return _timeLeft;
            }
        }

        public void SetModel(TimeSpan timeLeft)
        {
            _timeLeft = timeLeft;
            _isSet = true;
            RaiseEvent(this);
        }
    }
}
