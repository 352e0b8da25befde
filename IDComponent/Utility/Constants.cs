namespace IDComponent.Utility
{
    /// <summary>
    /// Fixed names of the product.
    /// </summary>
    public static class Constants
    {
        public const string SYSTEM_BKPSET = "System Backup";
        public const string VMWARE_BKP_FOLDER = "VMwareBackup";
    }
}
