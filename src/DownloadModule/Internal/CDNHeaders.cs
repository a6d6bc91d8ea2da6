/*
 * Holds two HTTP header names as constants, plus an array of both.
 */
namespace BridaFen.DownloadModule.Internal
{
    public static class CDNHeaders
    {
        public const string first = "X-denawest-cdn";
        public const string second = "Via";

        public static readonly string[] all = { first, second };
    }
}
