// Stand-in DISM cmdlets (see Cmdlets.cs), through wimlib's wimlib-imagex (Debian's wimtools).
// Mount-WindowsImage applies image i of a WIM into a folder; Dismount-WindowsImage -Save writes
// the folder back into image i of the same WIM (wimlib-imagex update), -Discard drops it; both
// leave the folder empty. Add-WindowsDriver copies each driver package (an .inf and the files
// beside it) into the mounted folder's Windows\System32\DriverStore\FileRepository\<inf name>.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management.Automation
{
    internal static class WindowsImages
    {
        /// <summary>The WIM and image index mounted in each folder, by the folder's full path.</summary>
        private static readonly Dictionary<string, string[]> mounts = new Dictionary<string, string[]>();

        internal static IEnumerable<PSObject> Get(CommandParameterCollection p, List<PSObject> input)
        {
            string wim = Cmdlets.LocalPath(p["ImagePath"]);
            return Regex.Matches(Wimlib(null, "info", wim), @"^Index:\s+(\d+)", RegexOptions.Multiline).Cast<Match>()
                .Select(m => new PSObject(null, new Dictionary<string, object> { ["ImagePath"] = wim, ["ImageIndex"] = int.Parse(m.Groups[1].Value) })).ToList();
        }

        internal static IEnumerable<PSObject> Mount(CommandParameterCollection p, List<PSObject> input)
        {
            string dir = Cmdlets.LocalPath(p["Path"]), wim = Cmdlets.LocalPath(p["ImagePath"]), index = p["Index"].ToString();
            Wimlib(null, "apply", wim, index, dir);
            lock (mounts)
                mounts[dir] = new[] { wim, index };
            return new[] { new PSObject(null, new Dictionary<string, object> { ["Path"] = dir, ["ImagePath"] = wim, ["ImageIndex"] = index }) };
        }

        internal static IEnumerable<PSObject> AddDriver(CommandParameterCollection p, List<PSObject> input)
        {
            string dir = Cmdlets.LocalPath(p["Path"]), drivers = Cmdlets.LocalPath(p["Driver"]);
            MountOf(dir);
            string[] infs = Directory.GetFiles(drivers, "*", p["Recurse"] != null ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(f => f.EndsWith(".inf", StringComparison.OrdinalIgnoreCase)).ToArray();
            if (infs.Length == 0)
                throw new InvalidOperationException("No driver packages were found in " + drivers);
            foreach (string inf in infs)
            {
                string store = Path.Combine(dir, "Windows", "System32", "DriverStore", "FileRepository", Path.GetFileName(inf).ToLowerInvariant());
                Directory.CreateDirectory(store);
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(inf)))
                    File.Copy(file, Path.Combine(store, Path.GetFileName(file)), true);
            }
            return infs.Select(inf => new PSObject(null, new Dictionary<string, object> { ["Driver"] = Path.GetFileName(inf), ["OriginalFileName"] = inf })).ToList();
        }

        internal static IEnumerable<PSObject> Dismount(CommandParameterCollection p, List<PSObject> input)
        {
            string dir = Cmdlets.LocalPath(p["Path"]);
            string[] mount = MountOf(dir);
            if (p["Save"] != null)
                Wimlib($"delete --force --recursive /\nadd \"{dir}\" /\n", "update", mount[0], mount[1]);
            Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            lock (mounts)
                mounts.Remove(dir);
            return new[] { new PSObject(null, new Dictionary<string, object> { ["Path"] = dir }) };
        }

        private static string[] MountOf(string dir)
        {
            lock (mounts)
            {
                if (!mounts.TryGetValue(dir, out string[] mount))
                    throw new InvalidOperationException("No image is mounted at " + dir);
                return mount;
            }
        }

        /// <summary>Runs wimlib-imagex with the given standard input, and returns its output; throws when it fails.</summary>
        private static string Wimlib(string stdin, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("wimlib-imagex", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(info))
            {
                try
                {
                    process.StandardInput.Write(stdin);
                    process.StandardInput.Close();
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException(error.Result);
                    return output;
                }
                catch (ThreadAbortException)
                {
                    // PowerShell.Stop ends a running cmdlet; here the abort of the calling thread does.
                    process.Kill();
                    throw;
                }
            }
        }
    }
}
