/*
 * Tests NetworkView, a tree for browsing a server's shares and folders and picking one. Each test
 * instance gets a host name with a random suffix, backed by the folder /host with the shares
 * backup and media. An account line for the host is added to shares.txt in Ui.StubsBin. Dispose
 * deletes the folder, removes that account line, and drops every line naming the host from
 * MapIMDet.txt, since that file outlives the tests. Credentials are answered by a handler for
 * CredentialsForNetworkPath, queued before the expand that opens the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Backup.Controls;
using IDComponent.AppResource;
using IDComponent.Utility;
using Xunit;

namespace Tests
{
    /// <summary>
    /// NetworkView as a host opens it, on a stand-in server made here: a folder /host whose subfolders are
    /// its shares, with an account in the net use stand-in's shares.txt.
    /// </summary>
    public class NetworkViewTests : IDisposable
    {
        private const string Password = "S3cret";
        /// <summary>
        /// xUnit creates an instance per test, so the random suffix keeps each test's host, folders
        /// and mapping lines apart.
        /// </summary>
        private readonly string host = "nvhost" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string account;

        public NetworkViewTests()
        {
            Directory.CreateDirectory("/" + host + "/backup/daily");
            Directory.CreateDirectory("/" + host + "/media");
            // The account line is tab-separated: the UNC root, then the user name, then the
            // password.
            account = @"\\" + host + "\tbob\t" + Password;
            File.AppendAllLines(Path.Combine(Ui.StubsBin, "shares.txt"), new[] { account });
        }

        public void Dispose()
        {
            Directory.Delete("/" + host, true);
            string shares = Path.Combine(Ui.StubsBin, "shares.txt");
            // Only this instance's account line is removed, so lines written by other instances
            // stay.
            File.WriteAllLines(shares, File.ReadAllLines(shares).Where(l => l != account));
            if (File.Exists(MapIMDet()))
                File.WriteAllLines(MapIMDet(), File.ReadAllLines(MapIMDet(), Encoding.Unicode).Where(l => !l.Contains(host)), Encoding.Unicode);
        }

        /// <summary>The mapping file of the current user, where NetworkView keeps it.</summary>
        private static string MapIMDet()
        {
            // The path is built from the profile: the user name read from the ini under
            // APPDATA_PATH plus IBCOMMON, then the current-user folder, ending in MapIMDet.txt.
            Util util = new Util(Util.GetLocalPath(), "");
            string user = "";
            util.ReadUserProfile(util.APPDATA_PATH + util.IBCOMMON + "\\", util.IBWINIDRIVEINI, ResourceDictionary.Resources.GetResource("IBACKUPIDRIVE"), "username", ref user);
            return util.APPDATA_PATH + util.IBCOMMON + "\\" + user + "\\" + Util.CurrentUser(util.APPDATA_PATH) + "\\MapIMDet.txt";
        }

        private static void Enter(CredentialsForNetworkPath dialog, string user, string password)
        {
            // Find with true searches nested controls as well, so the boxes are found even inside
            // containers.
            dialog.Controls.Find("txtUserName", true)[0].Text = user;
            dialog.Controls.Find("txtPassword", true)[0].Text = password;
        }

        private static void Press(Form dialog, string button)
        {
            dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        [Fact]
        public void ServerWithItsAccountListsSharesAndFoldersAndSelectSavesTheMapping()
        {
            using (NetworkView view = new NetworkView(false, false))
            {
                view.DrawNetworkTree(host);
                view.Show();
                TreeView tree = Ui.Field<TreeView>(view, "treeView1");
                // Queued before Expand, which asks for credentials for the server.
                Ui.WhenShown<CredentialsForNetworkPath>(d =>
                {
                    Enter(d, "bob", Password);
                    Press(d, "OK");
                });
                tree.Nodes[0].Expand();
                // The shares are listed as children of the server node, in the order asserted.
                Assert.Equal(new[] { "backup", "media" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode backup = tree.Nodes[0].Nodes[0];
                backup.Expand();
                Assert.Equal(new[] { "daily" }, backup.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // A stored line of another server that lacks its user name and password.
                File.AppendAllText(MapIMDet(), Environment.NewLine + "<item drive=\"*\" unc=\"\\\\old" + host + "\\x\"/>", Encoding.Unicode);
                // Select on the daily folder closes the view with OK and returns that folder's
                // local full path in SelectedFolder.
                tree.SelectedNode = backup.Nodes[0];
                Ui.Field<UserControls.CustomButton>(view, "btnSelect").PerformClick();
                Assert.Equal(DialogResult.OK, view.DialogResult);
                Assert.Equal(new DirectoryInfo("/" + host + "/backup/daily").FullName, view.SelectedFolder);
            }
            // Each line of the mapping file parses as one XML item element.
            XElement[] items = File.ReadAllLines(MapIMDet(), Encoding.Unicode).Select(XElement.Parse).ToArray();
            // The other server's line, which has no user name or password, survives the save.
            Assert.Contains(items, i => (string)i.Attribute("unc") == @"\\old" + host + @"\x");
            XElement item = items.Single(i => (string)i.Attribute("unc") == @"\\" + host + @"\backup\daily");
            Assert.Equal("bob", (string)item.Attribute("username"));
            // The password is stored as EncryptPwd returns it, not as typed, and currentuse is 1
            // on the new mapping.
            Assert.Equal(Util.EncryptPwd(Password), (string)item.Attribute("password"));
            Assert.NotEqual(Password, (string)item.Attribute("password"));
            Assert.Equal("1", (string)item.Attribute("currentuse"));
        }

        [Fact]
        public void IpPathKnownOnlyFromTheSavedFileListsItsFolders()
        {
            // A deeper folder lets the test expand two levels below the share.
            Directory.CreateDirectory("/" + host + "/backup/daily/mon");
            // The mapping file's folder may not exist yet, so it is created before the append.
            Directory.CreateDirectory(MapIMDet().Substring(0, MapIMDet().LastIndexOf('\\')));
            // The saved line carries credentials for the backup share's UNC path, so this test
            // queues no credentials dialog.
            File.AppendAllText(MapIMDet(), Environment.NewLine + "<item drive=\"\\\\\" unc=\"\\\\" + host + "\\backup\" username=\"bob\" password=\"" + Util.EncryptPwd(Password) + "\"/>", Encoding.Unicode);
            using (NetworkView view = new NetworkView(false, true))
            {
                // Here the tree is rooted at the share's UNC path rather than at the server.
                view.DrawNetworkTree(@"\\" + host + @"\backup");
                view.Show();
                TreeNode root = Ui.Field<TreeView>(view, "treeView1").Nodes[0];
                root.Expand();
                Assert.Equal(new[] { "daily" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                root.Nodes[0].Expand();
                Assert.Equal(new[] { "mon" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheError()
        {
            using (NetworkView view = new NetworkView(false, false))
            {
                view.DrawNetworkTree(host);
                view.Show();
                TreeNode server = Ui.Field<TreeView>(view, "treeView1").Nodes[0];
                string message = null;
                Ui.WhenShown<CredentialsForNetworkPath>(d =>
                {
                    Enter(d, "bob", "wrong");
                    // The error shown when OK is pressed is captured, and Cancel then closes the
                    // dialog.
                    message = Ui.NextMessage(() => Press(d, "OK"));
                    Press(d, "Cancel");
                });
                server.Expand();
                Assert.Equal("Logon failure: unknown username or bad password.", message);
                // After Cancel, the server node stays collapsed and holds no share.
                Assert.False(server.IsExpanded);
                Assert.DoesNotContain(server.Nodes.Cast<TreeNode>(), n => n.Text == "backup");
            }
        }
    }
}
