/*
 * Tests SchControl, a schedule editor, through the SchData.xml file it keeps under app\IBCOMMON.
 * Show hosts the control in a Form, either docked to edit the Documents set or in list mode, and
 * pumps messages once so that loading finishes. Click calls the protected OnClick by reflection.
 * SchData returns the file text, or null when the file does not exist. Most tests save with the
 * save button, then open a new control to check what it reads back. The time tests change the
 * thread culture and restore it in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Windows.Forms;
using UserControls;
using Xunit;

namespace Tests
{
    public class SchControlTests
    {
        /// <summary>Shows the control in a window as a host does: docked to edit one set's schedule, or listing all.</summary>
        private static SchControl Show(Form form, string app, bool showList)
        {
            // The store is rooted at app with a fixed user name, and showList picks between list
            // mode and edit mode.
            SchControl sch = new SchControl(new SchGlobalOperation(app, "", "alice"), showList);
            if (!showList)
            {
                sch.Dock = DockStyle.Fill;
                // Choosing a set in the combo box loads that set's schedule into the editor.
                sch.AddBackupsetToSchCmbbox("Documents");
            }
            form.Controls.Add(sch);
            form.Show();
            // A single DoEvents lets load-time handlers run before the test touches any child
            // control.
            Application.DoEvents();
            return sch;
        }

        /// <summary>A mouse click on the control: its OnClick toggles a check box and raises Click.</summary>
        private static void Click(SchControl sch, string name)
        {
            // OnClick is looked up on Control because it is protected there. Calling it runs the
            // control's own click handling, which setting Checked alone would not do.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ui.Field<Control>(sch, name), new object[] { EventArgs.Empty });
        }

        private static string SchData(string app)
        {
            string file = Path.Combine(app, "IBCOMMON", "SchData.xml");
            // A null result means the control never wrote the file.
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        [Fact]
        public void SavedScheduleIsShownAgain()
        {
            string app = IsoIntegratorFormTests.TempFolder() + "\\";
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                // Only Monday and Wednesday are shown as ticked afterwards, so clicking daily
                // leaves no other day ticked.
                Click(sch, "chkDaily_schctrl");
                Click(sch, "ChkBox_Monday_schctrl");
                Click(sch, "ChkBox_Wednesday_schctrl");
                // A morning time of 7:30 is set here and checked through TimeOfDay after
                // reopening.
                sch.SetTime(new DateTime(2020, 1, 1, 7, 30, 0));
                Ui.Field<CustomButton>(sch, "cstbtnSaveChanges").PerformClick();
            }
            Assert.Contains("freq=\"24\"", SchData(app));
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                string[] days = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
                Assert.Equal(new[] { "Monday", "Wednesday" }, days.Where(day => Ui.Field<CheckBox>(sch, "ChkBox_" + day + "_schctrl").Checked));
                Assert.Equal(new TimeSpan(7, 30, 0), sch.GetTime().TimeOfDay);
            }
        }

        [Fact]
        public void DeleteRemovesTheRecordFromTheFile()
        {
            string app = IsoIntegratorFormTests.TempFolder() + "\\";
            Directory.CreateDirectory(Path.Combine(app, "IBCOMMON"));
            // Two UTF-16 records sit on separate lines joined by CRLF: Documents as record 1 and
            // Photos as record 2.
            File.WriteAllText(Path.Combine(app, "IBCOMMON", "SchData.xml"),
                "<item recno=\"1\" bksetname=\"Documents\" nxttrftime=\"01-05-2030 7:30:00\" mailnoti=\"0\" uname=\"alice\" freq=\"24\" cutoff=\"\"/>\r\n" +
                "<item recno=\"2\" bksetname=\"Photos\" nxttrftime=\"01-06-2030 9:00:00\" mailnoti=\"0\" uname=\"alice\" freq=\"1234567\" cutoff=\"\"/>", Encoding.Unicode);
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, true);
                // The delete handler is called directly with null arguments, and "Yes" confirms.
                // Documents is removed, leaving Photos as the only row; column 3 holds the set
                // name.
                string question = Ui.NextMessage(() => Ui.Invoke(sch, "lbl_SchDelete_MouseUp", null, null), "Yes");
                Assert.Equal("Are you sure you want to delete this schedule?", question);
                Assert.Equal("Photos", Ui.Field<ListViewControl>(sch, "listview_SchControl").m_ListViewControl.Items.Cast<ListViewItem>().Single().SubItems[3].Text);
            }
            // The file is rewritten without the Documents line, and Photos keeps recno 2.
            Assert.DoesNotContain("Documents", SchData(app));
            Assert.Contains("recno=\"2\"", SchData(app));
        }

        [Fact]
        public void RefusedEmailAddressSavesNothing()
        {
            string app = IsoIntegratorFormTests.TempFolder() + "\\";
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                Click(sch, "ChkEmailNotification_schctrl");
                // An address with nothing after the @ is refused.
                Ui.Field<TextBox>(sch, "txtEmailNotification").Text = "someone@";
                string message = Ui.NextMessage(() => Ui.Field<CustomButton>(sch, "cstbtnSaveChanges").PerformClick());
                Assert.Equal("Please enter a valid email address.", message);
            }
            // A refused save writes no file at all.
            Assert.Null(SchData(app));
        }

        [Fact]
        public void SetWithNoScheduleShowsAndSavesTheDefaults()
        {
            string app = IsoIntegratorFormTests.TempFolder() + "\\";
            Directory.CreateDirectory(Path.Combine(app, "IBCOMMON"));
            // Documents has email notification, a cutoff time and its own frequency. Switching to
            // a set with no record must not carry any of these over.
            File.WriteAllText(Path.Combine(app, "IBCOMMON", "SchData.xml"),
                "<item recno=\"1\" bksetname=\"Documents\" nxttrftime=\"01-05-2030 7:46:00\" mailnoti=\"3\" email=\"a@b.com\" uname=\"alice\" freq=\"246\" cutoff=\"9:00:00 PM\"/>", Encoding.Unicode);
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                // Email is ticked at first, because it was loaded from the Documents record before
                // the switch.
                Assert.True(Ui.Field<CheckBox>(sch, "ChkEmailNotification_schctrl").Checked);
                sch.AddBackupsetToSchCmbbox("Photos");
                // A set without a record shows the defaults: all seven days ticked, 10:10, no
                // cutoff and no email.
                Assert.Equal(7, Ui.Field<Control>(sch, "Panel_DaysCheckBox").Controls.OfType<CheckBox>().Count(day => day.Checked));
                Assert.Equal(new TimeSpan(10, 10, 0), sch.GetTime().TimeOfDay);
                Assert.False(Ui.Field<CheckBox>(sch, "chkCutoffTime_schctrl").Checked);
                Assert.False(Ui.Field<CheckBox>(sch, "ChkEmailNotification_schctrl").Checked);
                Ui.Field<CustomButton>(sch, "cstbtnSaveChanges").PerformClick();
            }
            // The file is split on \n. The Photos line holds the defaults, with an empty cutoff
            // and an empty email.
            string photos = SchData(app).Split('\n').Single(line => line.Contains("Photos"));
            Assert.Contains("freq=\"1234567\" cutoff=\"\"", photos);
            Assert.Contains("mailnoti=\"0\" email=\"\"", photos);
        }

        [Fact]
        public void SetNameWithAnAmpersandIsSavedAsXmlAndShownAgain()
        {
            string app = IsoIntegratorFormTests.TempFolder() + "\\";
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                // The name contains &, which XML requires to be escaped. Parsing the saved line
                // below only succeeds if it was written escaped, and the parsed value returns the
                // name with a plain &.
                sch.AddBackupsetToSchCmbbox("Tom & Jerry");
                Click(sch, "chkDaily_schctrl");
                Click(sch, "ChkBox_Monday_schctrl");
                Ui.Field<CustomButton>(sch, "cstbtnSaveChanges").PerformClick();
            }
            string line = SchData(app).Split('\n').Single(item => item.Contains("Jerry")).Trim();
            Assert.Equal("Tom & Jerry", XElement.Parse(line).Attribute("bksetname").Value);
            using (Form form = new Form())
            {
                SchControl sch = Show(form, app, false);
                // Reopening and choosing the same name finds the saved record again, with Monday
                // ticked and Tuesday not.
                sch.AddBackupsetToSchCmbbox("Tom & Jerry");
                Assert.True(Ui.Field<CheckBox>(sch, "ChkBox_Monday_schctrl").Checked);
                Assert.False(Ui.Field<CheckBox>(sch, "ChkBox_Tuesday_schctrl").Checked);
            }
        }

        [Theory]
        [InlineData("en-US", "de-DE")]
        [InlineData("de-DE", "en-US")]
        public void AfternoonTimeIsKeptWhenTheTimeFormatChanges(string culture, string changedTo)
        {
            // Culture is set per thread, so the old one is saved here and restored in finally even
            // when an assertion fails.
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                using (Form form = new Form())
                {
                    SchControl sch = Show(form, IsoIntegratorFormTests.TempFolder() + "\\", false);
                    sch.SetTime(new DateTime(2020, 1, 1, 17, 30, 0));
                    // en-US shows times on a 12-hour clock with AM/PM and de-DE on a 24-hour one.
                    // After CheckTimeFormat the time 17:30 must stay in the afternoon, whichever
                    // way the culture changes.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(changedTo);
                    sch.CheckTimeFormat();
                    Assert.Equal(new TimeSpan(17, 30, 0), sch.GetTime().TimeOfDay);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Theory]
        [InlineData("en-US", 12, "01")]
        [InlineData("de-DE", 23, "00")]
        public void HourEditorWrapsAround(string culture, int hour, string next)
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                using (Form form = new Form())
                {
                    SchControl sch = Show(form, IsoIntegratorFormTests.TempFolder() + "\\", false);
                    sch.SetTime(new DateTime(2020, 1, 1, hour, 0, 0));
                    // Clicking the hour label picks it for the up button. Stepping up from 12
                    // gives 01 on the en-US 12-hour clock, and from 23 gives 00 in de-DE.
                    Click(sch, "hourLabel");
                    Ui.Invoke(sch, "UpButton_Click", null, null);
                    Assert.Equal(next, Ui.Field<Label>(sch, "hourLabel").Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }
    }
}
