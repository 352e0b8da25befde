using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace IDComponent.Utility
{
    /// <summary>
    /// The members of Util that the backup-set grid calls: sizes, the clipboard, drives and the backup-set file.
    /// </summary>
    public partial class Util
    {
        /// <summary>
        /// The total size of the files in a folder and all its subfolders, as the shell's folder object
        /// gives it; 0 when any part cannot be read.
        /// </summary>
        public static double GetWSHFolderSize(string path)
        {
            try
            {
                return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => (double)file.Length);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Walks the folder tree and adds up the sizes of the files matching pattern; folders that
        /// cannot be read are passed over unless bStopOnError, which gives up with the size so far.
        /// </summary>
        public static long GetFolderSizeitems(string path, string pattern, bool bStopOnError)
        {
            long size = 0;
            Stack<string> folders = new Stack<string>(new[] { path });
            while (folders.Count > 0)
            {
                try
                {
                    DirectoryInfo folder = new DirectoryInfo(folders.Pop());
                    size += folder.GetFiles(pattern).Sum(file => file.Length);
                    foreach (DirectoryInfo sub in folder.GetDirectories())
                        folders.Push(sub.FullName);
                }
                catch (Exception)
                {
                    if (bStopOnError)
                        break;
                }
            }
            return size;
        }

        public static bool FileExists_Long(string path)
        {
            return File.Exists(path.StartsWith(@"\\?\") ? path.Substring(4) : path);
        }

        /// <summary>
        /// Puts the paths on the system clipboard as a file list, with text for other programs.
        /// </summary>
        public static void CopyToClipboard(List<string> files, string text)
        {
            DataObject data = new DataObject();
            StringCollection paths = new StringCollection();
            paths.AddRange(files.ToArray());
            data.SetFileDropList(paths);
            data.SetText(text);
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// The file list on the system clipboard; empty when it holds none.
        /// </summary>
        public static List<string> CopyFromClipboard()
        {
            try
            {
                if (Clipboard.ContainsFileDropList())
                    return Clipboard.GetFileDropList().Cast<string>().ToList();
            }
            catch (Exception ex)
            {
                Logger.Log("Error in Util.CopyFromClipboard: " + ex.Message, Logger.Severity.Info);
            }
            return new List<string>();
        }

        public static List<string> GetNetworkDrivesInfo()
        {
            return DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network).Select(drive => drive.Name).ToList();
        }

        public bool IsRemovableDrive(string drive)
        {
            try
            {
                return new DriveInfo(drive).DriveType == DriveType.Removable;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Merges paths into the backup set backupSetName of the user's backup-set file (IBCOMMON\user\
        /// BackupsetXMLFileName: &lt;BackupSets&gt;&lt;BackupSet name=".."&gt;&lt;Item&gt;path&lt;/Item&gt;...),
        /// writes the file when bSave, and returns the set's items. A path already in the set or under
        /// one of its folders is left out; items under a folder added are replaced by it.
        /// </summary>
        public List<string> AddToBackupSet(List<string> paths, string backupSetName, string userName, bool bSave)
        {
            string folder = GetUserFolder(userName);
            XDocument doc = File.Exists(folder + BKPSETXML) ? XDocument.Load(folder + BKPSETXML) : new XDocument(new XElement("BackupSets"));
            XElement set = doc.Root.Elements("BackupSet").FirstOrDefault(e => (string)e.Attribute("name") == backupSetName);
            if (set == null)
                doc.Root.Add(set = new XElement("BackupSet", new XAttribute("name", backupSetName)));
            foreach (string path in paths)
            {
                if (set.Elements("Item").Any(item => item.Value == path || (item.Value.EndsWith("\\") && path.StartsWith(item.Value))))
                    continue;
                if (path.EndsWith("\\"))
                    set.Elements("Item").Where(item => item.Value.StartsWith(path)).Remove();
                set.Add(new XElement("Item", path));
            }
            if (bSave)
            {
                Directory.CreateDirectory(folder);
                doc.Save(folder + BKPSETXML);
            }
            return set.Elements("Item").Select(item => item.Value).ToList();
        }
    }
}
