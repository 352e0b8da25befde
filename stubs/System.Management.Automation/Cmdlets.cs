// Stand-in cmdlets (see PowerShell.cs): each runs on this machine as managed code. A cmdlet that
// fails throws, as a terminating error does in PowerShell.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    internal static class Cmdlets
    {
        /// <summary>
        /// Set-ExecutionPolicy returns nothing and changes no policy, unlike PowerShell, which sets
        /// the execution policy for its scope.
        /// </summary>
        private static readonly Dictionary<string, Func<CommandParameterCollection, List<PSObject>, IEnumerable<PSObject>>> table =
            new Dictionary<string, Func<CommandParameterCollection, List<PSObject>, IEnumerable<PSObject>>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Out-String"] = (p, input) => new[] { new PSObject(string.Join(Environment.NewLine, input)) },
                ["Set-ExecutionPolicy"] = (p, input) => new PSObject[0],
                ["Mount-DiskImage"] = DiskImages.Mount,
                ["Get-DiskImage"] = DiskImages.Get,
                ["Get-Volume"] = DiskImages.GetVolume,
                ["Dismount-DiskImage"] = DiskImages.Dismount,
                ["Get-WindowsImage"] = WindowsImages.Get,
                ["Mount-WindowsImage"] = WindowsImages.Mount,
                ["Add-WindowsDriver"] = WindowsImages.AddDriver,
                ["Dismount-WindowsImage"] = WindowsImages.Dismount,
                ["Resolve-DnsName"] = (p, input) => Net.Dns.GetHostAddresses(Convert.ToString(p["Name"] ?? p[null]) is string name && name != ""
                    ? name : throw new ArgumentException("Cannot validate argument on parameter 'Name'. The argument is null or empty."))
                    .Select(a => new PSObject(a.ToString(), new Dictionary<string, object> { ["IPAddress"] = a.ToString() })).ToList(),
            };

        internal static Collection<PSObject> Run(IEnumerable<Command> commands)
        {
            List<PSObject> output = new List<PSObject>();
            foreach (Command command in commands)
            {
                if (!table.TryGetValue(command.CommandText, out var cmdlet))
                    throw new InvalidOperationException($"The term '{command.CommandText}' is not recognized as the name of a cmdlet.");
                output = cmdlet(command.Parameters, output).ToList();
            }
            return new Collection<PSObject>(output);
        }

        /// <summary>The full Linux path of a path the program gives with backslashes.</summary>
        internal static string LocalPath(object path) => IO.Path.GetFullPath(path.ToString().Replace('\\', '/')).TrimEnd('/');
    }
}
