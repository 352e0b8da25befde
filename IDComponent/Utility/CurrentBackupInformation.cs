namespace IDComponent.Utility
{
    /// <summary>
    /// The backup a host reports as running: nothing runs until the host sets IsOnlineBackupIsRunning.
    /// </summary>
    public class CurrentBackupInformation
    {
        public static CurrentBackupInformation Instance { get; } = new CurrentBackupInformation();

        public BackupSetType BackupsetType { get; set; }

        public string UserName { get; set; }

        public bool IsOnlineBackupIsRunning { get; set; }

        public bool IsBackupGoingOn()
        {
            return IsOnlineBackupIsRunning;
        }
    }
}
