// Stand-in for the host program's logger (namespace Ers.Util): appends a line for each message to
// <log path>/<application name>.log while the level lets Info through.
using System;
using System.Diagnostics;
using System.IO;

namespace Ers.Util
{
    public static class Logger
    {
        private static readonly object Sync = new object();
        private static string _applicationName = "Gpx";
        private static string _logPath;
        private static TraceLevel _level = TraceLevel.Off;

        public static void SetApplicationName(string applicationName)
        {
            _applicationName = applicationName;
        }

        public static void SetLogPath(string logPath)
        {
            _logPath = logPath;
        }

        public static void SetLevel(TraceLevel level)
        {
            _level = level;
        }

        public static void LogInfo(string message)
        {
            if (_level < TraceLevel.Info || string.IsNullOrEmpty(_logPath))
                return;
            lock (Sync)
            {
                Directory.CreateDirectory(_logPath);
                File.AppendAllText(Path.Combine(_logPath, _applicationName + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " INFO " + message + Environment.NewLine);
            }
        }
    }
}
