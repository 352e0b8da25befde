/*
 * Event data that carries two settable strings, FileOrFolder and Item, both filled from the
 * constructor.
 */
using System;

namespace UserControls
{
    public class ExcludeItemEventArgs : EventArgs
    {
        public string FileOrFolder { get; set; }
        public string Item { get; set; }

        /// <summary>
        /// Stores both arguments as given, without any null checks.
        /// </summary>
        public ExcludeItemEventArgs(string fileOrFolder, string item)
        {
            this.FileOrFolder = fileOrFolder;
            this.Item = item;
        }
    }
}
