namespace BridaFen.DownloadModule {
    /// <summary>
    /// What a download yields; the kinds it can be read as are the payload interfaces it implements.
    /// </summary>
    public interface IPayload {
    }
}
