/*
 * Init takes the app ID and client version, and the build hash and date are optional and default
 * to empty strings. The other members read the last-load crash flag and report the user name,
 * messages, handled exceptions, an unhandled-exception switch, and transactions named by string.
 */
namespace BridaFen.ErrorReporter.Repositories
{
    /// <summary>
    /// A crash and error reporting back end.
    /// </summary>
    public interface IErrorReporterRepository
    {
        void Init(string appID, string clientVersion, string buildShortHash = "", string buildDate = "");
        bool DidCrashOnLastLoad();
        void SetUserName(string username);
        void ReportMessage(string message);
        void ReportHandledException(params System.Exception[] exceptions);
        void ReportUnHandledException(bool value);
        void BeginTransaction(string transactionName);
        void FailTransaction(string transactionName);
        void EndTransaction(string transactionName);
    }
}
