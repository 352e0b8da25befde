using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace IDComponent.Utility
{
    /// <summary>
    /// The members of Util that the log viewer calls: the log store's entries and excerpts of large logs.
    /// The store is the folder IBCOMMON\user\Session\LOGXML\ with one XML file a log, holding one element
    /// &lt;LOG OPERATION START END STATUS FILES LOGFILEPATH/&gt;, which IDComponent.Log.LogManager reads back.
    /// </summary>
    public partial class Util
    {
        public static void CreateDirStructure(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// The time stamp an entry file of the store is named by, from a log name's "MM-dd-yyyy  HH-mm-ss";
        /// "" with the reason in message when time is not one.
        /// </summary>
        public static string CreateXMLTimeStampFile(string time, ref string message)
        {
            DateTime stamp;
            if (DateTime.TryParseExact(time, "MM-dd-yyyy  HH-mm-ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out stamp))
                return stamp.ToString("yyyyMMddHHmmss");
            message = "Not a log time stamp: " + time;
            return string.Empty;
        }

        /// <summary>
        /// Adds the entry of one operation's log to the current user's store: its operation (backup, restore,
        /// schbackup...), start and end, status (0 success, 1 failure, 2 aborted, other unknown), files done
        /// and log file path. The other counts, backup set and scheduled flag are not listed and not kept.
        /// </summary>
        public void WriteToXMLFile(DateTime start, DateTime end, string logFilePath, string timeStamp, int status, int files, int filesFailed,
            int filesSkipped, int filesTotal, string operation, string backupSetName, bool scheduled)
        {
            try
            {
                string message = string.Empty;
                string folder = GetUserFolder() + "Session\\LOGXML\\";
                CreateDirStructure(folder);
                new XElement("LOG", new XAttribute("OPERATION", operation), new XAttribute("START", start), new XAttribute("END", end),
                    new XAttribute("STATUS", status), new XAttribute("FILES", files), new XAttribute("LOGFILEPATH", logFilePath))
                    .Save(folder + operation + " " + CreateXMLTimeStampFile(timeStamp, ref message) + ".xml");
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Util.WriteToXMLFile: " + ex.Message);
            }
        }

        /// <summary>
        /// An excerpt of a large log: its first maxChars characters and, when parts is 2, its last maxChars,
        /// each cut to whole lines at separator.
        /// </summary>
        public string ReadLogFile(string path, char separator, int maxChars, int parts)
        {
            string excerpt = string.Empty;
            try
            {
                using (FileStream stream = File.OpenRead(path))
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
                {
                    char[] buffer = new char[maxChars];
                    excerpt = new string(buffer, 0, reader.ReadBlock(buffer, 0, maxChars));
                    excerpt = excerpt.Substring(0, excerpt.LastIndexOf(separator) + 1);
                    if (parts > 1 && stream.Length > 2L * maxChars)
                    {
                        stream.Seek((stream.Length - maxChars) & ~1L, SeekOrigin.Begin);
                        reader.DiscardBufferedData();
                        string tail = reader.ReadToEnd();
                        excerpt += "..." + separator + tail.Substring(tail.IndexOf(separator) + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Util.ReadLogFile: " + ex.Message);
            }
            return excerpt;
        }

        public bool ChkforWriteAccess_Folder(string folder)
        {
            try
            {
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Util.ChkforWriteAccess_Folder: " + ex.Message);
                return false;
            }
        }
    }
}
