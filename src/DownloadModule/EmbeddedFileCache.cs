using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace BridaFen.DownloadModule {
    public class EmbeddedFileCache : IFileCache {
        private readonly string _baseDirectory;
        /// <summary>
        /// Lookup table of cached file names and checksums, queried on every IsVersionCached call
        /// and never replaced after construction.
        /// </summary>
        private readonly IFileCacheIndex _fileCacheIndex;

        public EmbeddedFileCache(string baseDirectory, IFileCacheIndex fileCacheIndex, bool isSupportingLoadFromCacheOrDownload = false) {
            _baseDirectory = baseDirectory;
            _fileCacheIndex = fileCacheIndex;
            IsSupportingLoadFromCacheOrDownload = isSupportingLoadFromCacheOrDownload;
        }

        public string Name {
            get { return "Embedded"; }
        }

        /// <summary>
        /// Set only from the constructor argument, which defaults to false, and reported to callers
        /// through IFileCache.
        /// </summary>
        public bool IsSupportingLoadFromCacheOrDownload { get; private set; }

        private static string FilePathToUrl(string filePath) {
            var uri = new Uri(filePath);
            return uri.IsFile ? string.Format("file://{0}", uri.LocalPath) : uri.OriginalString;
        }
        
        public bool IsVersionCached(string url, Checksum checksum) {
            string fileName;
            return IsVersionCached(url, checksum, out fileName);
        }

        private bool IsVersionCached(string url, Checksum checksum, out string fileName) {
            var uri = new Uri(url);
            fileName = Path.GetFileNameWithoutExtension(uri.AbsoluteUri);

            return _fileCacheIndex.Contains(fileName, checksum);
        }

        public string GetCachedURL(string url, Checksum checksum)
        {
            string fileName;
            // Throws InvalidOperationException instead of returning a URL when the index lacks the
            // name and checksum, so the pair must be in the index before this is called.
            if (!IsVersionCached(url, checksum, out fileName)) {
                throw new InvalidOperationException(string.Format("Trying to get the url of an uncached version of {0} ({1})", fileName, checksum));
            }

            // The file on disk is looked for at the base directory plus the extension-less key,
            // for example ui for the URL above.
            var filePathForURL = FilePathToUrl(Path.Combine(_baseDirectory, fileName));
            
            return filePathForURL;
        }

        public override string ToString() {
            return string.Format("{0} ({1})", Name, _baseDirectory);
        }

        public static class Factory {
            public static void Create(MonoBehaviour context, string fileCacheIndexPath, bool isFileCacheIndexCompressed, Action<Exception, EmbeddedFileCache> callback, bool isSupportingLoadFromCacheOrDownload = false)
            {
                // The base directory defaults to the folder that holds the index file.
                var fileCacheBaseDirectory = Path.GetDirectoryName(fileCacheIndexPath);
                Create(context, fileCacheBaseDirectory, fileCacheIndexPath, isFileCacheIndexCompressed, callback, isSupportingLoadFromCacheOrDownload);
            }

            public static void Create(MonoBehaviour context, string fileCacheBaseDirectory, string fileCacheIndexPath, bool isFileCacheIndexCompressed, Action<Exception, EmbeddedFileCache> callback, bool isSupportingLoadFromCacheOrDownload = false)
            {
                context.StartCoroutine(CreateCoroutine(fileCacheBaseDirectory, fileCacheIndexPath, isFileCacheIndexCompressed, callback, isSupportingLoadFromCacheOrDownload));
            }

            private static IEnumerator CreateCoroutine(string fileCacheBaseDirectory, string fileCacheIndexFilePath, bool isFileCacheIndexCompressed, Action<Exception, EmbeddedFileCache> callback, bool isSupportingLoadFromCacheOrDownload = false)
            {
                var cacheIndexFileURL = FilePathToUrl(fileCacheIndexFilePath);

                // we need to workaround an error that happens when we create the WWW immediately.
                // this seems to be a bug introduced in 5.1.2
                yield return new WaitForEndOfFrame();

                // Polls once per frame until the request finishes or reports an error.
                var cacheIndexFileRequest = new global::UnityEngine.WWW(cacheIndexFileURL);
                while (!cacheIndexFileRequest.isDone && cacheIndexFileRequest.error == null) {
                    yield return null;
                }

                // A load error reaches the callback as a plain Exception carrying the WWW error
                // text, and no cache is created.
                if (cacheIndexFileRequest.error != null) {
                    if (callback != null) {
                        callback(new Exception(cacheIndexFileRequest.error), null);
                    }
                    yield break;
                }

                try {
                    using (var stream = new MemoryStream(cacheIndexFileRequest.bytes)) {
                        // The index is parsed from the downloaded bytes held in memory, and the
                        // compressed flag is passed through to the parser.
                        var fileCacheIndex = BinaryFileCacheIndex.Factory.Create(stream, isFileCacheIndexCompressed);
                        var embeddedFileCache = new EmbeddedFileCache(fileCacheBaseDirectory, fileCacheIndex, isSupportingLoadFromCacheOrDownload);
                        if (callback != null) {
                            callback(null, embeddedFileCache);
                        }
                    }
                } catch (Exception e) {
                    // we catch the exception and pass it into the callback
                    // normally it would be fired off on the main thread and the caller would have no way of catching it

                    if (callback != null) {
                        // This also receives any exception thrown by the success callback above,
                        // because that call sits inside the same try block.
                        callback(e, null);
                    }
                }

                yield break;
            }
        }
    }
}
