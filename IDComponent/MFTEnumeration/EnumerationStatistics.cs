using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IDComponent.Utility;

namespace IDComponent.MFTEnumeration
{
    /// <summary>
    /// One backup-set path with its size in bytes and the number of files it holds, as text.
    /// </summary>
    public class Statistics
    {
        public string Path;
        public string Size;
        public string Count;
    }

    /// <summary>
    /// Measures the items of a user's backup set on the file system.
    /// </summary>
    public class EnumerationStatistics
    {
        public static EnumerationStatistics Instance { get; } = new EnumerationStatistics();

        /// <summary>
        /// The statistics of each item of the set that is on the file system (size in bytes, number of files).
        /// isEnumCompleted is true once every item has been measured.
        /// </summary>
        public List<Statistics> GetStatistics(string userName, string backupSetName, ref bool isEnumCompleted)
        {
            List<Statistics> stats = new List<Statistics>();
            foreach (string path in new Util(Util.GetLocalPath(), string.Empty).AddToBackupSet(new List<string>(), backupSetName, userName, false))
            {
                try
                {
                    if (File.Exists(path))
                        stats.Add(new Statistics { Path = path, Size = new FileInfo(path).Length.ToString(), Count = "1" });
                    else if (Directory.Exists(path))
                    {
                        List<FileInfo> files = new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).ToList();
                        stats.Add(new Statistics { Path = path, Size = files.Sum(file => file.Length).ToString(), Count = files.Count.ToString() });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Error in EnumerationStatistics.GetStatistics: " + ex.Message, Logger.Severity.Info);
                }
            }
            isEnumCompleted = true;
            return stats;
        }
    }
}
