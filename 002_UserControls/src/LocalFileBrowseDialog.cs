using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Picks a file of the local file system: the folder dialog's path box and list, with the
    /// files of the folder listed after its folders.
    /// </summary>
    public class LocalFileBrowseDialog : LocalFolderBrowseDialog
    {
        public bool IsMultiSelect
        {
            get { return lstItems.SelectionMode == SelectionMode.MultiExtended; }
            set { lstItems.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
        }

        public string FileName { get; private set; }

        protected override void Accept(string path)
        {
            if (File.Exists(path))
            {
                FileName = path;
                DialogResult = DialogResult.OK;
            }
            else if (Directory.Exists(path))
                ListFolder(path);
        }

        protected override void Open(string name)
        {
            string path = Path.Combine(txtPath.Text, name);
            if (File.Exists(path))
                Accept(path);
            else
                base.Open(name);
        }

        protected override string[] Entries(string folder)
        {
            return base.Entries(folder).Concat(Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n)).ToArray();
        }
    }
}
