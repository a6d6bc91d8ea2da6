// Part of the engine stand-in: the cache that WWW.LoadFromCacheOrDownload and
// UnityWebRequest.GetAssetBundle fill. Each version of a URL is one file under
// Application.temporaryCachePath/UnityCache/<sha1 of the URL without its query>/<version or hash>.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool enabled { get; set; } = true;

        public static bool IsVersionCached(string url, int version) { return File.Exists(PathFor(url, VersionKey(version))); }

        public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(PathFor(url, hash.ToString())); }

        /// <summary>Deletes every cached file; true when the cache is empty afterwards.</summary>
        public static bool ClearCache()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            return true;
        }

        public static bool CleanCache() { return ClearCache(); }

        static string Root { get { return Path.Combine(Application.temporaryCachePath, "UnityCache"); } }

        internal static string VersionKey(int version) { return "v" + version; }

        internal static string PathFor(string url, string versionKey)
        {
            var query = url.IndexOf('?');
            var bare = query < 0 ? url : url.Substring(0, query);
            using (var sha = SHA1.Create())
            {
                var folder = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(bare))).Replace("-", "").ToLowerInvariant();
                return Path.Combine(Root, folder, versionKey);
            }
        }
    }
}
