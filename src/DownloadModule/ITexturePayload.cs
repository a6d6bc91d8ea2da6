/*
 * A download result whose content is a Unity Texture2D.
 */
using UnityEngine;

namespace BridaFen.DownloadModule {
    public interface ITexturePayload {
        Texture2D Texture { get; }
    }
}
