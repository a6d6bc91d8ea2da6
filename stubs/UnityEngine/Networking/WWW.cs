// Part of the engine stand-in: WWW. The request runs for real (HTTP, or a local file for file://
// URLs) on a worker thread, and is seen done from the frame after the one it was made in, once
// the transfer has ended. A yielded WWW is polled each frame, as a CustomYieldInstruction.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpFetch m_Fetch;
        readonly int m_Frame;
        AssetBundle m_AssetBundle;
        bool m_AssetBundleRead;
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null, null, 0) { }

        public WWW(string url, byte[] postData) : this(url, postData, null, null, 0) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null, 0) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, string cachePath, uint crc)
        {
            m_Frame = Time.frameCount;
            m_Fetch = new HttpFetch(url, postData == null ? "GET" : "POST", postData, headers, cachePath, crc);
        }

        /// <summary>Answers from Caching when this version is there; else downloads it, checks the CRC
        /// (CRC-32 of the bytes, unless 0) and stores it.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0); }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return new WWW(url, null, null, Caching.PathFor(url, Caching.VersionKey(version)), crc);
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return LoadFromCacheOrDownload(url, hash, 0); }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
        {
            return new WWW(url, null, null, Caching.PathFor(url, hash.ToString()), crc);
        }

        public string url { get { return m_Fetch.url; } }

        public bool isDone { get { return m_Fetch.IsCompleted && Time.frameCount > m_Frame; } }

        public override bool keepWaiting { get { return !isDone; } }

        public float progress { get { return isDone ? 1f : 0f; } }

        public float uploadProgress { get { return isDone ? 1f : 0f; } }

        public int bytesDownloaded { get { return isDone ? m_Fetch.bytes.Length : 0; } }

        /// <summary>Null until the request is done, and after a success.</summary>
        public string error { get { return isDone ? m_Fetch.error : null; } }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_Fetch.headers : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        public byte[] bytes { get { return isDone ? m_Fetch.bytes : new byte[0]; } }

        public string text
        {
            get
            {
                var data = bytes;
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        /// <summary>A PNG gets its own size; other data gives Unity's 8x8 placeholder.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    var data = bytes;
                    bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
                    m_Texture = png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
                }
                return m_Texture;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }

        public AudioClip audioClip { get { return GetAudioClip(); } }

        public AudioClip GetAudioClip() { return new AudioClip(); }

        public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(); }

        /// <summary>The bundle built from the downloaded bytes, read once; null with an error logged when
        /// they are no bundle.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_AssetBundleRead && isDone && m_Fetch.error == null)
                {
                    m_AssetBundleRead = true;
                    m_AssetBundle = AssetBundle.Load(m_Fetch.bytes, url);
                }
                return m_AssetBundle;
            }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }

        /// <summary>Aborts a transfer still running.</summary>
        public void Dispose()
        {
            if (!m_Fetch.IsCompleted) m_Fetch.Abort();
        }

        static int BigEndian(byte[] data, int at) { return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3]; }
    }
}
