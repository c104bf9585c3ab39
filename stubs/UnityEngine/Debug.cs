// Stand-in for UnityEngine.Debug, ILogger/Logger and StackTraceUtility: writes to the console and raises Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void LogFormat(LogType logType, string format, params object[] args);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        // Unity orders types Exception < Error < Assert < Warning < Log for filtering
        static int Rank(LogType t) => t == LogType.Exception ? 0 : t == LogType.Error ? 1 : t == LogType.Assert ? 2 : t == LogType.Warning ? 3 : 4;
        public bool IsLogTypeAllowed(LogType logType) => logEnabled && Rank(logType) <= Rank(filterLogType);
        public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) ConsoleLog.Write(logType, Str(message), null); }
        public void LogFormat(LogType logType, string format, params object[] args) { if (IsLogTypeAllowed(logType)) ConsoleLog.Write(logType, string.Format(format, args), null); }
        public void LogException(Exception e) { if (logEnabled) ConsoleLog.Write(LogType.Exception, e == null ? "Null" : e.GetType().Name + ": " + e.Message, e?.StackTrace ?? ""); }
        static string Str(object o) => o == null ? "Null" : o is Object u && !u ? "null" : o.ToString();
    }

    // Writes one line per message to the console and tells Application's subscribers.
    static class ConsoleLog
    {
        static readonly object sync = new object();
        internal static void Write(LogType type, string msg, string stack)
        {
            lock (sync)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
                Console.Out.WriteLine(prefix + msg);
                Console.Out.Flush();
            }
            if (Application.HasListeners) Application.Raise(msg, stack ?? new StackTrace(3, true).ToString(), type);
        }
    }

    public static class Debug
    {
        static readonly Logger logger = new Logger();
        public static ILogger unityLogger => logger;

        public static void Log(object message) { logger.Log(LogType.Log, message); }
        /// <summary>
        /// The context argument is ignored in this stub, while Unity uses it to tie the message to
        /// that object so the Editor can highlight it when the message is selected; the same holds
        /// for every overload below that takes a context.
        /// </summary>
        public static void Log(object message, Object context) { logger.Log(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { logger.LogFormat(LogType.Log, format, args); }
        public static void LogFormat(Object context, string format, params object[] args) { logger.LogFormat(LogType.Log, format, args); }
        public static void LogWarning(object message) { logger.Log(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { logger.Log(LogType.Warning, message); }
        public static void LogError(object message) { logger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { logger.Log(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { logger.LogFormat(LogType.Error, format, args); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { logger.LogFormat(LogType.Error, format, args); }
        public static void LogException(Exception exception) { logger.LogException(exception); }
        public static void LogException(Exception exception, Object context) { logger.LogException(exception); }

        internal static void ResetState()
        {
            logger.logEnabled = true;
            logger.filterLogType = LogType.Log;
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() => new StackTrace(1, true).ToString();
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }
}
