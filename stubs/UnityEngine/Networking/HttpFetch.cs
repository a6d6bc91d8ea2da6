// Part of the engine stand-in (its own, not Unity's): the transfer behind WWW and UnityWebRequest. A
// fetch runs on a worker thread: a real HTTP request, or a read of a local file for file:// URLs
// and plain paths. With a cache path it is answered from the cache file when that exists, and a
// download that passes its CRC check is stored there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class HttpFetch
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly Task m_Task;

        public readonly string url;
        public long statusCode;
        public string error;
        public byte[] bytes = new byte[0];
        public readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public bool fromCache;

        /// <param name="cachePath">Where this version is cached, or null for no caching.</param>
        /// <param name="crc">The CRC-32 the data must have, or 0 for no check.</param>
        public HttpFetch(string url, string method, byte[] body, IDictionary<string, string> requestHeaders, string cachePath, uint crc)
        {
            this.url = url;
            m_Task = Task.Run(() => Run(method ?? "GET", body, requestHeaders, cachePath, crc));
        }

        public bool IsCompleted { get { return m_Task.IsCompleted; } }

        public void Abort() { m_Cancel.Cancel(); }

        async Task Run(string method, byte[] body, IDictionary<string, string> requestHeaders, string cachePath, uint crc)
        {
            try
            {
                if (cachePath != null && Caching.enabled && File.Exists(cachePath))
                {
                    bytes = File.ReadAllBytes(cachePath);
                    statusCode = 200;
                    fromCache = true;
                    return;
                }
                var localPath = LocalPath(url);
                if (localPath != null) ReadFile(localPath);
                else await Send(method, body, requestHeaders);
                if (error == null && crc != 0 && Crc32(bytes) != crc)
                    error = string.Format("CRC Mismatch. Provided {0:x}, calculated {1:x} from data. Will not load '{2}'", crc, Crc32(bytes), url);
                if (error == null && cachePath != null && Caching.enabled)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
                    File.WriteAllBytes(cachePath, bytes);
                }
            }
            catch (OperationCanceledException)
            {
                error = "Request aborted";
            }
            catch (Exception e)
            {
                error = e is HttpRequestException ? "Cannot connect to destination host: " + e.Message : e.Message;
            }
        }

        static string LocalPath(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)) return uri.IsFile ? uri.LocalPath : null;
            return url;
        }

        void ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                error = "Couldn't open file " + path;
                return;
            }
            bytes = File.ReadAllBytes(path);
            statusCode = 200;
        }

        async Task Send(string method, byte[] body, IDictionary<string, string> requestHeaders)
        {
            using (var message = new HttpRequestMessage(new HttpMethod(method), url))
            {
                string contentType = null;
                if (requestHeaders != null)
                    foreach (var h in requestHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                if (body != null)
                {
                    message.Content = new ByteArrayContent(body);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (var response = await s_Client.SendAsync(message, m_Cancel.Token))
                {
                    statusCode = (long)response.StatusCode;
                    headers["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, statusCode, response.ReasonPhrase);
                    foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = string.Format("{0} {1}", statusCode, response.ReasonPhrase);
                }
            }
        }

        static uint[] s_CrcTable;

        /// <summary>CRC-32 (IEEE 802.3, the one zip and gzip use) of the data.</summary>
        public static uint Crc32(byte[] data)
        {
            if (s_CrcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    var c = n;
                    for (var k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            var crc = 0xFFFFFFFFu;
            foreach (var b in data) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>Completes the asynchronous operations of this folder at the end of a frame, once their
    /// work is done.</summary>
    internal static class NetworkLoop
    {
        static readonly List<KeyValuePair<AsyncOperation, Func<bool>>> s_Pending = new List<KeyValuePair<AsyncOperation, Func<bool>>>();

        static NetworkLoop() { Engine.FrameEnded += CompleteFinished; }

        public static void Add(AsyncOperation operation, Func<bool> finished)
        {
            s_Pending.Add(new KeyValuePair<AsyncOperation, Func<bool>>(operation, finished));
        }

        static void CompleteFinished()
        {
            foreach (var pending in s_Pending.ToArray())
            {
                if (!pending.Value()) continue;
                s_Pending.Remove(pending);
                pending.Key.Complete();
            }
        }
    }
}
