using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Tree of the drives in DrivesInfo and their folders and files, listed on an expand thread when a
    /// node is first expanded. The ticked nodes are the paths in Items (a folder's with a trailing backslash),
    /// and the other way round; the context menu of a file or folder excludes it from backup (AddOrRemoveExcludeItem).
    /// </summary>
    public class CustomTreeView : TreeView
    {
        public static string BackupSetName { get; set; }
        public static string UserName { get; set; }
        public static Dictionary<string, DriveType> DrivesInfo { get; set; }

        public event EventHandler<EventArgs> ItemsAddedRemvdFrmTreeView;
        public event EventHandler<ExcludeItemEventArgs> AddOrRemoveExcludeItem;

        /// <summary>
        /// Set by the host while a backup enumeration runs; the exclude action is off meanwhile.
        /// </summary>
        public bool IsEnumRunning { get; set; }
        public bool CancelExpandThreads { get; set; }

        private ExtendedList<string> items = new ExtendedList<string>();
        private ContextMenuStrip menuExclude = new ContextMenuStrip();
        private ToolStripMenuItem mnuExclude = new ToolStripMenuItem("Exclude from backup") { Name = "mnuExclude" };
        private bool settingChecks;

        public CustomTreeView()
        {
            CheckBoxes = true;
            menuExclude.Items.Add(mnuExclude);
            mnuExclude.Click += new EventHandler(mnuExclude_Click);
            if (DrivesInfo != null)
                foreach (string drive in DrivesInfo.Keys)
                    Nodes.Add(NewNode(drive, drive, "Drive"));
        }

        /// <summary>
        /// The ticked paths. Setting it takes a copy, so the host's list stays as it was unless it takes this one back.
        /// </summary>
        public ExtendedList<string> Items
        {
            get { return items; }
            set
            {
                items = new ExtendedList<string>(value ?? new ExtendedList<string>());
                items.ItemAdded += (s, e) => ItemsChanged(e.item);
                items.ItemRemoved += (s, e) => ItemsChanged(null);
                items.ItemRangeAdded += (s, e) => ItemsChanged(null);
                items.ItemRangeRemoved += (s, e) => ItemsChanged(null);
                items.ItemsCleared += (s, e) => ItemsChanged(null);
                SetChecks(Nodes, null);
            }
        }

        private static TreeNode NewNode(string path, string text, string kind)
        {
            TreeNode node = new TreeNode(text) { Name = path, Tag = kind };
            if (kind != "File")
                node.Nodes.Add(new TreeNode("..."));
            return node;
        }

        /// <summary>
        /// ItemAdded comes before the item is in the list, so adding counts as ticked too.
        /// </summary>
        private void ItemsChanged(string adding)
        {
            SetChecks(Nodes, adding);
            if (ItemsAddedRemvdFrmTreeView != null)
                ItemsAddedRemvdFrmTreeView(this, EventArgs.Empty);
        }

        private void SetChecks(TreeNodeCollection nodes, string adding)
        {
            bool was = settingChecks;
            settingChecks = true;
            foreach (TreeNode node in nodes)
            {
                bool tick = node.Name != string.Empty && (ItemOf(node) == adding || items.Contains(ItemOf(node)));
                if (node.Checked != tick)
                    node.Checked = tick;
                SetChecks(node.Nodes, adding);
            }
            settingChecks = was;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (settingChecks || e.Node.Name == string.Empty)
                return;
            string item = ItemOf(e.Node);
            // AddRange raises its event once the item is in, so the host counts it.
            if (e.Node.Checked && !items.Contains(item))
                items.AddRange(new List<string> { item });
            else if (!e.Node.Checked)
                items.Remove(item);
        }

        /// <summary>
        /// The item of a ticked node: a folder or drive ends with a backslash, as a backup set stores folders.
        /// </summary>
        private static string ItemOf(TreeNode node)
        {
            return (string)node.Tag == "File" || node.Name.EndsWith("\\") ? node.Name : node.Name + "\\";
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            TreeNode node = e.Node;
            if (node.Nodes.Count == 1 && node.Nodes[0].Name == string.Empty)
                new Thread(() => ListFolder(node, node.Name)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs on an expand thread: lists the folders, then the files, of path and puts them under node in
        /// place of its "..." node. A folder that cannot be read shows empty.
        /// </summary>
        private void ListFolder(TreeNode node, string path)
        {
            List<TreeNode> children = new List<TreeNode>();
            try
            {
                string[] folders = Directory.GetDirectories(path), files = Directory.GetFiles(path);
                Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string folder in folders)
                    children.Add(NewNode(folder, Path.GetFileName(folder), "Folder"));
                foreach (string file in files)
                    children.Add(NewNode(file, Path.GetFileName(file), "File"));
            }
            catch (Exception)
            {
            }
            try
            {
                if (!CancelExpandThreads)
                    BeginInvoke((MethodInvoker)delegate
                    {
                        node.Nodes.Clear();
                        node.Nodes.AddRange(children.ToArray());
                        SetChecks(node.Nodes, null);
                    });
            }
            catch (InvalidOperationException)
            {
                // The tree was closed meanwhile.
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Right && e.Node.Level > 0 && e.Node.Name != string.Empty)
            {
                SelectedNode = e.Node;
                mnuExclude.Enabled = !IsEnumRunning;
                menuExclude.Show(this, e.Location);
            }
        }

        private void mnuExclude_Click(object sender, EventArgs e)
        {
            if (AddOrRemoveExcludeItem != null)
                AddOrRemoveExcludeItem(this, new ExcludeItemEventArgs(SelectedNode.Tag.ToString(), SelectedNode.Name));
        }
    }
}
