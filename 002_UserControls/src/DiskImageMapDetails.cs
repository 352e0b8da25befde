/*
 * Collects credentials for mapping a network drive and waits for the outcome of that mapping. The
 * drive letter and UNC path are shown read-only; on load, credentials saved for the same drive
 * letter are looked up in two sources and, if found, used at once. ExecuteNetUseCommands starts
 * the wait. The outcome then arrives either as a status file that a timer polls or as an
 * AdvanceBackupResponse TCP message, and both feed HandleNetUseCommandResponse. On success, that
 * method saves the drive entry to MapIMDet.txt and closes with DialogResult.OK. StopServicePolling
 * is raised with "1" when a wait starts and with "0" on each poll or response.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using IDComponent.Utility;
using IDComponent.TCP;
using System.Runtime.InteropServices;
using IDComponent.AppResource;
using System.Xml;
using System.Text;

namespace UserControls
{   
    public partial class DiskImageMapDetails : Form
    {
        [DllImport( "user32.dll" )]
        public static extern int SendMessage( IntPtr hWnd, int Msg, int wParam, int lParam );
        [DllImport( "user32.dll" )]
        public static extern bool ReleaseCapture();

        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Letter without a colon: the second lookup in Load appends ":" to compare it with entries
        /// such as "Z:".
        /// </summary>
        public string MapDriveLetter { get; set; }
        /// <summary>
        /// Set by the constructor, escaped in place by SaveMapDriveDetails, then replaced with the
        /// UNC path from a successful response.
        /// </summary>
        public string UNCPath { get; set; }
        /// <summary>
        /// Filled from saved data or from the trimmed text box. After a successful save it keeps
        /// the XML-escaped form SaveMapDriveDetails gives it.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool bDiskImageRestore { get; set; }

        /// <summary>
        /// The argument string is "1" when a wait starts and "0" on every timer tick and every
        /// AdvanceBackupResponse, so subscribers can get "0" several times per attempt.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        string IBCOMMON = string.Empty;
        Util objUtil = null;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string sAppUserName = string.Empty;
       /// <summary>
       /// Built at the end of the constructor, because it needs sAppUserName, which is read from
       /// the user profile there.
       /// </summary>
       string NetUseCommandStatusFilePath =string.Empty;
        public DiskImageMapDetails( string sDriveLetter, string sUNCPath )
        {
            MapDriveLetter = sDriveLetter;
            UNCPath = sUNCPath;
            // The Util instance is needed first: its APPDATA_PATH and ReadUserProfile supply the
            // user name that the status-file path depends on.
            objUtil = new Util( Util.GetLocalPath(), Application.StartupPath );
            IBCOMMON = ResourceDictionary.Resources.GetResource( "IBCOMMON" );
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource( "IBWINIDRIVEINI" );
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource( "ELMERAIDRIVE" );
            objUtil.ReadUserProfile( objUtil.APPDATA_PATH + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sAppUserName );
            // The singleton holds a reference to this form until the handler is removed. That
            // happens on success, through the close button and when the form closes.
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler( Instance_MessageReceived );
            InitializeComponent();
            //timer to monitor the NETUSE COMMAND invoked through AdvanceBackup
            NetUseCommandStatusTimer = new System.Windows.Forms.Timer();
            // Polls every 7 seconds once enabled. The first check comes 7 seconds after
            // ExecuteNetUseCommands enables it, and nothing else turns it on.
            NetUseCommandStatusTimer.Interval = 7000;
            NetUseCommandStatusTimer.Enabled = false;
            NetUseCommandStatusTimer.Tick += new EventHandler( NetUseCommandStatusTimer_Tick );

            NetUseCommandStatusFilePath = objUtil.APPDATA_PATH + IBCOMMON + @"\" + sAppUserName + @"\" + "NetUseCommandStatus.txt";
        }
        /// <summary>
        /// This function is used to check the NetUseCommandStatus
        /// for net use command connection points.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NetUseCommandStatusTimer_Tick( object sender, EventArgs e )
        {
            try
            {
                // Raised on every tick, even when the status file does not exist yet.
                if( StopServicePolling != null )
                    StopServicePolling( this, new Util.StatusEventArgs( "0" ) );

                if( File.Exists( NetUseCommandStatusFilePath ) )
                {
                    // The timer is stopped before parsing. HandleNetUseCommandResponse calls
                    // Application.DoEvents, which could otherwise let another tick run the same
                    // result a second time.
                    NetUseCommandStatusTimer.Stop();
                    NetUseCommandStatusTimer.Enabled = false;
                    bool IsSuccess;
                    string ErrorMessage;
                    string uncPath = string.Empty;

                    //parse the response from NetUseCommandStatus.txt file, and delete the file.
                    ParseNetUseCommandResponse( out IsSuccess, out ErrorMessage, out uncPath );
                    //handle the response.
                    HandleNetUseCommandResponse( IsSuccess, ErrorMessage, uncPath );
                }
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
          }
        /// <summary>
        /// This function is used to parse the NetUseCommandStatus.txt file, Once done with the parsing it is Deleted.
        /// </summary>
        /// <param name="IsSuccess"></param>
        /// <param name="ErrorMessage"></param>
        /// <param name="uncPath"></param>
        private void ParseNetUseCommandResponse( out bool IsSuccess, out string ErrorMessage, out string uncPath )
        {
            // These defaults are what the caller gets if reading or splitting fails. An unreadable
            // file therefore counts as a failure with an empty message, and
            // HandleNetUseCommandResponse shows an empty error label.
            IsSuccess = false;
            ErrorMessage = string.Empty;
            uncPath = string.Empty;

            try
            {   // "1::" + UNC Path.
                // "0::" + error.
                string fileContents = File.ReadAllText( NetUseCommandStatusFilePath ).Trim();
                // Example: "1::\\srv\share" splits to ["1", "\\srv\share"], and "0::Access denied"
                // gives an error text. Only the second piece is used, so "0::a::b" yields "a". An
                // empty file gives an empty array, so arrResponse[0] throws into the catch.
                string[] arrResponse = fileContents.Split( new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries );
                //"1" means success "0" means failure.
                if( arrResponse[0] == "1" )
                {
                    // IsSuccess is set before arrResponse[1] is read. A file holding only "1"
                    // therefore returns success with an empty uncPath, which
                    // HandleNetUseCommandResponse treats as nothing to save.
                    IsSuccess = true;
                    uncPath = arrResponse[1];
                }
                else
                {
                    IsSuccess = false;
                    ErrorMessage = arrResponse[1];
                }
                // The file is deleted only after a complete parse; if parsing throws, the file
                // remains until ExecuteNetUseCommands deletes it before the next attempt.
                objUtil.Write_Trace( "DiskImageMapDetails.ParseNetUseCommandResponse: contents of file " + NetUseCommandStatusFilePath+ " :" + fileContents );

                //delete the file if it exists.
                Util.DeleteFileEx( NetUseCommandStatusFilePath );
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
        }
        /// <summary>
        /// Handle the event raised by TCPClientWrapper when a
        /// TCP message is received from Main UI
        /// This function is used to check the status
        /// whether it is success or failure and act accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        private void Instance_MessageReceived( object sender, TCPMessage message )
        {
            try
            {
                // The TCP event can be raised on a non-UI thread. Invoke runs this same method
                // again synchronously on the form's thread, where InvokeRequired is false.
                if( InvokeRequired )
                {
                    Invoke( new MessageReceivedEventHandler( Instance_MessageReceived ), new object[] { sender, message } );
                }
                else
                {
                    if( message is AdvanceBackupResponse )
                    {
                        // Raised for every AdvanceBackupResponse, before the command type is
                        // checked.
                        if( StopServicePolling != null )
                            StopServicePolling( this, new Util.StatusEventArgs( "0" ) );
                        AdvanceBackupResponse advBackupResponse = message as AdvanceBackupResponse;
                        switch( advBackupResponse.CommandType )
                        {
                            #region netUse Command Response.
                            //Net use Comamnd Response.
                            case AdvanceCommands.NetUseCommand:
                                // Stopping the file poll here keeps a status file written for the
                                // same attempt from being handled a second time.
                                NetUseCommandStatusTimer.Stop();
                                NetUseCommandStatusTimer.Enabled = false;
                                // Convert.ToString turns a null Response into an empty string,
                                // which makes a success report skip the save and leave the form
                                // open.
                                HandleNetUseCommandResponse( advBackupResponse.IsSuccess, advBackupResponse.ErrorMessage, Convert.ToString( advBackupResponse.Response ) );
                                break;
                            #endregion
                        }
                    }
                }
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
        }
        /// <summary>
        ///  This method is used to handle the response sent from
        ///  the backup process for NetUseCommand
        /// </summary>
        /// <param name="IsSuccess">TRUE if operation is success</param>
        /// <param name="ErrorMessage">Error Message in case of failure</param>
        /// <param name="uncPath">The Full UNC path.</param>
        private void HandleNetUseCommandResponse( bool IsSuccess, string ErrorMessage, string uncPath )
        {
            try
            {
                objUtil.Write_Trace( "Received AdvanceBackupResponse for NetUseCommand TCP message." );
                // Inputs are re-enabled for both outcomes, so the user can retry after a failure.
                txtMapUserName.Enabled = true;
                txtMapPassword.Enabled = true;
                btnAuthenticate.Enabled = true;
                pic_Close.Enabled = true;
                flowPanelConnecting.Visible = false;
                if( !IsSuccess )
                {
                    // A failure whose message contains this cancellation text re-enables the
                    // inputs but shows no error.
                    if( !ErrorMessage.Contains( "Operation Cancelled by User. Form was closed while operation was in progress." ) )
                    {
                        Thread.Sleep( 100 );
                        // Pending window messages are processed before the label changes; this can
                        // run other queued handlers on the UI thread.
                        Application.DoEvents();
                        lblErrorMsg.Text = ErrorMessage;
                        lblErrorMsg.Visible = true;
                        // The label starts at y 269 and wraps at 285 px wide. A one-line message
                        // 15 px high gives 269 + 15 + 20 = 304, so the form can shrink below its
                        // designed 328 or grow for longer messages; btnAuthenticate_Click restores
                        // 328.
                        this.Height = lblErrorMsg.Bottom + 20;
                        this.Invalidate();
                    }
                    return;
                }
                if( !string.IsNullOrEmpty( uncPath ) )
                {
                    // The save runs while UNCPath still holds the path given to the constructor,
                    // so the stored entry uses that path, not the one in the response.
                    SaveMapDriveDetails();
                    UNCPath = uncPath;
                    // Blocks the UI thread for 2 seconds. Setting DialogResult then closes the
                    // form when it is shown modally.
                    Thread.Sleep( 2000 );
                    DialogResult = DialogResult.OK;
                    // Removing the handler again in OnFormClosed is harmless: removing a delegate
                    // that is not subscribed changes nothing.
                    TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler( Instance_MessageReceived );
                }                
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
        }
        /// <summary>
        /// Fills in the drive details and connects with saved credentials if found
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DiskImageMapDetails_Load( object sender, EventArgs e )
        {
            try
            {
                txtDriveLetter.Text = MapDriveLetter;
                txtMapPassword.UseSystemPasswordChar = true;
                txtMapUserName.Focus();
                // MapTrmn.txt is written only by the close button, so clearing it here means its
                // presence reflects this form's close.
                Util.DeleteFileEx( objUtil.APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt");
                bool bGetMapInfoFirst = false;
                bool bGetMapInfoSecond = false;
                // First source. The drive letter must match exactly, case included, while the UNC
                // comparison below ignores case.
                MapDriveUNCInfo oMapInfo = objUtil.ReadMapInformation( MapDriveLetter, string.Empty );
                if( oMapInfo != null && !string.IsNullOrEmpty( oMapInfo.DriveLetter ) )
                {
                    if( MapDriveLetter.Equals( oMapInfo.DriveLetter ) )
                    {
                        // Set whenever the letter matches, even without stored credentials. In
                        // that case the second source is not searched and the user must type the
                        // credentials.
                        bGetMapInfoFirst = true;
                        // When the saved path equals the given one ignoring case, the saved
                        // spelling is shown; otherwise the constructor's path is shown.
                        if( UNCPath.ToLower() == oMapInfo.UNCPath.ToLower() )
                        {
                            txtUNCPath.Text = oMapInfo.UNCPath;
                        }
                        else
                        {
                            txtUNCPath.Text = UNCPath;
                        }
                        if( !string.IsNullOrEmpty( oMapInfo.UserName ) && !string.IsNullOrEmpty( oMapInfo.Password ) )
                        {
                            txtMapUserName.Text = UserName = oMapInfo.UserName;
                            txtMapPassword.Text = Password = oMapInfo.Password;
                            // With both user name and password stored, the wait starts at once
                            // without the user pressing Authenticate.
                            ExecuteNetUseCommands();
                            objUtil.Write_Trace( "[DiskImageMapDetails_Load] : Found map data in first file." );
                        }
                    }
                }
                if( !bGetMapInfoFirst )
                {
                    objUtil.Write_Trace( "[DiskImageMapDetails_Load] : Did not find map data in First file. Trying in second file." );
                    // Second source, searched only when the first had no entry for this letter.
                    // Only the first entry whose LocalPath equals, say, "Z:" is used, because of
                    // the break.
                    List<MapDetails> lstMapDrive = objUtil.GetMapDriveDetails();
                    foreach( MapDetails oMap in lstMapDrive )
                    {
                        string sLocalPath = MapDriveLetter + ":";
                        if( sLocalPath.Equals( oMap.LocalPath ) )
                        {
                            bGetMapInfoSecond = true;
                            if( UNCPath.ToLower() == oMap.RemotePath.ToLower() )
                            {
                                txtUNCPath.Text = oMap.RemotePath;
                            }
                            else
                            {
                                txtUNCPath.Text = UNCPath;
                            }
                            if( !string.IsNullOrEmpty( oMap.UserName ) && !string.IsNullOrEmpty( oMap.Password ) )
                            {
                                txtMapUserName.Text = UserName = oMap.UserName;
                                txtMapPassword.Text = Password = oMap.Password;
                                ExecuteNetUseCommands();
                                objUtil.Write_Trace( "[DiskImageMapDetails_Load] : Found map data in second file." );
                            }
                            break;
                        }
                    }
                }
                // Neither source matched, or a lookup threw before filling the box, so the path
                // from the constructor is shown.
                if( string.IsNullOrEmpty( txtUNCPath.Text ) )
                {
                    txtUNCPath.Text = UNCPath;
                }
            }
            catch( Exception ex )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( ex ) );
            }
        }
        /// <summary>
        /// Draws a filled rectangle with rounded corners
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="Bounds"></param>
        /// <param name="CornerRadius"></param>
        /// <param name="DrawPen"></param>
        /// <param name="FillColor"></param>
        private void DrawRoundedRectangle( Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor )
        {
            try
            {
                // The bounds are shrunk inward by the pen width rounded up on every side, so the
                // stroke stays inside the given rectangle. A 1.0-wide pen moves each edge 1 px in.
                int strokeOffset = Convert.ToInt32( Math.Ceiling( DrawPen.Width ) );
                Bounds = Rectangle.Inflate( Bounds, -strokeOffset, -strokeOffset );

                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();

                // CornerRadius is used as the width and height of each arc's bounding box. The
                // four arcs run clockwise from top-left, and CloseAllFigures joins them with
                // straight edges.
                gfxPath.AddArc( Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90 );
                gfxPath.AddArc( Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90 );
                gfxPath.AddArc( Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90 );
                gfxPath.AddArc( Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90 );
                gfxPath.CloseAllFigures();

                // Filling before outlining keeps the outline drawn on top of the fill.
                using( SolidBrush fillBrush = new SolidBrush( FillColor ) )
                {
                    gfx.FillPath( fillBrush, gfxPath );
                }
                gfx.DrawPath( DrawPen, gfxPath );
                gfxPath.Dispose();
            }
            catch( Exception ex )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( ex ) );
            }
        }
        /// <summary>
        /// Paints the form background, border and header separator
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground( PaintEventArgs e )
        {
            try
            {
                Rectangle newBounds = new Rectangle( 0, 0, ClientRectangle.Width, ClientRectangle.Height );
                Rectangle objBottom = new Rectangle( 0, this.Height - 1, this.Width, 1 );
                Rectangle objLeft = new Rectangle( 0, 0, 1, this.Height );
                Rectangle objTop = new Rectangle( 0, 0, this.Width, 1 );
                Rectangle objRight = new Rectangle( this.Width - 1, 0, 1, this.Height );

                if( newBounds.Width > 0 && newBounds.Height > 0 )
                {
                    // Fills the whole client area with the light background before the border and
                    // separator are drawn over it.
                    using( SolidBrush backBrush = new SolidBrush( Color.FromArgb( 251, 253, 254 ) ) )
                    {
                        e.Graphics.FillRectangle( backBrush, newBounds );
                    }
                }


                Graphics gfx_Main = e.Graphics;
                // After the 1 px inset in DrawRoundedRectangle this becomes (0, 0, Width - 1,
                // Height - 1). For a 417 x 328 form the border lands on columns 0 and 416 and rows
                // 0 and 327, the outermost pixels.
                Rectangle rect_Main = new Rectangle( -1, -1, this.Width + 1, this.Height + 1 );    // To get 1 px out from edge
                Pen borderPen_Main = new Pen( Color.FromArgb( 120, 150, 166 ) );
                Graphics formGraphics = this.CreateGraphics();
                DrawRoundedRectangle( gfx_Main, rect_Main, 1, borderPen_Main, Color.Transparent );
                borderPen_Main.Dispose();

                // Inflated to (0, 61, Width - 1, 2) and filled and outlined in one color. This
                // gives a thin band at y 61–63, below the header label (ending at y 35) and above
                // the drive-letter row at y 94.
                rect_Main = new Rectangle( -1, 60, this.Width + 1, 4 );    // To get 1 px out from edge
                borderPen_Main = new Pen( Color.FromArgb( 146, 192, 222 ) );
                DrawRoundedRectangle( gfx_Main, rect_Main, 1, borderPen_Main, Color.FromArgb( 146, 192, 222 ) );
                borderPen_Main.Dispose();
                formGraphics.Dispose();
            }
            catch( Exception ex )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( ex ) );
            }
        }

        /// <summary>
        /// This method is used to check the credential given by the user.
        /// This will connect to drive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAuthenticate_Click( object sender, EventArgs e )
        {
            try
            {
                lblErrorMsg.Text = string.Empty;
                lblErrorMsg.Visible = false;
                // Restores the designed height, undoing any resize HandleNetUseCommandResponse
                // made for an earlier error.
                this.Height = 328;
                this.Invalidate();
                // These checks see the untrimmed text; the values are trimmed only after both
                // checks pass. These validation messages fit within the 328 px height, so no
                // resize is needed.
                if( string.IsNullOrEmpty( txtMapUserName.Text ) )
                {
                    lblErrorMsg.Text = "Enter mapped drive host user name.";
                    lblErrorMsg.Visible = true;
                    return;
                }
                else if( string.IsNullOrEmpty( txtMapPassword.Text ) )
                {
                    lblErrorMsg.Text = "Enter mapped drive host password.";
                    lblErrorMsg.Visible = true;
                    return;
                }
                UserName = txtMapUserName.Text.Trim();
                Password = txtMapPassword.Text.Trim();
                ExecuteNetUseCommands();
                
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
        }
        // start waiting for the net use command status.
        private void ExecuteNetUseCommands()
        {
            try
            {
                // The wait cursor is reset at the end of this same method, so it shows only while
                // this method runs. The connecting panel and disabled inputs stay until a response
                // is handled.
                Cursor = Cursors.WaitCursor;
                flowPanelConnecting.Visible = true;
                txtMapUserName.Enabled = false;
                txtMapPassword.Enabled = false;
                btnAuthenticate.Enabled = false;
                lblErrorMsg.Visible = false;

                objUtil.Write_Trace( "Deleting the NetUseCommandStatus file." );
                // This is the same path as NetUseCommandStatusFilePath. Deleting it first means a
                // result left by an earlier attempt cannot be read by the first tick.
                Util.DeleteFileEx( objUtil.APPDATA_PATH + IBCOMMON + @"\" + sAppUserName + @"\" + "NetUseCommandStatus.txt" );
                // Ticks begin 7 seconds from here and continue until a status file is found or an
                // AdvanceBackupResponse for NetUseCommand arrives.
                NetUseCommandStatusTimer.Enabled = true;
                NetUseCommandStatusTimer.Start();
                objUtil.Write_Trace( "sending NetUseCommand TCP message." );
                
                if( StopServicePolling != null )
                    StopServicePolling( this, new Util.StatusEventArgs( "1" ) );

                Cursor = Cursors.Default;
            }
            catch( Exception objExp )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objExp ) );
            }
        }

        /// <summary>
        /// Rewrites MapIMDet.txt: the new entry goes first, then each older entry whose UNC host
        /// differs from the new one, marked currentuse="0". Older entries on the same host are
        /// dropped, and so are lines without "drive".
        /// </summary>
        private void SaveMapDriveDetails()
        {
            string mapSampleData = string.Empty;
            string fileName = string.Empty;
            string password = string.Empty;
            string fileContent = string.Empty;
            string strMapData = string.Empty;

            try
            {
                //Convert '&' to '&#38;' in UNCPath,UserName and Password
                UNCPath = Util.xmlCharConversion( UNCPath, false );
                UserName = Util.xmlCharConversion( UserName, false );
                password = Util.xmlCharConversion( Password, false );
                password = Util.EncryptPwd( password );

                mapSampleData = @"<item" + " " + "drive=" + "\"" + MapDriveLetter + "\"" + " " + "unc=" + "\"" + UNCPath + "\"" + " " + "username=" +
                  "\"" + UserName + "\"" + " " + "password=" + "\"" + password + "\"" + "/>";
                strMapData = mapSampleData;
                fileName = objUtil.APPDATA_PATH + IBCOMMON + "\\MapIMDet.txt";
                // Any existing content is read, then the file is deleted. The append at the end
                // therefore writes a fresh file holding the merged entries, in Unicode.
                if( File.Exists( fileName ) )
                {
                    objUtil.Read_File( objUtil.APPDATA_PATH + IBCOMMON + "\\", "MapIMDet.txt", ref fileContent );
                    // Delete old files
                    Util.DeleteFileEx( fileName );
                }

                string[] lines = fileContent.Split( new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
               
                foreach( string line in lines )
                {
                    if( line.Contains( "drive" ) )
                    {
                        try
                        {
                            // Read moves to the first node, the item element, so GetAttribute can
                            // be used on it. GetAttribute returns values with XML escapes undone.
                            XmlReader xmlreader = XmlReader.Create( new StringReader( line ) );
                            xmlreader.Read();
                            // Reduces a path to its host part. Example: "\\srv\share\dir" becomes
                            // "srv\share\dir", then "srv", then "\\srv". A UNCPath shorter than 2
                            // characters makes Substring throw, and that line is then kept as it
                            // was.
                            string uncpath = UNCPath.Substring(2);
                            if (uncpath.Contains(@"\"))
                            {
                                uncpath = uncpath.Substring(0, uncpath.IndexOf(@"\"));
                            }
                            uncpath = @"\\" + uncpath;
                            // A line missing its drive, unc, username or password attribute gets null,
                            // and Trim then throws into the catch below, which keeps the line unchanged.
                            string sOldUNCPath = xmlreader.GetAttribute("unc").Trim();
                            sOldUNCPath = sOldUNCPath.Substring(2);
                            if (sOldUNCPath.Contains(@"\"))
                            {
                                sOldUNCPath = sOldUNCPath.Substring(0, sOldUNCPath.IndexOf(@"\"));
                            }
                            sOldUNCPath = @"\\" + sOldUNCPath;
                        
                        
                            // check the UNC host is not same
                           if (sOldUNCPath != uncpath)
                            {
                                // Old entries are rewritten with currentuse="0", their unc, user name and
                                // password escaped again (GetAttribute unescapes them).
                                string oldLine = @"<item" + " " + "drive=" + "\"" + xmlreader.GetAttribute( "drive" ).Trim() +
                         "\"" + " " + "unc=" + "\"" + Util.xmlCharConversion( xmlreader.GetAttribute( "unc" ).Trim(), false ) + "\"" + " " + "username=" +
                         "\"" + Util.xmlCharConversion( xmlreader.GetAttribute( "username" ).Trim(), false ) + "\""+ " " + "password=" + "\"" + Util.xmlCharConversion( xmlreader.GetAttribute( "password" ).Trim(), false ) +"\""+ " " + "currentuse=" +
                         "\"" + "0" + "\""+ "/>";
                                strMapData = strMapData + Environment.NewLine + oldLine;
                            }
                        }
                        catch( Exception ex )
                        {
                            // A line that cannot be read is kept as it was.
                            objUtil.Write_Trace( objUtil.FormatExceptionData( ex ) );
                            strMapData = strMapData + Environment.NewLine + line;
                        }
                    }
                }

                // WriteFile_Append adds to a file deleted just above, so the result is the merged
                // entries alone; if the file did not exist, only the new entry is written.
                objUtil.WriteFile_Append( objUtil.APPDATA_PATH + IBCOMMON + "\\", "MapIMDet.txt", strMapData, Encoding.Unicode );
            }
            catch( Exception ex )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( ex ) );
            }
        }
        /// <summary>
        /// Stops responses from reaching this form however it is closed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed( FormClosedEventArgs e )
        {
            // Also runs after a successful close or the close button, which already removed the
            // handler; here it covers any other way the form closes.
            TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler( Instance_MessageReceived );
            base.OnFormClosed( e );
        }
        /// <summary>
        /// Close the form when the close button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_Close_Click( object sender, EventArgs e )
        {
            try
            {
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler( Instance_MessageReceived );
                // Writes "3" into MapTrmn.txt, the file Load deletes. Setting DialogResult.No then
                // closes a modal form with that result.
                File.WriteAllText( objUtil.APPDATA_PATH + IBCOMMON + @"\" + "MapTrmn.txt", "3" );
                DialogResult = DialogResult.No;
            }
            catch( Exception objException )
            {
                objUtil.Write_Trace( objUtil.FormatExceptionData( objException ) );
            }
        }
    }
}
