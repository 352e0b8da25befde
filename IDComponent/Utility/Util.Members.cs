using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IDComponent.AppResource;

namespace IDComponent.Utility
{
    /// <summary>
    /// The members of Util that the controls share: settings folders, INI profiles, files, sizes and texts.
    /// </summary>
    public partial class Util
    {
        private static readonly string[] SizeUnits = { "B", "KB", "MB", "GB", "TB" };

        public static string ProductName { get; } = "BriveDor360";

        /// <summary>
        /// Raised with a status code for a host, e.g. "1" to stop polling the service.
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            public StatusEventArgs(string status)
            {
                Status = status;
            }

            public string Status { get; }
        }

        /// <summary>
        /// The product's application data folder, ending with a separator.
        /// </summary>
        public static string GetLocalPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ResourceDictionary.Resources.GetResource("Id"));
            Directory.CreateDirectory(path);
            return path + "\\";
        }

        /// <summary>
        /// The product account whose data lives under appDataPath IBCOMMON\user\: the user name of the
        /// product's profile, else the account signed in to this machine.
        /// </summary>
        public static string CurrentUser(string appDataPath)
        {
            string user = string.Empty;
            new Util(appDataPath, string.Empty).ReadUserProfile(appDataPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\",
                ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "username", ref user);
            return user == string.Empty ? Environment.UserName : user;
        }

        /// <summary>
        /// The folder APPDATA_PATH IBCOMMON\user\ of a product account, by default the current one.
        /// </summary>
        internal string GetUserFolder(string userName = null)
        {
            return APPDATA_PATH + IBCOMMON + "\\" + (userName ?? CurrentUser(APPDATA_PATH)) + "\\";
        }

        public static string GetCurrentProfilename()
        {
            return Environment.UserName;
        }

        public void Write_Trace(string msg)
        {
            try
            {
                Directory.CreateDirectory(APPDATA_PATH + IBCOMMON);
                File.AppendAllText(APPDATA_PATH + IBCOMMON + "\\" + TRACE, DateTime.Now.ToString("MM/dd/yyyy H:mm:ss") + " :: " + msg + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads key of [section] in the INI file folder + iniFile into value ("" when it is missing) and
        /// returns the length of what was read.
        /// </summary>
        public int ReadUserProfile(string folder, string iniFile, string section, string key, ref string value)
        {
            value = string.Empty;
            string current = null;
            try
            {
                if (!File.Exists(folder + iniFile))
                    return 0;
                foreach (string line in File.ReadAllLines(folder + iniFile).Select(l => l.Trim()))
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        current = line.Substring(1, line.Length - 2);
                    else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("=")
                        && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = line.Substring(line.IndexOf('=') + 1).Trim();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.ReadUserProfile: " + ex.Message, Logger.Severity.Info);
            }
            return value.Length;
        }

        /// <summary>
        /// Writes key=value into [section] of the INI file folder + iniFile, creating what is missing.
        /// </summary>
        public void WriteUserProfile(string folder, string iniFile, string section, string key, string value)
        {
            try
            {
                List<string> lines = File.Exists(folder + iniFile) ? File.ReadAllLines(folder + iniFile).ToList() : new List<string>();
                int start = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
                end = end < 0 ? lines.Count : end;
                int at = lines.FindIndex(start + 1, end - start - 1, l => l.Contains("=") && string.Equals(l.Substring(0, l.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase));
                if (at < 0)
                    lines.Insert(end, key + "=" + value);
                else
                    lines[at] = key + "=" + value;
                Directory.CreateDirectory(folder);
                File.WriteAllLines(folder + iniFile, lines);
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.WriteUserProfile: " + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Writes key=value into the user's server profile (IBCOMMON\user\ IBWINSERVERINI).
        /// </summary>
        public void WriteUserServerProfile(string key, string value, string userName)
        {
            WriteUserProfile(GetUserFolder(userName), IBWINSERVERINI, ELMERAIDRIVE, key, value);
        }

        public static string GetMsg(string format, string arg)
        {
            return string.Format(format, arg);
        }

        public static string GetSysFont()
        {
            return SystemFonts.DefaultFont.FontFamily.Name;
        }

        public static void DeleteFileEx(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.DeleteFileEx: " + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// The byte count of a size as FormatSize writes it ("3.75 GB", also "3.75GB"); 0 when it is not one.
        /// </summary>
        public static long GetSizeinBytes(string size)
        {
            Match match = Regex.Match(size ?? string.Empty, @"^\s*([\d.,]+)\s*([KMGT]?B)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success || !double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.CurrentCulture, out double value))
                return 0;
            return (long)Math.Round(value * Math.Pow(1024, Array.IndexOf(SizeUnits, match.Groups[2].Value.ToUpperInvariant())));
        }

        public static string FormatCount(string count)
        {
            return long.TryParse(count, out long n) ? n.ToString("N0") : count;
        }

        /// <summary>
        /// toText false escapes the characters XML attributes cannot hold (&amp; becomes &amp;#38;); true turns them back.
        /// </summary>
        public static string xmlCharConversion(string s, bool toText)
        {
            string[,] pairs = { { "&", "&#38;" }, { "<", "&#60;" }, { ">", "&#62;" }, { "\"", "&#34;" }, { "'", "&#39;" } };
            for (int i = 0; i < pairs.GetLength(0); i++)
            {
                int at = toText ? pairs.GetLength(0) - 1 - i : i;
                s = toText ? s.Replace(pairs[at, 1], pairs[at, 0]) : s.Replace(pairs[at, 0], pairs[at, 1]);
            }
            return s;
        }

        public static string StripSpecialChars(string s)
        {
            return Regex.Replace(s, "[^A-Za-z0-9_-]", string.Empty);
        }

        public void Read_File_Line(string sFolderPath, string sFileName, ref string buffer)
        {
            File_ReadLineAll(sFolderPath, sFileName, true, Encoding.Unicode, 0, ref buffer);
        }

        /// <summary>
        /// Writes strdata into the file, appending it or replacing the file, with a new line after it when bNewLine.
        /// </summary>
        public void File_WriteAppend(string sFolderPath, string sFileName, string strdata, bool bAppend, bool bNewLine, int nLines, Encoding EncMode)
        {
            try
            {
                Directory.CreateDirectory(sFolderPath);
                using (StreamWriter writer = new StreamWriter(sFolderPath + sFileName, bAppend, EncMode))
                    writer.Write(bNewLine ? strdata + Environment.NewLine : strdata);
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.File_WriteAppend: " + ex.Message, Logger.Severity.Info);
            }
        }

        public void WriteintoUTF8file(string sFolderPath, string sFileName, string strdata, bool bOverwrite)
        {
            if (sFolderPath != "" && !sFolderPath.EndsWith(@"\"))
                sFolderPath += @"\";
            File_WriteAppend(sFolderPath, sFileName, strdata, !bOverwrite, false, 0, new UTF8Encoding(false));
        }

        /// <summary>
        /// The text of the first &lt;tag&gt;...&lt;/tag&gt; in the file, or "".
        /// </summary>
        public string CustomXMLReadTagValue(string sFolderPath, string sFileName, string tag)
        {
            string data = string.Empty;
            Read_File(sFolderPath, sFileName, ref data);
            Match match = Regex.Match(data ?? string.Empty, "<" + Regex.Escape(tag) + ">(.*?)</" + Regex.Escape(tag) + ">", RegexOptions.Singleline);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }
    }
}
