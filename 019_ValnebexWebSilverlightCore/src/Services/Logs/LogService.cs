/*
 * Static logger that prefixes each message with a local timestamp and a type tag. It writes the
 * line and flushes it at once to the stream given to SetStreamForLogs, and drops messages until
 * one is set. Info messages pass only while the display flag is on. Repeated-info messages pass
 * only for types first registered with RegisterRepeatedInfoObject.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Valnebex.Web.Silverlight.Core.Services.Logs
{
    public class LogService
    {
        private enum LogType
        {
            Error,
            ErrorInfo,
            Warning,
            RepeatedInfo,
            Info
        };

        public static void RegisterRepeatedInfoObject(Type type)
        {
            if (!_repeatedInfoList.Contains(type))
            {
                _repeatedInfoList.Add(type);
            }
        }

        public static void LogError(string sLogMessage)
        {
            Log(LogType.Error, sLogMessage);
        }

        public static void LogErrorInfo(string sLogMessage)
        {
            Log(LogType.ErrorInfo, sLogMessage);
        }

        public static void LogWarning(string sLogMessage)
        {
            Log(LogType.Warning, sLogMessage);
        }

        public static void LogInfo(string sLogMessage)
        {
            if(_bDisplayInfo)
                Log(LogType.Info, sLogMessage);
        }

        public static void LogRepeatedInfo(string sLogMessage, Type type)
        {
            if(_repeatedInfoList.Contains(type))
                Log(LogType.RepeatedInfo, sLogMessage);
        }

        public static void SetStreamForLogs(Stream s)
        {
            // Each call replaces the current writer, so later messages go only to the newest
            // stream.
            _logsStreamWriter = new StreamWriter(s);
        }

        private static void Log(LogType type, string sLogMessage)
        {
            // hh is the 12-hour clock with no AM/PM marker, so a warning at 9:05 p.m. is written
            // as "… 09:05:03.120 (W) message", the same as in the morning.
            string message = string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), LogTypeToString(type), sLogMessage);

            if (_logsStreamWriter != null)
            {
                _logsStreamWriter.WriteLine(message);
                _logsStreamWriter.Flush();
            }
        }

        private static string LogTypeToString(LogType type)
        {
            switch (type)
            {
                case LogType.Error: return "(E)";
                case LogType.ErrorInfo: return "(EI)";
                case LogType.Info: return "(I)";
                case LogType.Warning: return "(W)";
                case LogType.RepeatedInfo: return "(RI)";
            }

            return "";
        }

        private static StreamWriter _logsStreamWriter = null;
        private static List<Type> _repeatedInfoList = new List<Type>();
        /// <summary>
        /// Readonly and false, so LogInfo never writes anything.
        /// </summary>
        private static readonly bool _bDisplayInfo = false;
    }
}
