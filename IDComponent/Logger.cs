/*
 * Serializes all callers on one lock and appends one line per message to LogFilePath; write errors
 * are swallowed, so logging never throws to the caller.
 */
using System;
using System.IO;

namespace IDComponent
{
    /// <summary>
    /// Appends timestamped lines to the application's log file.
    /// </summary>
    public static class Logger
    {
        public enum Severity { Info }

        private static readonly object sync = new object();

        public static string LogFilePath { get; set; } = Path.Combine(Path.GetTempPath(), "IDComponent.log");

        public static void Log(string message, Severity severity, bool writeToTrace = false, int level = 0)
        {
            try
            {
                // Locking keeps lines from concurrent callers from interleaving and keeps one
                // append from failing while another holds the file open.
                lock (sync)
                    File.AppendAllText(LogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss} [{severity}] {message}{Environment.NewLine}");
            }
            catch
            {
            }
        }
    }
}
