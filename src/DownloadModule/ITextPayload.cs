/*
 * A download result whose content is decoded as a string.
 */
namespace BridaFen.DownloadModule {
    public interface ITextPayload {
        string Text { get; }
    }
}
