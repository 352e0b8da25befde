/*
 * Tests the ISOBuilder control hosted in a plain Form. The first test covers the validation
 * messages of the create button. The second covers the diskpart command list that
 * PrepareBootableUSBCreationCommand builds from static settings. Because those settings are static
 * fields, the script test sets each of them before every call.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IsoIntegrator;
using Xunit;

namespace Tests
{
    public class ISOBuilderTests
    {
        [Fact]
        public void CreateAsksForADriveAndTheUpdatedIso()
        {
            string iso = Path.Combine(IsoIntegratorFormTests.TempFolder(), "Other.iso");
            File.WriteAllText(iso, "");
            using (Form host = new Form())
            {
                ISOBuilder builder = new ISOBuilder();
                host.Controls.Add(builder);
                host.Show();
                Button create = Ui.Field<Button>(builder, "btnCreateBootableUSB");
                // With no drive chosen, create stops at the drive check before any ISO check.
                Assert.Equal("Select a drive.", Ui.NextMessage(() => create.PerformClick()));

                // Ticking the updated-ISO option makes create require a path. Browsing to a file
                // with another name is refused, so the path stays unset and create asks for it.
                Ui.Field<CheckBox>(builder, "chkUpdatedISO").Checked = true;
                IsoIntegratorFormTests.Browse(iso);
                Assert.Equal("Please select entire machine BriveDor360WinRE_Updated ISO",
                    Ui.NextMessage(() => Ui.Field<Button>(builder, "btnBrowseUpdatedISO").PerformClick()));
                Assert.Equal("Enter a valid BriveDor360WinRE_Updated.iso path", Ui.NextMessage(() => create.PerformClick()));
            }
        }

        [Fact]
        public void DiskpartScriptFollowsPartitionStyleAndDriveSize()
        {
            // exFATCheck is private and static, so it is fetched by reflection and set from
            // over32GB before each script is built.
            FieldInfo exFATCheck = typeof(ISOBuilder).GetField("exFATCheck", BindingFlags.NonPublic | BindingFlags.Static);
            ISOBuilder builder = new ISOBuilder();
            // index becomes the disk number in the first command, as in select disk 2.
            ISOBuilder.index = 2;
            string Script(string style, bool over32GB)
            {
                ISOBuilder.selectedPartitionStyle = style;
                exFATCheck.SetValue(null, over32GB);
                // The commands are joined with | so that each whole script can be compared as one
                // string.
                return string.Join("|", builder.PrepareBootableUSBCreationCommand("E:"));
            }

            // No drive letter is in use on Mono, so C is the first free one.
            Assert.Equal("select disk 2|clean|convert gpt|create partition primary|select partition 1|format quick fs=FAT32|assign letter=C|exit",
                Script("UEFI", false));
            // With exFATCheck true, the UEFI script cleans and converts to MBR, then to GPT, and
            // creates a partition of size=32000 before the FAT32 format.
            Assert.Equal("select disk 2|clean|convert mbr|clean|convert gpt|create partition primary size=32000|select partition 1|format quick fs=FAT32|assign letter=C|exit",
                Script("UEFI", true));
            // MBR style formats the partition as NTFS and marks it active, with no size on the
            // partition.
            Assert.Equal("select disk 2|clean|convert mbr|create partition primary|select partition 1|format quick fs=NTFS|active|assign letter=C|exit",
                Script("MBR", false));
        }
    }
}
