using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace IDComponent.Utility
{
    /// <summary>
    /// One drive mapped on this machine: its letter ("E:"), its share and the credentials saved for it.
    /// </summary>
    public class MapDetails
    {
        public string LocalPath { get; set; }
        public string RemotePath { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public partial class Util
    {
        /// <summary>
        /// The drives mapped on this machine (HKEY_CURRENT_USER\Network\letter with RemotePath, the key
        /// LetterToUNCPath reads), each with the credentials the product saved for its share (ReadMapInformation).
        /// </summary>
        public List<MapDetails> GetMapDriveDetails()
        {
            List<MapDetails> drives = new List<MapDetails>();
            try
            {
                using (RegistryKey network = Registry.CurrentUser.OpenSubKey("Network"))
                {
                    foreach (string letter in network == null ? new string[0] : network.GetSubKeyNames())
                    {
                        using (RegistryKey drive = network.OpenSubKey(letter))
                        {
                            string remotePath = Convert.ToString(drive.GetValue("RemotePath"));
                            MapDriveUNCInfo saved = ReadMapInformation(string.Empty, remotePath);
                            drives.Add(new MapDetails
                            {
                                LocalPath = letter.ToUpper() + ":",
                                RemotePath = remotePath,
                                UserName = saved.UserName,
                                Password = saved.Password
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(FormatExceptionData(ex), Logger.Severity.Info);
            }
            return drives;
        }
    }
}
