using System.Collections.Generic;
using System.IO;
using System.Linq;
using IDComponent.Utility;

namespace IDComponent.MFTEnumeration
{
    /// <summary>
    /// The files and folders the user excluded from backup, as the user's exclude list (Util.AddItemExcludeList) holds them.
    /// </summary>
    public class ExcludedItems
    {
        public static ExcludedItems Instance { get; } = new ExcludedItems();

        public List<string> Files { get; private set; } = new List<string>();

        public List<string> Folders { get; private set; } = new List<string>();

        /// <summary>
        /// Reloads Files and Folders from the user's exclude list.
        /// </summary>
        public void RefreshExcludedItemsLists()
        {
            string list = new Util(Util.GetLocalPath(), string.Empty).GetUserFolder() + Util.EXCLUDELIST;
            string[] lines = File.Exists(list) ? File.ReadAllLines(list) : new string[0];
            Files = lines.Where(l => l.StartsWith("File|")).Select(l => l.Substring(5)).ToList();
            Folders = lines.Where(l => l.StartsWith("Folder|")).Select(l => l.Substring(7)).ToList();
        }
    }
}
