/*
 * Tests the form that injects driver files into a WinRE-style ISO, from start to finish. MakeIso
 * builds a small ISO tree. Its SOURCES\BOOT.WIM is made with the wimlib-imagex tool, and the tree
 * is written out with MainForm.CreateISO. The tests then drive IsoIntegratorForm in one of two
 * ways: through its browse buttons, or by filling its text boxes and calling its private click
 * handler. They wait until the form's worker thread ends, then check the message shown, the output
 * ISO and the temp folder. Wimlib serves both to build the WIM and to list what ended up inside
 * it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using IsoCreator.Forms;
using IsoIntegrator;
using Xunit;

namespace Tests
{
    public class DriverInjectionTests
    {
        /// <summary>
        /// Runs wimlib-imagex with args and returns all it printed, failing the test on any nonzero
        /// exit code. Shell execution is off because standard output can only be redirected that
        /// way. Output is read to the end before WaitForExit, so a full pipe cannot stall the child
        /// process.
        /// </summary>
        private static string Wimlib(string args)
        {
            Process process = Process.Start(new ProcessStartInfo("wimlib-imagex", args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }

        /// <summary>A BriveDor360WinRE.iso whose SOURCES\BOOT.WIM holds two images, as WinRE's does.</summary>
        private static string MakeIso()
        {
            string tree = IsoIntegratorFormTests.TempFolder(), winpe = IsoIntegratorFormTests.TempFolder();
            // The same winpe folder is captured twice below, so both images hold
            // Windows\System32\winpeshl.ini. The success test later looks for that file in image
            // 2.
            Directory.CreateDirectory(Path.Combine(winpe, "Windows", "System32"));
            File.WriteAllText(Path.Combine(winpe, "Windows", "System32", "winpeshl.ini"), "[LaunchApps]");
            Directory.CreateDirectory(Path.Combine(tree, "BOOT"));
            File.WriteAllText(Path.Combine(tree, "BOOT", "BCD"), "bcd");
            Directory.CreateDirectory(Path.Combine(tree, "SOURCES"));
            string wim = Path.Combine(tree, "SOURCES", "BOOT.WIM");
            // capture creates the WIM holding image 1, and append then adds image 2 to the same
            // file, so these two calls must run in this order.
            Wimlib($"capture \"{winpe}\" \"{wim}\" WinPE");
            Wimlib($"append \"{winpe}\" \"{wim}\" Setup");
            string iso = Path.Combine(IsoIntegratorFormTests.TempFolder(), "BriveDor360WinRE.iso");
            // The source ISO gets volume label WINRE, while the updated ISO is later expected to
            // carry IDRIVEWINRE.
            new MainForm().CreateISO(tree, iso, "WINRE");
            return iso;
        }

        [Fact]
        public void AddWritesTheUpdatedIsoWithTheDriversInside()
        {
            string iso = MakeIso(), drivers = IsoIntegratorFormTests.TempFolder();
            // A folder holding an .inf passes the browse check; the .sys file sits beside it.
            File.WriteAllText(Path.Combine(drivers, "testdrv.inf"), "[Version]");
            File.WriteAllText(Path.Combine(drivers, "testdrv.sys"), "sys");
            using (IsoIntegratorForm form = new IsoIntegratorForm())
            {
                form.Show();
                // Browse queues the answer for the dialog that the next click opens, so it must
                // come before that PerformClick.
                IsoIntegratorFormTests.Browse(iso);
                Ui.Field<Button>(form, "btnBrowseIsoFile").PerformClick();
                IsoIntegratorFormTests.Browse(drivers);
                Ui.Field<Button>(form, "btnBrowseDriverDir").PerformClick();
                // NextMessage returns the text of the first message box shown while the action
                // runs. The click starts a worker thread, and PumpUntil keeps messages flowing,
                // with the limit 120, until the thread ends.
                string message = Ui.NextMessage(() =>
                {
                    Ui.Field<Button>(form, "btnAddDriverToIso").PerformClick();
                    Ui.PumpUntil(() => !Ui.Field<Thread>(form, "workerThread").IsAlive, 120);
                });

                string folder = Path.GetDirectoryName(iso);
                // The output sits in the input's folder, with _Updated added before the extension.
                Assert.Equal("Drivers Injected ISO at: " + folder + "\\BriveDor360WinRE_Updated.iso", message);
                // The working folder WINRETEMP under the temp path must be gone after a successful
                // run.
                Assert.False(Directory.Exists(Path.GetTempPath() + "WINRETEMP"));
                string wim = Path.Combine(IsoIntegratorFormTests.TempFolder(), "BOOT.WIM");
                using (FileStream stream = File.OpenRead(Path.Combine(folder, "BriveDor360WinRE_Updated.iso")))
                {
                    // The second argument makes DiscUtils read the Joliet names of the ISO.
                    CDReader reader = new CDReader(stream, true);
                    Assert.Equal("IDRIVEWINRE", reader.VolumeLabel);
                    Assert.True(reader.FileExists(@"BOOT\BCD"));
                    // BOOT.WIM is copied out of the ISO into a temp folder so that wimlib can list
                    // its contents.
                    using (Stream source = reader.OpenFile(@"SOURCES\BOOT.WIM", FileMode.Open), target = File.Create(wim))
                        source.CopyTo(target);
                }
                // The last image, WinRE's boot image, gets the drivers and keeps its own files.
                string files = Wimlib($"dir \"{wim}\" 2");
                // wimlib prints paths with forward slashes. The driver shows up under
                // FileRepository, in a folder named after the .inf.
                Assert.Contains("/FileRepository/testdrv.inf/testdrv.inf", files);
                Assert.Contains("/Windows/System32/winpeshl.ini", files);
            }
        }

        [Fact]
        public void AFailedRunIsNotReportedAsDone()
        {
            // Two failing inputs share one drivers folder: an empty file posing as the ISO, and a
            // real ISO whose BOOT.WIM is plain text.
            string drivers = IsoIntegratorFormTests.TempFolder(), tree = IsoIntegratorFormTests.TempFolder();
            File.WriteAllText(Path.Combine(drivers, "testdrv.inf"), "[Version]");
            // An ISO that does not mount, and one whose BOOT.WIM is no Windows image.
            string unreadable = Path.Combine(IsoIntegratorFormTests.TempFolder(), "BriveDor360WinRE.iso");
            File.WriteAllText(unreadable, "");
            Directory.CreateDirectory(Path.Combine(tree, "SOURCES"));
            File.WriteAllText(Path.Combine(tree, "SOURCES", "BOOT.WIM"), "not a wim");
            string noWim = Path.Combine(IsoIntegratorFormTests.TempFolder(), "BriveDor360WinRE.iso");
            new MainForm().CreateISO(tree, noWim, "WINRE");
            foreach (string iso in new[] { unreadable, noWim })
            {
                using (IsoIntegratorForm form = new IsoIntegratorForm())
                {
                    form.Show();
                    // Filling the text boxes directly skips the browse checks, so it is the run
                    // itself that meets the bad input.
                    Ui.Field<TextBox>(form, "isotxtbox").Text = iso;
                    Ui.Field<TextBox>(form, "driverstxtbox").Text = drivers;
                    // The first message after the run is the one posted here, not a success message.
                    string message = Ui.NextMessage(() =>
                    {
                        Ui.Invoke(form, "btnAddDriverToIso_Click", null, EventArgs.Empty);
                        Ui.PumpUntil(() => !Ui.Field<Thread>(form, "workerThread").IsAlive, 120);
                        // DoEvents lets any message the worker posted to the UI thread be shown
                        // before ShowMessage adds the marker message.
                        Application.DoEvents();
                        Ui.Invoke(form, "ShowMessage", "next");
                    });
                    Assert.Equal("next", message);
                    // A failed run must leave no updated ISO beside the input.
                    Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(iso), "BriveDor360WinRE_Updated.iso")));
                }
            }
        }

        [Fact]
        public void AddRefusesADriversFolderWithoutInf()
        {
            // The folder is empty, so the click handler finds no .inf before starting any work.
            string drivers = IsoIntegratorFormTests.TempFolder();
            using (IsoIntegratorForm form = new IsoIntegratorForm())
            {
                form.Show();
                Ui.Field<TextBox>(form, "isotxtbox").Text = Path.Combine(drivers, "BriveDor360WinRE.iso");
                Ui.Field<TextBox>(form, "driverstxtbox").Text = drivers;
                string message = Ui.NextMessage(() => Ui.Invoke(form, "btnAddDriverToIso_Click", null, EventArgs.Empty));
                Assert.Equal("Failed to find .inf file", message);
                // The worker thread field stays null, which shows no thread was ever created.
                Assert.Null(Ui.Field<Thread>(form, "workerThread"));
            }
        }
    }
}
