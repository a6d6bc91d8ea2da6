/*
 * Extension helpers on download requests. A request counts as cached when a cache was assigned.
 * Waiting time is start minus queue time. Running time ends at cancellation or completion and is
 * measured in time-provider units.
 */
namespace BridaFen.DownloadModule {
    public static class IDownloadRequest_Extension {
        public static bool IsCached(this IDownloadRequest self) {
            return self.Cache != null;
        }

        public static long GetWaitingTime(this IDownloadRequest self) {
            return self.StartedTime - self.QueuedTime;
        }

        public static long GetRunningTime(this IDownloadRequest self) {
            var endTime = self.IsCancelled ? self.CancelledTime : self.CompletedTime;

            return endTime - self.StartedTime;
        }
    }
}
