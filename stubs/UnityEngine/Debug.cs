// Stand-in for UnityEngine.Debug, ILogger/Logger and StackTraceUtility: writes to the console and raises Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void Log(object message);
        void Log(string tag, object message);
        void LogWarning(string tag, object message);
        void LogError(string tag, object message);
        void LogFormat(LogType logType, string format, params object[] args);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler) { this.logHandler = logHandler; }
        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        // Unity orders types Exception < Error < Assert < Warning < Log for filtering
        static int Rank(LogType t) => t == LogType.Exception ? 0 : t == LogType.Error ? 1 : t == LogType.Assert ? 2 : t == LogType.Warning ? 3 : 4;
        public bool IsLogTypeAllowed(LogType logType) => logEnabled && Rank(logType) <= Rank(filterLogType);
        public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, "{0}", Str(message)); }
        public void Log(object message) { Log(LogType.Log, message); }
        public void Log(string tag, object message) { Log(LogType.Log, tag + ": " + Str(message)); }
        public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + Str(message)); }
        public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + Str(message)); }
        public void LogFormat(LogType logType, string format, params object[] args) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, format, args); }
        public void LogFormat(LogType logType, Object context, string format, params object[] args) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, context, format, args); }
        public void LogException(Exception exception) { LogException(exception, null); }
        public void LogException(Exception exception, Object context) { if (logEnabled) logHandler.LogException(exception, context); }
        internal static string Str(object o) => o == null ? "Null" : o is Object u && !u ? "null" : o.ToString();
    }

    // Writes one line per message to the console and tells Application's subscribers.
    class ConsoleLogHandler : ILogHandler
    {
        static readonly object sync = new object();
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string msg = args == null || args.Length == 0 ? format : string.Format(format, args);
            Write(logType, msg, StackTraceUtility.ExtractStackTrace());
        }
        public void LogException(Exception e, Object context)
        {
            Write(LogType.Exception, e == null ? "Null" : e.GetType().Name + ": " + e.Message, e?.StackTrace ?? "");
        }
        internal static void Write(LogType type, string msg, string stack)
        {
            lock (sync)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
                Console.Out.WriteLine(prefix + msg);
                Console.Out.Flush();
            }
            Application.Raise(msg, stack, type);
        }
    }

    public static class Debug
    {
        static readonly Logger logger = new Logger(new ConsoleLogHandler());
        public static ILogger unityLogger => logger;
        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) { logger.Log(LogType.Log, message); }
        public static void Log(object message, Object context) { logger.Log(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { logger.LogFormat(LogType.Log, format, args); }
        public static void LogFormat(Object context, string format, params object[] args) { logger.LogFormat(LogType.Log, format, args); }
        public static void LogWarning(object message) { logger.Log(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { logger.Log(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { logger.LogFormat(LogType.Warning, format, args); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { logger.LogFormat(LogType.Warning, format, args); }
        public static void LogError(object message) { logger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { logger.Log(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { logger.LogFormat(LogType.Error, format, args); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { logger.LogFormat(LogType.Error, format, args); }
        public static void LogException(Exception exception) { logger.LogException(exception); }
        public static void LogException(Exception exception, Object context) { logger.LogException(exception, context); }
        public static void LogAssertion(object message) { logger.Log(LogType.Assert, message); }
        public static void Assert(bool condition) { if (!condition) logger.Log(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) logger.Log(LogType.Assert, message); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) logger.LogFormat(LogType.Assert, format, args); }
        public static void Break() { }
        // no renderer: lines are not drawn
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }

        internal static void ResetState()
        {
            logger.logEnabled = true;
            logger.filterLogType = LogType.Log;
            logger.logHandler = new ConsoleLogHandler();
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() => new StackTrace(1, true).ToString();
        public static string ExtractStringFromException(object exception) => exception is Exception e ? e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace : "";
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
    public class MissingComponentException : Exception
    {
        public MissingComponentException() { }
        public MissingComponentException(string message) : base(message) { }
    }
}
