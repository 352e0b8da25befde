using System.IO;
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
            foreach (long bytes in new long[] { 1000, 1536, 5L << 20, 3L << 30, 2L << 40 })
                Assert.Equal(bytes, Util.GetSizeinBytes(Util.FormatSize(bytes)));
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
            util.WriteUserProfile(folder, "IDWin.ini", "BriveDor", "OldLogLoaded", "1");
            util.WriteUserProfile(folder, "IDWin.ini", "Other", "OldLogLoaded", "2");
            util.WriteUserProfile(folder, "IDWin.ini", "BriveDor", "OldLogLoaded", "3");
            string value = "stale";
            Assert.Equal(1, util.ReadUserProfile(folder, "IDWin.ini", "briveDor", "oldlogloaded", ref value));
            Assert.Equal("3", value);
            Assert.Equal(0, util.ReadUserProfile(folder, "IDWin.ini", "BriveDor", "Missing", ref value));
            Assert.Equal("", value);
            Assert.Equal(0, util.ReadUserProfile(folder, "None.ini", "BriveDor", "OldLogLoaded", ref value));
        }

        [Fact]
        public void SettingsAnswerEveryKeyTheCodeNames()
        {
            foreach (string key in new[] { "IBWINSERVERINI", "IBWINIDRIVEINI", "ELMERAIDRIVE", "IBCOMMON", "IBACKUPIDRIVE", "TraceFileName", "schDataFile",
                "EVS_ENCODE_PVT_KEY", "IDREGPATH", "PvtKeyFile", "BackupsetXMLFileName", "Id", "StrTrayExeName", "MappedDriveBackupsetName" })
                Assert.NotEqual("", ResourceDictionary.Resources.GetResource(key));
            Assert.Equal("", ResourceDictionary.Resources.GetResource("NoSuchKey"));
            Assert.EndsWith("\\", Util.GetLocalPath());
            Assert.True(Directory.Exists(Util.GetLocalPath()));
        }
    }
}
