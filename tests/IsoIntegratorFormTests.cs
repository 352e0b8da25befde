/*
 * Holds helpers shared by the other test classes, and tests the browse steps of IsoIntegratorForm.
 * Browse uses Ui.WhenShown to register how to answer the next LocalFolderBrowseDialog, so it must
 * be called before the click that opens one. TempFolder gives each caller its own new folder under
 * the temp path. The tests check several things. A wrong ISO name, or a drivers folder without an
 * .inf, is refused with a message and leaves its text box empty. OK takes the item selected in the
 * list. MessageBoxForm returns the button pressed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IsoIntegrator;
using UserControls;
using Xunit;

namespace Tests
{
    public class IsoIntegratorFormTests
    {
        /// <summary>
        /// Answers the next browse dialog by typing path into its path box, or with selected: by listing the
        /// folder path and selecting that item, then pressing OK; a dialog that stays open is closed.
        /// </summary>
        internal static void Browse(string path, string selected = null)
        {
            Ui.WhenShown<LocalFolderBrowseDialog>(d =>
            {
                // With no selected item, the first text box of the dialog takes the path.
                // Otherwise the private ListFolder method fills the list for path, and then the
                // named item is selected.
                if (selected == null)
                    d.Controls.OfType<TextBox>().First().Text = path;
                else
                {
                    Ui.Invoke(d, "ListFolder", path);
                    d.Controls.OfType<ListBox>().First().SelectedItem = selected;
                }
                d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                // If OK did not close the dialog with DialogResult.OK, it is closed here so that
                // ShowDialog returns and the test does not hang.
                if (d.DialogResult != DialogResult.OK)
                    d.Close();
            });
        }

        internal static string TempFolder()
        {
            // GetRandomFileName gives a new name on each call, so separate calls never share a
            // folder; nothing here deletes these folders.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ChoosingAnotherIsoIsRefused()
        {
            string iso = Path.Combine(TempFolder(), "Other.iso");
            File.WriteAllText(iso, "");
            using (IsoIntegratorForm form = new IsoIntegratorForm())
            {
                form.Show();
                Browse(iso);
                string message = Ui.NextMessage(() => Ui.Field<Button>(form, "btnBrowseIsoFile").PerformClick());
                Assert.Equal("Please select entire machine BriveDor360WinRE iso", message);
                // A refusal leaves the box empty rather than holding the rejected path.
                Assert.Equal("", Ui.Field<TextBox>(form, "isotxtbox").Text);
            }
        }

        [Fact]
        public void DriversFolderWithoutInfIsRefused()
        {
            string drivers = TempFolder();
            File.WriteAllText(Path.Combine(drivers, "readme.txt"), "");
            using (IsoIntegratorForm form = new IsoIntegratorForm())
            {
                form.Show();
                Browse(drivers);
                string message = Ui.NextMessage(() => Ui.Field<Button>(form, "btnBrowseDriverDir").PerformClick());
                // The refusal message ends with the full path of the chosen folder.
                Assert.Equal("Failed to find .inf file in: " + drivers, message);
                Assert.Equal("", Ui.Field<TextBox>(form, "driverstxtbox").Text);
            }
        }

        [Fact]
        public void OkTakesTheItemSelectedInTheList()
        {
            string dir = TempFolder();
            Directory.CreateDirectory(Path.Combine(dir, "drivers"));
            // The ISO and one .inf sit in dir itself, and another .inf sits in the drivers
            // subfolder, so both browse checks can pass.
            foreach (string file in new[] { "BriveDor360WinRE.iso", "a.inf", Path.Combine("drivers", "a.inf") })
                File.WriteAllText(Path.Combine(dir, file), "");
            using (IsoIntegratorForm form = new IsoIntegratorForm())
            {
                form.Show();
                foreach (string name in new[] { "BriveDor360WinRE.iso", "drivers" })
                {
                    // Each pass queues an answer that selects name in the listing of dir, then
                    // clicks the browse button for that kind of item.
                    Browse(dir, name);
                    Ui.Field<Button>(form, name == "drivers" ? "btnBrowseDriverDir" : "btnBrowseIsoFile").PerformClick();
                }
                // Each text box ends up holding dir combined with the item that was selected.
                Assert.Equal(Path.Combine(dir, "BriveDor360WinRE.iso"), Ui.Field<TextBox>(form, "isotxtbox").Text);
                Assert.Equal(Path.Combine(dir, "drivers"), Ui.Field<TextBox>(form, "driverstxtbox").Text);
            }
        }

        [Fact]
        public void MessageBoxReturnsTheButtonPressed()
        {
            DialogResult result = DialogResult.None;
            // The second argument names the button NextMessage presses in the box; the result is
            // captured through the closure.
            Ui.NextMessage(() => result = MessageBoxForm.Show("Are you sure you want to close?", MessageBoxFormButtons.YesNo), "No");
            Assert.Equal(DialogResult.No, result);
        }
    }
}
