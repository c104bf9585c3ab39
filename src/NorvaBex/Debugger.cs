/*
 * Routes log messages either to the Unity console or, when the static logEnabled switch is off,
 * only to subscribers of logMessageReceived, passing each one its text, a stack trace string and
 * the matching LogType. Every public method checks the switch on each call. With logging on, the
 * call goes straight to UnityEngine.Debug, and subscribers of this class's event are never invoked
 * here. With logging off, the exception overloads build their own trace text through
 * FormatStackTrace.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace NorvaBex
{
    /// <summary>
    /// 专用于管理U3D里的log接口
    /// </summary>
    public class Debugger
    {
        /// <summary>
        /// Global switch read on every call: true writes to the Unity console, false sends messages
        /// only to this class's subscribers.
        /// </summary>
        public static bool logEnabled = true;

        /// <summary>
        /// Holds the delegate behind the custom event accessors so the class can invoke it itself;
        /// it stays null until something subscribes.
        /// </summary>
        private static Application.LogCallback s_LogCallbackHandler;
        public static event Application.LogCallback logMessageReceived
        {
            add { s_LogCallbackHandler += value; }
            remove { s_LogCallbackHandler -= value; }
        }

        public static void Log(string str)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(str, string.Empty, LogType.Log);
                return;
            }
            UnityEngine.Debug.Log(str);
        }

        public static void LogFormat(string format, params object[] args)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(string.Format(format, args), string.Empty, LogType.Log);
                return;
            }
            UnityEngine.Debug.LogFormat(format, args);
        }

        public static void LogWarning(string str)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(str, string.Empty, LogType.Warning);
                return;
            }
            UnityEngine.Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(str, string.Empty, LogType.Error);
                return;
            }
            UnityEngine.Debug.LogError(str);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(string.Format(format, args), string.Empty, LogType.Error);
                return;
            }
            UnityEngine.Debug.LogErrorFormat(format, args);
        }

        public static void LogException(Exception e)
        {
            if (!logEnabled)
            {
                if (s_LogCallbackHandler != null)
                {
                    StringBuilder log = new StringBuilder();
                    // Builds the message as type name plus message, e.g. an
                    // InvalidOperationException with message "bad" becomes
                    // "InvalidOperationException: bad".
                    log.Append(e.GetType().Name).Append(": ").Append(e.Message);
                    s_LogCallbackHandler(log.ToString(), FormatStackTrace(e), LogType.Exception);
                }
                return;
            }
            UnityEngine.Debug.LogException(e);
        }

        public static void LogException(string str, Exception e)
        {
            if (!logEnabled)
            {
                // The caller's text replaces the exception message, while the trace still comes
                // from e.
                if (s_LogCallbackHandler != null)
                    s_LogCallbackHandler(str, FormatStackTrace(e), LogType.Exception);
                return;
            }
            // With logging on, this overload logs at Error level as two lines (caller text, then
            // e.Message) rather than through Debug.LogException.
            StringBuilder log = new StringBuilder();
            log.Append(str).Append("\n").Append(e.Message);
            UnityEngine.Debug.LogError(log.ToString());
        }

        // 转化堆栈路径信息
        private static string FormatStackTrace(Exception e)
        {
            StringBuilder strb = new StringBuilder("");
            // Passing true asks for file names and line numbers for the frames the exception
            // passed through.
            StackTrace st = new StackTrace(e, true);
            int count = st.FrameCount;
            for (int i = 0; i < count; i++)
            {
                StackFrame sf = st.GetFrame(i);
                strb.AppendFormat("{0}.{1}", sf.GetMethod().DeclaringType.Name, sf.GetMethod().Name);
                ParameterInfo[] pis = sf.GetMethod().GetParameters();
                if (pis == null || pis.Length == 0)
                {
                    strb.Append(" () ");
                }
                else
                {
                    strb.Append(" (");
                    int len = pis.Length;
                    ParameterInfo pi = null;
                    for (int k = 0; k < len; k++)
                    {
                        pi = pis[k];
                        strb.AppendFormat("{0} {1}", pi.ParameterType.Name, pi.Name);
                        if (k != len - 1) strb.Append(", ");
                    }
                    pi = null;
                    strb.Append(") ");
                }
                // 打印出错的C#源码文件位置
                string fileName = sf.GetFileName();
                // Frames without a usable file name get only the method and parameter part.
                if (!string.IsNullOrEmpty(fileName) && !fileName.ToLower().Equals("unknown"))
                {
                    fileName = fileName.Replace("\\", "/");
                    // 去除绝对路径，只保留Assets/XXX部分
                    int idx = fileName.ToLower().IndexOf("/assets/", System.StringComparison.Ordinal);
                    //兼容 在根目录（无“/”）下开发/Assets/XXX.cs
                    if (idx < 0)
                    {
                        idx = fileName.ToLower().IndexOf("assets/", System.StringComparison.Ordinal);

                    }
                    else
                    {
                        idx += 1;
                    }
                    // An index of 0 means the path already starts with Assets/, and -1 means no
                    // match; in both cases the path is kept whole.
                    if (idx > 0)
                    {
                        fileName = fileName.Substring(idx);
                    }
                    strb.AppendFormat("(at {0}:{1})", fileName, sf.GetFileLineNumber());
                }
                strb.AppendLine();
            }
            // Adds the current call stack (where the log call was made) after the exception's own
            // frames.
            strb.Append(StackTraceUtility.ExtractStackTrace().Replace("\\", "/"));
            return strb.ToString();
        }

    }
}
