namespace Backup.Controls
{
    /// <summary>
    /// Asks for the user name and password of a server and connects to it with net use; the server
    /// path cannot be changed. The answers are kept in its own statics.
    /// </summary>
    public class CredentialsForNetworkPath : NetworkPathForBrowser
    {
        public new static string strNewUNC = string.Empty;
        public new static string strUsername = string.Empty;
        public new static string strPassword = string.Empty;

        public CredentialsForNetworkPath(string serverName)
        {
            Text = "Credentials for " + serverName;
            txtPath.Text = serverName;
            txtPath.ReadOnly = true;
            ActiveControl = txtUserName;
        }

        protected override void Accept(string path, string newUNC)
        {
            strNewUNC = newUNC;
            strUsername = txtUserName.Text.Trim();
            strPassword = txtPassword.Text;
        }
    }
}
