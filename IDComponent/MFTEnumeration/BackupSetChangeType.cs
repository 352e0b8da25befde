namespace IDComponent.MFTEnumeration
{
    /// <summary>
    /// How a backup set's items changed: added, removed, or both at once.
    /// </summary>
    public enum BackupSetChangeType
    {
        Add,
        Remove,
        Merge
    }
}
