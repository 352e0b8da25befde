using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace IDComponent.Utility
{
    /// <summary>
    /// The file search of kernel32 (FindFirstFile/FindClose), done in managed code: the first entry
    /// of a folder whose name matches a DOS wildcard, with its size split in two 32-bit halves.
    /// </summary>
    public static partial class UtilDeclare
    {
        private static readonly HashSet<long> openFinds = new HashSet<long>();
        private static long lastFind;

        public struct WIN32_FIND_DATA
        {
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public string cFileName;
            public string cAlternate;
        }

        /// <summary>
        /// path is folder\pattern, optionally "\\?\"-prefixed and NUL-terminated; returns -1 when nothing matches.
        /// </summary>
        public static IntPtr FindFirstFile(string path, ref WIN32_FIND_DATA data)
        {
            try
            {
                path = path.TrimEnd('\0');
                if (path.StartsWith(@"\\?\"))
                    path = path.Substring(4);
                int cut = path.LastIndexOfAny(new[] { '\\', '/' });
                string pattern = path.Substring(cut + 1);
                // As in Windows, a trailing ".*" also matches names without a further dot.
                if (pattern.EndsWith(".*"))
                    pattern = pattern.Substring(0, pattern.Length - 2) + "*";
                Regex match = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                FileSystemInfo found = new DirectoryInfo(cut < 0 ? "." : path.Substring(0, cut + 1)).EnumerateFileSystemInfos()
                    .Where(info => match.IsMatch(info.Name)).OrderBy(info => info.Name, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
                if (found == null)
                    return new IntPtr(-1);
                long size = found is FileInfo ? ((FileInfo)found).Length : 0;
                data.nFileSizeHigh = (uint)(size >> 32);
                data.nFileSizeLow = (uint)(size & 0xFFFFFFFF);
                data.cFileName = found.Name;
                data.cAlternate = string.Empty;
                lock (openFinds)
                {
                    openFinds.Add(++lastFind);
                    return new IntPtr(lastFind);
                }
            }
            catch (Exception)
            {
                return new IntPtr(-1);
            }
        }

        public static bool FindClose(IntPtr hFindFile)
        {
            lock (openFinds)
                return openFinds.Remove(hFindFile.ToInt64());
        }
    }
}
