/*
 * Implements IErrorReporterService by forwarding each call, with its arguments unchanged, to the
 * repository given to the constructor. The constructor rejects a null repository, so later calls
 * need no null check. The service keeps no state and adds no gating of its own, so any rule about
 * calling Init first lives in the repository.
 */
using System;
using BridaFen.ErrorReporter.Repositories;

namespace BridaFen.ErrorReporter.Services
{
    public class ErrorReporterService : IErrorReporterService
    {
        private IErrorReporterRepository _errorReporterRepository;

        public ErrorReporterService(IErrorReporterRepository errorReporterRepository)
        {
            if (errorReporterRepository == null)
            {
                throw new ArgumentNullException("errorReporterRepository = null");
            }

            _errorReporterRepository = errorReporterRepository;
        }

        public void Init(string appID, string clientVersion, string buildShortHash="", string buildDate="")
        {
            _errorReporterRepository.Init(appID, clientVersion, buildShortHash, buildDate);
        }

        public bool DidCrashOnLastLoad()
        {
            return _errorReporterRepository.DidCrashOnLastLoad();
        }

        public void SetUserName(string userName)
        {
            _errorReporterRepository.SetUserName(userName);
        }

        public void ReportMessage(string message)
        {
            _errorReporterRepository.ReportMessage(message);
        }

        public void ReportUnHandledException(bool value)
        {
            _errorReporterRepository.ReportUnHandledException(value);
        }

        public void ReportHandledException(params System.Exception[] exceptions)
        {
            // The whole params array is handed on in a single call.
            _errorReporterRepository.ReportHandledException(exceptions);
        }

        public void BeginTransaction(string transactionName)
        {
            _errorReporterRepository.BeginTransaction(transactionName);
        }

        public void FailTransaction(string transactionName)
        {
            _errorReporterRepository.FailTransaction(transactionName);
        }

        public void EndTransaction(string transactionName)
        {
            _errorReporterRepository.EndTransaction(transactionName);
        }
    }
}
