/*
 * Wraps a finished WWW and exposes its bytes, text, texture, audio clip and asset bundle through
 * the payload interfaces. Each property reads the wrapped request at access time instead of
 * holding a copy. The values are therefore only usable while the WWW is alive, and DownloadRequest
 * disposes it once its completion callbacks return.
 */
using UnityEngine;

namespace BridaFen.DownloadModule.WWW.Internal
{
    public class Payload : IPayload, IRawPayload, ITextPayload, ITexturePayload, IAssetBundlePayload
    {
        readonly global::UnityEngine.WWW _request;

        public Payload ( global::UnityEngine.WWW request )
        {
            _request = request;
        }

        #region IPayload Impl

        public byte[]
        Raw
        {
            get
            {
                return _request.bytes;
            }
        }

        public string
        Text
        {
            get
            {
                return _request.text;
            }
        }
        public Texture2D
        Texture
        {
            get
            {
                return _request.texture;
            }
        }
        public AudioClip
        AudioClip
        {
            get
            {
                return _request.audioClip;
            }
        }
        public AssetBundle
        AssetBundle
        {
            get
            {
                return _request.assetBundle;
            }
        }
        #endregion IPayload Impl
    }
}
