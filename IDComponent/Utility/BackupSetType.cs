namespace IDComponent.Utility
{
    /// <summary>
    /// The kinds of backup set: online or local, of the secondary account, and the scheduler's backup and continuous jobs.
    /// </summary>
    public enum BackupSetType
    {
        OnlineBackupSet,
        LocalBackupSet,
        SecondaryAccount,
        Backup,
        Continuous
    }
}
