using System;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// The game server's clock, kept as an offset from the device's UTC clock and set from the Date
    /// header of the server's answers. Unix times are whole seconds since Epoc. The game's day starts
    /// at a whole hour of UTC, which master data gives (utc_day_start).
    /// </summary>
    public static class ServerTime {
        public static readonly DateTime Epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static TimeSpan _offset = TimeSpan.Zero;
        static int _dayStartHour;

        public static DateTime CurrentServerTimeUTC {
            get { return DateTime.UtcNow + _offset; }
        }

        public static long CurrentServerUnixTime {
            get { return (long)(CurrentServerTimeUTC - Epoc).TotalSeconds; }
        }

        public static DateTime UnixTimeStampToDateTime(long unixTimeStamp) {
            return Epoc.AddSeconds(unixTimeStamp);
        }

        /// <summary>
        /// Time until the next day starts on the server's clock.
        /// </summary>
        public static TimeSpan DayTimeLeft {
            get {
                var now = CurrentServerTimeUTC;
                var dayStart = now.Date.AddHours(_dayStartHour);
                while (dayStart <= now)
                    dayStart = dayStart.AddDays(1);
                while (dayStart - now > TimeSpan.FromDays(1))
                    dayStart = dayStart.AddDays(-1);
                return dayStart - now;
            }
        }

        /// <param name="utcHour">The hour of UTC at which the game's day starts (0 to 23).</param>
        public static void SetDayStartOffset(int utcHour) {
            _dayStartHour = ((utcHour % 24) + 24) % 24;
        }

        /// <summary>
        /// Follows the server's clock; as a Date header holds whole seconds, a difference of a second
        /// or less is left alone.
        /// </summary>
        public static void SetServerTime(DateTime serverTimeUtc) {
            var offset = serverTimeUtc.ToUniversalTime() - DateTime.UtcNow;
            if (Math.Abs((offset - _offset).TotalSeconds) > 1.0)
                _offset = offset;
        }
    }
}
