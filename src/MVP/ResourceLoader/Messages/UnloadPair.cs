/*
 * Pairs a queued unload request with the response returned to its caller.
 */
namespace BridaFen.MVP.ResourceLoader.Messages
{
    public class UnloadPair
    {
        public ProcessRequest UnloadRequest;
        public UnloadResponse UnloadResponse;
    }
}
