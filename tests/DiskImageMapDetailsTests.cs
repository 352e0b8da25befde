/*
 * Tests for the DiskImageMapDetails dialog, which maps a drive letter to a share, with the test
 * acting as host and service. The form raises StopServicePolling, and on status "1" the test
 * answers. It does so either through a TcpListener on the configured service port, sending one
 * serialized TCPMessage line, or by writing the form's NetUseCommandStatusFilePath file. One test
 * feeds saved credentials from MapIMDet.txt and expects OK and the file rewritten with the used
 * entry first. The other types wrong credentials, expects the error to show and the dialog to stay
 * open until closed, and checks MapTrmn.txt.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using UserControls;
using Xunit;

namespace Tests
{
    public class DiskImageMapDetailsTests
    {
        static readonly string Common = Util.GetLocalPath() + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\";

        [Fact]
        public void SavedCredentialsAuthenticateAtOnceAndTheServiceAnswerSavesTheMappingFirst()
        {
            // The stored password goes through Util.EncryptPwd, so the form must turn it back into
            // "s3cret" for the answer to report success.
            string ann = "<item drive=\"Y\" unc=\"\\\\srv\\share\" username=\"ann\" password=\"" + Util.EncryptPwd("s3cret") + "\"/>";
            // MapIMDet.txt is written in UTF-16 with CRLF between entries, ending with ann's entry
            // for drive Y.
            Directory.CreateDirectory(Common);
            // Old entries: one whose stored password holds an escaped ampersand, one without user name and password.
            File.WriteAllText(Common + "MapIMDet.txt", "<item drive=\"W\" unc=\"\\\\other\\docs\" username=\"R&amp;D\" password=\"x\"/>\r\n"
                + "<item drive=\"V\" unc=\"\\\\third\\data\" username=\"val\" password=\"p&amp;q\"/>\r\n<item drive=\"U\" unc=\"\\\\fourth\\docs\"/>\r\n" + ann, Encoding.Unicode);
            // The listener starts before the form so the form's connection can be accepted.
            TcpListener service = new TcpListener(IPAddress.Loopback, int.Parse(ResourceDictionary.Resources.GetResource("ServiceTCPPort")));
            service.Start();
            try
            {
                DiskImageMapDetails form = new DiskImageMapDetails("Y", @"\\srv\share");
                form.StopServicePolling += (s, e) =>
                {
                    // The host's part: the service maps the share with the form's credentials and answers.
                    bool right = form.UserName == "ann" && form.Password == "s3cret";
                    // right is worked out when the event fires, so IsSuccess says whether the
                    // saved credentials reached the form; Answer runs on a pool thread because
                    // AcceptTcpClient blocks until the form connects.
                    if (e.Status == "1")
                        Task.Run(() => Answer(service, new AdvanceBackupResponse { CommandType = AdvanceCommands.NetUseCommand, IsSuccess = right, ErrorMessage = "Access is denied.", Response = @"\\srv\share" }));
                };
                Assert.Equal(DialogResult.OK, ShowDialog(form));
                Assert.Equal(@"\\srv\share", form.UNCPath);
                string[] lines = File.ReadAllLines(Common + "MapIMDet.txt");
                // Afterwards ann's line comes first, unchanged; the other entries with credentials
                // gain currentuse="0" and have their ampersand written as &#38;, and the entry
                // without credentials stays as it was.
                Assert.Equal(new[] { ann, "<item drive=\"W\" unc=\"\\\\other\\docs\" username=\"R&#38;D\" password=\"x\" currentuse=\"0\"/>",
                    "<item drive=\"V\" unc=\"\\\\third\\data\" username=\"val\" password=\"p&#38;q\" currentuse=\"0\"/>", "<item drive=\"U\" unc=\"\\\\fourth\\docs\"/>" }, lines);
            }
            finally
            {
                service.Stop();
                // The listener is stopped and the file removed even when the dialog fails.
                Util.DeleteFileEx(Common + "MapIMDet.txt");
            }
        }

        [Fact]
        public void AFailureAnswerShowsItsErrorAndKeepsTheDialogOpenUntilClosed()
        {
            // With no saved mappings, the dialog waits for credentials to be typed.
            Util.DeleteFileEx(Common + "MapIMDet.txt");
            DiskImageMapDetails form = new DiskImageMapDetails("X", @"\\srv\share");
            form.StopServicePolling += (s, e) =>
            {
                // A "0::" line in the status file is the failure reply, with the text after it as
                // the error message.
                if (e.Status == "1" && form.Password == "wrong")
                    File.WriteAllText(Ui.Field<string>(form, "NetUseCommandStatusFilePath"), "0::The specified network password is not correct.");
            };
            string error = null;
            Ui.WhenShown<DiskImageMapDetails>(f =>
            {
                Ui.Field<TextBox>(f, "txtMapUserName").Text = "ann";
                Ui.Field<TextBox>(f, "txtMapPassword").Text = "wrong";
                Ui.Field<CustomButton>(f, "btnAuthenticate").PerformClick();
                Label label = Ui.Field<Label>(f, "lblErrorMsg");
                // error is taken only while the form is still visible, so a dialog that closes on
                // failure leaves it null and fails the check below.
                Ui.PumpUntil(() => label.Visible, 30);
                error = f.Visible ? label.Text : null;
                // The close handler is called directly, giving the No result.
                Ui.Invoke(f, "pic_Close_Click", f, System.EventArgs.Empty);
            });
            Assert.Equal(DialogResult.No, ShowDialog(form));
            Assert.Equal("The specified network password is not correct.", error);
            // After the close, MapTrmn.txt holds "3" and no mapping is saved.
            Assert.Equal("3", File.ReadAllText(Common + "MapTrmn.txt"));
            Assert.False(File.Exists(Common + "MapIMDet.txt"));
        }

        static void Answer(TcpListener service, TCPMessage message)
        {
            using (TcpClient client = service.AcceptTcpClient())
            using (StreamWriter writer = new StreamWriter(client.GetStream()))
            {
                StringBuilder line = new StringBuilder();
                // Entitize writes newlines inside values as character references, keeping the
                // whole message on the single line that WriteLine sends.
                using (XmlWriter xml = XmlWriter.Create(line, new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize }))
                    new XmlSerializer(typeof(TCPMessage)).Serialize(xml, message);
                writer.WriteLine(line);
            }
        }

        /// <summary>Shows the dialog as a host does, giving up after 40 seconds.</summary>
        static DialogResult ShowDialog(Form form)
        {
            // A Windows Forms timer ticks on the UI thread inside ShowDialog's message loop;
            // setting DialogResult after 40,000 ms closes the modal dialog with Abort.
            Timer limit = new Timer { Interval = 40000 };
            limit.Tick += (s, e) => form.DialogResult = DialogResult.Abort;
            limit.Start();
            DialogResult result = form.ShowDialog();
            // Disposing the timer keeps it from firing on a later dialog.
            limit.Dispose();
            return result;
        }
    }
}
