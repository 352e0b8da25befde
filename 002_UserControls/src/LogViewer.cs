/*
 * Shows the operation logs stored under the current user's session folder as a list, with the
 * summary and details of the selected entry in tabs below, and lets the user remove entries or
 * copy their log files to another folder. The host calls LoadLogs with a day count. LoadLogs
 * resolves the paths and runs the one-time migration of older text logs in CreateOldLogsXML while
 * the profile flag says it hasn't run yet. It then fills the list newest first, with each row's
 * log file path in its Tag. Selecting a row drives listViewLogs_SelectedIndexChanged, which
 * rebuilds the tab pages from that file through LogManager; m_PrevIndex stops a repeated selection
 * of the same row from reloading it. m_logFolder is set by LoadLogs and used by DeleteLogItems, so
 * deletion depends on a load having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IDComponent.Log;
using UserControls.Utility;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Drawing;

namespace UserControls
{
    public partial class LogViewer : UserControl
    {
        /// <summary>
        /// Static, so the font name read in the constructor is shared by every LogViewer and
        /// overwritten each time one is created.
        /// </summary>
        public static string strFontName = "Arial";
        ToolTip mTooltip = new ToolTip();
        /// <summary>
        /// Last mouse position over the list; starting at (-1, -1) makes the first move count as a
        /// change.
        /// </summary>
        Point mLastPos = new Point(-1, -1);
        const String IBCOMMON = "IBCOMMON";
        /// <summary>
        /// Folder of the LOGXML files, set by LoadLogs; it stays empty until then and is what
        /// DeleteLogItems hands to LogManager.
        /// </summary>
        string m_logFolder = string.Empty;
        /// <summary>
        /// Path of the last log shown in shortened form, opened by the details box's link handler.
        /// </summary>
        string m_filePath = string.Empty;
        /// <summary>
        /// Both are resource values read in the constructor and passed with every user profile read
        /// and write below.
        /// </summary>
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        /// <summary>
        /// Index of the row whose log is in the tabs, or -1 when none; it is set back to -1
        /// wherever the list is reloaded or emptied, so the next selection of any index loads
        /// again.
        /// </summary>
        int m_PrevIndex = -1;

        /// <summary>
        /// The font name is set before InitializeComponent, and InitializeListView must come after
        /// it because it hooks events on controls that InitializeComponent creates.
        /// </summary>
        public LogViewer()
        {
            LogViewer.strFontName = IDComponent.Utility.Util.GetSysFont();
            InitializeComponent();
            InitializeListView();
            this.tcLogs_LV.DrawMode = TabDrawMode.OwnerDrawFixed;
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        }

        /// <summary>
        /// Fills AppPath and ExePath with a trailing backslash, since every path below is built by
        /// appending folder names straight onto them; a failure is only traced and leaves both as
        /// they were.
        /// </summary>
        private void InitializePath()
        {
            try
            {
                AppPath = IDComponent.Utility.Util.GetLocalPath();
                if (!AppPath.EndsWith("\\")) AppPath += "\\";
                ExePath = Application.StartupPath + "\\";
            }
            catch (Exception e) { Write_Trace("InitializePath: " + e.Message); }
        }

        /// <summary>
        /// Raised by DeleteLogItems after entries are removed, with null event data.
        /// </summary>
        public event EventHandler LogItemDeleted;

        /// <summary>
        /// Wires the inner list's events, builds the five data columns and adds the delete image
        /// column through ListViewExtender; errors are only traced, which can leave the list
        /// without its columns.
        /// </summary>
        private void InitializeListView()
        {
            try
            {
                listViewLogs.m_ListViewControl.SelectedIndexChanged += new EventHandler(listViewLogs_SelectedIndexChanged);
                listViewLogs.m_ListViewControl.MouseMove += new MouseEventHandler(m_ListViewControl_MouseMove);
                listViewLogs.m_ListViewControl.CheckBoxes = false;
                listViewLogs.m_ListViewControl.FullRowSelect = true;
                // The tabs take the focus when a row is shown, so the row stays marked without it.
                listViewLogs.m_ListViewControl.HideSelection = false;
                listViewLogs.PropagateItemDrawEvent = true;

                Image imgDelete = Properties.Resources.Remove_new;
                ListViewExtender extender = new ListViewExtender(listViewLogs);

                // The image column sits at sub-item index 5, after the five data columns; LoadLogs
                // adds an empty sub-item to every row for it, and m_ListViewControl_MouseMove uses
                // the same index for its tip.
                ListViewImageColumn deleteColumn = new ListViewImageColumn(5, imgDelete);
                deleteColumn.Click += new EventHandler<ListViewColumnMouseEventArgs>(deleteColumn_Click);
                deleteColumn.FixedWidth = true;
                deleteColumn.DrawIfEmpty = true;

                // Headers are created without text here; RerenderWindow at the end of this method
                // sets the localized captions.
                listViewLogs.m_ListViewControl.Columns.Clear();

                string strOperation = Utility.LocalizationUtility.GetLocalizationString("LV_OPERATION");
                // Each header's Tag records the column's value type: "string", "DateTime",
                // "TimeSpan" or "long".
                ColumnHeader headerOperation = new ColumnHeader() { Width = 280, Tag = "string" };
                listViewLogs.m_ListViewControl.Columns.Add(headerOperation);

                strOperation = Utility.LocalizationUtility.GetLocalizationString("LV_DTTIME");
                ColumnHeader headerDTTime = new ColumnHeader() { Width = 280, Tag = "DateTime" };
                listViewLogs.m_ListViewControl.Columns.Add(headerDTTime);

                strOperation = Utility.LocalizationUtility.GetLocalizationString("LV_DURATION");
                ColumnHeader headerDuration = new ColumnHeader() { Width = 250, Tag = "TimeSpan" };
                listViewLogs.m_ListViewControl.Columns.Add(headerDuration);

                strOperation = Utility.LocalizationUtility.GetLocalizationString("LV_STATUS");
                ColumnHeader headerStatus = new ColumnHeader() { Width = 200, Tag = "string" };
                listViewLogs.m_ListViewControl.Columns.Add(headerStatus);


                strOperation = Utility.LocalizationUtility.GetLocalizationString("LV_FILES");
                ColumnHeader headerFiles = new ColumnHeader() { Width = 80, Tag = "long" };
                listViewLogs.m_ListViewControl.Columns.Add(headerFiles);

                extender.AddColumn(deleteColumn);

                // The context menu is set on the outer control and the image list on the inner
                // list; the image index each row gets in LoadLogs points into imgListLogs.
                listViewLogs.ContextMenuStrip = Menu_Logs;
                listViewLogs.m_ListViewControl.SmallImageList = imgListLogs;
                RerenderWindow();
            }
            catch (Exception ex)
            {
                Write_Trace("Error in 'InitializeListView'" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the localized column captions and rerenders both text boxes and the context menu.
        /// The caption step is skipped until at least five columns exist, and a failed lookup
        /// leaves the old captions in place.
        /// </summary>
        public void RerenderWindow()
        {
            if (listViewLogs.m_ListViewControl.Columns.Count >= 5)
            {
                try
                {
                    listViewLogs.m_ListViewControl.Columns[0].Text = Utility.LocalizationUtility.GetLocalizedMessage("LV_OPERATION");
                    listViewLogs.m_ListViewControl.Columns[1].Text = Utility.LocalizationUtility.GetLocalizedMessage("LV_DTTIME");
                    listViewLogs.m_ListViewControl.Columns[2].Text = Utility.LocalizationUtility.GetLocalizedMessage("LV_DURATION");
                    listViewLogs.m_ListViewControl.Columns[3].Text = Utility.LocalizationUtility.GetLocalizedMessage("LV_STATUS");
                    listViewLogs.m_ListViewControl.Columns[4].Text = Utility.LocalizationUtility.GetLocalizedMessage("LV_FILES");
                }
                catch { }
            }
            if (this.rtbDetails != null)
            {
                this.rtbDetails.RerenderControl();
            }
            if (this.rtbSummary != null)
            {
                this.rtbSummary.RerenderControl();
            }
            Utility.LocalizationUtility.RenderContextMenuControls(Menu_Logs);
        }

        /// <summary>
        /// Shows a hover hint over the image cells: sub-item 5 gives "Delete", 6 gives "Archive"
        /// and any other cell an empty text. Outside a row, the tooltip's text is cleared.
        /// </summary>
        void m_ListViewControl_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = this.listViewLogs.m_ListViewControl.HitTest(e.X, e.Y);
            // Events at an unchanged position are ignored, so the tip isn't shown again on every
            // repeat.
            if (mLastPos != e.Location)
            {
                if (info.Item != null && info.SubItem != null)
                {
                    string str;
                    switch (info.Item.SubItems.IndexOf(info.SubItem))
                    {
                        case 5:
                            str = "Delete";
                            break;

                        case 6:
                            str = "Archive";
                            break;

                        default:
                            str = string.Empty;
                            break;
                    }

                    // The tip appears 20 pixels above the pointer and lasts 5000 ms.
                    mTooltip.Show(str, info.Item.ListView, e.X, e.Y - 20, 5000);
                }
                else
                {
                    mTooltip.SetToolTip(this.listViewLogs.m_ListViewControl, string.Empty);
                }
            }
            mLastPos = e.Location;
        }

        public string AppPath { get; set; }

        public string ExePath { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Reloads the list with entries from midnight `days` days before today onward. For
        /// example, days = 7 gives today's date at 00:00 minus seven days as the cutoff, and days =
        /// 0 gives today's midnight.
        /// </summary>
        public void LoadLogs(int days)
        {
            // AppPath and ExePath fall back to the product's folders when the host set none.
            if (string.IsNullOrEmpty(AppPath)) InitializePath();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(AppPath, ExePath);
            try
            {
                string oldLogsLoaded = string.Empty;

                // The migration runs for any value other than "1", including a missing one;
                // CreateOldLogsXML stores "1" once it finishes.
                util.ReadUserProfile(AppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "OldLogLoaded", ref oldLogsLoaded);
                if (oldLogsLoaded != "1") CreateOldLogsXML();

                // The per-user folder is AppPath + IBCOMMON\<current user>\Session\LOGXML\. If it
                // is missing, the list stays empty and the watermark is shown.
                m_logFolder = AppPath + IBCOMMON + "\\" + IDComponent.Utility.Util.CurrentUser(AppPath) + "\\Session\\LOGXML\\";
                listViewLogs.m_ListViewControl.Items.Clear();
                // Reset so that selecting the first row below fills the tabs even when it has the
                // same index as before.
                m_PrevIndex = -1;
                if (Directory.Exists(m_logFolder))
                {
                    LogManager logManager = LogManager.Instance;
                    string logPath = m_logFolder;

                    DataTable logDetailsTable = logManager.GetLogDetails(logPath, DateTime.Now.Date.Subtract(new TimeSpan(days, 0, 0, 0, 0)), true);
                    // Rows are taken newest first by the DateTime column.
                    DataRow[] rows = logDetailsTable.Select(string.Empty, "DateTime DESC");

                    foreach (DataRow row in rows)
                    {
                        // Fields are copied by position, so the table's column order must match
                        // the list's: operation, date and time, duration, status, file count. The
                        // loop leaves the list's last column unfilled.
                        string[] arrItems = new string[listViewLogs.m_ListViewControl.Columns.Count];

                        object[] tResults = row.ItemArray;

                        for (int iCount = 0; iCount < listViewLogs.m_ListViewControl.Columns.Count - 1; iCount++)
                        {
                            // An empty date falls back to the current time, so the row still sorts
                            // and shows a date.
                            if (iCount == 1)
                            {
                                if (string.IsNullOrEmpty(tResults[iCount].ToString()))
                                {
                                    arrItems[iCount] = DateTime.Now.ToString();
                                }
                                else arrItems[iCount] = tResults[iCount].ToString().Trim();
                            }
                            else arrItems[iCount] = tResults[iCount].ToString().Trim();
                        }

                        // OperationIndex picks the image in imgListLogs; a DBNull or non-numeric
                        // value gives 0, since TryParse writes 0 on failure.
                        int imgIndex = 0;
                        if (row["OperationIndex"] != null && row["OperationIndex"] != DBNull.Value)
                        {
                            int.TryParse(row["OperationIndex"].ToString(), out imgIndex);
                        }

                        ListViewItem item = new ListViewItem(arrItems, imgIndex);

                        // The Tag holds the log file path that selection, archive and delete work
                        // from. A DBNull value becomes an empty string here, and such a row shows
                        // no tabs when selected.
                        if (row["LogFilePath"] != null)
                        {
                            item.Tag = row["LogFilePath"].ToString();
                        }

                        ListViewItem listViewItem = listViewLogs.m_ListViewControl.Items.Add(item);
                        // Empty cell for the delete image column.
                        listViewItem.SubItems.Add("");
                    }
                }

                // Selecting the first item raises SelectedIndexChanged, which fills the tabs. With
                // no items, the details tab and summary text are removed instead.
                if (listViewLogs.m_ListViewControl.Items.Count > 0)
                {
                    listViewLogs.m_ListViewControl.Items[0].Selected = true;
                    splitContainer4.Panel2Collapsed = false;
                    lbl_WaterMarkNoItemsFound.Hide();
                }
                else
                {
                    lbl_WaterMarkNoItemsFound.Show();
                    tcLogs_LV.TabPages.Remove(tpDetails_LV);
                    rtbSummary.Clear();
                }
                // Orders the list by date descending, the same order the rows were read in.
                listViewLogs.Sort(listViewLogs.m_ListViewControl.Columns[1], SortOrder.Descending);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in LoadLogs : " + ex.ToString());
            }
        }

        /// <summary>
        /// A left click on the delete image asks for confirmation and deletes the selected rows by
        /// the same path as the context menu.
        /// </summary>
        void deleteColumn_Click(object sender, ListViewColumnMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                tsmnuDeleteSelectedLogs_Click(sender, e);
            }
        }

        /// <summary>
        /// Forwards to the archive command when the clicked row has a non-empty path and a cell was
        /// hit.
        /// </summary>
        void saveColumn_Click(object sender, ListViewColumnMouseEventArgs e)
        {
            if (e.Item != null && e.Item.Tag != null && !string.IsNullOrEmpty(e.Item.Tag.ToString()) && e.SubItem != null)
            {
                tsmnuArchiveLog_Click(sender, e);
            }
        }

        /// <summary>
        /// Rebuilds the tabs for the first selected row. Both pages are removed, the summary comes
        /// from LogManager, and the details come from the file: read whole below 512000 bytes,
        /// shortened above it. The summary page is added before the details page, so it comes first
        /// when both return. An exception is traced and leaves the tabs as far as they got.
        /// </summary>
        void listViewLogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, only the remembered index is cleared; the tabs keep
                // showing the last log.
                if (listViewLogs.m_ListViewControl.Items.Count == 0 || listViewLogs.m_ListViewControl.SelectedItems.Count == 0 || listViewLogs.m_ListViewControl.SelectedItems[0] == null)
                {
                    m_PrevIndex = -1;
                }
                else
                {
                    if (listViewLogs.m_ListViewControl.SelectedItems.Count > 0 && listViewLogs.m_ListViewControl.SelectedItems[0] != null && listViewLogs.m_ListViewControl.SelectedItems[0].Tag != null)
                    {
                        // The same row is already shown, so there is nothing to reload.
                        if (listViewLogs.m_ListViewControl.SelectedIndices[0] == m_PrevIndex) return;

                        string logFilePath = listViewLogs.m_ListViewControl.SelectedItems[0].Tag.ToString();

                        if (tpSummary_LV != null && tcLogs_LV.TabPages.Contains(tpSummary_LV)) tcLogs_LV.TabPages.Remove(tpSummary_LV);
                        tcLogs_LV.TabPages.Remove(tpDetails_LV);
                        rtbSummary.Text = string.Empty;

                        listViewLogs.m_ListViewControl.Focus();

                        string summarySection = "";

                        if (!string.IsNullOrEmpty(logFilePath))
                        {
                            try
                            {
                                summarySection = LogManager.Instance.GetLogSummarySection(logFilePath).Trim();
                            }
                            catch
                            {
                                tcLogs_LV.TabPages.Add(tpDetails_LV);
                                rtbDetails.Text = "";
                            }

                            if (string.IsNullOrEmpty(summarySection))
                            {
                                tcLogs_LV.TabPages.Remove(tpSummary_LV);
                            }
                            else
                            {
                                if (!tcLogs_LV.TabPages.Contains(tpSummary_LV))
                                {
                                    tpSummary_LV.Text = Utility.LocalizationUtility.GetLocalizedMessage("TPSUMMARY_LV");
                                    tcLogs_LV.TabPages.Add(tpSummary_LV);
                                }
                                AddLinksToSummary(summarySection);
                                // AddLinksToSummary writes only when the summary holds one of its
                                // known notices; otherwise the box is still empty here and gets
                                // the plain text.
                                if (rtbSummary.TextLength == 0) rtbSummary.Text = summarySection;
                            }

                            if (File.Exists(logFilePath))
                            {
                                FileInfo fileInfo = new FileInfo(logFilePath);

                                // 512000 bytes is 500 KiB.
                                if (fileInfo.Length < 512000)
                                {
                                    // Files under OldLogFiles are the text logs moved there by
                                    // CreateOldLogsXML, so they are shown as they are. Other logs
                                    // show only their details section, and the tab is added only
                                    // when that section has text.
                                    if (!logFilePath.Contains("OldLogFiles"))
                                    {
                                        string detailsSection = LogManager.Instance.GetLogDetailsSection(logFilePath);

                                        if (!string.IsNullOrEmpty(detailsSection))
                                        {
                                            tcLogs_LV.TabPages.Add(tpDetails_LV);
                                            rtbDetails.Text = detailsSection.Trim();
                                        }
                                    }
                                    else
                                    {
                                        StreamReader fileReader = new StreamReader(logFilePath);
                                        string strLogfile = fileReader.ReadToEnd();
                                        fileReader.Close();
                                        tcLogs_LV.TabPages.Add(tpDetails_LV);
                                        rtbDetails.Text = strLogfile.Trim();
                                    }
                                }
                                else
                                {
                                    // Larger files are read in part through ReadLogFile. From the
                                    // result, the last [SUMMARY:] block onward is cut off,
                                    // [DETAILS:] is relabeled [FILES], and a "View Entire Log"
                                    // link is added that opens the whole file through m_filePath.
                                    IDComponent.Utility.Util util = new IDComponent.Utility.Util("", "");
                                    string strLogfile = util.ReadLogFile(logFilePath, '\n', 102400, 2);
                                    if (strLogfile.Length > 1)
                                    {
                                        int iIndex = strLogfile.LastIndexOf("[SUMMARY:]");
                                        if (iIndex >= 0) strLogfile = strLogfile.Remove(iIndex);
                                        if (strLogfile.Contains("[DETAILS:]"))
                                        {
                                            strLogfile = strLogfile.Replace("[DETAILS:]", "[FILES]");
                                        }
                                        tcLogs_LV.TabPages.Add(tpDetails_LV);
                                        rtbDetails.Clear();
                                        rtbDetails.SelectedText = strLogfile.TrimStart() + Environment.NewLine;
                                        rtbDetails.InsertLink("View Entire Log");
                                        m_filePath = logFilePath;
                                    }
                                    else rtbDetails.SelectedText = "No items found";
                                }
                            }
                            // Recorded only after a row with a path has been loaded, so a row
                            // without one is tried again when it is reselected.
                            m_PrevIndex = listViewLogs.m_ListViewControl.SelectedIndices[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util utility = new IDComponent.Utility.Util(AppPath, ExePath);
                Write_Trace("Error in listViewLogs_SelectedIndexChanged : " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the summary with clickable links when it contains the excluded-files notice or
        /// the cut-off notice; with neither, it writes nothing and the caller falls back to plain
        /// text. The link texts here must stay equal to the ones rtbSummary_LinkClicked compares
        /// against.
        /// </summary>
        private void AddLinksToSummary(string strSummary)
        {
            string strExtra = string.Empty;
            try
            {
                rtbSummary.Clear();
                rtbSummary.Text = string.Empty;
                if (strSummary.Contains("Some of the files / folders you have chosen may have been excluded from backup. This means that the backup of these particular files / folders will not take place. View the list of excluded files / folders from the Settings tab.\n"))
                {
                    // The notice loses its pointer to the Settings tab, because a link to the
                    // exclusion list is put in its place.
                    strSummary = strSummary.Replace("Some of the files / folders you have chosen may have been excluded from backup. This means that the backup of these particular files / folders will not take place. View the list of excluded files / folders from the Settings tab.\n", "Some of the files / folders you have chosen may have been excluded from backup. This means that the backup of these particular files / folders will not take place.\n");
                    // The split point is the end of the shortened sentence plus one. If the
                    // sentence starts at 0 and is L characters long including its newline, the
                    // first L + 1 characters stay in the summary and the rest becomes strExtra,
                    // written after the link.
                    int iRestIndex = strSummary.IndexOf("Some of the files / folders you have chosen may have been excluded from backup. This means that the backup of these particular files / folders will not take place.\n") + ("Some of the files / folders you have chosen may have been excluded from backup. This means that the backup of these particular files / folders will not take place.\n").Length + 1;
                    if (iRestIndex != -1 && iRestIndex < strSummary.Length)
                    {
                        strExtra = strSummary.Substring(iRestIndex);
                        strSummary = strSummary.Remove(iRestIndex);
                    }
                    rtbSummary.SelectedText = strSummary + Environment.NewLine;
                    rtbSummary.InsertLink("Click here to view excluded files / folders.");
                    rtbSummary.SelectedText = Environment.NewLine + Environment.NewLine;
                    strExtra = strExtra.Trim();
                    if (!string.IsNullOrEmpty(strExtra))
                    {
                        // A cut-off notice in the remainder gets its own cut-off link after it.
                        if (strExtra.Contains("Operation aborted due to scheduled backup cut-off time : "))
                        {
                            rtbSummary.SelectedText = strExtra;
                            rtbSummary.SelectedText = Environment.NewLine;
                            rtbSummary.InsertLink("Click here to edit the cut-off time.");
                        }
                        else
                        {
                            rtbSummary.SelectedText = Environment.NewLine + strExtra;
                        }
                    }
                }
                else if (strSummary.Contains("Operation aborted due to scheduled backup cut-off time : "))
                {
                    // NUL characters at either end are trimmed, and a line break is added if the
                    // text lacks one, so the link starts on its own line.
                    strSummary = strSummary.Trim('\0');
                    rtbSummary.SelectedText = strSummary;
                    if (!strSummary.EndsWith("\n")) rtbSummary.SelectedText = Environment.NewLine;
                    rtbSummary.InsertLink("Click here to edit the cut-off time.");
                }
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util utility = new IDComponent.Utility.Util(AppPath, ExePath);
                Write_Trace("Error in AddLinksToSummary : " + ex.Message);
            }
        }

        /// <summary>
        /// Asks before deleting the selected rows; the empty-list handling after the dialog runs
        /// whether or not the user agreed.
        /// </summary>
        private void tsmnuDeleteSelectedLogs_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxForm.Show(Utility.LocalizationUtility.GetLocalizedMessage("MSG_DELETESELECTED"), string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // The selection is copied first because removing items changes SelectedItems,
                    // which must not change while it is enumerated.
                    List<ListViewItem> items = listViewLogs.m_ListViewControl.SelectedItems.Cast<ListViewItem>().ToList();

                    DeleteLogItems(items);
                }
                if (listViewLogs.m_ListViewControl.Items.Count == 0)
                {
                    lbl_WaterMarkNoItemsFound.Show();
                    tcLogs_LV.TabPages.Remove(tpDetails_LV);
                    rtbSummary.Clear();
                    m_PrevIndex = -1;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in 'tsmnuDeleteSelectedLogs_Click'" + ex.Message);
            }
        }

        /// <summary>
        /// Works like the selected-rows delete but for every row; the watermark and cleared tabs
        /// are set only after the user agrees.
        /// </summary>
        private void tsmnuDeleteAllLogs_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxForm.Show(Utility.LocalizationUtility.GetLocalizedMessage("MSG_DELETE_ALLITEMS"), string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    List<ListViewItem> items = listViewLogs.m_ListViewControl.Items.Cast<ListViewItem>().ToList();

                    DeleteLogItems(items);

                    lbl_WaterMarkNoItemsFound.Show();
                    tcLogs_LV.TabPages.Remove(tpDetails_LV);
                    rtbSummary.Clear();
                    m_PrevIndex = -1;
                    
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in 'tsmnuDeleteAllLogs_Click'" + ex.Message);
            }
        }

        /// <summary>
        /// Removes each item's entry from the XML in m_logFolder and then from the list. Afterwards
        /// it selects the first remaining row to refresh the tabs, or clears them, and raises
        /// LogItemDeleted. An exception stops the loop, skips the event and is only traced.
        /// </summary>
        private void DeleteLogItems(List<ListViewItem> items)
        {
            try
            {
                foreach (ListViewItem item in items)
                {
                    if (item != null)
                    {
                        LogManager.Instance.DeleteFromXMLFile(m_logFolder, item);
                        listViewLogs.m_ListViewControl.Items.Remove(item);
                    }
                }
                if (listViewLogs.m_ListViewControl.Items.Count > 0)
                {
                    listViewLogs.m_ListViewControl.Items[0].Selected = true;
                }
                else
                {
                    tcLogs_LV.TabPages.Remove(tpDetails_LV);
                    rtbSummary.Clear();
                }

                if (LogItemDeleted != null) LogItemDeleted(this, null);
            }
            catch (Exception ex)
            {
                Write_Trace(" Error in DeleteLogItems : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies each selected row's log file, under its own file name, into a folder the user
        /// picks. The folder must pass the write-access check; otherwise a message names it and
        /// nothing is copied. Rows without a path are skipped.
        /// </summary>
        private void tsmnuArchiveLog_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog dlg = new LocalFolderBrowseDialog();
                dlg.Caption = Utility.LocalizationUtility.GetLocalizedMessage("MSG_SELFOL_ARCHIVE");

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    IDComponent.Utility.Util util = new IDComponent.Utility.Util(AppPath, ExePath);
                    if (util.ChkforWriteAccess_Folder(dlg.SelectedFolder))
                    {
                        string strLogFileDestination = dlg.SelectedFolder;

                        List<ListViewItem> items = listViewLogs.m_ListViewControl.SelectedItems.Cast<ListViewItem>().ToList();
                        foreach (ListViewItem item in items)
                        {
                            if (item != null && item.Tag != null && !string.IsNullOrEmpty(item.Tag.ToString()))
                            {
                                string strSource = item.Tag.ToString();
                                string fileName = Path.GetFileName(strSource);
                                LogManager logManager = LogManager.Instance;
                                logManager.CopyLogFile(strSource, strLogFileDestination + "\\" + fileName);
                            }
                        }
                    }
                    else
                    {
                        MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), dlg.SelectedFolder), string.Empty, MessageBoxFormButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in 'tsmnuArchiveLog_Click'" + ex.Message);
            }
        }

        /// <summary>
        /// Both key handlers are wired to the two text boxes and do nothing.
        /// </summary>
        private void RichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void RichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// On load, selects the first row and makes the inner list the active control of
        /// ListViewControl.
        /// </summary>
        private void listViewLogs_Load(object sender, EventArgs e)
        {
            try
            {
                if (listViewLogs.m_ListViewControl.Items.Count > 0)
                {
                    listViewLogs.m_ListViewControl.Items[0].Selected = true;
                    listViewLogs.ActiveControl = listViewLogs.m_ListViewControl;
                }
            }
            catch { }
        }

        /// <summary>
        /// Each time visibility changes and rows exist, the inner list becomes the active control
        /// again.
        /// </summary>
        public void LogViewer_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (listViewLogs.m_ListViewControl.Items.Count > 0)
                {
                    listViewLogs.ActiveControl = listViewLogs.m_ListViewControl;
                }
            }
            catch { }
        }

        /// <summary>
        /// A link in the details box opens m_filePath in notepad.exe. Nothing happens when no path
        /// is stored or the file is gone, and start errors are ignored.
        /// </summary>
        private void rtbDetails_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            try
            {
                if (m_filePath != "" && File.Exists(m_filePath)) Process.Start("notepad.exe", m_filePath);
            }
            catch { }
        }

        /// <summary>
        /// Builds a new Util per call from the current paths; failures are swallowed, so calling
        /// this from catch blocks can't throw again.
        /// </summary>
        public void Write_Trace(String str)
        {
            try
            {
                IDComponent.Utility.Util utility = new IDComponent.Utility.Util(AppPath, ExePath);
                utility.Write_Trace(str);
            }
            catch { }
        }

        /// <summary>
        /// With no row selected the menu doesn't open at all, which also hides its "Remove all
        /// items" entry.
        /// </summary>
        private void Menu_Logs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (listViewLogs.m_ListViewControl.SelectedItems.Count == 0) e.Cancel = true;
        }

        /// <summary>
        /// Owner-draws the tabs in light grey (251, 251, 251). The page area below the tab strip is
        /// filled first, and the selected tab is labeled in bold italic within its bounds. Other
        /// tabs fill a rectangle reaching 4 pixels further left and up and 2 further right and
        /// down. Last, the strip right of the final tab is painted over up to the control's right
        /// edge.
        /// </summary>
        private void tcLogs_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle tabTextArea;
            Font tabFont;
            Brush tabBackColor = new SolidBrush(Color.FromArgb(251, 251, 251));
            Brush tabForeColor = new SolidBrush(Color.Black);

            // The fill starts 6 pixels below the tab height and is 50 pixels wider than the client
            // area.
            Rectangle tabControlBounds = new Rectangle(tcLogs_LV.ClientRectangle.Left + 2, tcLogs_LV.ClientRectangle.Top + e.Bounds.Height + 6, tcLogs_LV.ClientSize.Width + 50, tcLogs_LV.ClientRectangle.Height - e.Bounds.Height - 7);
            e.Graphics.FillRectangle(tabBackColor, tabControlBounds);

            try
            {
                if (e.Index == this.tcLogs_LV.SelectedIndex)
                {
                    // Only this font is created here, so it is the only font disposed below;
                    // e.Font belongs to the caller.
                    tabFont = new Font(e.Font, FontStyle.Bold | FontStyle.Italic);
                    tabTextArea = e.Bounds;
                }
                else
                {
                    tabFont = e.Font;
                    tabTextArea = new Rectangle(e.Bounds.X - 4, e.Bounds.Y - 4, e.Bounds.Width + 6, e.Bounds.Height + 6);
                }
                string tabName = this.tcLogs_LV.TabPages[e.Index].Text;
                StringFormat stringFlags = new StringFormat();
                stringFlags.Alignment = StringAlignment.Center;

                e.Graphics.FillRectangle(tabBackColor, tabTextArea);
                Rectangle r = e.Bounds;
                // The text is centered and moved down 4 pixels.
                r = new Rectangle(r.X, r.Y + 4, r.Width, r.Height);
                e.Graphics.DrawString(tabName, tabFont, tabForeColor, r, stringFlags);
                tcLogs_LV.TabPages[e.Index].BackColor = Color.FromArgb(251, 251, 251);

                stringFlags.Dispose();

                if (e.Index == this.tcLogs_LV.SelectedIndex)
                {
                    tabFont.Dispose();
                    tabBackColor.Dispose();
                    tabForeColor.Dispose();
                }
                else
                {
                    tabBackColor.Dispose();
                    tabForeColor.Dispose();
                }

                SolidBrush b = new SolidBrush(Color.FromArgb(251, 251, 251));

                // With no pages, GetTabRect throws and the catch ends the drawing.
                Rectangle lastTabRect = tcLogs_LV.GetTabRect(tcLogs_LV.TabPages.Count - 1);

                Rectangle closeArea = new Rectangle();
                closeArea.Location = new System.Drawing.Point(lastTabRect.Right, 0);
                closeArea.Size = new System.Drawing.Size((this.tcLogs_LV.Right - closeArea.Left), lastTabRect.Height + 2);

                e.Graphics.FillRectangle(b, closeArea);
                b.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Repaints the tab control and its pages whenever it, the lower panel or the whole control
        /// resizes, so the areas filled in tcLogs_DrawItem follow the new size.
        /// </summary>
        private void tcLogs_Resize(object sender, EventArgs e)
        {
            try
            {
                tcLogs_LV.Invalidate(true);
            }
            catch { }
        }

        private void splitContainer4_Panel2_Resize(object sender, EventArgs e)
        {
            try
            {
                tcLogs_LV.Invalidate(true);
            }
            catch { }
        }

        private void LogViewer_Resize(object sender, EventArgs e)
        {
            tcLogs_LV.Invalidate(true);
        }

        /// <summary>
        /// Moves older plain-text logs from AppPath\IBCOMMON\Session into Session\OldLogFiles and
        /// records each one in XML so LoadLogs can list them. Only the 50 newest files by creation
        /// time are looked at. The profile flag OldLogLoaded is set to "1" at the end even when
        /// single files failed, so the migration runs once.
        /// </summary>
        private void CreateOldLogsXML()
        {
            IDComponent.Utility.Util utility = new IDComponent.Utility.Util(this.AppPath, this.ExePath);
            try
            {
                List<FileInfo> oldXMLFiles = new List<FileInfo>();

                IDComponent.Utility.Util.CreateDirStructure(this.AppPath + "IBCOMMON\\Session\\OldLogFiles\\");
                try
                {
                    // A failed listing leaves the list empty, and the flag is still set below.
                    oldXMLFiles = new DirectoryInfo(this.AppPath + "IBCOMMON\\Session\\").GetFiles().OrderByDescending(f => f.CreationTime).Take(50).ToList();
                }
                catch { }

                foreach (FileInfo xmlFile in oldXMLFiles)
                {
                    try
                    {
                        // Names are expected as "<operation> <MM-dd-yyyy> <HH-mm-ss>.txt". The
                        // date and time parts are joined with two spaces to match the ParseExact
                        // pattern. A name with fewer than three parts or another layout throws,
                        // and that file is skipped.
                        string[] sarr = xmlFile.Name.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                        string xmlTime = sarr[1] + "  " + sarr[2].Replace(".txt", string.Empty);
                        string strMessage = string.Empty;
                        // The timestamp file is created before the operation type is checked, so
                        // files that are not moved also get one.
                        IDComponent.Utility.Util.CreateXMLTimeStampFile(xmlTime, ref strMessage);
                        DateTime xmlTimeStamp = DateTime.ParseExact(xmlTime, "MM-dd-yyyy  HH-mm-ss", CultureInfo.InvariantCulture);

                        // "Schedule" becomes "schbackup"; only backup, restore and schbackup, in
                        // any case, are moved, and other files stay where they are.
                        string operationType = sarr[0].Equals("Schedule") ? "schbackup" : sarr[0];
                        if (operationType.ToLowerInvariant().Equals("backup") || operationType.ToLowerInvariant().Equals("restore") || operationType.ToLowerInvariant().Equals("schbackup"))
                        {
                            // The XML entry points at the file's new place in OldLogFiles, where
                            // the next line moves it.
                            utility.WriteToXMLFile(xmlTimeStamp, xmlTimeStamp, this.AppPath + "IBCOMMON\\Session\\OldLogFiles\\" + xmlFile.Name, xmlTime, -2, 0, 0, 0, 0, operationType, "string", false);
                            File.Move(xmlFile.FullName, (this.AppPath + "IBCOMMON\\Session\\OldLogFiles\\" + xmlFile.Name));
                        }
                    }
                    catch { }
                }

                utility.WriteUserProfile(this.AppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "OldLogLoaded", "1");
            }
            catch (Exception e)
            {
                Write_Trace("Error in 'CreateOldLogsXML'" + e.Message);
            }
        }

        /// <summary>
        /// Starts the settings program if its window isn't open, then writes a profile value for
        /// the clicked link: WM_PREF_EXCL for the excluded-files link, or WM_MNGALLSCH for the
        /// cut-off link when the schedule data holds a set. The texts compared here must match
        /// those written by AddLinksToSummary.
        /// </summary>
        private void rtbSummary_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string strData = string.Empty;
            string strfileName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
            try
            {
                IDComponent.Utility.Util utility = new IDComponent.Utility.Util(AppPath, ExePath);
                // FindWindow returns 0 when no window has the title ProductName + " Backup
                // Settings"; in that case the tray program in ExePath is started if it exists.
                int bSub = IDComponent.Utility.UtilDeclare.FindWindow(null, IDComponent.Utility.Util.ProductName + " Backup Settings");
                string exeName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrTrayExeName");
                if (bSub == 0)
                {
                    if (File.Exists(ExePath + exeName)) Process.Start(ExePath + exeName);
                }
                if (e.LinkText.Trim() == "Click here to view excluded files / folders.".Trim())
                {
                    utility.WriteUserProfile(AppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_PREF_EXCL", "1");
                }
                else if (e.LinkText.Trim() == "Click here to edit the cut-off time.".Trim())
                {
                    if (utility.Read_File(AppPath + IBCOMMON + "\\", strfileName, ref strData))
                    {

                        // The schedule data counts as holding a job when it is longer than 10
                        // characters and contains "bksetname=" in any case. Otherwise, or when the
                        // file can't be read, the user is told there are no scheduled jobs.
                        if (strData.Length > 10 && strData.ToLowerInvariant().Contains("bksetname="))
                        {
                            utility.WriteUserProfile(AppPath + IBCOMMON + "\\\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_MNGALLSCH", "1");
                        }
                        else
                            MessageBoxForm.Show(Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_SCH_JOBS"), string.Empty, MessageBoxFormButtons.OK);
                    }
                    else
                        MessageBoxForm.Show(Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_SCH_JOBS"), string.Empty, MessageBoxFormButtons.OK);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("rtbSummary_LinkClicked: " + ex.Message);
            }
        }
    }
}
