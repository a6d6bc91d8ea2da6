namespace BridaFen.DownloadModule {
    /// <summary>
    /// Tells which versions of which files a file cache holds.
    /// </summary>
    public interface IFileCacheIndex {
        bool Contains(string fileName, Checksum checksum);
    }
}
