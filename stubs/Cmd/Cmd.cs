// Stand-in for Windows' cmd.exe: runs the two commands the program gives it with /C,
//   cmd.exe /C rmdir /s /q "path"                  deletes path recursively; silent when it is missing
//   CMD.EXE /C ROBOCOPY "src" "dst" /e /MT:16      copies the contents of src into dst, overwriting
//                                                  (/e: with every subfolder, empty ones too)
// Paths may carry backslashes. A drive letter is a folder under the temp folder: "E:\x" is
// <temp>/drives/E/x, where the Mount-DiskImage stand-in (stubs/System.Management.Automation)
// puts the files of a mounted ISO. Mono runs this managed .exe when it is found on PATH.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

static class Cmd
{
    static int Main(string[] args)
    {
        string command = args.Length > 1 ? args[1].ToUpperInvariant() : "";
        if (command == "RMDIR")
        {
            string path = Local(args.Last());
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            return 0;
        }
        if (command == "ROBOCOPY")
        {
            bool subfolders = args.Any(a => a.Equals("/e", StringComparison.OrdinalIgnoreCase));
            Copy(Local(args[2]), Local(args[3]), subfolders);
            return 1; // robocopy's code for "files were copied"
        }
        Console.Error.WriteLine($"'{(args.Length > 1 ? args[1] : "")}' is not recognized as an internal or external command.");
        return 1;
    }

    private static void Copy(string src, string dst, bool subfolders)
    {
        Directory.CreateDirectory(dst);
        foreach (string file in Directory.GetFiles(src))
        {
            File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            Console.WriteLine("\tNew File\t\t" + file);
        }
        if (subfolders)
        {
            foreach (string dir in Directory.GetDirectories(src))
                Copy(dir, Path.Combine(dst, Path.GetFileName(dir)), true);
        }
    }

    /// <summary>The Linux path of a Windows one: backslashes become slashes, "E:" the drive's folder.</summary>
    private static string Local(string path)
    {
        Match drive = Regex.Match(path, @"^([A-Za-z]):[\\/]?(.*)$");
        if (drive.Success)
            path = Path.Combine(Path.GetTempPath(), "drives", drive.Groups[1].Value.ToUpperInvariant(), drive.Groups[2].Value);
        return path.Replace('\\', '/');
    }
}
