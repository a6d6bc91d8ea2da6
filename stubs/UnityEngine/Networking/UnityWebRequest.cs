// Part of the engine stand-in: UnityWebRequest and its download handlers, in the namespace that the
// game's code uses (Unity 5.3's UnityEngine.Experimental.Networking). The transfer runs for real on
// a worker thread (see HttpFetch); Send's operation is done at the end of a frame once it has ended.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Experimental.Networking
{
    /// <summary>
    /// The request only gathers url, method, headers, upload data and, in the GetAssetBundle forms,
    /// a CRC and cache path. Send hands these to one HttpFetch and registers a check with
    /// NetworkLoop, which passes the ended fetch to the download handler. Every result property
    /// gives its not-done value (null, -1 or 0) until then.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        HttpFetch m_Fetch;
        AsyncOperation m_Operation;
        string m_CachePath;
        uint m_Crc;

        public UnityWebRequest() { method = kHttpVerbGET; }

        public UnityWebRequest(string url) : this() { this.url = url; }

        public UnityWebRequest(string url, string method) : this(url) { this.method = method; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, byte[] uploadData) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadData = uploadData;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

        public static UnityWebRequest Post(string uri, string postData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), Encoding.UTF8.GetBytes(postData ?? ""));
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerTexture(), null); }

        public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, 0u); }

        public static UnityWebRequest GetAssetBundle(string uri, uint crc) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null) { m_Crc = crc }; }

        /// <summary>Cached under its version in Caching, as WWW.LoadFromCacheOrDownload.</summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            var request = GetAssetBundle(uri, crc);
            request.m_CachePath = Caching.PathFor(uri, Caching.VersionKey((int)version));
            return request;
        }

        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            var request = GetAssetBundle(uri, crc);
            request.m_CachePath = Caching.PathFor(uri, hash.ToString());
            return request;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        byte[] uploadData { get; set; }

        public bool isDone { get { return m_Operation != null && m_Operation.isDone; } }
        public string error { get { return isDone ? m_Fetch.error : null; } }
        public bool isError { get { return error != null; } }
        public bool isNetworkError { get { return isDone && m_Fetch.error != null && m_Fetch.statusCode == 0; } }
        public bool isHttpError { get { return isDone && m_Fetch.statusCode >= 400; } }
        public long responseCode { get { return isDone ? m_Fetch.statusCode : -1; } }
        /// <summary>
        /// Stays 0 for the whole transfer and jumps to 1 when done, where Unity reports partial
        /// progress.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : m_Operation == null ? -1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : m_Operation == null ? -1f : 0f; } }
        public ulong downloadedBytes { get { return isDone ? (ulong)m_Fetch.bytes.Length : 0; } }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        public string GetRequestHeader(string name)
        {
            string value;
            return m_Headers.TryGetValue(name, out value) ? value : null;
        }

        public string GetResponseHeader(string name)
        {
            string value;
            return isDone && m_Fetch.headers.TryGetValue(name, out value) ? value : null;
        }

        public Dictionary<string, string> GetResponseHeaders() { return isDone ? m_Fetch.headers : null; }

        /// <summary>Starts the transfer once; the operation is done at the end of the frame in which the
        /// transfer has ended, and the download handler then has the data.</summary>
        public AsyncOperation Send()
        {
            if (m_Operation != null) return m_Operation;
            m_Fetch = new HttpFetch(url, method, uploadData, m_Headers, m_CachePath, m_Crc);
            m_Operation = new AsyncOperation();
            var fetch = m_Fetch;
            NetworkLoop.Add(m_Operation, () =>
            {
                if (!fetch.IsCompleted) return false;
                if (downloadHandler != null) downloadHandler.Receive(fetch);
                return true;
            });
            return m_Operation;
        }

        public AsyncOperation SendWebRequest() { return Send(); }

        public void Abort()
        {
            if (m_Fetch != null && !m_Fetch.IsCompleted) m_Fetch.Abort();
        }

        public void Dispose()
        {
            Abort();
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal HttpFetch m_Fetch;

        public bool isDone { get { return m_Fetch != null; } }

        public byte[] data { get { return GetData(); } }

        public string text { get { return GetText(); } }

        /// <summary>
        /// A failed request, an HTTP error status included, gives null here even though the
        /// response body was read, whereas Unity's buffer handler keeps an error response's body.
        /// </summary>
        protected virtual byte[] GetData() { return m_Fetch == null || m_Fetch.error != null ? null : m_Fetch.bytes; }

        protected virtual string GetText()
        {
            var bytes = GetData();
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        internal virtual void Receive(HttpFetch fetch) { m_Fetch = fetch; }

        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler.text; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;

        public DownloadHandlerTexture() { }

        /// <summary>
        /// readable is ignored in this stub.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        /// <summary>A PNG gets its own size; other data gives an 8x8 texture.</summary>
        public Texture2D texture
        {
            // Pixels are never decoded, and JPEG data also gets 8x8, unlike Unity, which decodes
            // PNG and JPEG; a PNG's size is read big-endian from its IHDR width and height at
            // bytes 16 and 20.
            get
            {
                var bytes = GetData();
                if (m_Texture == null && bytes != null)
                {
                    bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                    m_Texture = png ? new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) : new Texture2D(8, 8);
                }
                return m_Texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }

        static int BigEndian(byte[] data, int at) { return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3]; }
    }

    /// <summary>Builds the bundle from the received bytes; its data and text stay null, as in Unity.</summary>
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string m_Url;
        AssetBundle m_AssetBundle;
        bool m_Read;

        /// <summary>
        /// crc is ignored here, as are version and hash in the overloads below, so a handler built
        /// directly neither checks nor caches; only the UnityWebRequest.GetAssetBundle forms pass a
        /// CRC and cache path to the fetch.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }

        public DownloadHandlerAssetBundle(string url, uint version, uint crc) : this(url, crc) { }

        public DownloadHandlerAssetBundle(string url, Hash128 hash, uint crc) : this(url, crc) { }

        protected override byte[] GetData() { return null; }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Read && m_Fetch != null && m_Fetch.error == null)
                {
                    m_Read = true;
                    m_AssetBundle = AssetBundle.Load(m_Fetch.bytes, m_Url);
                }
                return m_AssetBundle;
            }
        }

        public static AssetBundle GetContent(UnityWebRequest www) { return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle; }
    }
}
