using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IDComponent.Utility;

namespace IDComponent.Log
{
    /// <summary>
    /// Reads the log store that Util.WriteToXMLFile writes (one &lt;LOG/&gt; XML file a log) and the
    /// [SUMMARY:] and [DETAILS:] sections of the logs themselves.
    /// </summary>
    public class LogManager
    {
        private static readonly string[] Operations = { "backup", "schbackup", "restore" };
        private static readonly string[] OperationNames = { "Backup", "Scheduled Backup", "Restore" };
        private static readonly string[] Statuses = { "Success", "Failure", "Aborted" };

        public static LogManager Instance { get; } = new LogManager();

        /// <summary>
        /// The entries of the store in logFolder that started at from or later: Operation, DateTime,
        /// Duration, Status, Files (the listed columns, in that order), OperationIndex (the icon) and LogFilePath.
        /// </summary>
        public DataTable GetLogDetails(string logFolder, DateTime from, bool newestFirst)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Operation");
            table.Columns.Add("DateTime", typeof(DateTime));
            table.Columns.Add("Duration");
            table.Columns.Add("Status");
            table.Columns.Add("Files");
            table.Columns.Add("OperationIndex", typeof(int));
            table.Columns.Add("LogFilePath");
            var logs = Directory.GetFiles(logFolder, "*.xml").Select(XElement.Load).Where(log => (DateTime)log.Attribute("START") >= from);
            foreach (XElement log in newestFirst ? logs.OrderByDescending(log => (DateTime)log.Attribute("START")) : logs)
            {
                int operation = Array.IndexOf(Operations, ((string)log.Attribute("OPERATION")).ToLowerInvariant());
                int status = (int)log.Attribute("STATUS");
                table.Rows.Add(operation < 0 ? (string)log.Attribute("OPERATION") : OperationNames[operation], (DateTime)log.Attribute("START"),
                    ((DateTime)log.Attribute("END") - (DateTime)log.Attribute("START")).ToString(), status >= 0 && status < Statuses.Length ? Statuses[status] : "Unknown",
                    (string)log.Attribute("FILES"), operation + 1, (string)log.Attribute("LOGFILEPATH"));
            }
            return table;
        }

        public string GetLogSummarySection(string logFilePath)
        {
            return GetSection(logFilePath, "[SUMMARY:]", "[DETAILS:]");
        }

        public string GetLogDetailsSection(string logFilePath)
        {
            return GetSection(logFilePath, "[DETAILS:]", "[SUMMARY:]");
        }

        /// <summary>
        /// Removes the entry of the listed log (its Tag is the log's path) from the store in logFolder,
        /// and the log itself.
        /// </summary>
        public void DeleteFromXMLFile(string logFolder, ListViewItem item)
        {
            foreach (string entry in Directory.GetFiles(logFolder, "*.xml").Where(file => (string)XElement.Load(file).Attribute("LOGFILEPATH") == item.Tag as string))
                Util.DeleteFileEx(entry);
            Util.DeleteFileEx(item.Tag as string);
        }

        public void CopyLogFile(string source, string destination)
        {
            File.Copy(source, destination, true);
        }

        /// <summary>
        /// The text after marker up to the other section's marker or the end; "" when the log has no marker.
        /// </summary>
        private static string GetSection(string logFilePath, string marker, string otherMarker)
        {
            string text = File.ReadAllText(logFilePath);
            int start = text.IndexOf(marker);
            if (start < 0)
                return string.Empty;
            start += marker.Length;
            int end = text.IndexOf(otherMarker, start);
            return text.Substring(start, (end < 0 ? text.Length : end) - start);
        }
    }
}
