/*
 * Two plain data holders: one keeps an application path, an executable path and a user name given
 * to its constructor; the other is a set of boolean flags, each marking one schedule setting as
 * locked.
 */
namespace UserControls
{
    public class SchGlobalOperation
    {
        public string sAppPath = "";
        public string sEXEPath = "";
        public string sUsername = "";

        public SchGlobalOperation(string apppath, string exepath, string username)
        {
            sAppPath = apppath;
            sEXEPath = exepath;
            sUsername = username;
        }

    }

    public class SchLockSettings
    {
        public bool IsTimeLocked { get; set; }
        public bool IsDaysLocked { get; set; }
        public bool IsCutoffTimeLocked { get; set; }
        public bool IsEMailNotificationLocked { get; set; }
        public bool IsNotifyMeOnDesktopLocked { get; set; }
        public bool IsStartMissedSchBkpLocked { get; set; }
    }
}
