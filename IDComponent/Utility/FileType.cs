namespace IDComponent.Utility
{
    /// <summary>
    /// What a backup-set path is: a drive root, a folder (ends with a backslash) or a file.
    /// </summary>
    public enum FileType
    {
        Drive,
        Folder,
        File
    }
}
