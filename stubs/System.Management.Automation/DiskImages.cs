// Stand-in disk image cmdlets (see Cmdlets.cs). Mount-DiskImage extracts the ISO's files with
// DiscUtils.Iso9660 into <temp>/drives/<letter>, for the first letter from D to Z whose folder is
// free; the cmd.exe stand-in (stubs/Cmd) resolves "E:" to that same folder. Dismount-DiskImage
// deletes the folder again.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using DiscUtils.Iso9660;

namespace System.Management.Automation
{
    internal static class DiskImages
    {
        /// <summary>The drive letter of each mounted ISO, by its full path.</summary>
        private static readonly Dictionary<string, string> letters = new Dictionary<string, string>();

        private static string Folder(string letter) => Path.Combine(Path.GetTempPath(), "drives", letter);

        internal static IEnumerable<PSObject> Mount(CommandParameterCollection p, List<PSObject> input)
        {
            string iso = Cmdlets.LocalPath(p["ImagePath"]);
            string letter;
            lock (letters)
            {
                letter = "DEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).First(l => !Directory.Exists(Folder(l)));
                Directory.CreateDirectory(Folder(letter));
                letters[iso] = letter;
            }
            // Copies every file out of the ISO into a writable folder, unlike Mount-DiskImage,
            // which attaches the image read-only without copying it.
            using (FileStream stream = File.OpenRead(iso))
            {
                // Names come as "\SOURCES\BOOT.WIM" and "\BOOT\BCD." (without ";1": hideVersions).
                CDReader reader = new CDReader(stream, true, true);
                foreach (string dir in reader.GetDirectories("", "*.*", SearchOption.AllDirectories))
                    Directory.CreateDirectory(Folder(letter) + dir.Replace('\\', '/'));
                foreach (string file in reader.GetFiles("", "*.*", SearchOption.AllDirectories))
                {
                    using (Stream source = reader.OpenFile(file, FileMode.Open))
                    using (FileStream target = File.Create(Folder(letter) + file.TrimEnd('.').Replace('\\', '/')))
                        source.CopyTo(target);
                }
            }
            return Get(p, input);
        }

        internal static IEnumerable<PSObject> Get(CommandParameterCollection p, List<PSObject> input)
        {
            string iso = Cmdlets.LocalPath(p["ImagePath"]);
            lock (letters)
                return new[] { new PSObject(null, new Dictionary<string, object> { ["ImagePath"] = iso, ["Attached"] = letters.ContainsKey(iso) }) };
        }

        internal static IEnumerable<PSObject> GetVolume(CommandParameterCollection p, List<PSObject> input)
        {
            lock (letters)
            {
                return input.Where(i => letters.ContainsKey((string)i.Properties["ImagePath"].Value))
                    .Select(i => new PSObject(null, new Dictionary<string, object> { ["DriveLetter"] = letters[(string)i.Properties["ImagePath"].Value] })).ToList();
            }
        }

        internal static IEnumerable<PSObject> Dismount(CommandParameterCollection p, List<PSObject> input)
        {
            string iso = Cmdlets.LocalPath(p["ImagePath"]);
            lock (letters)
            {
                if (letters.TryGetValue(iso, out string letter))
                {
                    Directory.Delete(Folder(letter), true);
                    letters.Remove(iso);
                }
            }
            return Get(p, input);
        }
    }
}
