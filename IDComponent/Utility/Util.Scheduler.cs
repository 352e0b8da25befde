using System;
using System.Xml.Linq;

namespace IDComponent.Utility
{
    /// <summary>
    /// The members of Util that the scheduler control calls: what the user's server profile says about a
    /// backup set, and the schedule as it is sent to the server.
    /// </summary>
    public partial class Util
    {
        /// <summary>
        /// The set's kind from the user's server profile (key "SET_Type", a BackupSetType name); null when unknown.
        /// </summary>
        public BackupSetType? GetBackupsetType(string backupSetName, string userName)
        {
            string type = ReadUserServerProfile(backupSetName + "_Type", userName);
            return Enum.TryParse(type, true, out BackupSetType value) ? value : (BackupSetType?)null;
        }

        /// <summary>
        /// The computer name the account backs up as (key "COMPNAME"), else this machine's name.
        /// </summary>
        public string GetCompName(string userName)
        {
            string name = ReadUserServerProfile("COMPNAME", userName);
            return name == string.Empty ? Environment.MachineName : name;
        }

        /// <summary>
        /// The lock flags that remote management set for the account (key "LOCKSETTINGS"), one character an option.
        /// </summary>
        public string GetRemoteManageLockSettings(string userName)
        {
            return ReadUserServerProfile("LOCKSETTINGS", userName);
        }

        /// <summary>
        /// The schedule as the server takes it: one &lt;schedule .../&gt; element.
        /// </summary>
        public static void BuildRemoteManageXMLOutput(GlobalType.Scheduledval sch, ref string output)
        {
            output = new XElement("schedule", new XAttribute("bksetname", sch.BackupsetName ?? ""), new XAttribute("nxttrftime", sch.Nexttransfer ?? ""),
                new XAttribute("freq", sch.ScheduledForDay ?? ""), new XAttribute("cutoff", sch.CuttOffTime ?? ""),
                new XAttribute("mailnoti", sch.mailnoti ?? ""), new XAttribute("email", sch.Mailto ?? "")).ToString();
        }

        private string ReadUserServerProfile(string key, string userName)
        {
            string value = string.Empty;
            ReadUserProfile(GetUserFolder(userName), IBWINSERVERINI, ELMERAIDRIVE, key, ref value);
            return value;
        }
    }
}
