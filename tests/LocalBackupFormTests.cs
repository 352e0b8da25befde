/*
 * Tests LocalBackupForm, a dialog for ticking files and folders, shown modally over a temp folder
 * that is passed in as a fixed drive. Open puts two files and a subfolder in that folder, then
 * queues a handler for when the dialog appears. The handler expands the drive node, waits until
 * its three children are listed, and hands over to the test's answer, which must close the dialog
 * so that ShowDialog returns. Afterwards the tests read SelectedFiles and DialogResult, or the
 * ExcludedItems singleton.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IDComponent.MFTEnumeration;
using UserControls;
using Xunit;

namespace Tests
{
    public class LocalBackupFormTests
    {
        /// <summary>Opens the dialog as a host does, on a temp folder as the one drive, and answers it with answer(form, tree, drive node).</summary>
        private static LocalBackupForm Open(string drive, ExtendedList<string> selected, System.Action<LocalBackupForm, CustomTreeView, TreeNode> answer)
        {
            File.WriteAllText(Path.Combine(drive, "a.txt"), "");
            File.WriteAllText(Path.Combine(drive, "b.txt"), "");
            Directory.CreateDirectory(Path.Combine(drive, "Docs"));
            // SelectedFiles is the list the host passes in and, after OK, the list the dialog
            // hands back.
            LocalBackupForm form = new LocalBackupForm("Set1", "user1", new Dictionary<string, DriveType> { { drive, DriveType.Fixed } }) { SelectedFiles = selected };
            Ui.WhenShown<LocalBackupForm>(f =>
            {
                CustomTreeView tree = Ui.Field<CustomTreeView>(f, "customTreeView1");
                TreeNode root = tree.Nodes[0];
                root.Expand();
                // Nodes may appear only after messages are pumped. The wait also checks that Docs
                // comes first, because the tests index children as 0 Docs, 1 a.txt, 2 b.txt.
                Ui.PumpUntil(() => root.Nodes.Count == 3 && root.Nodes[0].Text == "Docs");
                answer(f, tree, root);
            });
            form.ShowDialog();
            return form;
        }

        [Fact]
        public void OneTickEnablesOkAndTickedItemsComeBackAfterOk()
        {
            string drive = IsoIntegratorFormTests.TempFolder();
            List<bool> enabled = new List<bool>();
            LocalBackupForm form = Open(drive, new ExtendedList<string>(), (f, tree, root) =>
            {
                CustomButton ok = Ui.Field<CustomButton>(f, "btnOk");
                root.Nodes[0].Checked = true;
                // The OK button's Enabled state is sampled once after one tick and again after
                // that tick is removed.
                enabled.Add(ok.Enabled);
                root.Nodes[0].Checked = false;
                enabled.Add(ok.Enabled);
                root.Nodes[0].Checked = true;
                root.Nodes[2].Checked = true;
                ok.PerformClick();
            });
            Assert.Equal(new[] { true, false }, enabled);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // A ticked folder comes back with a trailing backslash and a file without one, listed
            // in tree order.
            Assert.Equal(new[] { Path.Combine(drive, "Docs") + "\\", Path.Combine(drive, "b.txt") }, form.SelectedFiles);
        }

        [Fact]
        public void CancelKeepsWhatTheHostPassedIn()
        {
            string drive = IsoIntegratorFormTests.TempFolder();
            bool shownTicked = false;
            LocalBackupForm form = Open(drive, new ExtendedList<string>(new List<string> { Path.Combine(drive, "a.txt") }), (f, tree, root) =>
            {
                // a.txt, which was in the host's list, shows as ticked when the dialog opens.
                shownTicked = root.Nodes[1].Checked;
                root.Nodes[1].Checked = false;
                root.Nodes[2].Checked = true;
                Ui.Field<CustomButton>(f, "btnCancel_LocalBkp").PerformClick();
            });
            Assert.True(shownTicked);
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            // Cancel discards the changes made in the tree, so the host's list comes back
            // unchanged.
            Assert.Equal(new[] { Path.Combine(drive, "a.txt") }, form.SelectedFiles);
        }

        [Fact]
        public void ExcludedFolderLandsInTheExcludeList()
        {
            string drive = IsoIntegratorFormTests.TempFolder();
            Open(drive, new ExtendedList<string>(), (f, tree, root) =>
            {
                tree.SelectedNode = root.Nodes[0];
                // mnuExclude is a context menu item of the tree that acts on its selected node.
                Ui.Field<ToolStripMenuItem>(tree, "mnuExclude").PerformClick();
                f.Close();
            });
            // ExcludedItems.Instance is shared across tests, so the check uses Contains instead of
            // comparing the whole list.
            Assert.Contains(Path.Combine(drive, "Docs"), ExcludedItems.Instance.Folders);
        }
    }
}
