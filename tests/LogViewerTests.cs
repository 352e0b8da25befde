/*
 * Tests that ViewLogs imports plain-text session logs from app\IBCOMMON\Session, then lists,
 * deletes and filters them by age. OldLog writes each file with the operation and time in its
 * name, followed by a details section and a summary section. Open shows the form on app with a
 * trailing backslash. List reaches the inner ListView through the LogViewer and its
 * ListViewControl. Each test waits for the list to reach the expected count before asserting,
 * because the list does not fill at once.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IDComponent.Log;
using UserControls;
using Xunit;

namespace Tests
{
    public class LogViewerTests
    {
        /// <summary>Writes an old plain-text log into app's IBCOMMON\Session, as the product named them.</summary>
        private static void OldLog(string app, string operation, DateTime at, string summary)
        {
            Directory.CreateDirectory(Path.Combine(app, "IBCOMMON", "Session"));
            // The time is formatted with the invariant culture and dashes instead of colons; for
            // example, Restore at 09:00 gives a name ending in " 09-00-00.txt".
            string name = operation + " " + at.ToString("MM-dd-yyyy HH-mm-ss", CultureInfo.InvariantCulture) + ".txt";
            // The text after [SUMMARY:] is what the viewer later shows in its summary pane for an
            // entry.
            File.WriteAllText(Path.Combine(app, "IBCOMMON", "Session", name), "[DETAILS:]\nC:\\docs\\a.txt\n[SUMMARY:]\n" + summary + "\n");
        }

        private static ViewLogs Open(string app)
        {
            // The app folder gets a trailing backslash, and the second argument is the folder the
            // tests run from.
            ViewLogs form = new ViewLogs(app + "\\", AppDomain.CurrentDomain.BaseDirectory) { UserName = "tester" };
            form.Show();
            return form;
        }

        private static ListView List(ViewLogs form)
        {
            return Ui.Field<ListViewControl>(Ui.Field<LogViewer>(form, "logViewer"), "listViewLogs").m_ListViewControl;
        }

        [Fact]
        public void OldLogsAreImportedAndListedNewestFirst()
        {
            string app = IsoIntegratorFormTests.TempFolder();
            // Times fall on whole hours of past days, so the listed time can be compared with
            // DateTime.ToString in the current culture.
            DateTime restore = DateTime.Now.Date.AddDays(-3).AddHours(9), backup = DateTime.Now.Date.AddDays(-1).AddHours(10);
            OldLog(app, "Restore", restore, "Restore finished.");
            OldLog(app, "Backup", backup, "Backup finished.");
            using (ViewLogs form = Open(app))
            {
                ListView list = List(form);
                Ui.PumpUntil(() => list.Items.Count == 2);
                // Columns 0, 1 and 3 hold the operation, the time, and a value that reads Unknown
                // for imported logs. The newer Backup entry is listed first.
                Assert.Equal(new[] { "Backup", backup.ToString(), "Unknown" }, new[] { 0, 1, 3 }.Select(i => list.Items[0].SubItems[i].Text));
                Assert.Equal(new[] { "Restore", restore.ToString(), "Unknown" }, new[] { 0, 1, 3 }.Select(i => list.Items[1].SubItems[i].Text));
                // The summary pane shows the summary of the first row, the newest log.
                Assert.Equal("Backup finished.", Ui.Field<RichTextBoxEx>(Ui.Field<LogViewer>(form, "logViewer"), "rtbSummary").Text.Trim());
                // Import moves the text files out of Session, leaving the folder empty.
                Assert.Empty(Directory.GetFiles(Path.Combine(app, "IBCOMMON", "Session")));
            }
        }

        [Fact]
        public void DeleteRemovesTheEntryFromTheStore()
        {
            string app = IsoIntegratorFormTests.TempFolder();
            OldLog(app, "Backup", DateTime.Now.AddDays(-1), "Backup finished.");
            OldLog(app, "Restore", DateTime.Now.AddDays(-2), "Restore finished.");
            using (ViewLogs form = Open(app))
            {
                ListView list = List(form);
                Ui.PumpUntil(() => list.Items.Count == 2);
                // The delete menu removes the Backup entry in the first row, and "Yes" answers the
                // confirmation it asks.
                string question = Ui.NextMessage(() => Ui.Field<ToolStripMenuItem>(Ui.Field<LogViewer>(form, "logViewer"), "mnuDeleteItem").PerformClick(), "Yes");
                Assert.Equal("Are you sure you want to delete the selected log(s)?", question);
                Assert.Equal("Restore", list.Items.Cast<ListViewItem>().Single().Text);
            }
            // The entries are kept under a per-user LOGXML folder. Reading that store directly
            // after the form is disposed shows that the deletion was saved, not just dropped from
            // the list.
            string store = Path.Combine(app, "IBCOMMON", Environment.UserName, "Session", "LOGXML");
            Assert.Equal("Restore", LogManager.Instance.GetLogDetails(store, DateTime.MinValue, true).Rows.Cast<System.Data.DataRow>().Single()["Operation"]);
        }

        [Fact]
        public void FilterListsTheLogsOfTheChosenDays()
        {
            string app = IsoIntegratorFormTests.TempFolder();
            OldLog(app, "Backup", DateTime.Now.AddDays(-3), "Backup finished.");
            OldLog(app, "Restore", DateTime.Now.AddDays(-20), "Restore finished.");
            OldLog(app, "Backup", DateTime.Now.AddDays(-200), "Backup finished.");
            using (ViewLogs form = Open(app))
            {
                ListView list = List(form);
                // The default filter lists only the entry that is three days old.
                Ui.PumpUntil(() => list.Items.Count == 1);
                // Index 2 adds the 20-day-old entry, index 1 keeps only the newest, and index 3
                // lists all three, in the order shown.
                Ui.Field<ComboBox>(form, "FilterLogFiles_LV").SelectedIndex = 2;
                Assert.Equal(new[] { "Backup", "Restore" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                Ui.Field<ComboBox>(form, "FilterLogFiles_LV").SelectedIndex = 1;
                Assert.Equal("Backup", list.Items.Cast<ListViewItem>().Single().Text);
                Ui.Field<ComboBox>(form, "FilterLogFiles_LV").SelectedIndex = 3;
                Assert.Equal(new[] { "Backup", "Restore", "Backup" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
            }
        }
    }
}
