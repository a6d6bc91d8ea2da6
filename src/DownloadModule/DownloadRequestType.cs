/*
 * Kinds of download payload, with Undefined as the zero value.
 */
namespace BridaFen.DownloadModule
{
    public enum DownloadRequestType
    {
        Undefined,
        Raw,
        Text,
        Texture,
        AssetBundle
    }
}
