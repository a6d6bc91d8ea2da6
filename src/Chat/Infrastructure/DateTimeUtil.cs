using System;

namespace BridaFen.Chat.Infrastructure
{
	/// <summary>
	/// Chat timestamps are milliseconds since the Unix epoch, in UTC.
	/// </summary>
	public static class DateTimeUtil
	{
		public static readonly DateTime epochTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime CreateDateTimeFromMillisecs(long millisecs)
		{
			return epochTime.AddMilliseconds(millisecs);
		}

		/// <summary>
		/// Time since the given moment as a short label: under a minute gives "Just now", then
		/// minutes, hours and days, e.g. "5m ago". A moment in the future counts as now.
		/// </summary>
		public static string GetTimeElapsed(DateTime dateTime)
		{
			TimeSpan elapsed = DateTime.UtcNow - dateTime.ToUniversalTime();
			if (elapsed.TotalMinutes < 1)
			{
				return "Just now";
			}
			if (elapsed.TotalHours < 1)
			{
				return string.Format("{0}m ago", (int)elapsed.TotalMinutes);
			}
			if (elapsed.TotalDays < 1)
			{
				return string.Format("{0}h ago", (int)elapsed.TotalHours);
			}
			return string.Format("{0}d ago", (int)elapsed.TotalDays);
		}
	}
}
