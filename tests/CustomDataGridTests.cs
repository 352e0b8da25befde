/*
 * Tests for CustomDataGrid, the grid of backup-set items. Grid hosts the grid on a shown form,
 * sets the set name, user and local set type, turns on the size display, records every reported
 * size in sizes, assigns the items and builds the context menu. Tests then drop files through
 * OnDragDrop, click context-menu items reached by field name, or pump messages until a computed
 * total arrives, and compare sizes with Util.FormatSize. Each test gets its own random user name,
 * and tests that write the user's set files under Util.GetLocalPath() + "IBCOMMON\\" + user delete
 * that folder in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IDComponent.MFTEnumeration;
using IDComponent.Utility;
using UserControls;
using Xunit;

namespace Tests
{
    public class CustomDataGridTests
    {
        /// <summary>
        /// A random file name with its dot removed; xUnit creates a new instance for each test, so
        /// every test has its own user and sizes list.
        /// </summary>
        private readonly string user = "grid" + Path.GetRandomFileName().Replace(".", "");
        /// <summary>
        /// Every size text the grid reports, in order, including "Calculating..." while the sizes
        /// are still being worked out.
        /// </summary>
        private readonly List<string> sizes = new List<string>();

        /// <summary>Sets the grid up on a shown form as a host does, and waits for its first total.</summary>
        private CustomDataGrid Grid(Form form, string set, params string[] items)
        {
            CustomDataGrid grid = new CustomDataGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();
            grid.BACKUPSET_NAME = set;
            grid.UserName = user;
            grid.SelectedBackupSetType = BackupSetType.LocalBackupSet;
            grid.IsBkpSizeVisible = true;
            grid.BackupSetSizeChanged += (s, e) => sizes.Add(e.Size);
            // The size handler is attached above, before Items is assigned, so no total raised by
            // the assignment is missed.
            grid.Items = new ExtendedList<string>(items.ToList());
            grid.AddContextMenu(true);
            // An empty grid is not waited on here; tests that start empty wait after their own
            // changes.
            if (items.Length > 0)
                WaitForTotal();
            return grid;
        }

        private void WaitForTotal()
        {
            // Clearing first keeps a total from an earlier change from ending the wait; the pump
            // stops at the first size that is not "Calculating...".
            sizes.Clear();
            Ui.PumpUntil(() => sizes.Any(s => s != "Calculating..."));
        }

        private static void Select(CustomDataGrid grid, string path)
        {
            grid.DataGridView.ClearSelection();
            // First throws when no row has that path, so a missing row fails the test here.
            grid.DataGridView.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Path"].Value == path).Selected = true;
        }

        private static void Menu(CustomDataGrid grid, string item)
        {
            // The context-menu items are fields reached by name, and PerformClick runs their
            // handlers as a click would.
            Ui.Field<ToolStripMenuItem>(grid, item).PerformClick();
        }

        /// <summary>A folder (5,000 + 3,000 bytes in a subfolder) and a file of 1,234 bytes.</summary>
        private static string[] FolderAndFile()
        {
            string temp = IsoIntegratorFormTests.TempFolder();
            Directory.CreateDirectory(Path.Combine(temp, "dir", "sub"));
            File.WriteAllBytes(Path.Combine(temp, "dir", "a.bin"), new byte[5000]);
            File.WriteAllBytes(Path.Combine(temp, "dir", "sub", "b.bin"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(temp, "file.txt"), new byte[1234]);
            // The folder item mixes a forward slash with a trailing backslash, and the grid paths
            // are compared against this exact string.
            return new[] { temp + "/dir\\", Path.Combine(temp, "file.txt") };
        }

        [Fact]
        public void FolderAndFileShowTheirSizesAndTheTotal()
        {
            string[] items = FolderAndFile();
            using (Form form = new Form())
            {
                CustomDataGrid grid = Grid(form, "Set1", items);
                // The folder counts its subfolder too: 5,000 + 3,000 = 8,000; adding the
                // 1,234-byte file gives the 9,234 total in both the last event and the label.
                Assert.Equal(Util.FormatSize(8000), grid.PathCollection.Single(fd => fd.Path == items[0]).Size);
                Assert.Equal(Util.FormatSize(1234), grid.PathCollection.Single(fd => fd.Path == items[1]).Size);
                Assert.Equal(Util.FormatSize(9234), sizes.Last());
                Assert.Equal(Util.FormatSize(9234), Ui.Field<Label>(grid, "lblBkpsetSizeValue").Text);
            }
        }

        [Fact]
        public void DroppedFilesAreAddedAndReportedAsAdd()
        {
            string dir = IsoIntegratorFormTests.TempFolder();
            // sub is the set's only item, a backslash-ended folder path.
            string sub = dir + "\\sub\\";
            string[] dropped = { dir + "\\note.txt", dir + "\\extra.log" };
            File.WriteAllText(Path.Combine(dir, "note.txt"), "n");
            File.WriteAllText(Path.Combine(dir, "extra.log"), "e");
            File.WriteAllText(Path.Combine(dir, "kept.txt"), "k"); // not dropped, so the folder is not taken whole
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "in.txt"), "i");
            using (Form form = new Form())
            {
                CustomDataGrid grid = Grid(form, "Set1", sub);
                BackupSetGridChangedEventArgs change = null;
                grid.BackupSetGridChanged += (s, e) => change = e;
                // The first item lies under a folder already in the set.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { sub + "in.txt" }.Concat(dropped).ToArray());
                Ui.Invoke(grid.DataGridView, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(BackupSetChangeType.Add, change.GridChangeType);
                Assert.Equal(dropped, change.ModifiedItems);
                Assert.Equal(new[] { sub }.Concat(dropped), grid.Items);
                WaitForTotal();
            }
        }

        [Fact]
        public void SortingWhileSizesAreCalculatedKeepsEverySize()
        {
            string dir = IsoIntegratorFormTests.TempFolder();
            Directory.CreateDirectory(Path.Combine(dir, "big"));
            // 20,000 empty files take the size worker a few hundred milliseconds.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c \"seq 20000 | xargs touch\"") { WorkingDirectory = Path.Combine(dir, "big"), UseShellExecute = false }).WaitForExit();
            File.WriteAllBytes(Path.Combine(dir, "file.txt"), new byte[1234]);
            File.WriteAllText(Path.Combine(dir, "kept.txt"), "k"); // not dropped, so the folder is not taken whole
            using (Form form = new Form())
            {
                CustomDataGrid grid = Grid(form, "Set1");
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { dir + "\\big", dir + "\\file.txt" });
                Ui.Invoke(grid.DataGridView, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                System.Threading.Thread.Sleep(100); // the size worker is still in the big folder
                // Column 1 and row -1 make this a header click, sorting the grid while sizes are
                // still being worked out.
                Ui.Invoke(grid.DataGridView, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                WaitForTotal();
                // The 20,000 files in big are empty, so the whole total is the file's 1,234 bytes,
                // and the file's row must still hold its size after the sort.
                Assert.Equal(Util.FormatSize(1234), grid.PathCollection.Single(fd => fd.Path == dir + "\\file.txt").Size);
                Assert.Equal(Util.FormatSize(1234), sizes.Last());
            }
        }

        [Fact]
        public void RangesAddedBackToBackBothReachTheGrid()
        {
            string[] items = FolderAndFile();
            using (Form form = new Form())
            {
                CustomDataGrid grid = Grid(form, "Set1");
                List<string> added = new List<string>();
                grid.BackupSetGridChanged += (s, e) => added.AddRange(e.ModifiedItems);
                // Two ranges are added with no wait between them; both must be reported, appear in
                // the grid in order and count towards the 9,234 total.
                grid.Items.AddRange(new List<string> { items[0] });
                grid.Items.AddRange(new List<string> { items[1] });
                WaitForTotal();
                Assert.Equal(items, added);
                Assert.Equal(items, grid.PathCollection.Select(fd => fd.Path));
                Assert.Equal(Util.FormatSize(9234), sizes.Last());
            }
        }

        [Fact]
        public void RemovingARangeKeepsRepeatsOfOtherItems()
        {
            ExtendedList<string> list = new ExtendedList<string>(new List<string> { "a", "b", "a", "c" });
            list.RemoveRange(new List<string> { "c" });
            // Removing "c" leaves both copies of "a" in place.
            Assert.Equal(new[] { "a", "b", "a" }, list);
        }

        [Fact]
        public void RemovingAnItemReportsRemoveAndLowersTheTotal()
        {
            string[] items = FolderAndFile();
            using (Form form = new Form())
            {
                CustomDataGrid grid = Grid(form, "Set1", items);
                BackupSetGridChangedEventArgs change = null;
                grid.BackupSetGridChanged += (s, e) => change = e;
                Select(grid, items[1]);
                // Cleared before the delete so the pump waits for the total that follows the
                // removal.
                sizes.Clear();
                // Ui.NextMessage is given "Yes" for the message box that the delete item raises.
                Ui.NextMessage(() => Menu(grid, "mnu_RstsetSelItemsDelete"), "Yes");
                Ui.PumpUntil(() => sizes.Any(s => s != "Calculating..."));
                Assert.Equal(BackupSetChangeType.Remove, change.GridChangeType);
                Assert.Equal(new[] { items[1] }, change.ModifiedItems);
                Assert.Equal(new[] { items[0] }, grid.Items);
                // The total falls from 9,234 to 8,000 once the 1,234-byte file is gone.
                Assert.Equal(Util.FormatSize(8000), sizes.Last());
            }
        }

        [Fact]
        public void RefreshItemsShowsCountsAndMarksMissingItems()
        {
            // The second item names a file that is never created.
            string[] items = { FolderAndFile()[0], "/tmp/gone" + user + ".txt" };
            // The user's folder that AddToBackupSet writes; it is removed in finally even when an
            // assertion fails.
            string folder = Util.GetLocalPath() + "IBCOMMON\\" + user + "\\";
            try
            {
                // The set also holds a file that has no row in the grid; its stats come first.
                new Util(Util.GetLocalPath(), "").AddToBackupSet(new[] { FolderAndFile()[1] }.Concat(items).ToList(), "Set1", user, true);
                using (Form form = new Form())
                {
                    CustomDataGrid grid = Grid(form, "Set1", items);
                    grid.RefreshItems(this, new UpdateStatsToMainUIEventArgs(user, "Set1"));
                    // The folder's Date cell reads "2", matching its two files a.bin and
                    // sub/b.bin, beside its 8,000-byte size.
                    Assert.Equal("2", grid.PathCollection.Single(fd => fd.Path == items[0]).Date);
                    Assert.Equal(Util.FormatSize(8000), grid.PathCollection.Single(fd => fd.Path == items[0]).Size);
                    Assert.Equal("File Missing", grid.PathCollection.Single(fd => fd.Path == items[1]).Date);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CopyThenPasteIntoAnotherSetWritesThatSet()
        {
            string[] items = FolderAndFile();
            string folder = Util.GetLocalPath() + "IBCOMMON\\" + user + "\\";
            try
            {
                using (Form form1 = new Form(), form2 = new Form())
                {
                    CustomDataGrid grid1 = Grid(form1, "Set1", items);
                    Select(grid1, items[1]);
                    // Both grids use the same user, so pasting into Set2 writes that user's
                    // BackupSet.xml.
                    Menu(grid1, "MnuCopy");
                    CustomDataGrid grid2 = Grid(form2, "Set2");
                    Menu(grid2, "MnuPaste");
                    WaitForTotal();
                    Assert.Equal(new[] { items[1] }, grid2.Items);
                    Assert.Equal(Util.FormatSize(1234), sizes.Last());
                    // Single requires exactly one BackupSet element, so the file must hold Set2
                    // alone, with the pasted file as its only item.
                    XElement set = XDocument.Load(folder + "BackupSet.xml").Root.Elements("BackupSet").Single();
                    Assert.Equal("Set2", (string)set.Attribute("name"));
                    Assert.Equal(new[] { items[1] }, set.Elements("Item").Select(e => e.Value));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
