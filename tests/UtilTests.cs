/*
 * Tests for Util's size conversions, profile file reads and writes, resource lookups and network
 * share checks, plus the share-path dialog. The share tests add a line to the shares list in
 * Ui.StubsBin and remove it afterwards, and the dialog test answers its message box through
 * Ui.NextMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Backup.Controls;
using IDComponent.AppResource;
using IDComponent.Utility;
using Xunit;

namespace Tests
{
    public class UtilTests
    {
        [Fact]
        public void FormatSizeAndGetSizeinBytesAgree()
        {
            // Each value from 1000 bytes up to 2 TB must come back unchanged after formatting and
            // parsing.
            foreach (long bytes in new long[] { 1000, 1536, 5L << 20, 3L << 30, 2L << 40 })
                Assert.Equal(bytes, Util.GetSizeinBytes(Util.FormatSize(bytes)));
            // 3.75 × 1024 = 3840, so units step by 1024, and the space before the unit is
            // optional, as the next line shows.
            Assert.Equal(3840, Util.GetSizeinBytes("3.75KB"));
            Assert.Equal(4026531840, Util.GetSizeinBytes("3.75 GB"));
            Assert.Equal(3L << 40, Util.GetSizeinBytes("3 TB"));
            Assert.StartsWith("3.75", Util.FormatSize(4026531840));
            Assert.EndsWith(" GB", Util.FormatSize(4026531840));
        }

        [Fact]
        public void ProfileValuesAreWrittenAndReadBack()
        {
            string folder = IsoIntegratorFormTests.TempFolder() + "\\";
            Util util = new Util(folder, folder);
            // The same section and key are written twice, so the later value "3" must replace "1"
            // rather than sit beside it.
            util.WriteUserProfile(folder, "IDWin.ini", "BriveDor", "OldLogLoaded", "1");
            util.WriteUserProfile(folder, "IDWin.ini", "Other", "OldLogLoaded", "2");
            util.WriteUserProfile(folder, "IDWin.ini", "BriveDor", "OldLogLoaded", "3");
            string value = "stale";
            // The section and key are passed in other casing and still match, so lookup ignores
            // case.
            Assert.Equal(1, util.ReadUserProfile(folder, "IDWin.ini", "briveDor", "oldlogloaded", ref value));
            Assert.Equal("3", value);
            // A missing key returns 0 and resets the ref value to an empty string instead of
            // leaving "3".
            Assert.Equal(0, util.ReadUserProfile(folder, "IDWin.ini", "BriveDor", "Missing", ref value));
            Assert.Equal("", value);
            Assert.Equal(0, util.ReadUserProfile(folder, "None.ini", "BriveDor", "OldLogLoaded", ref value));
        }

        [Fact]
        public void SettingsAnswerEveryKeyTheCodeNames()
        {
            // Each key must resolve to text, while an unknown key yields an empty string.
            foreach (string key in new[] { "IBWINSERVERINI", "IBWINIDRIVEINI", "ELMERAIDRIVE", "IBCOMMON", "IBACKUPIDRIVE", "TraceFileName", "schDataFile",
                "EVS_ENCODE_PVT_KEY", "IDREGPATH", "PvtKeyFile", "BackupsetXMLFileName", "Id", "StrTrayExeName", "MappedDriveBackupsetName" })
                Assert.NotEqual("", ResourceDictionary.Resources.GetResource(key));
            Assert.Equal("", ResourceDictionary.Resources.GetResource("NoSuchKey"));
            Assert.EndsWith("\\", Util.GetLocalPath());
            Assert.True(Directory.Exists(Util.GetLocalPath()));
        }

        [Fact]
        public void HostWithoutAddressIsReachedWithTheHostQualifiedUserName()
        {
            // A random host name keeps this share apart from those of other runs.
            string host = "utilhost" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The line is tab-separated: UNC path, user qualified with the host, and password.
            string account = @"\\" + host + @"\share" + "\t" + host + Path.DirectorySeparatorChar + "bob\tS3cret";
            string shares = Path.Combine(Ui.StubsBin, "shares.txt");
            Directory.CreateDirectory("/" + host + "/share");
            File.AppendAllLines(shares, new[] { account });
            try
            {
                Util util = new Util(Util.GetLocalPath(), "");
                List<string> errors = new List<string>();
                string newUnc = "";
                // Only "bob" is passed, so success shows the call reaches the share with the
                // host-qualified user name.
                Assert.True(util.CheckNetUseCommand(@"\\" + host + @"\share", "bob", "S3cret", ref errors, ref newUnc));
                Assert.Equal(@"\\" + host + @"\share", newUnc);
                Assert.True(util.CheckNetUseCommand_upload(@"\\" + host + @"\share\upload", "bob", "S3cret", ref errors, ref newUnc));
                Assert.Equal(@"\\" + host + @"\share\upload", newUnc);
            }
            finally
            {
                // Runs even when an assertion fails, leaving the folder tree and the shares list
                // as they were.
                Directory.Delete("/" + host, true);
                File.WriteAllLines(shares, File.ReadAllLines(shares).Where(l => l != account));
            }
        }

        [Fact]
        public void MissingHostIsNotReportedAsAccessDenied()
        {
            using (NetworkPathForBrowser dialog = new NetworkPathForBrowser())
            {
                dialog.Show();
                // This host is never added to the shares list.
                dialog.Controls.Find("txtPath", true)[0].Text = @"\\utilnohost" + Guid.NewGuid().ToString("N").Substring(0, 8) + @"\share";
                dialog.Controls.Find("txtUserName", true)[0].Text = "bob";
                string message = Ui.NextMessage(() => dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                // Error 53 for a missing host must reach the user as it is, not as an
                // access-denied message.
                Assert.Equal("System error 53 has occurred.", message);
            }
        }
    }
}
