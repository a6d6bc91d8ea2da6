namespace BridaFen.DownloadModule {
    /// <summary>
    /// A place that may already hold a version of a file, and the URL to load it from there.
    /// </summary>
    public interface IFileCache {
        string Name { get; }

        /// <summary>
        /// True when the cached URL is to be loaded through the engine's versioned cache.
        /// </summary>
        bool IsSupportingLoadFromCacheOrDownload { get; }

        bool IsVersionCached(string url, Checksum checksum);

        string GetCachedURL(string url, Checksum checksum);
    }
}
