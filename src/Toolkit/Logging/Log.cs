/*
 * Forwards messages to UnityEngine.Debug at log, warning or error level; only Error takes a format
 * string and arguments.
 */
namespace BridaFen.Toolkit.Logging
{
    /// <summary>
    /// Thin logging front over Unity's Debug log.
    /// </summary>
    public static class Log
    {
        public static void Debug(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogErrorFormat(format, args);
        }
    }
}
