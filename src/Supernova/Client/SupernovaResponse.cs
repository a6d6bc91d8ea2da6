namespace BridaFen.Supernova.Client {
    /// <summary>
    /// Base of the answers the game server sends back; a request names the subclass to read.
    /// </summary>
    public class SupernovaResponse {
    }
}
