/*
 * A download result whose content is a loaded Unity AssetBundle.
 */
using UnityEngine;

namespace BridaFen.DownloadModule {
    public interface IAssetBundlePayload {
        AssetBundle AssetBundle { get; }
    }
}
