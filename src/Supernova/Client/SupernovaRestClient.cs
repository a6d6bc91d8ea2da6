using BridaFen.EvreRix;
using BridaFen.EvreRix.Encoding;

namespace BridaFen.Supernova.Client {
    /// <summary>
    /// The REST client of the game server: JSON bodies, and the client's binary version on every
    /// request, so the server can answer 412 to an outdated binary.
    /// </summary>
    public class SupernovaRestClient : RestClient {
        public const string BinaryVersionHeader = "X-Binary-Version";
        public const string MasterDataVersionHeader = "X-MasterData-Version";

        public SupernovaRestClient(string host, string binaryVersion) : base(host, new JsonMediaType()) {
            BinaryVersion = binaryVersion;
            DefaultHeaders[BinaryVersionHeader] = binaryVersion ?? string.Empty;
        }

        public string BinaryVersion { get; private set; }
    }
}
