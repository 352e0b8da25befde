using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IDComponent;
using IDComponent.Utility;
using UserControls;

namespace Backup.Controls
{
    /// <summary>
    /// Asks for a network path (\\server\share\dir), a user name and a password, and connects to the
    /// path with net use. The answers, and the servers validated in this session, are kept in statics.
    /// </summary>
    public class NetworkPathForBrowser : Form
    {
        public struct validatedServersStruct
        {
            public string UNC;
            public string userName;
            public string password;
            public string drive;

            public validatedServersStruct(string unc, string userName, string password, string drive)
            {
                UNC = unc;
                this.userName = userName;
                this.password = password;
                this.drive = drive;
            }
        }

        public static List<string> validatedServers = new List<string>();
        public static List<validatedServersStruct> vs = new List<validatedServersStruct>();
        public static string strUsername = string.Empty;
        public static string strPassword = string.Empty;
        public static string serverName = string.Empty;
        public static string sUserEnteredUNC = string.Empty;
        public static string strNewUNC = string.Empty;

        protected TextBox txtPath = new TextBox { Name = "txtPath", Left = 110, Top = 12, Width = 250 };
        protected TextBox txtUserName = new TextBox { Name = "txtUserName", Left = 110, Top = 42, Width = 250 };
        protected TextBox txtPassword = new TextBox { Name = "txtPassword", Left = 110, Top = 72, Width = 250, UseSystemPasswordChar = true };
        protected Button btnOK = new Button { Text = "OK", Left = 204, Top = 108 };
        protected Button btnCancel = new Button { Text = "Cancel", Left = 285, Top = 108, DialogResult = DialogResult.Cancel };

        public NetworkPathForBrowser()
        {
            Text = "Network location";
            ClientSize = new System.Drawing.Size(372, 143);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { new Label { Text = "Network path", Left = 10, Top = 15, Width = 95 }, txtPath,
                new Label { Text = "User name", Left = 10, Top = 45, Width = 95 }, txtUserName,
                new Label { Text = "Password", Left = 10, Top = 75, Width = 95 }, txtPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += btnOK_Click;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Trailing backslashes are cut so "\\srv\share\" and "\\srv\share" give the same path;
            // "\\" alone is then too short and rejected.
            string path = txtPath.Text.Trim().TrimEnd('\\');
            if (!path.StartsWith(@"\\") || path.Length < 3)
            {
                MessageBoxForm.Show(@"Enter a network path such as \\server\share.");
                return;
            }
            Util util = new Util(Util.GetLocalPath(), Application.StartupPath);
            List<string> errors = new List<string>();
            string newUNC = string.Empty;
            Cursor = Cursors.WaitCursor;
            // This runs on the UI thread and blocks it until net use returns; the wait cursor
            // shows that.
            bool connected = util.CheckNetUseCommand(path, txtUserName.Text.Trim(), txtPassword.Text, ref errors, ref newUNC);
            Cursor = Cursors.Default;
            if (!connected)
            {
                MessageBoxForm.Show(util.GetErrorByPriority(errors));
                return;
            }
            // Accept stores the answers before DialogResult closes the dialog, so callers read
            // them after ShowDialog.
            Accept(path, newUNC);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Keeps the answers of a path that net use reached, and the server as validated.
        /// </summary>
        protected virtual void Accept(string path, string newUNC)
        {
            sUserEnteredUNC = path;
            strNewUNC = newUNC;
            strUsername = txtUserName.Text.Trim();
            strPassword = txtPassword.Text;
            // Keeps only the server part, e.g. "\\srv\share\dir" gives "\\srv".
            serverName = @"\\" + path.Substring(2).Split('\\')[0];
            // validatedServers never holds a server twice, but vs gets a new entry on every
            // accepted connection.
            if (!validatedServers.Contains(serverName))
                validatedServers.Add(serverName);
            vs.Add(new validatedServersStruct(serverName, strUsername, strPassword, "Network"));
        }

        /// <summary>
        /// True when the server answers ping.exe.
        /// </summary>
        public bool PingDrive(string server)
        {
            // "TTL=" appears only in reply lines, so a timeout, or the empty output of a failed
            // Run, gives false.
            return Run("ping.exe", "-n 1 \"" + server + "\"").Contains("TTL=");
        }

        /// <summary>
        /// The disk shares of the server, as \\server\share, from "net view \\server".
        /// </summary>
        public List<string> EnumNetShares(string server)
        {
            List<string> shares = new List<string>();
            string output = Run("net.exe", "view \"\\\\" + server + "\"");
            // Multiline anchors each line; a share name starts in column one and may hold spaces,
            // e.g. "Data Files   Disk" gives \\server\Data Files.
            foreach (Match match in Regex.Matches(output, @"^(\S.*?)\s+Disk\b", RegexOptions.Multiline))
                shares.Add(@"\\" + server + @"\" + match.Groups[1].Value);
            return shares;
        }

        private static string Run(string program, string arguments)
        {
            try
            {
                using (Process p = new Process())
                {
                    p.StartInfo = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
                    p.Start();
                    // Output is read to the end before waiting, so a full pipe cannot stall the
                    // child process.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            catch (Exception ex)
            {
                // Any start or read failure gives empty output, which callers see as no reply and
                // no shares.
                Logger.Log("Error in NetworkPathForBrowser.Run " + program + ": " + ex.Message, Logger.Severity.Info);
                return string.Empty;
            }
        }
    }
}
