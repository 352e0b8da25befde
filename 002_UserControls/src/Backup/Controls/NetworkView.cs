/*
 * Shows a dialog where the user browses network servers as a tree and picks a folder, or an .img
 * file in file-browse mode. Callers add root server nodes with DrawTree or DrawNetworkTree.
 * Expanding a node runs GetSubDirsAndFiles. For a root node, that method pings the host and finds
 * credentials in the per-user MapIMDet.txt list, the static vs list or a credentials dialog, then
 * connects and adds shares through ifResultTrue. For deeper nodes it adds subfolders through getD.
 * Static fields such as usrNme, paswrd, strNewUNC and allUNCPaths carry connection state between
 * these steps and across dialog instances. Select looks up stored credentials for the chosen path,
 * saves it as the current MapIMDet.txt entry and closes with OK.
 */
namespace Backup.Controls
{
    #region NameSpaces...

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    using IDComponent.AppResource;
    using IDComponent.Utility;

    using UserControls;

    #endregion NameSpaces...

    /// <summary>
    /// The form closes with DialogResult.OK from two places. Select leaves the choice in folder and
    /// the static credential fields. The verify-access link fills the VerifyAccess properties and
    /// sets FromVerifyAccessNetwork.
    /// </summary>
    public class NetworkView : RoundEdgedForm
    {
        #region Varibales

        /// <summary>
        /// Static, so it is shared by every NetworkView instance. Each UNC a connection resolves is
        /// added here, and the tree handlers check Contains before adding.
        /// </summary>
        public static List<string> NewUNCList = new List<string>();
        /// <summary>
        /// Maps the path the user expanded, such as "\\nas01", to the UNC actually used to reach
        /// it. A hit lets GetSubDirsAndFiles skip the net use check, and the IP and child-node
        /// branches use it to rewrite node paths before listing. A key is added only once, so a
        /// later connection to the same key keeps the first value.
        /// </summary>
        public static Dictionary<string,string> allUNCPaths = new Dictionary<string,string>();

        /// <summary>
        /// Win32 message for a left-button press in the non-client area; NetworkView_MouseDown
        /// sends it to start a window drag.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;

        /// <summary>
        /// Hit-test code for the caption bar, sent with WM_NCLBUTTONDOWN so Windows moves the form
        /// as if its title bar were dragged.
        /// </summary>
        private const int HTCAPTION = 2;

        /// <summary>
        /// GetSubDirsAndFiles clears this when a node cannot be opened: path too long, ping failure
        /// or cancelled credentials. treeView1_BeforeExpand then cancels the expand and sets it
        /// back to true, so it must be read after GetSubDirsAndFiles returns.
        /// </summary>
        private bool expand = true;

        /// <summary>
        /// is file browse or folder
        /// </summary>
        private bool isFileBrowse = false;

        /// <summary>
        /// Static result of the dialog. btnSelect_Click sets it to the chosen UNC, and
        /// treeView1_BeforeExpand overwrites it with each expanded node's path. After an expand
        /// without Select, it therefore holds that node's path.
        /// </summary>
        public static DirectoryInfo folder = null;

        /// <summary>
        /// GetSubDirsAndFiles sets this to the node being expanded before it connects.
        /// ifResultTrue, which may run on a worker thread, uses it to know where to add share
        /// nodes.
        /// </summary>
        public static TreeNode currenttds = null;

        /// <summary>
        /// Root nodes are servers. A node's FullPath joins the texts with the default backslash
        /// separator and becomes a UNC path once prefixed with "\\".
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;

        /// <summary>
        /// Created in the constructor; supplies the file, trace, profile, encryption and net use
        /// helpers used throughout.
        /// </summary>
        private Util objUtil = null;

        /// <summary>
        /// Stays disabled until treeView1_AfterSelect sees a selectable node; DrawTree and
        /// DrawNetworkTree disable it again after adding roots.
        /// </summary>
        private UserControls.CustomButton btnSelect;

        private Label lblTitle;

        private PictureBox pic_Close;
        private ImageList imageList1;
        private Label lblTitleMessage;

        /// <summary>
        /// Holds the verify-access link and its help icon; NetworkView_Load shows it only when
        /// ShowVerifyAccessNetwork is true.
        /// </summary>
        private FlowLayoutPanel fpnl_VerifyAccess;

        private LinkLabel linkLabelEdit;

        private PictureBox pictVerifyNetworkBackup;

        /// <summary>
        /// Balloon tooltip whose text is set when the help icon is clicked or hovered.
        /// </summary>
        private ToolTip tooltipLocalBkp;

        #region Common variables

        /// <summary>
        /// Resource values loaded in the constructor. IBCOMMON is the folder segment under
        /// APPDATA_PATH that holds MapTrmn.txt and the per-user MapIMDet.txt folders. The next two
        /// are passed to ReadUserProfile.
        /// </summary>
        string IBCOMMON = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string IBACKUPIDRIVE = string.Empty;
        string IBWINSERVERINI = string.Empty;
        bool isExpanding = false;
        /// <summary>
        /// Set by the constructor. When true, expanding a root node skips the net use check and
        /// lists folders after rewriting the node path through allUNCPaths.
        /// </summary>
        bool isIPPath = false;
        /// <summary>
        /// Profile user name read in the constructor. It is a folder level in every MapIMDet.txt
        /// path: APPDATA_PATH + IBCOMMON + "\" + sTempUserName + "\" + current user +
        /// "\MapIMDet.txt".
        /// </summary>
        string sTempUserName = string.Empty;

        #endregion Common variables…

        #endregion Varibales...

        #region Constructors...

        /// <summary>
        /// isIP chooses the path-rewrite branch in GetSubDirsAndFiles. isfilebrowse makes .img
        /// files listable and selectable. The third argument decides whether the verify-access
        /// panel appears on load.
        /// </summary>
        public NetworkView(bool isfilebrowse, bool isIP, bool _showVerifyAccessNetwork = false)
        {
            isIPPath = isIP;
            this.isFileBrowse = isfilebrowse;
            ShowVerifyAccessNetwork = _showVerifyAccessNetwork;
            InitializeComponent();

            // Util must exist before the lines below, since every path they build starts at its
            // APPDATA_PATH.
            objUtil = new Util(Util.GetLocalPath(), System.Windows.Forms.Application.StartupPath);

            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            IBACKUPIDRIVE = ResourceDictionary.Resources.GetResource("IBACKUPIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");

            // Removes a leftover MapTrmn.txt from the common folder each time the dialog is
            // constructed.
            if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt"))
                File.Delete(objUtil.APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt");

            // Must run before any MapIMDet.txt access, because sTempUserName is part of that
            // file's path.
            objUtil.ReadUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, IBACKUPIDRIVE, "username", ref sTempUserName);

        }

        #endregion Constructors...

        #region Properties...

        /// <summary>
        /// The new modifier hides an inherited member with the same name. Static and shared by all
        /// instances. GetSubDirsAndFiles sets it to the expanded node's text, adds "\\" for root
        /// nodes, and in one branch replaces it with the UNC returned by net use.
        /// </summary>
        public new static string serverName { get; set; }

        /// <summary>
        /// Static user name of the last resolved credentials. It is set from MapIMDet.txt, the vs
        /// list or the credentials dialog, and SaveMapDetails writes it.
        /// </summary>
        public static string usrNme { get; set; }

        /// <summary>
        /// drive type,unc or drive
        /// </summary>
        public static string driveType { get; set; }

        /// <summary>
        /// password
        /// </summary>
        public static string paswrd { get; set; }

        /// <summary>
        /// Read only in NetworkView_Load to show or hide the verify-access panel, so set it before
        /// the form loads.
        /// </summary>
        public bool ShowVerifyAccessNetwork { get; set; }

        /// <summary>
        /// True only when the dialog closed through the verify-access link; NetworkView_Load resets
        /// it to false.
        /// </summary>
        public bool FromVerifyAccessNetwork { get; set; }

        /// <summary>
        /// This and the next three properties are copied from NetworkPathForBrowser's static
        /// results in linkLabelEdit_LinkClicked.
        /// </summary>
        public string strUsernameVerifyAccess { get; set; }

        public string strPasswordVerifyAccess { get; set; }

        public string serverNameVerifyAccess { get; set; }

        public string sUserEnteredUNCVerifyAccess { get; set; }

        public string strNewUNCVerifyAccess { get; set; }

        /// <summary>
        /// Optional text for lblTitleMessage. When it is set before load, the label is shown and
        /// the tree moves down under it.
        /// </summary>
        public string TitleMessage { get; set; }

        /// <summary>
        /// Requires folder to have been set by an expand or by Select; otherwise folder is null and
        /// reading FullName throws.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                return folder.FullName;
            }
        }
        /// <summary>
        /// UNC whose shares ifResultTrue lists. It is set from the credentials dialog, from net use
        /// output or from the verify-access dialog.
        /// </summary>
        public static string strNewUNC { get; set; }

        /// <summary>
        /// Key for allUNCPaths; it is set to the "\\"-prefixed server name of the root node being
        /// opened.
        /// </summary>
        public static string strUserEnteredPath { get; set; }

        #endregion Properties...

        #region Tree Methods
        /// <summary>
        /// Adds one root node per entry, each with a placeholder child so the tree shows an expand
        /// glyph. GetSubDirsAndFiles clears the placeholder when it loads real children. A failure
        /// on one entry is swallowed, so the remaining entries are still added.
        /// </summary>
        public void DrawTree(List<string> nodes)
        {
            try
            {
                foreach (string tds in nodes)
                {
                    try
                    {
                        TreeNode newNode = new TreeNode(tds, 2, 2);
                        newNode.Nodes.Add("Network");
                        // The icon indexes given to the constructor are replaced here with index
                        // 0, the network drive image.
                        newNode.ImageIndex = 0;
                        newNode.SelectedImageIndex = 0;

                        // The Invoke path lets callers on a non-UI thread add nodes.
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke(
                                (System.Windows.Forms.MethodInvoker)(() =>
                                {
                                    treeView1.Nodes.Add(newNode);
                                })
                            );
                        }
                        else
                        {
                            treeView1.Nodes.Add(newNode);
                        }
                    }
                    catch { }
                }

                // No node is selected yet, so Select starts disabled.
                btnSelect.Enabled = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.DrawTree: " + ex.ToString());
            }
        }

        /// <summary>
        /// Works like DrawTree for a single server, with a "Folder" placeholder child. The Refresh
        /// sits inside each branch, so it runs on the UI thread.
        /// </summary>
        public void DrawNetworkTree(string serverName)
        {
            try
            {
                TreeNode newNode = new TreeNode(serverName);
                newNode.ImageIndex = 0;
                newNode.SelectedImageIndex = 0;
                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke(
                        (System.Windows.Forms.MethodInvoker)(() =>
                        {
                            treeView1.Nodes.Add(newNode);
                            TreeNode tds = new TreeNode("Folder");

                            newNode.Nodes.Add(tds);
                            treeView1.Refresh();
                        })
                    );
                }
                else
                {
                    treeView1.Nodes.Add(newNode);
                    TreeNode tds = new TreeNode("Folder");
                    newNode.Nodes.Add(tds);
                    treeView1.Refresh();
                }
                btnSelect.Enabled = false;
            }
            catch (Exception e) { objUtil.Write_Trace("Error in NetworkView.DrawNetworkTree: " + e.ToString()); }
        }

        /// <summary>
        /// select node and save
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // FullPath joins node texts with backslashes: root "nas01" and child "share" give
                // "nas01\share", which becomes "\\nas01\share".
                string unc_path = treeView1.SelectedNode.FullPath;
                unc_path = @"\\" + unc_path;
                // Paths over 200 characters are refused before anything is saved; expanding uses
                // the same limit.
                if (unc_path.Length > 200)
                {
                    objUtil.Write_Trace("The path is too long. The fully qualified path name is longer than 200." + "Select path: " + unc_path);
                    MessageBoxForm.Show("The path is too long.");
                    return;
                }
                // Fills usrNme and paswrd from stored entries so SaveMapDetails writes this path
                // with working credentials. If nothing matches, the values left from the last
                // expand are used.
                ReadFileMApIMDet(unc_path);
                folder = new DirectoryInfo(unc_path);

                // Writes the selection as the current "*" entry before the dialog closes with OK.
                SaveMapDetails(unc_path, usrNme, paswrd, "Network");
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.btnSelect_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// read MapIMDet for doing map agin
        /// </summary>
        public void ReadFileMApIMDet(string serverName)
        {
            // Scans MapIMDet.txt, which holds one XML item element per line, and copies the first
            // matching entry's user name and decrypted password into usrNme and paswrd. The method
            // has no catch of its own, so a matching line without a drive or unc attribute makes
            // Trim throw into the caller.
            List<string> myDomainNetShares = new List<string>();
            string tmpstr = "";

            // Current user folder name; together with sTempUserName it forms the directory of the
            // file.
            string HOMESET = Util.CurrentUser(objUtil.APPDATA_PATH);

            if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\" + "MapIMDet.txt"))
            {
                objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\", "MapIMDet.txt", ref tmpstr);
                // Splitting on both CR and LF with RemoveEmptyEntries handles CRLF line ends
                // without producing blank items.
                string[] LANDET = tmpstr.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strLine in LANDET)
                {
                    // Plain text filter: lines without the text "drive" are skipped without
                    // parsing.
                    if (strLine.Contains("drive"))
                    {
                        // Each line is parsed on its own as an XML fragment; the first Read moves
                        // to the item element so its attributes can be read.
                        XmlReader XR = XmlReader.Create(new StringReader(strLine));
                        XR.Read();
                        if (XR.GetAttribute("drive").Trim() == "*" || XR.GetAttribute("drive").Trim() == @"\")
                        {
                            // Reduces the stored unc to its host: "\\nas01\share\dir" becomes
                            // "nas01\share\dir", then "nas01", then "\\nas01".
                            string uncpath = XR.GetAttribute("unc").Trim();
                            uncpath = uncpath.Substring(2);
                            if (uncpath.Contains(@"\"))
                                uncpath = uncpath.Substring(0, uncpath.IndexOf(@"\"));

                            uncpath = @"\\" + uncpath;
                            // Host-only entries match in both directions, on whole path segments.
                            // For example, "\\nas01" matches the selected "\\nas01\share\dir" but
                            // not "\\nas012\share". The first matching line wins, and if none
                            // matches, usrNme and paswrd keep their earlier values.
                            if ((uncpath + @"\").Contains(serverName + @"\") || (serverName + @"\").Contains(uncpath + @"\"))
                            {
                                usrNme = XR.GetAttribute("username");
                                paswrd = XR.GetAttribute("password");
                                // Stored passwords are encrypted. paswrd is kept decrypted, and
                                // SaveMapDetails encrypts it again when saving.
                                paswrd = Util.DecryptPwd(paswrd);
                                break;
                            }
                        }
                        else if (XR.GetAttribute("drive").Trim() == @"\\")
                        {
                            // "\\" entries are compared on their full unc, which must contain
                            // serverName on whole path segments.
                            string uncpath = XR.GetAttribute("unc").Trim();
                            if ((uncpath + @"\").Contains(serverName + @"\"))
                            {
                                usrNme = XR.GetAttribute("username");
                                paswrd = XR.GetAttribute("password");
                                paswrd = Util.DecryptPwd(paswrd);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// expand node and show content
        /// </summary>
        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loads the node's children before the tree opens it, then cancels the expand if
            // loading failed.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // May show message boxes or a credentials dialog and wait for connection work
                // before it returns.
                GetSubDirsAndFiles(e.Node);
                this.Cursor = Cursors.Default;
                // expand is false when GetSubDirsAndFiles could not open the node. Collapsing and
                // cancelling keeps the node closed, and the flag is reset for the next expand.
                if (expand == false)
                {
                    e.Node.Collapse();
                    expand = true;
                    e.Cancel = true;
                }
                // folder tracks the last expanded node. A path over 12 characters loses everything
                // up to its first backslash, so "nas01\share\docs" becomes "share\docs". A shorter
                // path, such as a bare root "nas01", is used whole. A path over 200 characters is
                // only logged, and folder keeps its earlier value.
                if (e.Node.FullPath.Length > 200)
                {
                    objUtil.Write_Trace("Path length is too long." + e.Node.FullPath);
                }
                else if (e.Node.FullPath.Length > 12)
                    folder = new DirectoryInfo(e.Node.FullPath.Substring(e.Node.FullPath.IndexOf(@"\") + 1));
                else
                    folder = new DirectoryInfo(e.Node.FullPath);

                isExpanding = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.treeView1_BeforeExpand: " + ex.ToString());
            }
        }

        /// <summary>
        /// Holds the selected node's path, in UNC form for nodes under the My Computer network
        /// branch; AfterSelect uses it for the .img check.
        /// </summary>
        protected string FileName { get; set; }


        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Derives FileName from the selected node and decides whether Select is enabled.
            try
            {
                // Paths under the "My Computer\Network" branch, followed by three backslashes, are
                // turned into UNC form: "My Computer\Network\\\nas01\share" gives "\\nas01\share".
                if (e.Node != null && !string.IsNullOrEmpty(e.Node.FullPath) && e.Node.FullPath.Contains(@"My Computer\Network\\\"))
                {
                    string key = @"My Computer\Network\\\";
                    string rootvalue = e.Node.FullPath.Substring(e.Node.FullPath.IndexOf(key) + key.Length);
                    rootvalue = @"\\" + rootvalue.Substring(0, rootvalue.IndexOf(@"\"));

                    string newPath = @"\\" + e.Node.FullPath.Substring(e.Node.FullPath.IndexOf(key) + key.Length);
                    FileName = newPath;
                }
                else if (e.Node != null && !string.IsNullOrEmpty(e.Node.FullPath))
                {
                    FileName = e.Node.FullPath;
                }

                // In file mode only nodes whose path ends in ".img" can be chosen; getD adds such
                // file nodes only in this mode.
                if (isFileBrowse)
                {
                    if (FileName.EndsWith(".img"))
                        btnSelect.Enabled = true;
                    else
                        btnSelect.Enabled = false;
                }
                else
                {
                    // In folder mode a root node is selectable only when its text ends with
                    // Constants.VMWARE_BKP_FOLDER, while any child node is selectable.
                    if (treeView1.SelectedNode.Parent == null)
                    {
                        if (treeView1.SelectedNode.Text.EndsWith(Constants.VMWARE_BKP_FOLDER))
                            btnSelect.Enabled = true;
                        else
                            btnSelect.Enabled = false;
                    }
                    else
                        btnSelect.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.treeView1_AfterSelect: " + ex.ToString());
            }
        }
        
        /// <summary>
        /// Lets GetSubDirsAndFiles re-invoke itself on the UI thread with its object argument.
        /// </summary>
        private delegate void DataReceiveHandler1(object treenode);

        /// <summary>
        /// get sub directory and files
        /// </summary>
        private void GetSubDirsAndFiles(object treenode)
        {
            // Called from a non-UI thread, the method re-runs itself on the UI thread and returns,
            // so the body below always runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new DataReceiveHandler1(GetSubDirsAndFiles), new[] { treenode });
                return;
            }
            // Fills a node's children. For a root node it pings the host and looks for credentials
            // in MapIMDet.txt, then the vs list, then a credentials dialog; it then connects and
            // lists shares. For deeper nodes it lists the subfolders of the node's path after
            // mapping its root through allUNCPaths. Any failure that should stop the expand sets
            // expand to false.
            try
            {               
                TreeNode parent = null;

                List<string> trNodeList = new List<string>();

                // Only a TreeNode argument is handled. Anything else returns without touching
                // expand, so the expand goes ahead.
                if (treenode is TreeNode)
                {
                    parent = treenode as TreeNode;
                }
                else
                {
                    return;
                }

                // A node whose Tag is the boolean true is skipped, and its expand proceeds with
                // the children it already has.
                if (parent.Tag != null && parent.Tag is bool && (bool)parent.Tag)
                {
                    return;
                }

                // Same 200-character limit as Select; expand is cleared so BeforeExpand cancels
                // the expand.
                if (parent.FullPath.Length > 200)
                {
                    expand = false;
                    objUtil.Write_Trace("Path length is too long. The fully qualified file name must be less than 200 characters. Node: " + parent.FullPath);
                    MessageBoxForm.Show("The path is too long.");
                    return;
                }

                // Both statics are set before any branch runs; ifResultTrue adds shares under
                // currenttds.
                serverName = parent.Text;
                currenttds = parent;

                #region parent.Parent==null

                // Root nodes are servers and need a connection before their shares can be listed;
                // deeper nodes go to the else branch at the end.
                if (parent.Parent == null)
                {
                    // Root text "\\nas01\backup" gives serverName "\\nas01\backup" and
                    // originalServerName "nas01". Root text "nas01" gives "\\nas01" and "nas01".
                    // Only the bare host is pinged.
                    string originalServerName = serverName;
                    if (!serverName.StartsWith(@"\\")) 
                        serverName = @"\\" + serverName;
                    if (originalServerName.StartsWith(@"\\")) 
                        originalServerName = originalServerName.Substring(2);
                    if (originalServerName.Contains(@"\")) 
                        originalServerName = originalServerName.Substring(0, originalServerName.IndexOf(@"\"));
                    NetworkPathForBrowser OBJ_NetworkClass = new NetworkPathForBrowser();
                    // An unreachable host stops here with a message and a cancelled expand, before
                    // any credentials are requested.
                    if (!OBJ_NetworkClass.PingDrive(originalServerName))
                    {
                        MessageBoxForm.Show("Could not connect to the selected path: " + originalServerName);
                        expand = false;
                        return;
                    }
                    // validatedServers is a static list in NetworkPathForBrowser holding
                    // "\\"-prefixed server paths with known credentials. When this server is not
                    // in it, the stored file is read first to fill that list and the vs credential
                    // list.
                    if (!NetworkPathForBrowser.validatedServers.Contains(serverName))
                    {
                        string strUserName = string.Empty;
                        string strPassword = string.Empty;
                        List<string> arrlst = new List<string>();
                        string usedUNC = string.Empty;
                        string tmpstr = string.Empty;

                        string HOMESET = Util.CurrentUser(objUtil.APPDATA_PATH);
                        string MapIMDet = objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\" + "MapIMDet.txt";
                        // Entries with drive "*" or "\" are added by host only and tagged
                        // "Network". Entries with drive "\\" keep their full unc and are tagged
                        // "IP". Each line adds a vs entry even when validatedServers already holds
                        // the path.
                        if (File.Exists(MapIMDet))
                        {
                            objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\", "MapIMDet.txt", ref tmpstr);
                            string[] LANDET = tmpstr.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string strLine in LANDET)
                            {
                                if (strLine.Contains("drive"))
                                {
                                    XmlReader XR = XmlReader.Create(new StringReader(strLine));
                                    XR.Read();
                                    if (XR.GetAttribute("drive").Trim() == "*" || XR.GetAttribute("drive").Trim() == @"\")
                                    {
                                        string uncpath = XR.GetAttribute("unc").Trim();
                                        uncpath = uncpath.Substring(2);
                                        if (uncpath.Contains(@"\"))
                                            uncpath = uncpath.Substring(0, uncpath.IndexOf(@"\"));

                                        uncpath = @"\\" + uncpath;
                                        strUserName = XR.GetAttribute("username").Trim();
                                        strPassword = XR.GetAttribute("password").Trim();
                                        strPassword = Util.DecryptPwd(strPassword);
                                        if (!NetworkPathForBrowser.validatedServers.Contains(uncpath))
                                        {
                                            NetworkPathForBrowser.validatedServers.Add(uncpath);
                                        }
                                        // Each struct keeps the unc, user name, decrypted password
                                        // and drive tag; the tag becomes driveType when the entry
                                        // is matched later.
                                        NetworkPathForBrowser.validatedServersStruct tmp = new NetworkPathForBrowser.validatedServersStruct(uncpath, strUserName, strPassword, "Network");
                                        NetworkPathForBrowser.vs.Add(tmp);
                                    }
                                    else if (XR.GetAttribute("drive").Trim() == @"\\")
                                    {
                                        string uncpath = XR.GetAttribute("unc").Trim();
                                        strUserName = XR.GetAttribute("username").Trim();
                                        strPassword = XR.GetAttribute("password").Trim();
                                        strPassword = Util.DecryptPwd(strPassword);
                                        if (!NetworkPathForBrowser.validatedServers.Contains(uncpath))
                                        {
                                            NetworkPathForBrowser.validatedServers.Add(uncpath);
                                        }
                                        NetworkPathForBrowser.validatedServersStruct tmp1 = new NetworkPathForBrowser.validatedServersStruct(uncpath, strUserName, strPassword, "IP");
                                        NetworkPathForBrowser.vs.Add(tmp1);
                                    }
                                }
                            }
                        }

                        // If Not FOUND in MAPIMDET then Ask for CR & Connect
                        if (!NetworkPathForBrowser.validatedServers.Contains(serverName))
                        {
                            bool found = false;
                            #region vs list

                            foreach (NetworkPathForBrowser.validatedServersStruct st in NetworkPathForBrowser.vs)
                            {
                                string uncpath = st.UNC.Substring(2);
                                if (uncpath.Contains(@"\"))
                                {
                                    uncpath = uncpath.Substring(0, uncpath.IndexOf(@"\"));
                                }
                                uncpath = @"\\" + uncpath;
                                if (uncpath == serverName)
                                {
                                    usrNme = st.userName;
                                    paswrd = st.password;
                                    driveType = st.drive;
                                    found = true;
                                    break;
                                }
                            }

                            #endregion vs list

                            // No credentials were found anywhere, so the user is asked. Cancelling
                            // clears expand, and the node stays closed.
                            if (!found)
                            {
                                CredentialsForNetworkPath cr = new CredentialsForNetworkPath(serverName);

                                if (cr.ShowDialog() == DialogResult.OK)
                                {
                                    // BeginUpdate stops redraws while the placeholder is removed
                                    // and share nodes arrive; EndUpdate follows once the worker
                                    // ends.
                                    treeView1.BeginUpdate();
                                    #region Vs_Remove

                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(
                                            (System.Windows.Forms.MethodInvoker)(() =>
                                            {
                                                parent.Nodes.Clear();
                                            })
                                        );
                                    }
                                    else
                                    {
                                        parent.Nodes.Clear();
                                    }

                                    #endregion Vs_Remove

                                    // The worker records the dialog's new UNC and credentials and
                                    // registers the server in allUNCPaths, validatedServers,
                                    // NewUNCList and vs. It then saves the entry to MapIMDet.txt
                                    // and lists the shares with ifResultTrue, which marshals node
                                    // additions back with Invoke.
                                    Thread t = new Thread(() =>
                                    {
                                        strNewUNC = CredentialsForNetworkPath.strNewUNC;
                                        strUserEnteredPath = serverName;
                                        if (!allUNCPaths.ContainsKey(strUserEnteredPath))
                                        {
                                            allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                        }

                                        NetworkPathForBrowser.validatedServers.Add(serverName);
                                        if (!NewUNCList.Contains(strNewUNC))
                                        {
                                            NewUNCList.Add(strNewUNC);
                                        }
                                        usrNme = CredentialsForNetworkPath.strUsername;
                                        paswrd = CredentialsForNetworkPath.strPassword;

                                        NetworkPathForBrowser.validatedServersStruct tmp = new NetworkPathForBrowser.validatedServersStruct(serverName, usrNme, paswrd, "Network");
                                        SaveMapDetails(serverName, usrNme, paswrd, "Network");
                                        NetworkPathForBrowser.vs.Add(tmp);
                                        ifResultTrue();
                                    });
                                    t.Start();
                                    // The UI thread polls the worker once a second and pumps
                                    // messages with DoEvents. Without the pump, the worker's
                                    // Invoke calls in ifResultTrue would wait for a UI thread that
                                    // is itself waiting on the worker. While it pumps, other input
                                    // to the form is also processed.
                                    while (t.IsAlive)
                                    {
                                        Thread.Sleep(1000);
                                        Application.DoEvents();
                                    }
                                    treeView1.EndUpdate();
                                }
                                else
                                {
                                    expand = false;
                                }
                            }
                            else // FOUND in Server List
                            {
                                // The server was found in vs with credentials. For a non-IP path,
                                // a server already in allUNCPaths reuses its stored UNC without
                                // running net use. Otherwise CheckNetUseCommand tries to connect
                                // with usrNme and paswrd, filling usedUNC and collecting error
                                // text in arrlst.
                                if (!isIPPath)
                                {
                                    bool Commandresult = false;
                                    strUserEnteredPath = serverName;
                                    if (allUNCPaths.ContainsKey(strUserEnteredPath))
                                    {
                                        allUNCPaths.TryGetValue(strUserEnteredPath, out usedUNC);
                                        Commandresult = true;
                                    }
                                    else
                                    {
                                        Commandresult = objUtil.CheckNetUseCommand(serverName, usrNme, paswrd, ref arrlst, ref usedUNC, "");
                                    }
                                    // Connected: drop the placeholder, publish usedUNC as the UNC
                                    // to list, remember it for later expands, and list the shares
                                    // directly on this thread.
                                    if (Commandresult)
                                    {
                                        treeView1.BeginUpdate();
                                        #region ofServerFound_Command_IS_TRUE

                                        if (treeView1.InvokeRequired)
                                        {
                                            treeView1.Invoke(
                                                (System.Windows.Forms.MethodInvoker)(() =>
                                                {
                                                    parent.Nodes.Clear();
                                                })
                                            );
                                        }
                                        else
                                        {
                                            parent.Nodes.Clear();
                                        }

                                        objUtil.newPathUNC = usedUNC;
                                        strNewUNC = usedUNC;
                                        if (!NewUNCList.Contains(strNewUNC))
                                            NewUNCList.Add(strNewUNC);
                                        if (!allUNCPaths.ContainsKey(strUserEnteredPath))
                                            allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                            objUtil.Write_Trace("Connected to the server: " + serverName);
                                            ifResultTrue();
                                        treeView1.EndUpdate();

                                        #endregion ofServerFound_Command_IS_TRUE
                                    }
                                    else
                                    {
                                        // The stored credentials did not connect, so new ones are
                                        // requested.
                                        objUtil.Write_Trace("Could not connect to server: " + serverName + ". Enter credentials");
                                        CredentialsForNetworkPath cr = new CredentialsForNetworkPath(serverName);
                                        if (cr.ShowDialog() == DialogResult.OK)
                                        {
                                            treeView1.BeginUpdate();
                                            #region VS_REmove_OnFalse_SERRVER_Found

                                            if (treeView1.InvokeRequired)
                                            {
                                                treeView1.Invoke(
                                                    (System.Windows.Forms.MethodInvoker)(() =>
                                                    {
                                                        parent.Nodes.Clear();
                                                    })
                                                );
                                            }
                                            else
                                            {
                                                parent.Nodes.Clear();
                                            }

                                            #endregion VS_REmove_OnFalse_SERRVER_Found

                                            // Unlike the first-time worker, this one removes the
                                            // server from validatedServers and saves the new
                                            // credentials. It then rebuilds vs from the file with
                                            // GetFreshDetailsFromMapIm and only afterwards adds
                                            // the server back and lists its shares.
                                            Thread t = new Thread(() =>
                                            {
                                                strNewUNC = CredentialsForNetworkPath.strNewUNC;
                                                strUserEnteredPath = serverName;
                                                if(!NewUNCList.Contains(strNewUNC))
                                                {
                                                    NewUNCList.Add(strNewUNC);
                                                }
                                                if (!allUNCPaths.ContainsKey(strUserEnteredPath))
                                                {
                                                    allUNCPaths.Add(strUserEnteredPath,strNewUNC);
                                                }

                                                usrNme = CredentialsForNetworkPath.strUsername;
                                                paswrd = CredentialsForNetworkPath.strPassword;
                                                NetworkPathForBrowser.validatedServers.Remove(serverName);
                                                SaveMapDetails(serverName, usrNme, paswrd, "Network");
                                                GetFreshDetailsFromMapIm();
                                                NetworkPathForBrowser.validatedServers.Add(serverName);
                                                ifResultTrue();
                                            });
                                            t.Start();
                                            while (t.IsAlive)
                                            {
                                                Thread.Sleep(1000);
                                                Application.DoEvents();
                                            }
                                            treeView1.EndUpdate();
                                        }
                                        else
                                        {
                                            expand = false;
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // IP paths are not connected with net use; the node path is
                                    // rewritten through allUNCPaths and listed with getD.
                                    treeView1.BeginUpdate();

                                    #region VS_REmove_OnFALSE_Found_isIP

                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(
                                            (System.Windows.Forms.MethodInvoker)(() =>
                                            {
                                                parent.Nodes.Clear();
                                            })
                                        );
                                    }
                                    else
                                    {
                                        parent.Nodes.Clear();
                                    }

                                    #endregion VS_REmove_OnFALSE_Found_isIP

                                    // Resolves the node path through allUNCPaths: the whole path
                                    // is tried first, then shorter backslash-separated prefixes,
                                    // and the first key found wins.
                                    string fullpath = parent.FullPath;
                                    string rootpath = fullpath;
                                    string realroot = fullpath;
                                    string temppath = null;

                                    if (allUNCPaths.TryGetValue(rootpath, out temppath))
                                    {
                                        realroot = allUNCPaths[rootpath];
                                    }
                                    else
                                    {
                                        string uncpath = rootpath;
                                        // Each pass cuts off the last segment: "\\nas01\share"
                                        // becomes "\\nas01", then "\", then "", and the loop ends
                                        // when no backslash is left.
                                        while (uncpath.Contains(@"\"))
                                        {
                                            uncpath = uncpath.Substring(0, uncpath.LastIndexOf(@"\"));
                                            if (allUNCPaths.TryGetValue(uncpath, out temppath))
                                            {
                                                rootpath = uncpath;
                                                realroot = allUNCPaths[uncpath];
                                                break;
                                            }
                                        }
                                    }
                                    // Drops the leading "\\" from the mapped root, and getD adds
                                    // it back. Node "\\nas01" mapped to "\\host2\vol" gives
                                    // "host2\vol", then "\\host2\vol" in getD. When no key
                                    // matched, realroot is the node path itself, with the same
                                    // effect.
                                    realroot = realroot.Substring(2);

                                    fullpath = fullpath.Replace(rootpath, realroot);
                                    getD(fullpath, parent);
                                    treeView1.EndUpdate();
                                }
                            }
                        }
                        else // if connected and drive part of BriveDor MapIMEDET File & server set
                        {
                            #region GET_UNC_FROM_VS FROM LIST


                            // The file supplied credentials for this server, so they are taken
                            // from the vs entry whose UNC equals serverName exactly. If none
                            // matches, usrNme and paswrd keep their earlier values.
                            foreach (NetworkPathForBrowser.validatedServersStruct st in NetworkPathForBrowser.vs)
                            {
                                if (st.UNC == serverName)
                                {
                                    usrNme = st.userName;
                                    paswrd = st.password;
                                    driveType = st.drive;
                                    break;
                                }
                            }
                            #endregion GET_UNC_FROM_VS FROM LIST

                            // The steps below follow the branch above: reuse the allUNCPaths entry
                            // or run net use, ask again on failure, and rewrite IP paths for getD.
                            if (!isIPPath)
                            {
                                bool Commandresult = false;

                                strUserEnteredPath = serverName;
                                if (allUNCPaths.ContainsKey(strUserEnteredPath))
                                {
                                    allUNCPaths.TryGetValue(strUserEnteredPath, out usedUNC);
                                    Commandresult = true;
                                }
                                else
                                {
                                    Commandresult = objUtil.CheckNetUseCommand(serverName, usrNme, paswrd, ref arrlst, ref usedUNC, "");
                                }


                                if (Commandresult)
                                {
                                    treeView1.BeginUpdate();

                                    #region VS_REMOVE_ON_CommandResult_isTRUE
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(
                                            (System.Windows.Forms.MethodInvoker)(() =>
                                            {
                                                parent.Nodes.Clear();
                                            })
                                        );
                                    }
                                    else
                                    {
                                        parent.Nodes.Clear();
                                    }
                                    objUtil.newPathUNC = usedUNC;
                                    strNewUNC = usedUNC;
                                    if(!NewUNCList.Contains(strNewUNC))
                                        NewUNCList.Add(strNewUNC);
                                    if(!allUNCPaths.ContainsKey(strUserEnteredPath))
                                        allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                    objUtil.Write_Trace("Connected to the server: " + serverName);
                                    ifResultTrue();
                                    treeView1.EndUpdate();
                                    #endregion VS_REMOVE_ON_CommandResult_isTRUE
                                }
                                else
                                {
                                    objUtil.Write_Trace("Could not connect to server: " + serverName + ". Enter credentials");
                                    CredentialsForNetworkPath cr = new CredentialsForNetworkPath(serverName);
                                    if (cr.ShowDialog() == DialogResult.OK)
                                    {
                                        treeView1.BeginUpdate();
                                        #region VS_REAMOVE_CommandREault_is FALSE

                                        if (treeView1.InvokeRequired)
                                        {
                                            treeView1.Invoke(
                                                (System.Windows.Forms.MethodInvoker)(() =>
                                                {
                                                    parent.Nodes.Clear();
                                                })
                                            );
                                        }
                                        else
                                        {
                                            parent.Nodes.Clear();
                                        }
                                        #endregion VS_REAMOVE_CommandREault_is FALSE

                                        Thread t = new Thread(() =>
                                            {
                                                strNewUNC = CredentialsForNetworkPath.strNewUNC;
                                                strUserEnteredPath = serverName;
                                                if (!allUNCPaths.ContainsKey(strUserEnteredPath))
                                                {
                                                    allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                                }
                                                
                                                usrNme = CredentialsForNetworkPath.strUsername;
                                                paswrd = CredentialsForNetworkPath.strPassword;
                                                NetworkPathForBrowser.validatedServers.Remove(serverName);
                                                SaveMapDetails(serverName, usrNme, paswrd, "Network");
                                                GetFreshDetailsFromMapIm();
                                                NetworkPathForBrowser.validatedServers.Add(serverName);
                                                ifResultTrue();
                                            });
                                        t.Start();
                                        while (t.IsAlive)
                                        {
                                            Thread.Sleep(1000);
                                            Application.DoEvents();
                                        }
                                        treeView1.EndUpdate();
                                    }
                                    else
                                    {
                                        expand = false;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                treeView1.BeginUpdate();

                                #region VS_REMOVE_OnFALSECOnnectionResult_isIP

                                if (treeView1.InvokeRequired)
                                {
                                    treeView1.Invoke(
                                        (System.Windows.Forms.MethodInvoker)(() =>
                                        {
                                            parent.Nodes.Clear();
                                        })
                                    );
                                }
                                else
                                {
                                    parent.Nodes.Clear();
                                }

                                #endregion VS_REMOVE_OnFALSECOnnectionResult_isIP

                                string fullpath = parent.FullPath;
                                string rootpath = fullpath;
                                string realroot = fullpath;
                                string temppath = null;

                                if (allUNCPaths.TryGetValue(rootpath, out temppath))
                                {
                                    realroot = allUNCPaths[rootpath];
                                }
                                else
                                {
                                    string uncpath = rootpath;
                                    while (uncpath.Contains(@"\"))
                                    {
                                        uncpath = uncpath.Substring(0, uncpath.LastIndexOf(@"\"));
                                        if (allUNCPaths.TryGetValue(uncpath, out temppath))
                                        {
                                            rootpath = uncpath;
                                            realroot = allUNCPaths[uncpath];
                                            break;
                                        }
                                    }
                                }

                                // Unlike the IP branch above, the mapped root keeps its leading
                                // "\\" here.
                                fullpath = fullpath.Replace(rootpath, realroot);

                                getD(fullpath, parent);
                                treeView1.EndUpdate();
                            }
                        }
                    }
                    else
                    {
                        // The server was already validated before this expand, so the file is not
                        // read; credentials come from the vs entry with an exactly equal UNC.
                        string usedUNC = "";
                        List<string> arrlst = new List<string>();

                        #region GET_UNC_FROM_VS FROM LIST

                        foreach (NetworkPathForBrowser.validatedServersStruct st in NetworkPathForBrowser.vs)
                        {
                            if (st.UNC == serverName)
                            {
                                usrNme = st.userName;
                                paswrd = st.password;
                                driveType = st.drive;
                                break;
                            }
                        }

                        #endregion GET_UNC_FROM_VS FROM LIST

                        if (!isIPPath)
                        {
                            bool Commandresult = false;
                            strUserEnteredPath = serverName;
                            if (allUNCPaths.ContainsKey(strUserEnteredPath))
                            {
                                allUNCPaths.TryGetValue(strUserEnteredPath, out usedUNC);
                                Commandresult = true;
                            }
                            else
                            {
                                Commandresult = objUtil.CheckNetUseCommand(serverName, usrNme, paswrd, ref arrlst, ref usedUNC, "");
                            }

                            if (Commandresult)
                            {
                                treeView1.BeginUpdate();

                                #region VS_REMOVE_OnCommandResult_isTRUE

                                if (treeView1.InvokeRequired)
                                {
                                    treeView1.Invoke(
                                        (System.Windows.Forms.MethodInvoker)(() =>
                                        {
                                            parent.Nodes.Clear();
                                        })
                                    );
                                }
                                else
                                {
                                    parent.Nodes.Clear();
                                }
                                objUtil.newPathUNC = usedUNC;
                                strNewUNC = usedUNC;
                                if(!NewUNCList.Contains(strNewUNC))
                                    NewUNCList.Add(strNewUNC);
                                if(!allUNCPaths.ContainsKey(strUserEnteredPath))
                                    allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                objUtil.Write_Trace("Connected to the server: " + serverName);
                                // In this branch only, serverName itself is switched to the UNC
                                // that the connection step supplied, after the expanded name has
                                // been traced.
                                serverName = usedUNC;
                                ifResultTrue();
                                treeView1.EndUpdate();
                                #endregion VS_REMOVE_OnCommandResult_isTRUE
                            }
                            else
                            {
                                CredentialsForNetworkPath cr = new CredentialsForNetworkPath(serverName);
                                if (cr.ShowDialog() == DialogResult.OK)
                                {
                                    treeView1.BeginUpdate();
                                    #region VS_REMOVE_OnCommrandResult_isFALSE
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(
                                            (System.Windows.Forms.MethodInvoker)(() =>
                                            {
                                                parent.Nodes.Clear();
                                            })
                                        );
                                    }
                                    else
                                    {
                                        parent.Nodes.Clear();
                                    }
                                    #endregion VS_REMOVE_OnCommrandResult_isFALSE

                                    Thread t = new Thread(() =>
                                    {
                                        strNewUNC = CredentialsForNetworkPath.strNewUNC;
                                        strUserEnteredPath = serverName;
                                        if (!allUNCPaths.ContainsKey(strUserEnteredPath))
                                        {
                                            allUNCPaths.Add(strUserEnteredPath, strNewUNC);
                                        }
                                        
                                        usrNme = CredentialsForNetworkPath.strUsername;
                                        paswrd = CredentialsForNetworkPath.strPassword;
                                        NetworkPathForBrowser.validatedServers.Remove(serverName);
                                        SaveMapDetails(serverName, usrNme, paswrd, "Network");
                                        GetFreshDetailsFromMapIm();
                                        NetworkPathForBrowser.validatedServers.Add(serverName);
                                       ifResultTrue();
                                    });
                                    t.Start();
                                    while (t.IsAlive)
                                    {
                                        Thread.Sleep(1000);
                                        Application.DoEvents();
                                    }
                                    treeView1.EndUpdate();
                                }
                                else
                                {
                                    // Cancelled: expand is cleared, and the highest-priority error
                                    // that net use collected in arrlst is traced.
                                    expand = false;
                                    string finalError = objUtil.GetErrorByPriority(arrlst);
                                    objUtil.Write_Trace("Could not connect to the server: " + serverName);
                                    objUtil.Write_Trace("Error: " + finalError);
                                }
                            }
                        }
                        else
                        {
                            treeView1.BeginUpdate();
                            #region VS_REMOVE_OnFALSECOmmandResult_isIP

                            if (treeView1.InvokeRequired)
                            {
                                treeView1.Invoke(
                                    (System.Windows.Forms.MethodInvoker)(() =>
                                    {
                                        parent.Nodes.Clear();
                                    })
                                );
                            }
                            else
                            {
                                parent.Nodes.Clear();
                            }

                            #endregion VS_REMOVE_OnFALSECOmmandResult_isIP

                            string fullpath = parent.FullPath;
                            string rootpath = fullpath;
                            string realroot = fullpath;
                            string temppath = null;

                            if (allUNCPaths.TryGetValue(rootpath, out temppath))
                            {
                                realroot = allUNCPaths[rootpath];
                            }
                            else
                            {
                                string uncpath = rootpath;
                                while (uncpath.Contains(@"\"))
                                {
                                    uncpath = uncpath.Substring(0, uncpath.LastIndexOf(@"\"));
                                    if (allUNCPaths.TryGetValue(uncpath, out temppath))
                                    {
                                        rootpath = uncpath;
                                        realroot = allUNCPaths[uncpath];
                                        break;
                                    }
                                }
                            }

                            // When no key matched, realroot equals fullpath and Replace leaves the
                            // path unchanged.
                            fullpath = fullpath.Replace(rootpath, realroot);
                                
                            getD(fullpath, parent);
                            treeView1.EndUpdate();
                        }
                    }
                }

                #endregion parent.Parent==null
                else
                {
                    // Child nodes need no connection step, since the server was opened when its
                    // root expanded. Their placeholder is replaced by the real subfolders of the
                    // mapped path.
                    treeView1.BeginUpdate();
                    #region VS_REMOVE_ForGeT_Sub_dir_Files

                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(
                            (System.Windows.Forms.MethodInvoker)(() =>
                            {
                                parent.Nodes.Clear();
                            })
                        );
                    }
                    else
                    {
                        parent.Nodes.Clear();
                    }

                    #endregion VS_REMOVE_ForGeT_Sub_dir_Files

                    string fullpath = parent.FullPath;
                    string rootpath = fullpath;
                    string realroot = fullpath;
                    // Node paths may lack the leading "\\" that allUNCPaths keys carry, so it is
                    // added for the lookup. For node path "\\nas01\share\docs" with key "\\nas01"
                    // mapped to "\\host2\vol", the lookup tries the whole path, then
                    // "\\nas01\share", then matches "\\nas01", and the result is
                    // "\\host2\vol\share\docs".
                    if (!rootpath.StartsWith(@"\\"))
                    {
                        rootpath = @"\\" + rootpath;
                    }
                    string temppath = null;

                    if (allUNCPaths.TryGetValue(rootpath, out temppath))
                    {
                        realroot = allUNCPaths[rootpath];
                    }
                    else
                    {
                        string uncpath = rootpath;
                        while (uncpath.Contains(@"\"))
                        {
                            uncpath = uncpath.Substring(0, uncpath.LastIndexOf(@"\"));
                            if (allUNCPaths.TryGetValue(uncpath, out temppath))
                            {
                                rootpath = uncpath;
                                realroot = allUNCPaths[uncpath];
                                break;
                            }
                        }
                    }

                    fullpath = fullpath.Replace(rootpath, realroot);
                
                   getD(fullpath, parent);
                    treeView1.EndUpdate();
                }

            }
            catch(Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.GetSubDirsAndFiles: " + ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds vs from MapIMDet.txt. Only "*" and "\" entries are loaded, each reduced to its
        /// host and tagged "Network"; "\\" entries are not reloaded here. This method only adds to
        /// validatedServers and never removes from it.
        /// </summary>
        public void GetFreshDetailsFromMapIm()
        {
            try
            {               
                // vs is cleared before reading, so a failure part way leaves it with only the
                // entries loaded so far.
                NetworkPathForBrowser.vs.Clear();
                string strUserName = string.Empty;
                string strPassword = string.Empty;
                string tmpstr = string.Empty;
                string HOMESET = Util.CurrentUser(objUtil.APPDATA_PATH);
                string MapIMDet = objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\" + "MapIMDet.txt";

                if (File.Exists(MapIMDet))
                {
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\", "MapIMDet.txt", ref tmpstr);
                }
                // If the file is missing, tmpstr stays empty and the loop does nothing, leaving vs
                // empty.
                string[] LANDET = tmpstr.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strLine in LANDET)
                {
                    if (strLine.Contains("drive"))
                    {
                        XmlReader XR = XmlReader.Create(new StringReader(strLine));
                        XR.Read();
                        if (XR.GetAttribute("drive").Trim() == "*" || XR.GetAttribute("drive").Trim() == @"\")
                        {
                            string uncpath = XR.GetAttribute("unc").Trim();
                            uncpath = uncpath.Substring(2);
                            if (uncpath.Contains(@"\"))
                                uncpath = uncpath.Substring(0, uncpath.IndexOf(@"\"));

                            uncpath = @"\\" + uncpath;
                            strUserName = XR.GetAttribute("username").Trim();
                            strPassword = XR.GetAttribute("password").Trim();
                            strPassword = Util.DecryptPwd(strPassword);
                            if(!NetworkPathForBrowser.validatedServers.Contains(uncpath))
                            {
                                NetworkPathForBrowser.validatedServers.Add(uncpath);
                            }

                            NetworkPathForBrowser.validatedServersStruct tmp = new NetworkPathForBrowser.validatedServersStruct(uncpath, strUserName, strPassword, "Network");
                            NetworkPathForBrowser.vs.Add(tmp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.GetFreshDetailsFromMapIm: " + ex.ToString());
            }
        }

        /// <summary>
        /// save map details
        /// </summary>
        private void SaveMapDetails(string serverName, string strUsername, string strPassword, string driveType)
        {
            // Rewrites MapIMDet.txt with serverName as the first entry, marked currentuse="1".
            // Other "*" entries are rewritten with currentuse="0", and the old entry for the same
            // unc is dropped. Non-"*" entries and unreadable lines are kept unchanged, and lines
            // without "drive" are dropped.
            objUtil.Write_Trace("Saving Map Drive Details");
            string newTxt = string.Empty;
            string MapIMDetpath = string.Empty;

            string ReadText = string.Empty;
            string HOMESET = Util.CurrentUser(objUtil.APPDATA_PATH);
            try
            {
                // Image file paths are not saved as map entries.
                if (serverName.EndsWith(".img"))
                {
                    return;
                }
                // The file stores only the encrypted password; readers decrypt it with
                // Util.DecryptPwd.
                strPassword = Util.EncryptPwd(strPassword);
                newTxt = @"<item drive=""*"" unc=""" + serverName + @""" username=""" + strUsername + @""" password=""" + strPassword + @""" currentuse=""1""/>";
                // The ampersand must be escaped first. Otherwise the ampersand inside the "&apos;"
                // added on the next line would be escaped a second time.
                newTxt = newTxt.Replace("&", "&amp;");
                newTxt = newTxt.Replace("'", "&apos;");
                string currentTXT = newTxt;
                MapIMDetpath = objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\" + "MapIMDet.txt";

                // The old content is read into memory and the file is deleted, so the append below
                // starts a new file.
                if (File.Exists(MapIMDetpath))
                {
                    objUtil.Write_Trace("NetworkView.SaveMapDetails: Deleting file " + MapIMDetpath);
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\", "MapIMDet.txt", ref ReadText);

                    Util.DeleteFileEx(MapIMDetpath);
                }
                string[] LANDET = ReadText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strLine in LANDET)
                {
                    if (strLine.Contains("drive"))
                    {
                        try
                        {
                            XmlReader XR = XmlReader.Create(new StringReader(strLine));
                            XR.Read();

                            // Entries whose drive is not "*" are copied line for line.
                            if(XR.GetAttribute("drive").Trim() != "*")
                            {
                                currentTXT = currentTXT + Environment.NewLine + strLine;
                            }
                            else
                            {
                                // A "*" entry with the same unc as the new one is left out, since
                                // the new line replaces it. Saving "\\nas01" over "*" entries for
                                // "\\nas01" and "\\nas02" gives the new "\\nas01" line, then
                                // "\\nas02" with currentuse="0".
                                if (XR.GetAttribute("unc").Trim() != serverName)
                                {                              
                                    // The reader returns attribute values unescaped, so the
                                    // rebuilt line is escaped again the same way; the password is
                                    // copied in its stored encrypted form.
                                    string temp = @"<item drive=""" + XR.GetAttribute("drive").Trim() + @""" unc=""" + XR.GetAttribute("unc").Trim() + @""" username=""" + XR.GetAttribute("username").Trim() + @""" password=""" + XR.GetAttribute("password").Trim() + @""" currentuse=""0""/>";
                                    temp = temp.Replace("&", "&amp;");
                                    temp = temp.Replace("'", "&apos;");

                                    currentTXT = currentTXT + Environment.NewLine + temp;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A line that cannot be read is kept as it was.
                            objUtil.Write_Trace("Error in NetworkView.SaveMapDetails: " + ex.ToString());
                            currentTXT = currentTXT + Environment.NewLine + strLine;
                        }
                    }                    
                }
                // Written as UTF-16 through Encoding.Unicode. After the delete above, the append
                // produces a file holding currentTXT.
                objUtil.WriteFile_Append(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sTempUserName + @"\" + HOMESET + @"\", "MapIMDet.txt", currentTXT, Encoding.Unicode);

                objUtil.Write_Trace("NetworkView.SaveMapDetails: Details saved to file " + MapIMDetpath);
            }
            catch (Exception ex) 
            {
                objUtil.Write_Trace("Error in NetworkView.SaveMapDetails: " + ex.ToString());
            }
        }

        /// <summary>
        /// Lists the shares of strNewUNC and adds each one as a folder node under currenttds. The
        /// first two characters are removed before EnumNetShares, so "\\nas01" is passed as
        /// "nas01". The method runs on a worker thread or on the UI thread, hence the Invoke check
        /// for each node.
        /// </summary>
        public void ifResultTrue()
        {
            try
            {
                string strnewUNC = strNewUNC.Substring(2);
                NetworkPathForBrowser nws = new NetworkPathForBrowser();
                List<string> myDomainNetShares = nws.EnumNetShares(strnewUNC);
                foreach (string sitem in myDomainNetShares)
                {
                    // DirectoryInfo.Name keeps the last path segment of each returned entry as the
                    // node text.
                    DirectoryInfo tds = new DirectoryInfo(sitem);                    

                    TreeNode newNode = new TreeNode(tds.Name, 3, 3);
                    newNode.ImageIndex = 1;
                    newNode.SelectedImageIndex = 1;
                    // Placeholder child, so the share shows an expand glyph; it is replaced when
                    // the share is expanded.
                    newNode.Nodes.Add("Folder");

                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(
                            (System.Windows.Forms.MethodInvoker)(() =>
                            {
                                currenttds.Nodes.Add(newNode);
                            })
                        );
                    }
                    else
                    {
                        currenttds.Nodes.Add(newNode);
                    }
                }
            }
            catch (Exception e) { objUtil.Write_Trace("Error in NetworkView.ifResultTrue: " + e.ToString()); }
        }

        /// <summary>
        /// The caller has already cleared tds. Adds a folder node with a placeholder child for each
        /// top-level subfolder of servername, and in file mode a leaf node for each *.img file.
        /// Adds a "\\" prefix when it is missing. Errors such as an unreachable path are traced,
        /// and the node keeps whatever was added before the failure.
        /// </summary>
        public void getD(string servername, TreeNode tds)
        {
            List<string> trNodeList = new List<string>();

            DirectoryInfo dir1 = new DirectoryInfo(servername);

            if (!servername.StartsWith(@"\\")) servername = @"\\" + servername;
            try
            {
                string[] fileEntries = Directory.GetDirectories(servername, "*", SearchOption.TopDirectoryOnly);

                foreach (string fileName in fileEntries)
                {
                    // tempName is the entry name relative to the listed folder.
                    // "\\nas01\share\$RECYCLE.BIN" under "\\nas01\share" gives "$RECYCLE.BIN",
                    // which matches case-insensitively and is skipped.
                    string tempName = fileName.Substring(servername.Length).TrimStart('\\');

                    if (string.Compare("$Recycle.Bin", tempName, StringComparison.OrdinalIgnoreCase) != 0)
                        trNodeList.Add(fileName);
                }
                foreach (string brow in trNodeList)
                {
                    DirectoryInfo tds1 = new DirectoryInfo(brow);                    

                    TreeNode newNode = new TreeNode(tds1.Name, 3, 3);
                    newNode.ImageIndex = 1;
                    newNode.SelectedImageIndex = 1;
                    newNode.Nodes.Add("Folder");

                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(
                            (System.Windows.Forms.MethodInvoker)(() =>
                            {
                                tds.Nodes.Add(newNode);
                            })
                        );
                    }
                    else
                    {
                        tds.Nodes.Add(newNode);
                    }
                }
                if (isFileBrowse)
                {
                    // .img files get image 2 and no placeholder child, so they show no expand
                    // glyph, and AfterSelect accepts them in file mode.
                    string[] files = Directory.GetFiles(servername, "*.img", SearchOption.TopDirectoryOnly);
                    foreach (string fileName in files)
                    {
                        FileInfo finfo = new FileInfo(fileName);
                        TreeNode newNode = new TreeNode(finfo.Name, 4, 4);
                        newNode.ImageIndex = 2;
                        newNode.SelectedImageIndex = 2;
                       
                        if (treeView1.InvokeRequired)
                        {
                            treeView1.Invoke(
                                (System.Windows.Forms.MethodInvoker)(() =>
                                {
                                    tds.Nodes.Add(newNode);
                                })
                            );
                        }
                        else
                        {
                            tds.Nodes.Add(newNode);
                        }
                    }
                }
            }
            catch (Exception ex) { objUtil.Write_Trace("Error in NetworkView.getD: " + ex.ToString()); }
        }
        #endregion Tree Methods

        #region Control Event Methods
        /// <summary>
        /// close form
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult, so ShowDialog returns Cancel.
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.pic_Close_Click: " + ex.ToString());
            }            
        }

        /// <summary>
        /// drag and drop window
        /// </summary>
        private void NetworkView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing mouse capture first lets the sent caption click start a window move,
                // so the form can be dragged from any point of its background.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkView.pic_Close_Click: " + ex.ToString());
            }
        } 
        #endregion Control Event Methods

        #region  Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        // Required by the Windows Form Designer
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as the image list and tooltip, then the form
            // itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkView));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelect = new UserControls.CustomButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblTitleMessage = new System.Windows.Forms.Label();
            this.fpnl_VerifyAccess = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabelEdit = new System.Windows.Forms.LinkLabel();
            this.pictVerifyNetworkBackup = new System.Windows.Forms.PictureBox();
            this.tooltipLocalBkp = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.fpnl_VerifyAccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkBackup)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(21, 72);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(433, 390);
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idewin_ico_netdrive.bmp");
            this.imageList1.Images.SetKeyName(1, "Folder.bmp");
            this.imageList1.Images.SetKeyName(2, "Leaf.bmp");
            // 
            // btnSelect
            // 
            this.btnSelect.AutoSize = true;
            this.btnSelect.BackColor = System.Drawing.Color.Transparent;
            this.btnSelect.BorderThicknes = 0;
            this.btnSelect.CornerRadius.All = 4;
            this.btnSelect.CornerRadius.BottomLeft = 4;
            this.btnSelect.CornerRadius.BottomRight = 4;
            this.btnSelect.CornerRadius.TopLeft = 4;
            this.btnSelect.CornerRadius.TopRight = 4;
            this.btnSelect.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnSelect.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSelect.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.EndPoint1 = 0;
            this.btnSelect.CustomStyle.EndPoint2 = 0;
            this.btnSelect.CustomStyle.HasMultiColor = false;
            this.btnSelect.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSelect.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnSelect.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSelect.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSelect.ForeColor = System.Drawing.Color.White;
            this.btnSelect.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSelect.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSelect.ImageStyle.ShowImage = false;
            this.btnSelect.Location = new System.Drawing.Point(380, 468);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(76, 29);
            this.btnSelect.TabIndex = 121;
            this.btnSelect.Text = "&Select";
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitle.Location = new System.Drawing.Point(21, 23);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(159, 21);
            this.lblTitle.TabIndex = 122;
            this.lblTitle.Text = "Network Computer";
            // 
            // pic_Close
            // 
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(450, 23);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 123;
            this.pic_Close.TabStop = false;
            this.pic_Close.Visible = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // lblTitleMessage
            // 
            this.lblTitleMessage.AutoSize = true;
            this.lblTitleMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleMessage.Location = new System.Drawing.Point(22, 54);
            this.lblTitleMessage.Name = "lblTitleMessage";
            this.lblTitleMessage.Size = new System.Drawing.Size(165, 15);
            this.lblTitleMessage.TabIndex = 124;
            this.lblTitleMessage.Text = "Select VMware Backup folder";
            this.lblTitleMessage.Visible = false;
            // 
            // fpnl_VerifyAccess
            // 
            this.fpnl_VerifyAccess.AutoSize = true;
            this.fpnl_VerifyAccess.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnl_VerifyAccess.Controls.Add(this.linkLabelEdit);
            this.fpnl_VerifyAccess.Controls.Add(this.pictVerifyNetworkBackup);
            this.fpnl_VerifyAccess.Location = new System.Drawing.Point(18, 474);
            this.fpnl_VerifyAccess.Name = "fpnl_VerifyAccess";
            this.fpnl_VerifyAccess.Size = new System.Drawing.Size(278, 15);
            this.fpnl_VerifyAccess.TabIndex = 166;
            this.fpnl_VerifyAccess.Visible = false;
            // 
            // linkLabelEdit
            // 
            this.linkLabelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelEdit.AutoSize = true;
            this.linkLabelEdit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabelEdit.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelEdit.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(139)))), ((int)(((byte)(199)))));
            this.linkLabelEdit.Location = new System.Drawing.Point(0, 0);
            this.linkLabelEdit.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabelEdit.Name = "linkLabelEdit";
            this.linkLabelEdit.Size = new System.Drawing.Size(260, 15);
            this.linkLabelEdit.TabIndex = 163;
            this.linkLabelEdit.TabStop = true;
            this.linkLabelEdit.Text = "Verify access to network location for backup";
            this.linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEdit_LinkClicked);
            // 
            // pictVerifyNetworkBackup
            // 
            this.pictVerifyNetworkBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictVerifyNetworkBackup.BackColor = System.Drawing.Color.Transparent;
            this.pictVerifyNetworkBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictVerifyNetworkBackup.Image = ((System.Drawing.Image)(resources.GetObject("pictVerifyNetworkBackup.Image")));
            this.pictVerifyNetworkBackup.Location = new System.Drawing.Point(265, 2);
            this.pictVerifyNetworkBackup.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pictVerifyNetworkBackup.Name = "pictVerifyNetworkBackup";
            this.pictVerifyNetworkBackup.Size = new System.Drawing.Size(13, 13);
            this.pictVerifyNetworkBackup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVerifyNetworkBackup.TabIndex = 164;
            this.pictVerifyNetworkBackup.TabStop = false;
            this.pictVerifyNetworkBackup.Click += new System.EventHandler(this.pictVerifyNetworkBackup_Click);
            this.pictVerifyNetworkBackup.MouseHover += new System.EventHandler(this.pictVerifyNetworkBackup_MouseHover);
            // 
            // tooltipLocalBkp
            // 
            this.tooltipLocalBkp.AutomaticDelay = 3000;
            this.tooltipLocalBkp.AutoPopDelay = 30000;
            this.tooltipLocalBkp.InitialDelay = 200;
            this.tooltipLocalBkp.IsBalloon = true;
            this.tooltipLocalBkp.ReshowDelay = 200;
            this.tooltipLocalBkp.ShowAlways = true;
            // 
            // NetworkView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(481, 507);
            this.Controls.Add(this.fpnl_VerifyAccess);
            this.Controls.Add(this.lblTitleMessage);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.treeView1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkView";
            this.Text = "BriveDor";
            this.Load += new System.EventHandler(this.NetworkView_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NetworkView_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.fpnl_VerifyAccess.ResumeLayout(false);
            this.fpnl_VerifyAccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkBackup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        

        #region Dll Entry points

        /// <summary>
        /// Win32 imports used only for dragging the form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true)]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        #endregion Dll Entry points

        /// <summary>
        /// Runs when the form loads, after the constructor and any property assignments made before
        /// it is shown.
        /// </summary>
        private void NetworkView_Load(object sender, EventArgs e)
        {
            try
            {
                // Layout changes only when a title message is given: the label goes 20 px under
                // the title, the tree 10 px under the label, and the tree height follows the
                // Select button's top.
                if (!string.IsNullOrEmpty(TitleMessage))
                {
                    lblTitleMessage.Text = TitleMessage;
                    lblTitleMessage.Show();

                    lblTitleMessage.Location = new System.Drawing.Point(lblTitle.Left + 1, lblTitle.Bottom + 20);
                    treeView1.Location = new System.Drawing.Point(lblTitleMessage.Left + 1, lblTitleMessage.Bottom + 10);
                    treeView1.Height = btnSelect.Top - 100;
                }

                // Applies the constructor flag and clears any result left from an earlier showing
                // of this instance.
                fpnl_VerifyAccess.Visible = ShowVerifyAccessNetwork;
                FromVerifyAccessNetwork = false;
            }
            catch
            { }
        }

        /// <summary>
        /// Opens NetworkPathForBrowser for a manually entered UNC and credentials. On OK, its
        /// static results are copied to this form's VerifyAccess properties and strNewUNC, and this
        /// dialog closes with OK and FromVerifyAccessNetwork true. Otherwise the flag is cleared
        /// and this dialog stays open. Errors are shown to the user.
        /// </summary>
        private void linkLabelEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                NetworkPathForBrowser netBrowser = new NetworkPathForBrowser();
                if (netBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    strUsernameVerifyAccess = NetworkPathForBrowser.strUsername;
                    strPasswordVerifyAccess = NetworkPathForBrowser.strPassword;
                    serverNameVerifyAccess = NetworkPathForBrowser.serverName;
                    sUserEnteredUNCVerifyAccess = NetworkPathForBrowser.sUserEnteredUNC;
                    
                    strNewUNC = strNewUNCVerifyAccess = NetworkPathForBrowser.strNewUNC;
                    NewUNCList.Add(strNewUNC);
                    FromVerifyAccessNetwork = true;
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
                else
                    FromVerifyAccessNetwork = false;
            }
            catch (Exception ex)
            {
                MessageBoxForm.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets the help text on the icon; the ToolTip shows it on later hovers.
        /// </summary>
        private void pictVerifyNetworkBackup_Click(object sender, EventArgs e)
        {
            try
            {
                tooltipLocalBkp.SetToolTip(pictVerifyNetworkBackup, "Enter NAS/Network UNC path (\"\\\\IP Address or Computer name\\dir\") \nusername and password for the selected backup location");
            }
            catch
            { }
        }

        /// <summary>
        /// Sets the same text on hover, so the tip is ready without a click.
        /// </summary>
        private void pictVerifyNetworkBackup_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pictVerifyNetworkBackup_Click(null, null);
            }
            catch
            { }
        }
    }
}
