// Stand-in for IsoCreator's MainForm (outside code that is not served): CreateISO writes an
// ISO9660 image of a folder's tree through DiscUtils.Iso9660.
using System.IO;
using System.Windows.Forms;
using DiscUtils.Iso9660;

namespace IsoCreator.Forms
{
    public class MainForm : Form
    {
        public void CreateISO(string sourcePath, string isoPath, string volumeName)
        {
            string root = Path.GetFullPath(sourcePath).TrimEnd('/', '\\');
            CDBuilder builder = new CDBuilder { UseJoliet = true, VolumeIdentifier = volumeName };
            foreach (string dir in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
                builder.AddDirectory(Relative(root, dir));
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                builder.AddFile(Relative(root, file), file);
            builder.Build(isoPath);
        }

        private static string Relative(string root, string path)
        {
            return Path.GetFullPath(path).Substring(root.Length + 1).Replace('/', '\\');
        }
    }
}
