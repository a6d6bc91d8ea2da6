/*
 * Uses Unity's built-in Caching to answer whether a URL's version is cached, and returns the
 * original URL unchanged for cached entries.
 */
using UnityEngine;

namespace BridaFen.DownloadModule.Internal {
    public class UnityFileCache : IFileCache {
        public string Name {
            get { return "Unity"; }
        }

        public bool IsSupportingLoadFromCacheOrDownload {
            get { return true; }
        }

        public bool IsVersionCached(string url, Checksum checksum) {
            if (!Caching.ready)
                return false;
            
            // A nonzero version takes precedence. Otherwise a non-default hash is checked. With
            // neither, or before Caching is ready, nothing counts as cached.
            return (0 != checksum.version)
                ? Caching.IsVersionCached(url, checksum.version)
                : ((default(Hash128) != checksum.hash) && Caching.IsVersionCached(url, checksum.hash));
        }

        public string GetCachedURL(string url, Checksum checksum)
        {
            return url;
        }

        public override string ToString() {
            return Name;
        }
    }
}
