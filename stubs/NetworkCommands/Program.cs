// Stand-in for the Windows network programs the program starts: net.exe (use, view), ping.exe,
// nbtstat.exe and arp. The build copies this exe into stubs/bin under each of those names and it does
// the work of the name it was started as.
// The network is the stand-in share host: a server is a folder /<host> of this machine and its
// subfolders are its shares (under MONO_IOMAP=all the program opens \\host\share\dir as /host/share/dir).
// Accounts: shares.txt beside this exe (stubs/bin/shares.txt), one line per share:
//     \\host\share<TAB>user name<TAB>password
// ("\\host" alone stands for all its shares). "net use" accepts only those and keeps the connections
// it made in connections.txt beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace NetworkCommands
{
    internal static class Program
    {
        private static readonly string Shares = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shares.txt");
        private static readonly string Connections = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connections.txt");

        private static int Main(string[] args)
        {
            Console.Out.NewLine = Console.Error.NewLine = "\r\n";
            switch (Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location).ToLowerInvariant())
            {
                case "net":
                    return Net(args);
                case "ping":
                    return Ping(args);
                case "nbtstat":
                    return Nbtstat(args);
                case "arp":
                    return Arp();
            }
            Console.Error.WriteLine("Start this program as net.exe, ping.exe, nbtstat.exe or arp.");
            return 1;
        }

        /// <summary>"\\host\share\dir" gives { host, share, dir }.</summary>
        private static string[] Parts(string unc)
        {
            return unc.Substring(2).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool HostExists(string host)
        {
            return host.Length > 0 && host.IndexOfAny(new[] { '/', '\\' }) < 0 && Directory.Exists("/" + host);
        }

        private static int SystemError(int code, string text)
        {
            Console.Error.WriteLine("System error " + code + " has occurred.");
            Console.Error.WriteLine();
            Console.Error.WriteLine(text);
            Console.Error.WriteLine();
            return 2;
        }

        private static int Net(string[] args)
        {
            // Mono passes a quoted "\\host\share" on as \host\share (shell quoting), so one leading "\" stands for two.
            int at = Array.FindIndex(args, a => a.StartsWith(@"\"));
            string path = at < 0 ? string.Empty : args[at].StartsWith(@"\\") ? args[at] : @"\" + args[at];
            string[] parts = path.Length > 0 ? Parts(path) : new string[0];
            string verb = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
            if ((verb != "use" && verb != "view") || path.Length == 0)
            {
                Console.Error.WriteLine("The syntax of this command is:");
                Console.Error.WriteLine();
                Console.Error.WriteLine(@"NET USE \\computer\share [password] [/USER:user] [/DELETE] | NET VIEW \\computer");
                return 1;
            }
            List<string> connections = File.Exists(Connections) ? File.ReadAllLines(Connections).ToList() : new List<string>();
            if (args.Any(a => a.Equals("/delete", StringComparison.OrdinalIgnoreCase)))
            {
                if (!connections.Remove(path))
                {
                    Console.Error.WriteLine("The network connection could not be found.");
                    Console.Error.WriteLine();
                    Console.Error.WriteLine("More help is available by typing NET HELPMSG 2250.");
                    return 2;
                }
                File.WriteAllLines(Connections, connections);
                Console.WriteLine(path + " was deleted successfully.");
                return 0;
            }
            if (parts.Length == 0 || !HostExists(parts[0]))
                return SystemError(53, "The network path was not found.");
            if (verb == "view")
            {
                Console.WriteLine("Shared resources at " + path);
                Console.WriteLine();
                Console.WriteLine("Share name  Type  Used as  Comment");
                Console.WriteLine();
                Console.WriteLine(new string('-', 79));
                // Lists the subfolders of /host as its shares, unlike net view, which asks the
                // server itself for its shared resources.
                foreach (string share in Directory.GetDirectories("/" + parts[0]).Select(Path.GetFileName).OrderBy(n => n))
                    Console.WriteLine(share.PadRight(12) + "Disk");
                Console.WriteLine("The command completed successfully.");
                return 0;
            }
            if (parts.Length > 1 && !Directory.Exists("/" + parts[0] + "/" + parts[1]))
                return SystemError(67, "The network name cannot be found.");
            string user = args.Where(a => a.StartsWith("/user:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(6)).FirstOrDefault() ?? string.Empty;
            string password = args.Skip(at + 1).FirstOrDefault(a => !a.StartsWith("/")) ?? string.Empty;
            // Checks the user name and password against shares.txt alone, while net use sends them
            // to the server. A drive letter given to map is ignored here.
            bool accepted = File.Exists(Shares) && File.ReadAllLines(Shares).Select(l => l.Split('\t')).Any(entry => entry.Length == 3 && entry[0].StartsWith(@"\\")
                && string.Equals(Parts(entry[0])[0], parts[0], StringComparison.OrdinalIgnoreCase)
                && (Parts(entry[0]).Length == 1 || parts.Length == 1 || string.Equals(Parts(entry[0])[1], parts[1], StringComparison.OrdinalIgnoreCase))
                && string.Equals(entry[1], user, StringComparison.OrdinalIgnoreCase) && entry[2] == password);
            if (!accepted)
                return SystemError(1326, "The user name or password is incorrect.");
            if (!connections.Contains(path))
                File.AppendAllLines(Connections, new[] { path });
            Console.WriteLine("The command completed successfully.");
            return 0;
        }

        /// <summary>The IPv4 address of a host: its DNS address, else this machine's loopback that serves the folder.</summary>
        private static string Address(string host)
        {
            try
            {
                return Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch (Exception)
            {
                return IPAddress.Loopback.ToString();
            }
        }

        private static int Ping(string[] args)
        {
            string host = string.Empty;
            int count = 4;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-n" && i + 1 < args.Length)
                    int.TryParse(args[++i], out count);
                else if ((args[i] == "-w" || args[i] == "-l" || args[i] == "-i") && i + 1 < args.Length)
                    i++;
                else if (!args[i].StartsWith("-"))
                    host = args[i];
            }
            // A host exists when a folder /host exists on this machine, unlike ping.exe, which
            // resolves the name through DNS or NetBIOS.
            if (!HostExists(host))
            {
                Console.WriteLine("Ping request could not find host " + host + ". Please check the name and try again.");
                return 1;
            }
            string address = Address(host);
            Console.WriteLine();
            Console.WriteLine("Pinging " + host + " [" + address + "] with 32 bytes of data:");
            // Prints a reply for each of count requests without sending any packet, unlike
            // ping.exe, which sends ICMP echo requests and reports a timeout for each one left
            // unanswered.
            for (int i = 0; i < count; i++)
                Console.WriteLine("Reply from " + address + ": bytes=32 time<1ms TTL=128");
            Console.WriteLine();
            Console.WriteLine("Ping statistics for " + address + ":");
            // The statistics end after the packet counts, while ping.exe goes on to print the
            // approximate round trip times.
            Console.WriteLine("    Packets: Sent = " + count + ", Received = " + count + ", Lost = 0 (0% loss),");
            return 0;
        }

        /// <summary>"nbtstat -a host": the name table of a stand-in host, with the MAC address of the loopback that serves it.</summary>
        private static int Nbtstat(string[] args)
        {
            string host = args.LastOrDefault() ?? string.Empty;
            Console.WriteLine();
            Console.WriteLine("Local Area Connection:");
            Console.WriteLine("Node IpAddress: [" + IPAddress.Loopback + "] Scope Id: []");
            Console.WriteLine();
            if (args.Length < 2 || args[0] != "-a" || !HostExists(host))
            {
                Console.WriteLine("    Host not found.");
                return 0;
            }
            Console.WriteLine("           NetBIOS Remote Machine Name Table");
            Console.WriteLine();
            Console.WriteLine("       Name               Type         Status");
            Console.WriteLine("    ---------------------------------------------");
            Console.WriteLine("    " + host.ToUpperInvariant().PadRight(15) + "<00>  UNIQUE      Registered");
            Console.WriteLine();
            // Reports the loopback's MAC address for every host, unlike nbtstat, which gets the
            // remote machine's own name table and MAC address over NetBIOS.
            string mac = File.Exists("/sys/class/net/lo/address") ? File.ReadAllText("/sys/class/net/lo/address").Trim() : "00:00:00:00:00:00";
            Console.WriteLine("    MAC Address = " + mac.Replace(':', '-').ToUpperInvariant());
            return 0;
        }

        /// <summary>"arp -a": this machine's ARP cache (/proc/net/arp) as Windows prints it.</summary>
        private static int Arp()
        {
            // Ignores its arguments, so arp with -d or -s also just prints the table, unlike
            // arp.exe, which deletes or adds an entry.
            string[] lines = File.Exists("/proc/net/arp") ? File.ReadAllLines("/proc/net/arp").Skip(1).ToArray() : new string[0];
            foreach (IGrouping<string, string[]> device in lines.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(f => f.Length >= 6).GroupBy(f => f[5]))
            {
                Console.WriteLine();
                string index = "/sys/class/net/" + device.Key + "/ifindex";
                Console.WriteLine("Interface: " + device.Key + " --- 0x" + (File.Exists(index) ? int.Parse(File.ReadAllText(index).Trim()).ToString("x") : "0"));
                Console.WriteLine("  Internet Address      Physical Address      Type");
                foreach (string[] f in device)
                    Console.WriteLine("  " + f[0].PadRight(22) + f[3].Replace(':', '-').PadRight(22) + (f[2] == "0x6" ? "static" : "dynamic"));
            }
            return 0;
        }
    }
}
