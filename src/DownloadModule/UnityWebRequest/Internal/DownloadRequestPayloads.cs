/*
 * Wraps a finished UnityWebRequest's download handler to expose its result through the payload
 * interfaces. Each constructor casts request.downloadHandler to the handler type it reads, so the
 * payload class must match how the request was created, or the cast throws InvalidCastException.
 */
using UnityEngine;
using UnityEngine.Experimental.Networking;

namespace BridaFen.DownloadModule.UnityWebRequest.Internal {
    /// <summary>
    /// Implements every payload interface over a buffer handler, converting the raw bytes on demand
    /// into text, a texture or an asset bundle.
    /// </summary>
    public class UndefinedPayload : IAssetBundlePayload,IPayload,IRawPayload,ITextPayload,ITexturePayload {
        private DownloadHandlerBuffer _handler;

        public UndefinedPayload(UnityEngine.Experimental.Networking.UnityWebRequest request) {
            _handler = (DownloadHandlerBuffer)request.downloadHandler;
        }
        public byte[] Raw {
            get { return _handler.data; }
        }

        public string Text {
            get { return _handler.text; }
        }

        public Texture2D Texture {
            get {
                // Each read creates a new Texture2D from the bytes, and LoadImage replaces the 0x0
                // size with the decoded image's size.
                var tex = new Texture2D(0,0);
                tex.LoadImage(_handler.data);
                return tex;
            }
        }

        public AssetBundle AssetBundle {
            // Each read loads a new AssetBundle from the bytes.
            get { return AssetBundle.LoadFromMemory(_handler.data);   }
        }
    }

    /// <summary>
    /// Reads the bundle already decoded by an asset bundle handler, as built by GetAssetBundle.
    /// </summary>
    public class AssetBundlePayload : IAssetBundlePayload, IPayload {
        private readonly DownloadHandlerAssetBundle _handler;

        public AssetBundlePayload(UnityEngine.Experimental.Networking.UnityWebRequest request) {
            _handler = (DownloadHandlerAssetBundle)request.downloadHandler;
        }

        public AssetBundle AssetBundle {
            get { return _handler.assetBundle; }
        }
    }

    public class RawPayload : IPayload, IRawPayload {
        private readonly DownloadHandlerBuffer _handler;

        public RawPayload(UnityEngine.Experimental.Networking.UnityWebRequest request) {
            _handler = (DownloadHandlerBuffer)request.downloadHandler;
        }

        public byte[] Raw {
            get { return _handler.data; }
        }
    }

    public class TextPayload : IPayload, ITextPayload {
        private readonly DownloadHandlerBuffer _handler;

        public TextPayload(UnityEngine.Experimental.Networking.UnityWebRequest request) {
            _handler = (DownloadHandlerBuffer)request.downloadHandler;
        }

        public string Text {
            get { return _handler.text; }
        }
    }

    public class TexturePayload : IPayload, ITexturePayload {
        private readonly DownloadHandlerTexture _handler;

        public TexturePayload(UnityEngine.Experimental.Networking.UnityWebRequest request) {
            _handler = (DownloadHandlerTexture)request.downloadHandler;
        }

        public Texture2D Texture {
            get { return _handler.texture; }
        }
    }
}
