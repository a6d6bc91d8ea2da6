/*
 * Forwards error-reporting calls to the CrittercismAndroid plugin. Init must be called first: it
 * initialises the plugin with the app id, sets _inited, and then records the client version, build
 * hash and build date as values. Every other method returns at once while _inited is false, and
 * DidCrashOnLastLoad answers false in that state. Calls made before Init are therefore dropped,
 * not queued.
 */
using System;
using BridaFen.ErrorReporter.Repositories;
using UnityEngine;

namespace BridaFen.ErrorReporter.Repositories
{
    public class CrittercismErrorReporterRepository : IErrorReporterRepository
    {
        /// <summary>
        /// Set once by Init and never cleared; it gates every call into the plugin.
        /// </summary>
        private bool _inited;

        public void Init(string appID, string clientVersion, string buildShortHash="", string buildDate="")
        {
            CrittercismAndroid.Init(appID);
            // _inited is set before the values, since SetValue drops anything sent before Init.
            _inited = true;
            SetValue("appVersion", clientVersion);
            SetValue("buildHash", buildShortHash);
            SetValue("buildDate", buildDate);
        }

        public bool DidCrashOnLastLoad()
        {
            if (!_inited)
            {
                return false;
            }

            return CrittercismAndroid.DidCrashOnLastLoad();
        }

        public void SetUserName(string username)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.SetUsername(username);
        }

        public void ReportMessage(string message)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.LeaveBreadcrumb(message);
        }

        /// <summary>
        /// Each exception in the array is logged as its own call; an empty array logs nothing.
        /// </summary>
        public void ReportHandledException(params System.Exception[] exceptions)
        {
            if (!_inited)
            {
                return;
            }

            foreach (var e in exceptions)
            {
                CrittercismAndroid.LogHandledException(e);
            }
        }

        /// <summary>
        /// The flag is passed straight through as the plugin's setting for logging unhandled
        /// exceptions as crashes.
        /// </summary>
        public void ReportUnHandledException(bool value)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.SetLogUnhandledExceptionAsCrash(value);
        }

        /// <summary>
        /// Transactions map one to one onto the plugin's userflows, matched by name across begin,
        /// fail and end.
        /// </summary>
        public void BeginTransaction(string transactionName)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.BeginUserflow(transactionName);
        }

        public void FailTransaction(string transactionName)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.FailUserflow(transactionName);
        }

        public void EndTransaction(string transactionName)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.EndUserflow(transactionName);
        }

        private void SetValue(string key, string value)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.SetValue(key, value);
        }

        private void SetMetadata(string[] keys, string[] values)
        {
            if (!_inited)
            {
                return;
            }

            CrittercismAndroid.SetMetadata(keys, values);
        }
    }
}
