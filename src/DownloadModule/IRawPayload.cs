/*
 * A download result whose content is the raw bytes as received.
 */
namespace BridaFen.DownloadModule {
    public interface IRawPayload {
        byte[] Raw { get; }
    }
}
