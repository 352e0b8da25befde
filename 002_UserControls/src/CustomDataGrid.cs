/*
 * Shows the paths of a backup set as grid rows, each with an icon, a count column and a size
 * column, and keeps those rows in step with a bound ExtendedList of path strings. Changes to that
 * list arrive as events. Single adds and removes update the row list pathcollection on the calling
 * thread. Range adds and removes go to two BackgroundWorkers that rebuild the list and rebind it,
 * and a range added while the add worker is busy waits in pendingrangeitems. After each change,
 * CalculateSize starts a further worker that fills in each row's size; when the last one finishes,
 * the total is summed and reported through BackupSetSizeChanged. Drag and drop, paste and the row
 * menu add or remove paths, replace a folder's children with the folder once all of them are
 * selected, and report each change through BackupSetGridChanged, while the lock flags block
 * editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Globalization;
using IDComponent.Utility;
using System.IO;
using IDComponent.Localization;
using UserControls.Utility;
using IDComponent.MFTEnumeration;
using IDComponent.AppResource;

namespace UserControls
{
    /// <summary>
    /// Holds two path lists that must stay in step: _items, the string paths of the set, and
    /// pathcollection, the FileDetails rows the grid binds to. A path ending in ":\" is a drive,
    /// one ending in "\" is a folder, and any other path is a file. This suffix rule decides row
    /// type and icon throughout the class.
    /// </summary>
    public class CustomDataGrid : UserControl
    {
        /// <summary>
        /// Set to true only by LoadItems, and only while it sorts newly loaded rows, so that
        /// SortAccFileType then starts size workers for each row group. Other sorts leave sizes
        /// alone.
        /// </summary>
        bool onload = false;
        /// <summary>
        /// Read by CalculateSize, together with the set name and the dedup server flag, to decide
        /// whether a size worker is started.
        /// </summary>
        bool isSizeCalculationStopped;
        List<string> splpaths = new List<string>();
        /// <summary>
        /// Rows shown by the grid. The background workers replace this reference with new lists
        /// instead of editing the bound one, so the grid keeps a consistent list until the next
        /// rebind. Code that holds the old reference keeps the old rows.
        /// </summary>
        List<FileDetails> pathcollection = new List<FileDetails>();
        /// <summary>
        /// Size workers started by CalculateSize that are still in play. Each one removes itself
        /// when it completes or when it notices cancellation. The rest of the class cancels the
        /// busy ones before it changes the set, and checks for busy, uncancelled ones before it
        /// totals the sizes.
        /// </summary>
        List<BackgroundWorker> bck_wrkers = new List<BackgroundWorker>();
        /// <summary>
        /// Builds rows for ranges of added paths off the UI thread. It runs one job at a time, so a
        /// range that arrives while it is busy is parked in pendingrangeitems.
        /// </summary>
        BackgroundWorker _addworker = new BackgroundWorker();
        /// <summary>
        /// Drops the rows for ranges of removed paths off the UI thread, then rebinds through
        /// BindToGrid.
        /// </summary>
        BackgroundWorker _removeworker = new BackgroundWorker();
        /// <summary>
        /// Paths added while _addworker was busy. WorkerCompleted starts a new add run with a copy
        /// of them and then clears this list.
        /// </summary>
        List<string> pendingrangeitems = new List<string>();
        string FilePath = Application.StartupPath + @"\path.txt";
        /// <summary>
        /// Sum in bytes of the sizes shown in the rows. CalculateBackupsetSize rebuilds it,
        /// ReCalcBackSetSize lowers it, and it is reset to zero when the size panel is hidden.
        /// </summary>
        Int64 EstBackupSetSize = 0;
        string sUserName = string.Empty;
        string backupset_Name = string.Empty;
        /// <summary>
        /// True from the moment a range add or remove starts. The completion handlers clear it only
        /// when the other list worker is idle as well.
        /// </summary>
        bool _Isbusy = false;
        /// <summary>
        /// Set from outside. When true, WorkerCompleted reports a merge with no paths,
        /// RemoveComplete skips its removal events, and both clear modifiedBkpSetItems.
        /// </summary>
        bool isItemAddedAndRemoved = false;
        /// <summary>
        /// Set by PasteItem_Click: true after mapped paths were sent to the separate mapped-drive
        /// set, false after a paste into this set.
        /// </summary>
        bool isMappedDrivePasted = false;
        /// <summary>
        /// Writes trace lines, resolves a drive to its UNC form, tells removable drives, and adds
        /// paths to stored backup sets.
        /// </summary>
        Util objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
        /// <summary>
        /// Paths that the latest change added or removed. It is filled before BackupSetGridChanged
        /// is raised and cleared afterwards, and listeners receive a copy. Many methods replace
        /// this reference instead of filling the list.
        /// </summary>
        List<string> modifiedBkpSetItems;

        /// <summary>
        /// A public delegate field, not an event. The grid's MouseDown is forwarded to it when it
        /// is set.
        /// </summary>
        public EventHandler<MouseEventArgs> DataGridMouseDown;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ContMenuItemRefresh;
        private System.Windows.Forms.ToolStripMenuItem ExcludeMenuItem;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource1;
        private System.Windows.Forms.DataGridViewImageColumn imgDataGridViewImageColumn;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem mnu_RstsetSelItemsDelete;
        private System.Windows.Forms.ToolStripMenuItem mnu_RstsetAllItemsDelete;
        private System.Windows.Forms.Timer timer_BkpProgress;
        private System.Windows.Forms.Timer timer_BkpElapsed;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Panel pnlbckupsetsz;
        private System.Windows.Forms.Label lblBkpsetSizeValue;
        private System.Windows.Forms.Label lblbckstsize;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem MnuCopy;
        private System.Windows.Forms.ToolStripMenuItem MnuPaste;
        private System.Windows.Forms.ToolStripMenuItem LBL_SCHREFRESH_SCHCTRL;
        private System.Windows.Forms.ToolStripMenuItem MNUARCHIVECLEANUP;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Path;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Size_Col;

        /// <summary>
        /// Write-only; WorkerCompleted and RemoveComplete read the field it sets.
        /// </summary>
        public bool IsItemAddedAndRemoved { set { isItemAddedAndRemoved = value; } }

        public bool IsMappedDrivePasted
        {
            get{return isMappedDrivePasted;}
            set{isMappedDrivePasted = value;}
        }

        public string UserName
        {
            get { return sUserName; }
            set { sUserName = value; }
        }

        /// <summary>
        /// Read by CalculateSize to decide whether a size worker is started.
        /// </summary>
        public bool SizeCalculationStopped
        {
            get { return isSizeCalculationStopped; }
            set {isSizeCalculationStopped = value; }
        }

        public BackupSetType SelectedBackupSetType { get; set; }

        /// <summary>
        /// Name of the set shown here. It is passed with every BackupSetSizeChanged, and its
        /// prefixes "Default BackupSet_" and "LocalBackupSet_" change how CalculateSize and
        /// PasteItem_Click behave.
        /// </summary>
        public string BACKUPSET_NAME
        {
            get { return backupset_Name; }
            set { backupset_Name = value; }
        }

        public BackupSetType BackupsetType
        {
            get;
            set;
        }

        /// <summary>
        /// Copied into CurrentBackupInformation before it is asked whether a backup is running,
        /// ahead of removing or pasting items in an online set.
        /// </summary>
        public bool IsOnlineBackupRunning
        {
            get;
            set;
        }

        /// <summary>
        /// Reports _Isbusy; the setter lets a caller override the flag.
        /// </summary>
        public bool IsBusy
        {
            get { return _Isbusy; }
            set { _Isbusy = value; }
        }

        /// <summary>
        /// Raised after rows were added or removed, so that listeners can read the items again.
        /// </summary>
        public event EventHandler ItemsChanged;

        public DataGridView DataGridView { get { return dataGridView1; } }

        public event  EventHandler<ArchiveCleanupEventArgs>   ArchiveCleanupClicked;

        /// <summary>
        /// Raised when a range add or remove completes. The argument tells whether the other list
        /// worker is still busy.
        /// </summary>
        public event EventHandler<CompletedEventArgs >  AllowChangeBackupSet;
        
        /// <summary>
        /// Carries the total size text, or a "calculating" text, together with the set name.
        /// </summary>
        public event EventHandler<BackupSetSizeChangedEventArgs > BackupSetSizeChanged;

        /// <summary>
        /// Raised before a range change starts and again each time the add worker reports progress,
        /// with the progress arguments passed through.
        /// </summary>
        public event EventHandler ItemsChanging;

        public event EventHandler ItemsRemoveComplete;

        public event EventHandler DataGridClicked;

        public event EventHandler DataGridClickedEvent;

        /// <summary>
        /// Raised with the changed paths and with whether they were added, removed or merged.
        /// Listeners get a copy of modifiedBkpSetItems.
        /// </summary>
        public event EventHandler<BackupSetGridChangedEventArgs > BackupSetGridChanged;

        public event EventHandler<ItemDragDroppedEventArgs> ItemDragDropped;

        /// <summary>
        /// When this is set and SelectedBackupSetType is OnlineBackupSet, key presses, drops and
        /// the editing menu entries are blocked.
        /// </summary>
        public bool IsOnlineBackupSetLocked
        {
            get;
            set;
        }

        /// <summary>
        /// The local counterpart of IsOnlineBackupSetLocked, checked when SelectedBackupSetType is
        /// LocalBackupSet.
        /// </summary>
        public bool IsLocalBackupSetLocked
        {
            get;
            set;
        }

        /// <summary>
        /// Shows the archive cleanup menu entry when it is set and the selected set type is online.
        /// </summary>
        public bool IsMirrorPath
        {
            get;
            set;
        }

        /// <summary>
        /// Marks a grid for mapped and network paths. Drops and pastes then keep only such paths,
        /// and the archive cleanup entry is taken out of the menu.
        /// </summary>
        public bool IsMappedDriveDataGrid
        {
            get;
            set;
        }

        public bool DisplayArchiveCleanup
        {
            set { MNUARCHIVECLEANUP.Visible = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy. A later background rebuild replaces the field, so a
        /// reference held by a caller can go stale.
        /// </summary>
        public List<FileDetails> PathCollection
        {
            get { return pathcollection; }
        }

        /// <summary>
        /// Both delegates let BeginInvoke post a parameterless method back to the UI thread.
        /// </summary>
        private delegate void ChangeVisibilityDelegate();

        private delegate void ItemRangeAddedDelegate();

        /// <summary>
        /// InitializeComponent has to run first, because the image list, columns and menus it
        /// creates are used by the calls that follow. The grid's columns are declared by hand, so
        /// AutoGenerateColumns is turned off to stop binding from adding a column for each
        /// FileDetails property. The UI culture is set from the user's chosen language before the
        /// headers and menu texts are localized.
        /// </summary>
        public CustomDataGrid()
        {
            InitializeComponent();
            Load += new EventHandler(CustomDataGrid_Load);
            this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
            dataGridView1.AutoGenerateColumns = false;
            // Default sort is by path, ascending; BindToGrid reapplies the last sort after each
            // rebind.
            m_lastSortedColumn = "Path";
            m_lastSortOrder = SortOrder.Ascending;
            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
            DataGridBorderStyle = new CustomDataGridBorderStyle() { ShowBorder = false };
            FillImageList();
            InitializeBackgroundworkers();
            LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            LocalizationUtility.RenderContextMenuControls(contextMenuStrip1);
            Path.HeaderText = LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_SELECTEDFILESFORBKP");
            Size_Col.HeaderText = LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_SIZE");
            Date.HeaderText = LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_DATEMODIFIED");
            this.modifiedBkpSetItems = new List<string>();
        }

        /// <summary>
        /// Handling DataError stops the DataGridView from showing its default error dialog; the
        /// exception is only written to the trace.
        /// </summary>
        void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e != null)
            {
                objUtil.Write_Trace("dataGridView1_DataError:Exception" + e.Exception.Message + Environment.NewLine +e.Exception.StackTrace+Environment.NewLine+e.Exception.GetType().ToString() );
            }
        }

        /// <summary>
        /// The border is drawn by giving the control padding of the border thickness and the border
        /// color as its background, so the docked grid leaves a colored rim.
        /// </summary>
        void CustomDataGrid_Load(object sender, EventArgs e)
        {
            if (DataGridBorderStyle != null && DataGridBorderStyle.ShowBorder)
            {
                this.BorderStyle = BorderStyle.None;
                this.Padding = DataGridBorderStyle.BorderThickness;
                this.BackColor = DataGridBorderStyle.BorderBrush;
            }
        }

        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (DataGridMouseDown != null)
            {
                DataGridMouseDown(sender, e); 
            }
        }

        /// <summary>
        /// A locked online or locked local set swallows every key. Delete does not remove rows
        /// itself; it only raises DataGridClicked for the owner to act on.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                // Reads as: an online set with the online lock, or a local set with the local
                // lock.
                if (!(SelectedBackupSetType != BackupSetType.OnlineBackupSet) && IsOnlineBackupSetLocked || SelectedBackupSetType == BackupSetType.LocalBackupSet && IsLocalBackupSetLocked)
                {
                    e.SuppressKeyPress = true;
                    return;
                }
                if (e.KeyCode == Keys.Delete)
                {
                    if (DataGridClicked != null)
                        DataGridClicked(sender, e);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in dataGridView1_KeyDown. Reason: " + ex.Message);
            }
        }

        #region GridLineProperty

        /// <summary>
        /// Backs ShowGridHeaders; the setter also shows or hides the grid's column headers.
        /// </summary>
        private bool m_showGridHeaders;
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowGridHeaders
        {
            get { return m_showGridHeaders; }
            set
            {
                m_showGridHeaders = value;
                dataGridView1.ColumnHeadersVisible = value;
            }
        }
        
        /// <summary>
        /// Border settings applied at Load. The constructor starts with ShowBorder set to false.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CustomDataGridBorderStyle DataGridBorderStyle
        {
            get;
            set;
        }

       #endregion

        /// <summary>
        /// The bound list of path strings, whose events keep pathcollection in step. A replacement
        /// list must go through SubscribeForEvents, or its changes reach no handler.
        /// </summary>
        ExtendedList<string> _items;

        /// <summary>
        /// DoWork of _addworker, run off the UI thread; the first element of the argument array is
        /// the set of paths to add. Each path becomes a row through PathCollectionHelper. Progress
        /// is reported at the start and every 10000 paths, so 25000 paths report at 0, 10000 and
        /// 20000. The rows are then rebound and sorted on the UI thread, and modifiedBkpSetItems
        /// ends up holding the paths that were not present before the run.
        /// </summary>
        private void AddToGrid(object parameter, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker w = parameter as BackgroundWorker;
                object[] arrparam = e.Argument as object[];
                IEnumerable<string> items = arrparam[0] as IEnumerable<string>;
                List<string> stritems = items.ToList<string>();
                
                w.ReportProgress(0);
                int counter = 0;
                // Snapshot of the existing paths, taken before the copy, used at the end to find
                // what this run added.
                List<string> _olditems = new List<string>(pathcollection.Select(item => item.Path).ToList<string>());
                // Rows are added to a copy, so the grid keeps painting the old list until
                // BindToGrid rebinds.
                pathcollection = new List<FileDetails>(pathcollection);
                for (int i = 0; i < stritems.Count(); i++)
                {
                    string str = stritems[i];
                    PathCollectionHelper(str);
                    counter++;
                    if (counter % 10000 == 0)
                        w.ReportProgress(0);
                }
                // BindToGrid posts itself to the UI thread with BeginInvoke, so the rebind may not
                // have happened yet when the next lines run.
                BindToGrid();
                modifiedBkpSetItems.Clear();
                // Except also drops duplicates, so a path added twice is reported once.
                modifiedBkpSetItems = pathcollection.Select(item => item.Path).ToList<string>().Except(_olditems).ToList();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in AddToGrid(): "+ ex.ToString());
            }
        }

        /// <summary>
        /// Applies per-path statistics from e.stats to the rows. items[i] and e.stats[i] describe
        /// the same path, so the loop uses one index into both. Paths that have no row are skipped,
        /// and missing folders keep their "Folder Missing" mark instead of taking the statistics.
        /// </summary>
        public void RefreshItems(object sender, UpdateStatsToMainUIEventArgs e)
        {
            try
            {
                List<string> items = new List<string>(e.stats.Select(item => item.Path).ToList<string>());
                // Marks missing files and folders first, so the loop below can skip folders that
                // no longer exist.
                UpdatePathCollection();
                for (int i = 0; i < items.Count(); i++)
                {
                    FileDetails detail;
                    if (pathcollection.Count > 0)
                    {
                        detail = pathcollection.Where(file => file.Path == items[i]).FirstOrDefault();
                        if (detail == null)
                            continue;
                        if (detail.Path.EndsWith("\\"))
                        {
                            if (Directory.Exists(detail.Path) == false)
                            {
                                detail.Date = "Folder Missing";
                                detail.Size = "";
                                continue;
                            }
                        }
                        long size;
                        // A numeric size is taken as bytes and formatted with Util.FormatSize; any
                        // other text is shown as it came.
                        if (Int64.TryParse(e.stats[i].Size, out size))
                            detail.Size = Util.FormatSize(size);
                        else
                            detail.Size = e.stats[i].Size;
                        // Here the Date property carries the item count, not a date.
                        detail.Date =Util.FormatCount(e.stats[i].Count);
                    }
                }
                dataGridView1.SuspendLayout();
                dataGridView1.Refresh();
                dataGridView1.ResumeLayout();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in RefreshItems()" + ex.ToString());
            }
        }

        /// <summary>
        /// Blanks every row's size and count, sorts by path ascending, and shows "Scanning..." on
        /// the first row, ready for new statistics through RefreshItems. An empty list is left as
        /// it is.
        /// </summary>
        public void ClearPathCollection ()
        {
            try
            {
                foreach (FileDetails detail in pathcollection)
                {
                    detail.Size = "";
                    detail.Date = "";
                }

                if (pathcollection.Count > 0)
                {
                    SortAccFileType(SortOrder.Ascending, "Path");
                    pathcollection[0].Date = "Scanning...";
                }
            }
            catch (Exception e )
            {
                objUtil.Write_Trace("Exception in ClearPathCollection()" + e.ToString());
            }
        }

        /// <summary>
        /// Marks rows whose folder (a path ending in "\") or file no longer exists, and blanks
        /// their size; rows that still exist keep their values. Drives end in ":\", so they are
        /// checked as folders.
        /// </summary>
        public void UpdatePathCollection()
        {
            try
            {
                foreach (FileDetails detail in pathcollection)
                {
                    if (detail.Path.EndsWith("\\"))
                    {
                        if (Directory.Exists(detail.Path) == false)
                        {
                            detail.Date = "Folder Missing";
                            detail.Size = "";
                        }
                    }
                    else
                    {
                        if (File.Exists(detail.Path) == false)
                        {
                            detail.Date = "File Missing";
                            detail.Size = "";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Exception in UpdatePathCollection()" + e.ToString());
            }
        }

        /// <summary>
        /// RunWorkerCompleted of _addworker, raised on the thread that started it. It tells
        /// listeners what was added, then either starts the next queued range and returns, or
        /// settles the busy state and starts size calculation. Exceptions here are swallowed.
        /// </summary>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool _removeworkerbusy = false;
            try
            {
                if(BackupSetSizeChanged !=null)
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(LocalizationUtility.GetLocalizationString  ("MSG_CALCULATING"), backupset_Name));
                
                BackupSetChangeType stat = BackupSetChangeType.Add;

                // For a merge, listeners get an empty path list and the Merge type.
                if (isItemAddedAndRemoved)
                {
                    stat = BackupSetChangeType.Merge;
                    modifiedBkpSetItems.Clear();
                }

                if (BackupSetGridChanged != null)
                    BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(modifiedBkpSetItems, stat));

                if (ItemsChanged != null){
                 ItemsChanged(this, new EventArgs());
                }

                // Ranges added meanwhile go next; the control stays busy until they are in.
                if (pendingrangeitems.Count > 0)
                {
                    _addworker.RunWorkerAsync(new object[] { new List<string>(pendingrangeitems) });
                    pendingrangeitems.Clear();
                    return;
                }
                
                // The busy flag and the scroll bars, hidden when the change started, are restored
                // only when the remove worker is idle too. Otherwise the control stays busy and
                // RemoveComplete restores them.
                if (_removeworker.IsBusy)
                {
                    _removeworkerbusy = true;
                    _Isbusy = true;
                }
                else
                {
                    dataGridView1.ScrollBars = ScrollBars.Vertical;
                    _Isbusy = false;
                }
                
                if (AllowChangeBackupSet != null)
                {
                    AllowChangeBackupSet(this, new CompletedEventArgs(_removeworkerbusy));
                }
                
                CalculateSize(pathcollection);
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// RunWorkerCompleted of _removeworker and the counterpart of WorkerCompleted. It reports
        /// the removed paths unless a merge is flagged, settles the busy state against _addworker,
        /// and starts size calculation. Exceptions are swallowed.
        /// </summary>
        private void RemoveComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            bool _addworkerbusy = false;
            try
            {
                if (!isItemAddedAndRemoved)
                {
                    if (ItemsChanged != null)
                    {
                        ItemsChanged(this, new EventArgs());
                    }
                    // Listeners get a copy, because modifiedBkpSetItems is replaced by later
                    // changes.
                    if (BackupSetGridChanged != null && modifiedBkpSetItems != null && modifiedBkpSetItems.Count > 0)
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(modifiedBkpSetItems), BackupSetChangeType.Remove));
                }
                else
                    modifiedBkpSetItems.Clear();
                
                if (_addworker.IsBusy)
                {
                    _addworkerbusy = true;
                    _Isbusy = true;
                }
                else
                {
                    dataGridView1.ScrollBars = ScrollBars.Vertical;
                    _Isbusy = false;
                }
                if (AllowChangeBackupSet != null)
                    AllowChangeBackupSet(this, new CompletedEventArgs(_addworkerbusy));
                
                CalculateSize(pathcollection);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebinds the grid to pathcollection on the UI thread; called from a worker thread, it
        /// posts itself and returns at once. Setting DataSource to an empty list first forces the
        /// grid to rebuild its rows even when pathcollection is already the bound list. The icon
        /// column, hidden at design time, is shown once there are rows, and the last sort is then
        /// reapplied in place.
        /// </summary>
        private void BindToGrid()
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    dataGridView1.BeginInvoke(new ItemRangeAddedDelegate(this.BindToGrid), null);
                }
                else
                {
                    if (pathcollection.Count > 0)
                        dataGridView1.Columns[0].Visible = true;
                    dataGridView1.DataSource = new List<FileDetails>();
                    dataGridView1.DataSource = pathcollection;
                    dataGridView1.Refresh();
                    SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in BindToGrid()" + ex.ToString());
            }
        }
        
        /// <summary>
        /// Handles a range added to _items. Busy size workers are cancelled, because their rows are
        /// about to change. The scroll bars stay hidden while rows are built; the completion
        /// handlers restore them.
        /// </summary>
        void _items_ItemRangeAdded(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                var bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
                if (bgWorkers.Count > 0)
                    bgWorkers.ForEach(wrkr =>
                                          {
                                              // CancelAsync only sets CancellationPending; the
                                              // worker stops at its next check in
                                              // LoadFileSizeDateItems.
                                              wrkr.CancelAsync();
                                              wrkr.Dispose();
                                          });
                dataGridView1.ScrollBars = ScrollBars.None;
                if (ItemsChanging != null)
                    ItemsChanging(this, e);
                // A range added while the add worker is still busy waits and is added when that
                // worker completes.
                if (_addworker.IsBusy)
                    pendingrangeitems.AddRange(e.collection);
                else
                    _addworker.RunWorkerAsync(new object[] { e.collection });
                _Isbusy = true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The order of these adds fixes the indexes read elsewhere: 0 local drive, 1 folder, 2
        /// file, 3 network drive, 4 CD drive.
        /// </summary>
        private void FillImageList()
        {
            imageList1.Images.Add(ImageHelper.MakeTransparent(Properties.Resources.dorrinor_ico_drive));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Properties.Resources.Folder));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Properties.Resources.Leaf));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Properties.Resources.dorrinor_ico_netdrive));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Properties.Resources.dorrinor_ico_cddrive));
        }
        
        /// <summary>
        /// Wires the two list workers. The add worker reports progress and completes in
        /// WorkerCompleted; the remove worker completes in RemoveComplete. Both allow cancellation.
        /// </summary>
        private void InitializeBackgroundworkers()
        {
            _addworker.WorkerReportsProgress = true;
            _addworker.DoWork += new DoWorkEventHandler(AddToGrid);
            _addworker.WorkerSupportsCancellation = true;
            _addworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
            _addworker.WorkerReportsProgress = true;
            _addworker.ProgressChanged += new ProgressChangedEventHandler(_addworker_ProgressChanged);
            _removeworker.DoWork += new DoWorkEventHandler(RemoveFromGrid);
            _removeworker.WorkerSupportsCancellation = true;
            _removeworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RemoveComplete);
        }

        /// <summary>
        /// Attaches all five list handlers to the current _items. It is called after each
        /// replacement of _items; calling it twice on the same list would attach every handler
        /// twice.
        /// </summary>
        private void SubscribeForEvents()
        {
            if (_items != null)
            {
                _items.ItemAdded += new EventHandler<ListChangedEventArgs<string>>(_items_ItemAdded);
                _items.ItemRemoved += new EventHandler<ListChangedEventArgs<string>>(paths_ItemRemoved);
                _items.ItemRangeAdded += new EventHandler<ListChangedEventArgs<string>>(_items_ItemRangeAdded);
                _items.ItemRangeRemoved += new EventHandler<ListChangedEventArgs<string>>(_items_ItemRangeRemoved);
                _items.ItemsCleared += new EventHandler<EventArgs>(_items_ItemsCleared);
                
            }
        }

        /// <summary>
        /// Replaces the row list with a new empty one and binds it, so no worker still holding the
        /// old list writes into the shown rows.
        /// </summary>
        void _items_ItemsCleared(object sender, EventArgs e)
        {
            pathcollection.Clear();
            pathcollection = null;
            pathcollection = new List<FileDetails>();
            dataGridView1.DataSource = pathcollection;
         }

        /// <summary>
        /// A single added path is handled at once on the calling thread: a row is appended and the
        /// list is sorted again. No rebind or size calculation happens here; callers such as
        /// dataGridView1_DragDrop do those afterwards.
        /// </summary>
        void _items_ItemAdded(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                PathCollectionHelper(e.item);
                SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                if (ItemsChanged != null)
                {
                    ItemsChanged(this, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Setting the list subscribes to its events and adds rows for those of its paths that have
        /// no row yet. Rows whose path is not in the new list are kept.
        /// </summary>
        public ExtendedList<string> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                SubscribeForEvents();
                LoadItems();
            }
        }

        /// <summary>
        /// DoWork of _removeworker, run off the UI thread. The join picks every row whose path is
        /// among those removed. Those rows are left out of a new list that replaces pathcollection,
        /// which is then rebound on the UI thread. ItemsRemoveComplete is raised on the worker
        /// thread, so its handlers must marshal before touching controls.
        /// </summary>
        private void RemoveFromGrid(object sender, DoWorkEventArgs e)
        {
            
            object[] arrparam = e.Argument as object[];
            IEnumerable<string> items = arrparam[0] as IEnumerable<string>;
                        var removeitems = (from fd in pathcollection
                                          join strpath in items
                                             on fd.Path equals strpath
                                          select fd).ToList();

            modifiedBkpSetItems.Clear();
            // Taken from the rows that were found, so paths that had no row are not reported as
            // removed.
            modifiedBkpSetItems = removeitems.Select(item => item.Path).ToList<string>();
                pathcollection = pathcollection.Except(removeitems).ToList();

                BindToGrid();
                if (ItemsRemoveComplete != null)
                    ItemsRemoveComplete(this, e);
        }

        /// <summary>
        /// Handles a range removed from _items. It cancels the size workers, raises ItemsChanging,
        /// hides the scroll bars and starts the remove worker with the removed paths. Unlike added
        /// ranges, there is no waiting list here.
        /// </summary>
        void _items_ItemRangeRemoved(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                var bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
                if (bgWorkers.Count > 0)
                    bgWorkers.ForEach(wrkr => {
                                                wrkr.CancelAsync();
                                                wrkr.Dispose();
                                                });
                if (ItemsChanging != null)
                    ItemsChanging(this, e);

                dataGridView1.ScrollBars = ScrollBars.None;
                _removeworker.RunWorkerAsync(new object[] { e.collection });
                _Isbusy = true;
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Backs IsBkpSizeVisible; LoadItems shows the size panel only when this is set.
        /// </summary>
        private bool _isBkpSizeVisible;
        [Browsable(true)]
        public bool IsBkpSizeVisible
        {
            get { return _isBkpSizeVisible; }
            set 
            {
                _isBkpSizeVisible = value;
                pnlbckupsetsz.Visible = value;
            }
        }

        /// <summary>
        /// Sums the values; an empty list gives 0.
        /// </summary>
        private double CalcTotal(List<double> sizes)
        {
            double tot_size = 0;
            sizes.ForEach(delegate(double size)
            {
                tot_size += size;
            });
            return tot_size;
        }

        /// <summary>
        /// Rebuilds EstBackupSetSize from each row's formatted size text and reports it through
        /// BackupSetSizeChanged. Rows are grouped by unit suffix, the number before the last space
        /// is parsed and summed per unit, and each sum is turned back into bytes by
        /// Util.GetSizeinBytes. For rows "1.5 GB" and "2 GB", the GB group sums to 3.5 and is
        /// passed on as "3.5 GB". Rows with an empty size or other text, such as a missing-drive
        /// message, add nothing.
        /// </summary>
        private void CalculateBackupsetSize()
        {
            try
            {
                EstBackupSetSize = 0;
                List<double> gbsize = pathcollection.Cast<FileDetails>().Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("GB")).Select(fd => Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" ")))).ToList();
                List<double> tbsize = pathcollection.Cast<FileDetails>().Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("TB")).Select(fd => Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" ")))).ToList();
                List<double> kbsize = pathcollection.Cast<FileDetails>().Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("KB")).Select(fd => Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" ")))).ToList();
                List<double> mbsize = pathcollection.Cast<FileDetails>().Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("MB")).Select(fd => Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" ")))).ToList();
                // The space in " B" keeps KB, MB, GB and TB texts out of the byte group.
                List<double> bsize = pathcollection.Cast<FileDetails>().Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith(" B")).Select(fd => Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" ")))).ToList();

                if (gbsize != null && gbsize.Count > 0)
                {
                    double size = CalcTotal(gbsize);
                    string sz = Convert.ToString(size) + " GB";
                    EstBackupSetSize += Util.GetSizeinBytes(sz);
                }

                if (tbsize != null && tbsize.Count > 0)
                {
                    double size = CalcTotal(tbsize);
                    string sz = Convert.ToString (size) + "TB";
                    EstBackupSetSize += Util.GetSizeinBytes(sz);
                }

                if (kbsize != null && kbsize.Count > 0)
                {
                    double size = CalcTotal(kbsize);
                    string sz = Convert.ToString(size) + "KB";
                    EstBackupSetSize += Util.GetSizeinBytes(sz);
                }

                if (mbsize != null && mbsize.Count > 0)
                {
                    double size = CalcTotal(mbsize);
                    string sz = Convert.ToString(size) + "MB";
                    EstBackupSetSize += Util.GetSizeinBytes(sz);
                }

                if (bsize != null && bsize.Count > 0)
                {
                    double size = CalcTotal(bsize);
                    string sz = Convert.ToString(size) +"B";
                    EstBackupSetSize += Util.GetSizeinBytes(sz);
                }

                if (BackupSetSizeChanged != null)
                    BackupSetSizeChanged(this,new BackupSetSizeChangedEventArgs( Util.FormatSize(EstBackupSetSize),backupset_Name));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Hides the size panel, zeroes the estimate and reports "0.0" for the set. Called from
        /// another thread, it posts itself through the grid and returns.
        /// </summary>
        private void HidePnlBckUpSetSize()
        {
            if (pnlbckupsetsz.InvokeRequired)
            {
                dataGridView1.BeginInvoke(new ChangeVisibilityDelegate(HidePnlBckUpSetSize), null);
            }
            else
            {
                pnlbckupsetsz.Visible = false;
                EstBackupSetSize = 0;
                this.lblBkpsetSizeValue.Text = " ";
                if (BackupSetSizeChanged != null)
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs("0.0",backupset_Name));
            }
        }
        
        /// <summary>
        /// Removes the first row whose path equals the item exactly. When no row matches,
        /// FirstOrDefault gives null, Contains finds nothing and the list is left alone. The size
        /// panel is hidden when the last row goes.
        /// </summary>
        private void RemoveFromPathCollection(string item)
        {
            try
            {
                FileDetails detailtoberemoved = pathcollection.Cast<FileDetails>().Where(fileDetails => fileDetails.Path.Equals(item)).FirstOrDefault();
                if (pathcollection.Contains(detailtoberemoved))
                {
                    pathcollection.Remove(detailtoberemoved);
                    if (pathcollection.Count == 0)
                    {
                        HidePnlBckUpSetSize();
                    }
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Handles one path removed from _items. It cancels the size workers, drops that path's row
        /// and restarts size calculation for the rest. If this throws UnauthorizedAccessException,
        /// the item's size is taken off the estimate while its row is still there, and the row
        /// removal is run again.
        /// </summary>
        void paths_ItemRemoved(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                var bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
                if (bgWorkers.Count > 0)
                    bgWorkers.ForEach(wrkr =>
                    {
                        wrkr.CancelAsync();
                        wrkr.Dispose();
                    });
                RemoveFromPathCollection(e.item);
                CalculateSize(pathcollection);
                if (ItemsChanged != null)
                {
                    ItemsChanged(this, new EventArgs());
                }
            }
            catch (UnauthorizedAccessException)
            {
                ReCalcBackSetSize(e.item);
                RemoveFromPathCollection(e.item);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Subtracts the row's size in bytes from EstBackupSetSize, so an estimate of 10 GB with a
        /// 2 GB row removed leaves 8 GB. The new total is reported only when no size worker is busy
        /// and uncancelled, because a running worker reports a full total when it completes.
        /// </summary>
        private void ReCalcBackSetSize(string item)
        {
            try
            {
                FileDetails fd = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Path.Equals(item)).FirstOrDefault();
                if (fd != null)
                    EstBackupSetSize -= Util.GetSizeinBytes(fd.Size);
                List<BackgroundWorker> bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy && !wrkr.CancellationPending).ToList<BackgroundWorker>();
                if (bgWorkers.Count == 0)
                {
                    if (BackupSetSizeChanged != null)
                        BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(Util.FormatSize(EstBackupSetSize),backupset_Name));
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills Size, clears Date for one row, and returns the size in bytes. Drives show their
        /// used space, folders their folder size and files the size from the find data; a missing
        /// target gets a localized "missing" message instead. It runs on a size worker thread,
        /// which is why the culture is set at its start.
        /// </summary>
        private long GetFileSizeDate(FileDetails fd)
        {
            // Setting CurrentUICulture in the constructor affected only the UI thread, so without
            // this the localized messages on this worker thread would not follow the chosen
            // language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            long totalsize = 0;
            // -1 is the Win32 invalid handle value, so FindClose in the finally block gets a
            // defined handle even when FindFirstFile was never reached.
            IntPtr ptr = new IntPtr(-1);
            UtilDeclare.WIN32_FIND_DATA findFileData = new UtilDeclare.WIN32_FIND_DATA();
            try
            {
                //Path in long path form
                string longPathPrefix = @"\\?\";
                string searchPredicate = fd.Path + "*.*" + "\0";
                // Search strings longer than 240 characters get the "\\?\" prefix, which lets
                // Windows accept paths beyond the usual length limit.
                if (searchPredicate.Length > 240)
                    ptr = UtilDeclare.FindFirstFile(longPathPrefix + searchPredicate, ref findFileData);
                else
                    ptr = UtilDeclare.FindFirstFile(searchPredicate, ref findFileData);

                if (fd.Type == FileType.Drive)
                {
                    if (Directory.Exists(fd.Path))
                    {
                        DriveInfo di = new DriveInfo(fd.Path);
                        // Used space is total minus free: a 500 GB drive with 200 GB free shows
                        // 300 GB.
                        totalsize = di.TotalSize - di.TotalFreeSpace;
                        fd.Size = Util.FormatSize(totalsize);
                    }
                    else
                        fd.Size = LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_MISSING");
                    fd.Date = null;
                }
                else if (fd.Type == FileType.Folder)
                {
                    if (Directory.Exists (fd.Path))
                    {
                        // A zero from the WSH folder size is treated as unknown, and the folder is
                        // walked by Util.GetFolderSizeitems instead.
                        totalsize = (long)Util.GetWSHFolderSize(fd.Path);
                        if (totalsize == 0)
                            totalsize = Util.GetFolderSizeitems(fd.Path, "*.*", false);
                        fd.Size = Util.FormatSize(totalsize);
                        fd.Date = null;
                    }
                    else
                    {
                        fd.Size = LocalizationUtility.GetLocalizedMessage("MSG_FOLDER_MISSING");
                        fd.Date = null;
                    }
                }
                else
                {
                    if (Util.FileExists_Long(fd.Path))
                    {
                        try
                        {
                            fd.Date = null;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            fd.Date = null;
                        }
                        // The find data splits the 64-bit size into two 32-bit halves: a high part
                        // of 1 and a low part of 5 give 4294967296 + 5 = 4294967301 bytes.
                        long lstsize = ((long)findFileData.nFileSizeHigh << 32) + findFileData.nFileSizeLow;
                        fd.Size = Util.FormatSize(lstsize);
                        totalsize = lstsize;
                    }
                    else
                    {
                        fd.Size = LocalizationUtility.GetLocalizedMessage("MSG_FILE_MISSING");
                        fd.Date = null;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The find handle is closed whether or not a branch threw.
                UtilDeclare.FindClose(ptr);
                findFileData.cAlternate = null;
                findFileData.cFileName = null;
            }
            return totalsize;
        }

        /// <summary>
        /// DoWork of each size worker; the first element of the argument array is the list of rows
        /// to measure. Rows that already have a size are skipped, so a new worker over the whole
        /// list measures only new or cleared rows. Progress, which makes the grid repaint, is
        /// reported after every row when there are fewer than 100 rows, and after each quarter when
        /// there are more, so 400 rows report at rows 100, 200, 300 and 400. Exceptions end the
        /// walk without a message.
        /// </summary>
        private void LoadFileSizeDateItems(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null)
                e.Cancel = true;
            BackgroundWorker worker = sender as BackgroundWorker;
            object[] arrparam = e.Argument as object[];
            List<FileDetails> collection = arrparam[0] as List<FileDetails>;
            int lastReported = 0;
            int counter = 0;
            // A quarter of the row count in whole rows, using integer division.
            int statsperc = collection.Count * 25 / 100;
            try
            {
                foreach (FileDetails fd in collection)
                {
                    counter++;
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        // A cancelled worker takes itself out of bck_wrkers, on the UI thread that
                        // uses the list, so later "any busy worker" checks stop counting it.
                        dataGridView1.BeginInvoke(new Action(() => bck_wrkers.Remove(worker)));
                        break;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(fd.Size))
                        {
                            GetFileSizeDate(fd);
                        }
                        if (collection.Count < 100)
                            worker.ReportProgress(0);
                        else if (counter == (statsperc + lastReported) && collection.Count > 100)
                        {
                            lastReported = counter;
                            worker.ReportProgress(0);
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Starts a new size worker for the given rows and records it in bck_wrkers. No worker
        /// starts when the machine is a dedup server and either SizeCalculationStopped is set or
        /// the set name starts with "Default BackupSet_"; in every other case one starts.
        /// </summary>
        private void CalculateSize(List<FileDetails> collection)
        {
            if (!(isSizeCalculationStopped || backupset_Name.StartsWith ("Default BackupSet_")) || !UtilDedup.Instance.IsDedupServer)
            {
                BackgroundWorker _worker = new BackgroundWorker();
                _worker.WorkerReportsProgress = true;
                _worker.DoWork += new DoWorkEventHandler(LoadFileSizeDateItems);
                _worker.WorkerSupportsCancellation = true;
                _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
                _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
                bck_wrkers.Add(_worker);
                // The worker measures a copy of the list it was given, so rows added, removed or
                // sorted meanwhile do not break its walk; the FileDetails objects are shared, so
                // sizes still land on the rows.
                _worker.RunWorkerAsync(new object[] { new List<FileDetails>(collection) });
            }
        }

        /// <summary>
        /// Repaints so that sizes written by the worker show up. BackgroundWorker raises this on
        /// the UI thread when the worker was started there.
        /// </summary>
        void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                    dataGridView1.Refresh();
            }
                
            catch
            { }
        }

        /// <summary>
        /// Forwards the add worker's progress to ItemsChanging, with the worker as sender.
        /// </summary>
        void _addworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if(ItemsChanging != null)
                ItemsChanging(sender, e);
        }

        /// <summary>
        /// Completion of a size worker. It runs on the UI thread, invoking itself there if needed,
        /// removes the worker from bck_wrkers and refreshes the binding so the new sizes are
        /// painted. The total is computed and shown only when no other worker is busy and
        /// uncancelled.
        /// </summary>
        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (dataGridView1.InvokeRequired)
            {
                dataGridView1.Invoke(new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted), sender, e);
            }
            else
            {
                bck_wrkers.Remove(sender as BackgroundWorker);
                // The CurrencyManager for pathcollection reads the bound items again on Refresh.
                CurrencyManager cm = (CurrencyManager)dataGridView1.BindingContext[pathcollection];
                if (cm != null)
                {
                    cm.Refresh();
                }
                dataGridView1.Refresh();
                if (!bck_wrkers.Any(wrkr => wrkr.IsBusy && !wrkr.CancellationPending))
                {
                    // CalculateBackupsetSize recomputes the total and reports it through
                    // BackupSetSizeChanged; the label then shows it.
                    CalculateBackupsetSize();
                    lblBkpsetSizeValue.Text = Util.FormatSize(EstBackupSetSize);
                    // Because a copy is bound here, later in-place changes to pathcollection show
                    // only after the next rebind.
                    dataGridView1.DataSource = new List<FileDetails>(pathcollection);
                }

            }
        }
        
        //Sorting
        
        string m_lastSortedColumn;
        /// <summary>
        /// Last column and order used for sorting, reapplied by BindToGrid, _items_ItemAdded and
        /// dataGridView1_DragDrop.
        /// </summary>
        SortOrder m_lastSortOrder;

        /// <summary>
        /// Sorts pathcollection in place into three blocks, drives first, then folders, then files,
        /// each block sorted by the given column and order with FileDetailsComparer. For C:\x.txt,
        /// D:\ and C:\a\, the result is D:\, C:\a\, C:\x.txt. The size label is set to the
        /// calculating text on every call; size workers, one per block, start only while onload is
        /// set.
        /// </summary>
        private void SortAccFileType(SortOrder sortorder, string sortcolumnstr)
        {
            try
            {
                List<FileDetails> DrivesCol = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.Drive).ToList();
                List<FileDetails> FolderCol = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.Folder).ToList();
                List<FileDetails> FileCol = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.File).ToList();
                // Clearing and refilling keeps the same list object, so a grid bound to it shows
                // the new order on its next repaint.
                pathcollection.Clear();
                DrivesCol.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(DrivesCol);
                FolderCol.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(FolderCol);
                FileCol.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(FileCol);
                
                lblBkpsetSizeValue.Text =LocalizationUtility.GetLocalizationString("MSG_CALCULATING");

                if (this.onload)
                {
                    CalculateSize(FileCol);
                    CalculateSize(DrivesCol);
                    CalculateSize(FolderCol);
                }
            }
            catch {
                throw;
            }
            
        }
         
        /// <summary>
        /// Adds rows for paths in _items that have no row yet, then sorts, rebinds, and shows the
        /// icon column and the size panel. With a row for C:\a\ and items C:\a\ and C:\b.txt, only
        /// C:\b.txt gets a row. When every path already has a row, nothing is sorted or rebound. A
        /// drive is shown as a network drive when its UNC form starts with "\\"; unlike
        /// PathCollectionHelper, this method never picks the CD icon.
        /// </summary>
        private void LoadItems()
        {
            try
            {
                if (_items == null)
                    return;
                List<string> pathwithnew = new List<string>(from fd in pathcollection
                               join strpath in _items
                               on fd.Path equals strpath
                               select fd.Path);

                ExtendedList<string> newitems = new ExtendedList<string>(_items.Except(pathwithnew).ToList<string>());

                if (newitems.Count() > 0)
            {
                // Lets SortAccFileType start size workers for the new rows.
                onload = true;
                foreach(string str in newitems)
                {
                FileDetails fd = new FileDetails();
                fd.Path = str;
                if (fd.Path.EndsWith(":\\"))
                {
                    if (objUtil.GetUNCPath(fd.Path).StartsWith("\\\\"))
                        fd.Img = imageList1.Images[3];
                    else 
                        fd.Img = imageList1.Images[0];
                    fd.Type = FileType.Drive;
                }
                else if (fd.Path.EndsWith("\\"))
                {
                    fd.Img = imageList1.Images[1];
                    fd.Type = FileType.Folder;
                }
                else
                {
                    fd.Img = imageList1.Images[2];
                    fd.Type = FileType.File;
                }
                    pathcollection.Add(fd);
                }
                SortAccFileType(SortOrder.Ascending, "Path");
                // Binding an empty list first forces the grid to rebuild its rows from the same
                // list object.
                dataGridView1.DataSource = new List<FileDetails>();
                dataGridView1.Refresh();
                dataGridView1.DataSource = pathcollection;
                if (pathcollection.Count > 0)
                {
                    this.dataGridView1.Columns["Column1"].Visible = true;
                    if (IsBkpSizeVisible)
                        pnlbckupsetsz.Visible = true;
                }
                onload = false;
            }
            
            }
            catch
            {
                throw;
            }
        }
        

        /// <summary>
        /// Removes every path and row that contains item as a substring, item itself included, so
        /// "C:\a\" also takes "C:\a\b\c.txt". _items is replaced by a new list instead of being
        /// edited, so no ItemRemoved events fire, and the handlers are then attached to the new
        /// list.
        /// </summary>
        private void RemoveChildPaths(string item) 
        {
            try
            {
                List<string> removeitems = _items.Cast<string>().Where(path => path.Contains(item)).ToList<string>();
                ExtendedList<string> newitems = new ExtendedList<string>(_items.Except(removeitems).ToList<string>());
                List<FileDetails> removepathcollection = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Path.Contains(item)).ToList<FileDetails>();
                pathcollection = pathcollection.Except(removepathcollection).ToList<FileDetails>();
                _items = newitems;
                SubscribeForEvents();
            }
            catch
            {
                throw;
            }
        }

        

        /// <summary>
        /// Builds one row for a path from its suffix and appends it without checking for
        /// duplicates. The drive icon comes from DriveInfo: network, CD or local.
        /// </summary>
        private void PathCollectionHelper(string item)
        {
            try
            {
                FileDetails fd = new FileDetails();
                if (item.EndsWith(":\\"))
                {
                    fd.Path = item;
                    fd.Type = FileType.Drive;
                    DriveInfo dr = new DriveInfo(item);
                    if (dr.DriveType == DriveType.Network)
                        fd.Img = imageList1.Images[3];
                    else if (dr.DriveType == DriveType.CDRom)
                        fd.Img = imageList1.Images[4];
                    else
                        fd.Img = imageList1.Images[0];
                }
                else if (item.EndsWith("\\"))
                {
                    fd.Path = item;
                    fd.Type = FileType.Folder;
                    fd.Img = imageList1.Images[1];
                }
                else
                {
                    fd.Path = item;
                    fd.Type = FileType.File;
                    fd.Img = imageList1.Images[2];
                }
                
                    pathcollection.Add(fd);
                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares the row menu each time it opens. It is cancelled while a list worker is busy,
        /// or when the grid is empty and the clipboard holds no paths. Row entries are hidden on an
        /// empty grid and enabled by the selection, and a locked set then disables every editing
        /// entry. IsMappedDriveDataGrid decides whether the archive cleanup entry is put into or
        /// taken out of the grid's menu.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (_addworker.IsBusy || _removeworker.IsBusy)
                e.Cancel = true;
            if (dataGridView1.Rows.Count == 0 && !(Util.CopyFromClipboard().Count >0))
            {
                e.Cancel = true;
            }
            if (dataGridView1.Rows.Count == 0)
            {
                mnu_RstsetAllItemsDelete.Visible =  false;
                mnu_RstsetSelItemsDelete.Visible = false;
                MnuCopy.Visible = false;
            }
            else
            {
                mnu_RstsetAllItemsDelete.Visible = true;
                mnu_RstsetSelItemsDelete.Visible = true;
                MnuCopy.Visible = true;
            }
            
            if(pathcollection.Count >0)
                mnu_RstsetAllItemsDelete.Enabled = true;
            else
                mnu_RstsetAllItemsDelete.Enabled = false;

            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0)
            {
                mnu_RstsetSelItemsDelete.Enabled = true;
                MnuCopy.Enabled = true;
            }
            else
            {
                mnu_RstsetSelItemsDelete.Enabled = false;
                MnuCopy.Enabled = false;
            }

            if(Util.CopyFromClipboard().Count >0)
                MnuPaste.Enabled = true;
            else
                MnuPaste.Enabled = false;

            MNUARCHIVECLEANUP.Visible = this.IsMirrorPath && SelectedBackupSetType == BackupSetType.OnlineBackupSet;

            if (!IsMappedDriveDataGrid)
            {
                if (!dataGridView1.ContextMenuStrip.Items.Contains(MNUARCHIVECLEANUP))
                    dataGridView1.ContextMenuStrip.Items.Add(MNUARCHIVECLEANUP);
            }
            else
            {
                if (dataGridView1.ContextMenuStrip.Items.Contains(MNUARCHIVECLEANUP))
                    dataGridView1.ContextMenuStrip.Items.Remove(MNUARCHIVECLEANUP);

            }
            // if backup sets are locked
            bool lckstate = false;
            if (SelectedBackupSetType == BackupSetType.OnlineBackupSet)
                lckstate = IsOnlineBackupSetLocked;
            if (SelectedBackupSetType == BackupSetType.LocalBackupSet)
                lckstate = IsLocalBackupSetLocked;
            mnu_RstsetSelItemsDelete.Enabled = lckstate ? false : mnu_RstsetSelItemsDelete.Enabled;
            mnu_RstsetAllItemsDelete.Enabled = lckstate ? false : mnu_RstsetAllItemsDelete.Enabled;
            MnuCopy.Enabled = lckstate ? false : MnuCopy.Enabled;
            MnuPaste.Enabled = lckstate ? false : MnuPaste.Enabled;
            LBL_SCHREFRESH_SCHCTRL.Enabled = lckstate ? false : true;

            // Refresh is hidden for dedup server users whatever the lock state.
            LBL_SCHREFRESH_SCHCTRL.Visible = !UtilDedup.Instance.IsDedupServerUser(UserName);
        }

        private void RemoveSelecteditem_Click(object sender, EventArgs e)
        {
            DeleteItemsFromBackupSet();
        }

        /// <summary>
        /// Sorts by the clicked column, flipping its direction on each click, stores the sort for
        /// later rebinds, and binds the sorted list.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                string sortcolumnstr = dataGridView1.Columns[e.ColumnIndex].Name;
                SortOrder sortorder = GetSortOrder(e.ColumnIndex);
                SortAccFileType(sortorder, sortcolumnstr);
                m_lastSortedColumn = dataGridView1.Columns[e.ColumnIndex].DataPropertyName;
                m_lastSortOrder = sortorder;
                dataGridView1.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortorder;
                dataGridView1.DataSource = pathcollection;
                dataGridView1.Refresh();
            }
            catch
            {
                throw;
            }
        }

        //This is used to check for the current sort type
        private SortOrder GetSortOrder(int columnIndex)
        {
            try
            {
                // No glyph or a descending glyph turns to ascending; an ascending glyph turns to
                // descending. The glyph is set here as well as returned.
                if (dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection == SortOrder.None || dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection == SortOrder.Descending)
                {
                    dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    return SortOrder.Ascending;
                }
                else
                {
                    dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    return SortOrder.Descending;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps the icon cell white, also when its row is selected, so the icon never sits on the
        /// selection color.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex > -1)
                {
                    DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells["Column1"];
                    cell.Style.BackColor = Color.White;
                    cell.Style.SelectionBackColor = Color.White;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// After a path is added, climbs its parent folders. Where every entry on disk directly
        /// inside a parent is in _items, those entries are replaced by the parent itself, and the
        /// climb goes on from there. It returns true when this reaches a drive root. For
        /// C:\data\x.txt, where C:\data holds x.txt and y.txt and both are selected, they become
        /// C:\data\; if that is then all of C:\, the set becomes C:\ and the result is true.
        /// </summary>
        private bool AddIfLastItemToBeAdded(string path)
        {
            try
            {
                string temppath = path;
                // The last segment is cut first, so both "C:\data\x.txt" and "C:\data\" start the
                // walk at "C:\data".
                temppath = temppath.Remove(temppath.LastIndexOf('\\'));
                string[] pathstrs = temppath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < pathstrs.Length; i++)
                {
                    // The index where a direct child's last backslash must sit: "C:\data" gives 7,
                    // which matches "C:\data\x.txt" and "C:\data\sub\" but not
                    // "C:\data\sub\y.txt".
                    int parent_path_length = temppath.Length;

                    //If it is root directory , append "\\" at the end.
                    if (temppath.Contains("\\") == false)
                    {
                        // A bare drive such as "C:" gets its backslash back, and the child check
                        // then uses 2, the index of that backslash.
                        temppath += "\\";
                        parent_path_length = temppath.Length - 1;
                    }
                    // A path that starts with two backslashes, and has that pair only at the
                    // start, is not listed. Because continue also skips the step up at the loop's
                    // end, later passes see the same path.
                    if (temppath.StartsWith("\\\\") && temppath.LastIndexOf("\\\\")==0)
                        continue;
                    string[] dirs = Directory.GetDirectories(temppath);
                    string[] files = Directory.GetFiles(temppath);
                    int dirsfiles = dirs.Length + files.Length;

                    // The selected paths directly under temppath; a folder entry is matched once
                    // its trailing backslash is trimmed.
                    List<string> files_folders_temppath = _items.Cast<string>().Where(str => str.Contains(temppath) && str.TrimEnd('\\').LastIndexOf("\\") == parent_path_length).ToList<string>();
                    // Equal counts mean every file and subfolder on disk is selected. Size workers
                    // are cancelled, because rows are about to be replaced.
                    if (files_folders_temppath.Count == dirsfiles)
                    {
                        List<BackgroundWorker> bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
                        if (bgWorkers.Count > 0)
                            bgWorkers.ForEach(wrkr =>
                                                  {
                                                      wrkr.CancelAsync();
                                                      wrkr.Dispose();
                                                  });
                        // A folder gets its trailing backslash back, while a drive root such as
                        // "C:\" already has one. The add goes through _items, so the parent gets
                        // its row through _items_ItemAdded.
                        if (Directory.Exists(temppath) && !temppath.EndsWith(":\\"))
                        {
                            RemoveChildPaths(temppath + "\\");
                            _items.Add(temppath + "\\");
                        }
                        else
                        {
                            RemoveChildPaths(temppath);
                            _items.Add(temppath);
                        }
                        string[] pathstr = temppath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                        // One segment left means a drive root was just added, so there is nothing
                        // above it to check.
                        if (pathstr.Length == 1)
                            return true;
                    }
                    temppath = temppath.Remove(temppath.LastIndexOf('\\'));
                }
                return false;
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Accepts only file drops, shown as a copy.
        /// </summary>
        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Keeps the dropped paths that fit this grid: on a mapped-drive grid, those on network
        /// drives or UNC paths; on any other grid, the rest. A path's drive is its first three
        /// characters, compared with drive names such as "Z:\". When nothing fits, the user is
        /// asked, and OK raises ItemDragDropped with true for local items or false for network
        /// items; the empty list is still returned.
        /// </summary>
        private List<string> FilterDragAndDroppedItems (List<string> items)
        {
            List<string> mappedDrives = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network).
                Select(drive => drive.Name).ToList<string>();
            List<string> drivesItems = new List<string>();

            try
            {

                if (IsMappedDriveDataGrid)
                {
                    drivesItems = items.Where(item => mappedDrives.Any(mappedDriveItem => mappedDriveItem == item.Substring(0, 3))
                                                        || item.StartsWith("\\\\")).ToList<string>();

                    if (drivesItems != null && drivesItems.Count == 0)
                    {
                        DialogResult res = MessageBoxForm.Show("You have selected items from your local machine. Click OK to backup items from your local machine.", MessageBoxFormButtons.OKCancel);
                        if (res == DialogResult.OK)
                        {
                            if (ItemDragDropped != null)
                            {
                                ItemDragDroppedEventArgs args = new ItemDragDroppedEventArgs(true);
                                ItemDragDropped(this, args);
                            }
                        }
                    }
                }
                else
                {
                    drivesItems = items.Where(item => mappedDrives.All(mappedDriveItem => mappedDriveItem != item.Substring (0, 3))
                        && !item.StartsWith ("\\\\")).ToList<string>();

                    if (drivesItems != null && drivesItems.Count == 0)
                    {
                        DialogResult res = MessageBoxForm.Show("You have selected items from mapped / network location. Click OK to backup items from mapped / network location.", MessageBoxFormButtons.OKCancel);
                        if (res == DialogResult.OK)
                        {
                            if (ItemDragDropped != null)
                            {
                                ItemDragDroppedEventArgs args = new ItemDragDroppedEventArgs(false);
                                ItemDragDropped(this, args);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

            return drivesItems;
        }

        /// <summary>
        /// Adds dropped files, folders and drives to _items, which adds their rows through
        /// _items_ItemAdded. Paths that are already in the set, or under a folder already in it,
        /// are skipped. A dropped folder replaces any selected paths inside it, and
        /// AddIfLastItemToBeAdded folds in parents whose contents are all selected. Afterwards the
        /// grid is sorted and rebound, the added paths are reported, and sizes are calculated
        /// again.
        /// </summary>
        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // Reads as: a local set with the local lock, or an online set with the online lock.
            if (!(SelectedBackupSetType != BackupSetType.LocalBackupSet || !IsLocalBackupSetLocked) 
                || (SelectedBackupSetType == BackupSetType.OnlineBackupSet && IsOnlineBackupSetLocked))
                return;

            // Snapshot used to tell which paths the drop added.
            List<string> prevItemsbkpSet = new List <string> (_items);
            List<BackgroundWorker> bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
            if (bgWorkers.Count > 0)
                bgWorkers.ForEach(wrkr =>
                                      {
                                          wrkr.CancelAsync();
                                          wrkr.Dispose();
                                      });
            try
            {
                string[] pathitems = (string[])e.Data.GetData(DataFormats.FileDrop);

                List<string> pathitemsList = pathitems.ToList<string>();
                pathitems = FilterDragAndDroppedItems(pathitemsList).ToArray();
                
                string item_to_add = null;
                foreach (string path in pathitems)
                {
                    bool isdir = false;
                    bool isDrive = false;
                    if (!path.EndsWith(":\\"))
                    {
                        // Folders are told from files by their attributes and get a trailing
                        // backslash, to follow the suffix rule.
                        FileAttributes fa = File.GetAttributes(path);
                        isdir = (fa & FileAttributes.Directory) == FileAttributes.Directory;
                        if (isdir)
                            item_to_add = path + "\\";
                        else
                            item_to_add = path;
                    }
                    else
                        if (path.EndsWith(":\\"))
                        {
                            isDrive = true;
                            item_to_add = path;
                        }
                    if (!_items.Contains(item_to_add))
                    {
                        string item = null;
                        

                        // verify whether a parent exists
                        if (!isDrive)
                        {
                            // Walks from the parent folder upwards, one segment per pass. For
                            // C:\a\b\c.txt it tries C:\a\b\, then C:\a\, then C:\, and stops at
                            // the first one that is in the set.
                            item = item_to_add.TrimEnd('\\');

                            // To avoid Root directory like E:\. if added directly will be treated like a child if E:\abc doesnt exist in the drive. So we skip that part alone.
                            if (item.Contains("\\"))
                                item = item.Remove(item.LastIndexOf("\\"));

                            //appending "\\" at path end..
                            item += "\\";
                            string[] pathstr = item.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                            for (int i = 0; i < pathstr.Length; i++)
                            {
                                if (_items.Contains(item))
                                    break;

                                item = item.TrimEnd('\\');

                                // To avoid Root directory like E:\. if added directly will be treated like a child if E:\abc doesnt exist in the drive. So we skip that part alone.
                                if (item.Contains("\\"))
                                    item = item.Remove(item.LastIndexOf("\\"));

                                //appending "\\" at path end..
                                item += "\\";
                            }
                            // An item under a folder already in the set is skipped; the rest of
                            // the drop goes on.
                            if (_items.Contains(item))
                                continue;
                        }


                        // For folders and drives, any existing path that contains the new one lies
                        // inside it, so those paths are removed before the folder is added.
                        if (isdir || isDrive)
                        {
                            if (_items.Any(strpath => strpath.Contains(item_to_add)))
                            {
                                RemoveChildPaths(item_to_add);
                                _items.Add(item_to_add);
                            }
                            else
                            {
                                _items.Add(item_to_add);
                                item = item_to_add.TrimEnd('\\');
                                item = item.Remove(item.LastIndexOf("\\"));
                                item += "\\";
                                // The parent of the added folder is passed, so the climb starts at
                                // the folder that holds the added one.
                                AddIfLastItemToBeAdded(item);
                            }
                        }
                        else
                        {
                            if (!_items.Contains(item_to_add))
                            {
                                _items.Add(item_to_add);
                                item = item_to_add.TrimEnd('\\');
                                item = item.Remove(item.LastIndexOf("\\"));
                                item += "\\";
                                // For files, the file path itself is passed, which also starts the
                                // climb at the file's folder.
                                AddIfLastItemToBeAdded(item_to_add);
                            }
                        }
                    }
                    else
                        continue;
                }
                
                // RemoveChildPaths replaces pathcollection, so the grid has to be bound to the
                // current list again to show those removals.
                SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                dataGridView1.DataSource = new List<FileDetails>(pathcollection);
                dataGridView1.Refresh();
                if (BackupSetSizeChanged != null)
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(LocalizationUtility.GetLocalizationString("MSG_CALCULATING"), backupset_Name));
                if (BackupSetGridChanged != null)
                {
                    // The paths present now that were not there before the drop. Children folded
                    // into a parent were removed, so they are not in this list.
                    modifiedBkpSetItems = _items.Except(prevItemsbkpSet).ToList<string>();
                    if (modifiedBkpSetItems != null && modifiedBkpSetItems.Count > 0)
                    {
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(modifiedBkpSetItems), BackupSetChangeType.Add));
                        modifiedBkpSetItems.Clear();
                    }
                }

                CalculateSize(pathcollection);
                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// After confirmation, empties the set and the rows, reports a size of "0.0 B", and raises
        /// a Remove change with every former path. _items.Clear fires ItemsCleared on the old list
        /// before that list is dropped, and the new empty list is subscribed.
        /// </summary>
        private void RemoveAllItems_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_FULL_BKPSETDEL"), MessageBoxFormButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    modifiedBkpSetItems = new List<string>(_items);
                    _items.Clear();
                    _items = null;
                    _items = new ExtendedList<string>();
                    SubscribeForEvents();
                    pathcollection.Clear();
                    pathcollection = null;
                    pathcollection = new List<FileDetails>();
                    dataGridView1.DataSource = new List<FileDetails>();
                    if (BackupSetSizeChanged != null)
                        BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs("0.0 B",backupset_Name));

                    if (ItemsChanged != null)
                        ItemsChanged(this, e);

                    if (BackupSetGridChanged != null)
                    {
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(modifiedBkpSetItems), BackupSetChangeType.Remove));
                        modifiedBkpSetItems.Clear();
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // GC.Collect runs whether or not the user confirmed.
                GC.Collect();
            }
        }

        /// <summary>
        /// Attaches the row menu when isAdd is true and detaches any menu otherwise; it does
        /// nothing when the grid is already in that state.
        /// </summary>
        public void AddContextMenu(bool isAdd)
        {
            if (isAdd)
            {
                if (dataGridView1.ContextMenuStrip != contextMenuStrip2)
                    dataGridView1.ContextMenuStrip = contextMenuStrip2;
                else
                    return;
            }
            else
                if (dataGridView1.ContextMenuStrip != null)
                    dataGridView1.ContextMenuStrip = null;
                else
                    return;
        }

        /// <summary>
        /// A right click on an unselected row selects only that row before the menu opens. On a row
        /// that is already selected, the selection is kept, so the menu acts on all selected rows.
        /// Header clicks, with row index -1, change nothing.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // this will select the row right click
                    if (e.RowIndex > -1)
                    {
                        if (!dataGridView1.Rows[e.RowIndex].Selected)
                        {
                            this.dataGridView1.ClearSelection();
                            this.dataGridView1.Rows[e.RowIndex].Selected = true;
                            this.dataGridView1.Focus();
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException )
            {
            }
        }

        /// <summary>
        /// Removes the selected rows after confirmation. With several rows, a dialog lists them; on
        /// Yes the rows are dropped and the set is rebuilt from the rest through Items, which adds
        /// no rows because every remaining path already has one. A single row is removed from
        /// _items, whose ItemRemoved handler drops the row. In an online set with a backup running,
        /// answering No to the restart question leaves the set unchanged. Afterwards the grid is
        /// rebound and sizes are calculated, also when the user declined.
        /// </summary>
        private void DeleteItemsFromBackupSet()
        {
            // to cancel background calc of file and folder count

            List<BackgroundWorker> bgWorkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList<BackgroundWorker>();
            if (bgWorkers.Count > 0)
                bgWorkers.ForEach(wrkr =>
                                      {
                                          wrkr.CancelAsync();
                                          wrkr.Dispose();
                                      });

            DataGridViewSelectedRowCollection rowCollection = dataGridView1.SelectedRows;
            string multiselect = "selected";
            List<FileDetails > remainingCollection = new List<FileDetails>();
            try
            {
                // The paths are read before any change, so that they can be reported afterwards.
                List<FileDetails> tobedeleteditems = rowCollection.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as FileDetails).ToList<FileDetails>();
                modifiedBkpSetItems = new List<string>(tobedeleteditems.Select(node => node.Path).ToList<string>());
                if (rowCollection.Count > 1)
                {
                    BackupSetDelForm delForm = new BackupSetDelForm(tobedeleteditems);
                    DialogResult res = delForm.ShowDialog ();
                    if (res  == DialogResult.Yes)
                    {
                        if (SelectedBackupSetType == BackupSetType.OnlineBackupSet)
                        {
                            CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                            CurrentBackupInformation.Instance.UserName = this.UserName;
                            CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;
                            if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                            {
                                DialogResult backupresult = MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo);
                                if (backupresult == DialogResult.No)
                                    return;
                            }
                        }
                       
                        remainingCollection = pathcollection.Except(tobedeleteditems).ToList<FileDetails>();
                        pathcollection.Clear();
                        pathcollection = null;
                        pathcollection = new List<FileDetails> (remainingCollection);
                        remainingCollection.Clear();
                        remainingCollection = null;
                        List<string> newitems = pathcollection.Cast<FileDetails>().Select(fd => fd.Path).ToList<string>();
                        // Setting Items subscribes the new list and calls LoadItems.
                        Items = new ExtendedList<string>(newitems);
                        tobedeleteditems.Clear();
                        tobedeleteditems = null;
                        newitems.Clear();
                        newitems = null;
                        
                        if (BackupSetGridChanged != null)
                        {
                            BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(modifiedBkpSetItems), BackupSetChangeType.Remove));
                            modifiedBkpSetItems.Clear();
                        }
                    }
                }
                else
                    if (rowCollection.Count == 1)
                    {
                        DialogResult res = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_DELETEBKPSET"), multiselect), "", MessageBoxFormButtons.YesNo);
                        if (res == DialogResult.Yes)
                        {
                            if (SelectedBackupSetType == BackupSetType.OnlineBackupSet)
                            {
                                CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                                CurrentBackupInformation.Instance.UserName = this.UserName;
                                CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;
                                if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                                {
                                    DialogResult backupresult = MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo);
                                    if (backupresult == DialogResult.No)
                                        return;
                                }
                            }
                            
                            string strpath = string.Empty;

                            // Only one row is selected in this branch, so strpath holds that row's
                            // path when it is reported below.
                            foreach (DataGridViewRow row in rowCollection)
                            {
                                strpath = row.Cells["Path"].Value.ToString();
                                _items.Remove(strpath);
                            }

                            if (BackupSetGridChanged != null)
                            {
                                BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>{ strpath}, BackupSetChangeType.Remove));
                                modifiedBkpSetItems.Clear();
                            }

                        }
                    }
                dataGridView1.DataSource = new List<FileDetails>();
                dataGridView1.DataSource = pathcollection;
                if (BackupSetSizeChanged != null)
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(LocalizationUtility.GetLocalizationString("MSG_CALCULATING"),backupset_Name));
                // ItemsChanged fires here only when modifiedBkpSetItems still holds more than one
                // path; a single removal has already raised it in paths_ItemRemoved.
                if (modifiedBkpSetItems != null && modifiedBkpSetItems.Count > 1)
                {
                    if (ItemsChanged != null)
                    {
                        ItemsChanged(this, new EventArgs());
                    }
                }
                CalculateSize(pathcollection);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception : " + ex.Message);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Copy Selected DataGrid item/s to clipboard and OnLine , Local BackupSet might be locked..
        /// </summary>
        /// <returns>void</returns>
        private void CopySelectedItem_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sbClip = new StringBuilder();
                // ConstructDataForClipboard returns the selected paths and also appends each one
                // as a line to sbClip; both forms are passed to the clipboard.
                List<string> copyFileList = ConstructDataForClipboard(ref sbClip);
                Util.CopyToClipboard(copyFileList, sbClip.ToString());
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CopySelectedItem_Click. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Pastes paths from the clipboard. Mapped paths pasted into a mapped grid or into a set
        /// whose name starts with "LocalBackupSet_", or local paths pasted into a non-mapped grid,
        /// are added to this set through objUtil.AddToBackupSet, and the grid reloads the list it
        /// returns. Mapped paths pasted into a non-mapped grid go to a separate set, named from the
        /// "MappedDriveBackupsetName" resource and the profile name, and IsMappedDrivePasted is
        /// set. In an online set with a backup running, answering No to the restart question
        /// cancels the paste.
        /// </summary>
        private void PasteItem_Click (object sender, EventArgs e)
        {
            try
            {
                // if backup sets are locked
                if (SelectedBackupSetType == BackupSetType.OnlineBackupSet)
                {
                    CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                    CurrentBackupInformation.Instance.UserName = this.UserName;
                    CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;

                    if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                    {
                        DialogResult result = MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo);
                        if (result == DialogResult.No)
                            return;
                    }
                }

                //Paste item copied in clipboard
                List<string> origFileList = new List<string>(_items);
                List<string> copyFileList = Util.CopyFromClipboard();
                List<string> networkDrives = Util.GetNetworkDrivesInfo();

                bool mappedPathCopied = IsMappedPathCopied (copyFileList);
                bool localPathCopied = IsLocalPathCopied (copyFileList);
                // if copied path is from both local and network paths, then only file from local will be pasted. Network path will 
                // be ignored to paste
                if ((mappedPathCopied && (IsMappedDriveDataGrid || backupset_Name.StartsWith ("LocalBackupSet_"))) || 
                    (localPathCopied && !IsMappedDriveDataGrid) )
                {
                    IsMappedDrivePasted = false;
                    List<String> backupSetList = objUtil.AddToBackupSet(copyFileList, backupset_Name, sUserName, true);
                    if (backupSetList.Count > 0)
                    {
                        // The whole list is replaced by the returned one, and the added paths are
                        // found by comparing it with the snapshot taken before.
                        LoadToLocalBackupset(backupSetList);
                        if (BackupSetGridChanged != null)
                        {
                            modifiedBkpSetItems = _items.Except(origFileList).ToList<string>();
                            BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string> (modifiedBkpSetItems), BackupSetChangeType.Add));
                            modifiedBkpSetItems.Clear();
                        }
                        System.Threading.Thread.Sleep(10);
                        this.CalculateSize(pathcollection);
                    }
                }
                else if (mappedPathCopied && !IsMappedDriveDataGrid)
                {
                    string defBackupSetName = ResourceDictionary.Resources.GetResource("MappedDriveBackupsetName") 
                                              + "_" + Util.StripSpecialChars(Util.GetCurrentProfilename());
                    List<String> backupSetList = objUtil.AddToBackupSet(copyFileList, defBackupSetName, sUserName, true);
                    IsMappedDrivePasted = true;

                    if (BackupSetGridChanged != null)
                    {
                        modifiedBkpSetItems = _items.Except(origFileList).ToList<string>();
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(modifiedBkpSetItems), BackupSetChangeType.Add));
                        modifiedBkpSetItems.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in dataGridView1_KeyDown. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// True when every copied path, other than a bare drive root such as "Z:\", resolves to a
        /// UNC path or lies on a removable drive. An empty list gives true.
        /// </summary>
        private bool IsMappedPathCopied (List<string> copyFileList)
        {
            // Check if network files path is copied and paste the network files only.
            bool isMappedPathCopied = true;

            foreach (string copyFile in copyFileList)
            {
                if (copyFile != copyFile.Substring(0, 3))
                {
                    if (!objUtil.GetUNCPath(copyFile).StartsWith("\\\\") && !objUtil.IsRemovableDrive(copyFile.Substring(0, 3)))
                    {
                        isMappedPathCopied = false;
                        break;
                    }
                }
            }

            return isMappedPathCopied;
        }

        /// <summary>
        /// False as soon as one path's drive, its first three characters, resolves to a UNC path or
        /// is removable. An empty list gives true.
        /// </summary>
        private bool IsLocalPathCopied (List<string> copyFileList)
        {
            bool isLocalPathCopied = true;

            foreach (string copyFile in copyFileList)
            {
                if (objUtil.GetUNCPath(copyFile.Substring(0, 3)).StartsWith("\\\\") || objUtil.IsRemovableDrive(copyFile.Substring(0, 3)))
                {
                    isLocalPathCopied = false;
                    break;
                }
            }

            return isLocalPathCopied;
        }


        /// <summary>
        /// Collects the Path cell of each selected row, both into the returned list and as one line
        /// each in sbForGeneralUsage.
        /// </summary>
        private List<string> ConstructDataForClipboard(ref StringBuilder sbForGeneralUsage)
        {
            List<string> copyPathList = new List<string>();
            
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {                
                sbForGeneralUsage.AppendLine(row.Cells["Path"].Value.ToString());
                copyPathList.Add(row.Cells["Path"].Value.ToString());
            }

            return copyPathList;
        }

        /// <summary>
        /// Ctrl+C copies only when Control is the sole modifier, so Ctrl+Shift+C does nothing.
        /// </summary>
        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                try
                {
                    CopySelectedItem_Click(sender, EventArgs.Empty);
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in dataGridView1_KeyUp. Reason: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Clearing the old list fires ItemsCleared, which empties the rows. The new list then gets
        /// rows for all of its paths through the Items setter.
        /// </summary>
        private void LoadToLocalBackupset(List<string> backupSetList)
        {
            _items.Clear();
            Items = new ExtendedList<string>(backupSetList);

            if (ItemsChanged != null)
            {
                ItemsChanged(this, new EventArgs());
            }
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds every row from _items. With pathcollection empty, LoadItems treats every path
        /// as new and starts their size workers.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.DataSource = new List<FileDetails>();
            pathcollection = new List<FileDetails>();

            LoadItems();
            if(BackupSetSizeChanged != null && pathcollection.Count >0)
                BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(LocalizationUtility.GetLocalizationString("MSG_CALCULATING"),backupset_Name));
            dataGridView1.DataSource = pathcollection;
        }

        /// <summary>
        /// Raises ArchiveCleanupClicked with the paths of the selected rows.
        /// </summary>
        private void archiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ArchiveCleanupClicked != null)
            {
                List<string> archiveCleanups = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as FileDetails).Path).ToList<string>();
                ArchiveCleanupClicked(this, new ArchiveCleanupEventArgs(archiveCleanups));
            }
        }

        /// <summary>
        /// DataGridClicked fires only while the set is empty, and DataGridClickedEvent on every
        /// click.
        /// </summary>
        private void dataGridView1_Click(object sender, EventArgs e)
        {
            if (Items.Count == 0)
            {
                if (DataGridClicked != null)
                    DataGridClicked(sender, e);
            }
            if (DataGridClickedEvent != null)
                DataGridClickedEvent(sender, e);
        }

        /// <summary>
        /// Disposes the components container, which holds the menus, image list, timers and tooltip
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls: the two context menus, the image list, the size panel
        /// docked at the bottom with its two labels, and the read-only, full-row-select grid with
        /// its four columns bound to Img, Path, Date and Size. It also attaches the grid's mouse,
        /// key, click and drag handlers and the menu click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.ExcludeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_RstsetSelItemsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RstsetAllItemsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.LBL_SCHREFRESH_SCHCTRL = new System.Windows.Forms.ToolStripMenuItem();
            this.MNUARCHIVECLEANUP = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer_BkpProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_BkpElapsed = new System.Windows.Forms.Timer(this.components);
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.pnlbckupsetsz = new System.Windows.Forms.Panel();
            this.lblBkpsetSizeValue = new System.Windows.Forms.Label();
            this.lblbckstsize = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Size_Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.pnlbckupsetsz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContMenuItemRefresh,
            this.ExcludeMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(170, 48);
            // 
            // ContMenuItemRefresh
            // 
            this.ContMenuItemRefresh.Name = "ContMenuItemRefresh";
            this.ContMenuItemRefresh.Size = new System.Drawing.Size(169, 22);
            this.ContMenuItemRefresh.Text = "Refresh";
            // 
            // ExcludeMenuItem
            // 
            this.ExcludeMenuItem.Name = "ExcludeMenuItem";
            this.ExcludeMenuItem.Size = new System.Drawing.Size(169, 22);
            this.ExcludeMenuItem.Text = "ExcludeMenuItem";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_RstsetSelItemsDelete,
            this.mnu_RstsetAllItemsDelete,
            this.MnuCopy,
            this.MnuPaste,
            this.LBL_SCHREFRESH_SCHCTRL});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(205, 136);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // mnu_RstsetSelItemsDelete
            // 
            this.mnu_RstsetSelItemsDelete.Image = global::UserControls.Properties.Resources.remove_selected_item_tiny_icon;
            this.mnu_RstsetSelItemsDelete.Name = "mnu_RstsetSelItemsDelete";
            this.mnu_RstsetSelItemsDelete.Size = new System.Drawing.Size(204, 22);
            this.mnu_RstsetSelItemsDelete.Text = "Remove Selected Item(s)";
            this.mnu_RstsetSelItemsDelete.Click += new System.EventHandler(this.RemoveSelecteditem_Click);
            // 
            // mnu_RstsetAllItemsDelete
            // 
            this.mnu_RstsetAllItemsDelete.Image = global::UserControls.Properties.Resources.remove_all_item_tiny_icon;
            this.mnu_RstsetAllItemsDelete.Name = "mnu_RstsetAllItemsDelete";
            this.mnu_RstsetAllItemsDelete.Size = new System.Drawing.Size(204, 22);
            this.mnu_RstsetAllItemsDelete.Text = "Remove All Items";
            this.mnu_RstsetAllItemsDelete.Click += new System.EventHandler(this.RemoveAllItems_Click);
            // 
            // MnuCopy
            // 
            this.MnuCopy.Image = global::UserControls.Properties.Resources.copy_selected_item_tiny_icon;
            this.MnuCopy.Name = "MnuCopy";
            this.MnuCopy.Size = new System.Drawing.Size(204, 22);
            this.MnuCopy.Text = "Copy selected item(s)";
            this.MnuCopy.Click += new System.EventHandler(this.CopySelectedItem_Click);
            // 
            // MnuPaste
            // 
            this.MnuPaste.Image = global::UserControls.Properties.Resources.paste_tiny_icon;
            this.MnuPaste.Name = "MnuPaste";
            this.MnuPaste.Size = new System.Drawing.Size(204, 22);
            this.MnuPaste.Text = "Paste Item(s)";
            this.MnuPaste.Click += new System.EventHandler(this.PasteItem_Click);
            // 
            // LBL_SCHREFRESH_SCHCTRL
            // 
            this.LBL_SCHREFRESH_SCHCTRL.Image = global::UserControls.Properties.Resources.refresh_tiny_icon;
            this.LBL_SCHREFRESH_SCHCTRL.Name = "LBL_SCHREFRESH_SCHCTRL";
            this.LBL_SCHREFRESH_SCHCTRL.Size = new System.Drawing.Size(204, 22);
            this.LBL_SCHREFRESH_SCHCTRL.Text = "Refresh";
            this.LBL_SCHREFRESH_SCHCTRL.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // MNUARCHIVECLEANUP
            // 
            this.MNUARCHIVECLEANUP.Image = global::UserControls.Properties.Resources.archiv_cleanup_tinny_icon;
            this.MNUARCHIVECLEANUP.Name = "MNUARCHIVECLEANUP";
            this.MNUARCHIVECLEANUP.Size = new System.Drawing.Size(204, 22);
            this.MNUARCHIVECLEANUP.Text = "Archive Cleanup";
            this.MNUARCHIVECLEANUP.Click += new System.EventHandler(this.archiveToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTips
            // 
            this.toolTips.ShowAlways = true;
            // 
            // pnlbckupsetsz
            // 
            this.pnlbckupsetsz.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlbckupsetsz.Controls.Add(this.lblBkpsetSizeValue);
            this.pnlbckupsetsz.Controls.Add(this.lblbckstsize);
            this.pnlbckupsetsz.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlbckupsetsz.Location = new System.Drawing.Point(2, 275);
            this.pnlbckupsetsz.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pnlbckupsetsz.Name = "pnlbckupsetsz";
            this.pnlbckupsetsz.Size = new System.Drawing.Size(746, 16);
            this.pnlbckupsetsz.TabIndex = 0;
            this.pnlbckupsetsz.Visible = false;
            // 
            // lblBkpsetSizeValue
            // 
            this.lblBkpsetSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBkpsetSizeValue.AutoSize = true;
            this.lblBkpsetSizeValue.Location = new System.Drawing.Point(635, 1);
            this.lblBkpsetSizeValue.Name = "lblBkpsetSizeValue";
            this.lblBkpsetSizeValue.Size = new System.Drawing.Size(68, 13);
            this.lblBkpsetSizeValue.TabIndex = 1;
            this.lblBkpsetSizeValue.Text = "Calculating...";
            // 
            // lblbckstsize
            // 
            this.lblbckstsize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblbckstsize.AutoSize = true;
            this.lblbckstsize.Location = new System.Drawing.Point(494, 1);
            this.lblbckstsize.Name = "lblbckstsize";
            this.lblbckstsize.Size = new System.Drawing.Size(135, 13);
            this.lblbckstsize.TabIndex = 0;
            this.lblbckstsize.Text = "Estimated BackupSet Size:";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Path,
            this.Date,
            this.Size_Col});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.Location = new System.Drawing.Point(2, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(226)))), ((int)(((byte)(242)))));
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowTemplate.Height = 20;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(746, 275);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.Click += new System.EventHandler(this.dataGridView1_Click);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Img";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "System.Drawing.Bitmap";
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Visible = false;
            this.Column1.Width = 20;
            // 
            // Path
            // 
            this.Path.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Path.DataPropertyName = "Path";
            this.Path.HeaderText = "Files selected for Backup";
            this.Path.MinimumWidth = 150;
            this.Path.Name = "Path";
            this.Path.ReadOnly = true;
            this.Path.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Date
            // 
            this.Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Date.DataPropertyName = "Date";
            this.Date.HeaderText = "Count";
            this.Date.MinimumWidth = 100;
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Date.Width = 150;
            // 
            // Size_Col
            // 
            this.Size_Col.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Size_Col.DataPropertyName = "Size";
            this.Size_Col.HeaderText = "Size";
            this.Size_Col.MinimumWidth = 80;
            this.Size_Col.Name = "Size_Col";
            this.Size_Col.ReadOnly = true;
            this.Size_Col.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // CustomDataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pnlbckupsetsz);
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "CustomDataGrid";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.Size = new System.Drawing.Size(750, 293);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.pnlbckupsetsz.ResumeLayout(false);
            this.pnlbckupsetsz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
