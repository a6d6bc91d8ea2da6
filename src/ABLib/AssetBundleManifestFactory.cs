/*
 * Builds an asset bundle manifest from a downloaded file at "{baseURL}/{platform}/{fileName}" or
 * from a local file, and both paths end in the private stream overload. That overload wraps the
 * bytes in a BinaryReader, with a GZip stream in between when compressed is true, and hands the
 * reader to AssetBundleManifest.Deserialize. The download overload returns at once and reports
 * through its callback with either an error or a manifest, never both.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.GZip;

using BridaFen.DownloadModule;

namespace BridaFen.ABLib
{
    public static class AssetBundleManifestFactory
    {
        public static void Create(IDownloadService downloadService, string baseURL, string platform, string fileName, Checksum checksum, int maxTries, bool compressed, Action<Exception, IAssetBundleManifest> callback)
        {
            string url = string.Format("{0}/{1}/{2}", baseURL, platform, fileName);
            IDownloadRequest request = downloadService.CreateRequest(url, checksum, uint.MaxValue, DownloadRequestType.Raw);
            int tries = 0;

            // This yields true only for a failed download whose incremented count is still below
            // maxTries; with maxTries 3 it is true after the first and second failures and false
            // after the third, and with maxTries 0 or 1 it is false on the first failure.
            request.CompleteAction = (e, payload) => e != null && ++tries < maxTries;
            request.Completed += (e, payload) =>
            {
                try
                {
                    if (e != null)
                    {
                        if (callback != null) callback(e, null);
                        
                        return;
                    }
                    
                    var raw = payload as IRawPayload;
                    // A payload that is not raw bytes throws here, so it reaches the catch below
                    // and the callback gets it as an error.
                    if (raw == null) throw new Exception("Unsupported payload!");

                    IAssetBundleManifest manifest;
                    // The downloaded bytes are wrapped in a memory stream so they take the same
                    // parsing path as a file read from disk.
                    using (var stream = new MemoryStream(raw.Raw))
                    {
                        manifest = Create(stream, compressed);
                    }

                    if (callback != null) callback(null, manifest);
                        
                }
                catch (Exception ex)
                {
                    // Parse errors land here, and so does an exception thrown by the success
                    // callback at the line above, in which case the callback is called again with
                    // that error.
                    if (callback != null) callback(ex, null);
                }
            };
            
            downloadService.StartRequest(request, null);
        }

        public static IAssetBundleManifest Create(string filePath, bool compressed)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return Create(stream, compressed);
            }
        }

        /// <summary>
        /// When compressed is false the stream is read directly, so passing the wrong flag makes
        /// Deserialize read GZip bytes as manifest data or fail on the GZip header.
        /// </summary>
        static IAssetBundleManifest Create(Stream stream, bool compressed)
        {
            if (compressed)
            {
                using (var gzip = new GZipInputStream(stream))
                using (var reader = new BinaryReader(gzip))
                {
                    return AssetBundleManifest.Deserialize(reader);
                }    
            }
            
            using (var reader = new BinaryReader(stream))
            {
                return AssetBundleManifest.Deserialize(reader);
            }    
        }
    }
}
