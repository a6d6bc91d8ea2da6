namespace BridaFen.ABLib
{
    /// <summary>
    /// Maps a priority type onto the load priority and download salience that the resource tracks.
    /// </summary>
    public static class IAssetBundleResource_Extension
    {
        /// <summary>
        /// Increase the priority score based on the provided priority type on this Asset Bundle Resource
        /// </summary>
        public static void IncreasePriority(this IAssetBundleResource self, AssetBundlePriorityType priority)
        {
            // Must stay paired with DecreasePriority using the same type so the scores return to
            // their earlier values.
            self.IncreasePriority(priority.GetLoadPriority(), priority.GetDownloadSalience());
        }

        /// <summary>
        /// Reduce the priority score based on the provided priority type on this Asset Bundle Resource 
        /// </summary>
        public static void DecreasePriority(this IAssetBundleResource self, AssetBundlePriorityType priority)
        {
            self.DecreasePriority(priority.GetLoadPriority(), priority.GetDownloadSalience());
        }
    }
}
