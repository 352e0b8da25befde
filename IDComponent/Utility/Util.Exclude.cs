using System;
using System.IO;
using System.Linq;
using IDComponent.AppResource;

namespace IDComponent.Utility
{
    /// <summary>
    /// The user's exclude list: the plain file APPDATA_PATH IBCOMMON\user\ExcludeListFileName, one
    /// "File|path" or "Folder|path" a line.
    /// </summary>
    public partial class Util
    {
        public static readonly string EXCLUDELIST = ResourceDictionary.Resources.GetResource("ExcludeListFileName");

        /// <summary>
        /// Adds the file or folder item to the user's exclude list, once.
        /// </summary>
        public void AddItemExcludeList(string fileOrFolder, string item)
        {
            try
            {
                string line = fileOrFolder + "|" + item;
                string folder = GetUserFolder();
                if (File.Exists(folder + EXCLUDELIST) && File.ReadAllLines(folder + EXCLUDELIST).Contains(line))
                    return;
                Directory.CreateDirectory(folder);
                File.AppendAllText(folder + EXCLUDELIST, line + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Util.AddItemExcludeList: " + ex.Message);
            }
        }
    }
}
