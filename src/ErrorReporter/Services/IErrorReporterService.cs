/*
 * Has the same members and signatures as IErrorReporterRepository. Init takes the app ID and
 * client version, with optional build hash and date, and the other calls report users, messages,
 * exceptions, and named transactions that begin, fail or end.
 */
namespace BridaFen.ErrorReporter.Services
{
    /// <summary>
    /// What the game reports crashes, breadcrumbs and user flows through.
    /// </summary>
    public interface IErrorReporterService
    {
        void Init(string appID, string clientVersion, string buildShortHash = "", string buildDate = "");
        bool DidCrashOnLastLoad();
        void SetUserName(string userName);
        void ReportMessage(string message);
        void ReportHandledException(params System.Exception[] exceptions);
        void ReportUnHandledException(bool value);
        void BeginTransaction(string transactionName);
        void FailTransaction(string transactionName);
        void EndTransaction(string transactionName);
    }
}
