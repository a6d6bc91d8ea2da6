// Stand-in for the Crittercism crash-reporting SDK: reports go to the log, and no crash is ever recorded.
using System;
using UnityEngine;

/// <summary>
/// The Android entry of the SDK. Every call before Init is ignored.
/// </summary>
public static class CrittercismAndroid
{
    static bool _initialized;

    public static void Init(string appID)
    {
        _initialized = true;
        Log("Init " + appID);
    }

    /// <summary>
    /// No crash is recorded between runs here, so the answer is always false.
    /// </summary>
    public static bool DidCrashOnLastLoad()
    {
        return false;
    }

    public static void SetUsername(string username) { Log("Username " + username); }

    public static void LeaveBreadcrumb(string breadcrumb) { Log("Breadcrumb " + breadcrumb); }

    public static void LogHandledException(Exception e) { Log("Handled exception " + e); }

    public static void SetLogUnhandledExceptionAsCrash(bool value) { Log("Log unhandled exceptions as crashes: " + value); }

    public static void BeginUserflow(string name) { Log("Begin userflow " + name); }

    public static void FailUserflow(string name) { Log("Fail userflow " + name); }

    public static void EndUserflow(string name) { Log("End userflow " + name); }

    public static void SetValue(string key, string value) { Log(string.Format("Value {0} = {1}", key, value)); }

    public static void SetMetadata(string[] keys, string[] values)
    {
        for (int i = 0; i < keys.Length && i < values.Length; i++)
        {
            SetValue(keys[i], values[i]);
        }
    }

    static void Log(string message)
    {
        if (_initialized)
        {
            Debug.Log("[Crittercism] " + message);
        }
    }
}
