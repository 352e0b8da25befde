using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// The scheduler control's constructor and fields, the schedule file, the preferences and the editor's handlers.
    /// </summary>
    public partial class SchControl
    {
        #region Fields
        private SchGlobalOperation m_GlobalOp;
        private SchLockSettings schLockSettings_Instance = new SchLockSettings();
        private SchPresenter m_SchPresenter;
        private string IBCOMMON, ELMERAIDRIVE, IBWINSERVERINI, IBWINIDRIVEINI, SCHDATAFILE, SCH_TERM_FILE, SCH_RESTORE_TERM_FILE, PRV_SCH_DATA_FILE, BACKUP_LOCATION, RESTORE_SET;
        private GlobalType.Scheduledval m_schstruct;
        private List<GlobalType.Scheduledval> m_schlist = new List<GlobalType.Scheduledval>();
        private Dictionary<string, string> BriveDorInitSchData = new Dictionary<string, string>();
        private string strResourceValue, name, _currentBkpSet, m_NxtSchTime;
        private string m_NextSch = string.Empty, sBackupnowsetName = string.Empty, AppID = string.Empty;
        private timeSelector selectedTime = timeSelector.none;
        private timeFormat sysTimeFormat, curTimeFormat;
        private List<string> meridienList = new List<string> { "AM", "PM" };
        private System.Timers.Timer schTimer;
        private Action<bool> mouseAction;
        private int interval, SelListIndex, m_SelectedIndex = -1;
        // The green part of the panels' light blue (234, 241, 244).
        private int panelColorGreen = 241;
        private bool _showlistview, mouseClick, isSave, m_NoSchFlag, m_LoadFlag, _blockkupdate, m_bIsShowMode, m_NoUserNameFlag;
        private bool isEmailValid, bSettingsChanged, bNeedUpdate, ShowMultiBkpset, ShowBackupsetCmbBox;
        private bool isClick = true;
        #endregion

        /// <summary>
        /// Raised when Save wrote a schedule: (content, the schedule as the server takes it, the set whose schedule was removed).
        /// </summary>
        public event SchDataChanged ScheduleDataChanged;

        public string CurRestoreLocation { get; set; }

        /// <summary>
        /// The list of all schedules is the list of the list view control.
        /// </summary>
        private ListView Sch_list_lv
        {
            get { return listview_SchControl.m_ListViewControl; }
        }

        private DateTime CutoffTime
        {
            get { return DTPCutoffTime.Value; }
            set { DTPCutoffTime.Value = value; }
        }

        /// <summary>
        /// showListView: the control lists all schedules above the editor (list mode); else it edits the
        /// schedule of the set chosen with AddBackupsetToSchCmbbox.
        /// </summary>
        public SchControl(SchGlobalOperation globalOp, bool showListView)
        {
            m_GlobalOp = globalOp;
            _showlistview = showListView;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            SCHDATAFILE = ResourceDictionary.Resources.GetResource("schDataFile");
            SCH_TERM_FILE = ResourceDictionary.Resources.GetResource("SchTermFile");
            SCH_RESTORE_TERM_FILE = ResourceDictionary.Resources.GetResource("SchRestoreTermFile");
            PRV_SCH_DATA_FILE = ResourceDictionary.Resources.GetResource("PrvSchDataFile");
            BACKUP_LOCATION = ResourceDictionary.Resources.GetResource("BackupLocationFile");
            RESTORE_SET = ResourceDictionary.Resources.GetResource("RestoreSetName");
            InitializeComponent();
            m_SchPresenter = new SchPresenter(m_GlobalOp, SCHDATAFILE);
            m_schstruct.username = m_GlobalOp.sUsername;
            Sch_list_lv.CheckBoxes = Sch_list_lv.MultiSelect = false;
            Sch_list_lv.Columns[0].Text = "Next schedule";
            Sch_list_lv.Columns[1].Text = "Status";
            Sch_list_lv.Columns[2].Text = "User name";
            Sch_list_lv.Columns.Add("Backup set", 200);
            Sch_list_lv.Click += Sch_list_lv_Click;
            Sch_list_lv.ContextMenuStrip = Menu_ManageSchList;
            CheckTimeFormat();
            mnu_Refresh_Click(null, EventArgs.Empty);
            // The list shows its first row once it has its window.
            Load += (sender, e) => mnu_Refresh_Click(this, e);
        }

        #region Schedule file
        /// <summary>
        /// Writes the record into the schedule file in place of the line with its number; the record the
        /// editor marks as not scheduled (m_NoSchFlag) leaves the file and the list instead.
        /// </summary>
        private void WriteSchData(GlobalType.Scheduledval sch)
        {
            try
            {
                if (string.IsNullOrEmpty(sch.recordno))
                    return;
                Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                string folder = m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", data = string.Empty, entry = string.Empty;
                objUtil.Read_File(folder, SCHDATAFILE, ref data);
                List<string> lines = (data ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                int at = lines.FindIndex(line => line.Contains("recno=\"" + sch.recordno + "\""));
                if (m_NoSchFlag && sch.recordno == m_schstruct.recordno)
                {
                    if (at >= 0)
                        lines.RemoveAt(at);
                    // A new list, as SaveScheduledData may be going through the old one.
                    m_schlist = m_schlist.Where(item => item.recordno != sch.recordno).ToList();
                }
                else if (BuildXMLOutput(sch, ref entry))
                {
                    if (at >= 0)
                        lines[at] = entry;
                    else
                        lines.Add(entry);
                }
                objUtil.File_WriteAppend(folder, SCHDATAFILE, string.Join(Environment.NewLine, lines), false, true, 0, System.Text.Encoding.Unicode);
            }
            catch (Exception ex)
            {
                Write_Trace("WriteSchData: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads all schedules back from the schedule file and, in list mode, shows them in the list.
        /// </summary>
        private void mnu_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                string data = string.Empty;
                objUtil.Read_File(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref data);
                m_schlist = new List<GlobalType.Scheduledval>();
                foreach (Match item in Regex.Matches(data ?? string.Empty, "<item [^>]*/>"))
                {
                    Dictionary<string, string> attrs = Regex.Matches(item.Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => System.Net.WebUtility.HtmlDecode(m.Groups[2].Value));
                    Func<string, string> attr = key => attrs.ContainsKey(key) ? attrs[key] : string.Empty;
                    m_schlist.Add(new GlobalType.Scheduledval
                    {
                        recordno = attr("recno"), BackupsetName = attr("bksetname"), Nexttransfer = attr("nxttrftime"), Actualtransfer = attr("schtime"),
                        destination = attr("dstpath"), EncOption = attr("encopt"), Mirroring = attr("mirropt"), mailnoti = attr("mailnoti"), Mailto = attr("email"),
                        username = attr("uname"), ScheduledForDay = attr("freq"), CuttOffTime = attr("cutoff"), ProfileUser = attr("ProfileUser"), Drive = attr("Drive")
                    });
                }
                if (!_showlistview)
                    return;
                // The record the scheduler is running now is named in the file's <cur_rec>.
                string sCurRecord = objUtil.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec").Trim();
                int iSelected = Sch_list_lv.SelectedIndices.Count > 0 ? Sch_list_lv.SelectedIndices[0] : 0;
                Sch_list_lv.Items.Clear();
                foreach (GlobalType.Scheduledval sch in m_schlist)
                    Sch_list_lv.Items.Add(new ListViewItem(new[] { sch.Nexttransfer, sch.recordno == sCurRecord ? "In Progress..." : "Scheduled", sch.username, sch.BackupsetName }) { Tag = sch.BackupsetName });
                bSettingsChanged = false;
                m_SelectedIndex = -1;
                lbl_SchStop_schctrl.Visible = lbl_SchDelete_schctrl.Visible = false;
                if (iSelected < Sch_list_lv.Items.Count)
                {
                    Sch_list_lv.Items[iSelected].Selected = true;
                    // Sch_list_lv_Click refreshes with no sender and shows the row itself.
                    if (sender != null)
                        Sch_list_lv_Click(Sch_list_lv, null);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_Refresh_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// In list mode, takes the editor's settings into the shown record and its row, and marks them unsaved.
        /// </summary>
        private void UpdateSchListView()
        {
            if (m_bIsShowMode || !_showlistview || m_SelectedIndex < 0 || m_SelectedIndex >= Sch_list_lv.Items.Count)
                return;
            bSettingsChanged = true;
            Sch_Filldata(ref m_schstruct);
            Sch_list_lv.Items[m_SelectedIndex].SubItems[0].Text = m_NoSchFlag ? "Not Scheduled" : m_schstruct.Nexttransfer;
        }
        #endregion

        #region Preferences
        private void SavePreference()
        {
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", chkMissedBackup_schctrl.Checked ? "1" : "0");
            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", chkdesktop_schctrl.Checked ? "1" : "0");
        }

        private void LoadPreference()
        {
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            string sValue = string.Empty;
            if (objUtil.ReadUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", ref sValue) > 0)
                chkMissedBackup_schctrl.Checked = sValue == "1";
            if (objUtil.ReadUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref sValue) > 0)
                chkdesktop_schctrl.Checked = sValue == "1";
            AddToBriveDorSchInitSettings("MISSEDBACKUP", chkMissedBackup_schctrl.Checked ? "1" : "0");
            AddToBriveDorSchInitSettings("NOTIFYDESKTOP", chkdesktop_schctrl.Checked ? "1" : "0");
        }
        #endregion

        #region Editor
        /// <summary>
        /// "Hourly", "Monthly", or the numbers (1 Sunday to 7 Saturday) of the checked days, in order, with commas.
        /// </summary>
        private string GetDayChkBoxCaption()
        {
            if (optHourly_schctrl.Checked)
                return "Hourly";
            if (optMonthly.Checked)
                return "Monthly";
            return string.Join(",", Panel_DaysCheckBox.Controls.OfType<CheckBox>().Where(chk => chk.Checked).Select(chk => chk.Tag.ToString()).OrderBy(day => day));
        }

        /// <summary>
        /// The schedule as the record's freq holds it; empty when nothing is chosen.
        /// </summary>
        private string GetSchedule()
        {
            return chkImmediate_schctrl.Checked ? "Immediate" : GetDayChkBoxCaption().Replace(",", "");
        }

        /// <summary>
        /// The editor's captions name a restore for the scheduled restore set, else a backup.
        /// </summary>
        private void ChangeScheduleType(bool bRestore)
        {
            label1.Text = bRestore ? "Restore start time" : "Backup start time";
            label2.Text = bRestore ? "Restore start days" : "Backup start days";
            chkImmediate_schctrl.Text = bRestore ? "Start the restore immediately" : "Start the backup immediately";
        }

        /// <summary>
        /// False, after telling the user, when e-mail notification is on with an address ValidateMailid refuses.
        /// </summary>
        private bool IfEmailValid()
        {
            string sEmail = txtEmailNotification.Text.Trim();
            if (!ChkEmailNotification_schctrl.Checked || sEmail == string.Empty || m_SchPresenter.ValidateMailid(sEmail))
                return true;
            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_EMAIL"), Util.ProductName);
            txtEmailNotification.Focus();
            return false;
        }

        /// <summary>
        /// After a change of the days, Hourly or Immediate: with none of them the set is not scheduled.
        /// </summary>
        private void SchFrequencyChanged()
        {
            m_NoSchFlag = GetSchedule() == string.Empty;
            DisplayNoSchData(m_NoSchFlag);
            UpdateSchListView();
        }
        #endregion

        #region Event Handlers
        private void cstbtnSaveChanges_Click(object sender, EventArgs e)
        {
            if (!IfEmailValid())
                return;
            if (_showlistview && Sch_list_lv.SelectedItems.Count > 0)
                Sch_Filldata(ref m_schstruct);
            SaveScheduledData();
        }

        private void ChkBox_Weeks_Click(object sender, EventArgs e)
        {
            List<CheckBox> days = Panel_DaysCheckBox.Controls.OfType<CheckBox>().ToList();
            if (days.Any(chk => chk.Checked))
                chkImmediate_schctrl.Checked = optHourly_schctrl.Checked = false;
            chkDaily_schctrl.Checked = days.Any(chk => chk.Checked);
            bool bWeekDays = chkDaily_schctrl.Checked && !days.All(chk => chk.Checked);
            chkDaily_schctrl.Text = LocalizationUtility.GetLocalizationString(bWeekDays ? "MSG_WEEKDAYS" : "MSG_DLYSCH");
            pictSelDayHelp.Visible = !bWeekDays;
            SchFrequencyChanged();
        }

        private void chkDaily_Click(object sender, EventArgs e)
        {
            foreach (CheckBox chk in Panel_DaysCheckBox.Controls.OfType<CheckBox>())
                chk.Checked = chkDaily_schctrl.Checked;
            ChkBox_Weeks_Click(sender, e);
        }

        /// <summary>
        /// Unchecking Daily clears every day.
        /// </summary>
        private void chkDaily_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkDaily_schctrl.Checked)
                foreach (CheckBox chk in Panel_DaysCheckBox.Controls.OfType<CheckBox>())
                    chk.Checked = false;
        }

        private void chkImmediate_Click(object sender, EventArgs e)
        {
            if (chkImmediate_schctrl.Checked)
                optHourly_schctrl.Checked = chkDaily_schctrl.Checked = false;
            ChkBox_Weeks_Click(sender, e);
        }

        private void optHourly_Click(object sender, EventArgs e)
        {
            if (optHourly_schctrl.Checked)
                chkImmediate_schctrl.Checked = chkDaily_schctrl.Checked = false;
            ChkBox_Weeks_Click(sender, e);
        }

        /// <summary>
        /// An immediate or hourly job takes no start time.
        /// </summary>
        private void chkImmediate_CheckedChanged(object sender, EventArgs e)
        {
            panel4.Enabled = DTPicker.Enabled = !chkImmediate_schctrl.Checked && !optHourly_schctrl.Checked;
        }

        private void optHourly_CheckedChanged(object sender, EventArgs e)
        {
            chkImmediate_CheckedChanged(sender, e);
        }

        private void chkCutoffTime_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSchListView();
        }

        private void chkCutoffTime_Click(object sender, EventArgs e)
        {
            UnselectTime();
        }

        private void rbnNotifyAlways_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSchListView();
        }

        private void ChkEmailNotification_Click(object sender, EventArgs e)
        {
            txtEmailNotification.Enabled = rbnNotifyAlways_schctrl.Enabled = rbnNotifyFailure_schctrl.Enabled = ChkEmailNotification_schctrl.Checked;
            if (ChkEmailNotification_schctrl.Checked && !rbnNotifyAlways_schctrl.Checked)
                rbnNotifyFailure_schctrl.Checked = true;
            if (ChkEmailNotification_schctrl.Checked)
                txtEmailNotification.Focus();
            UpdateSchListView();
        }

        private void DTPicker_EnabledChanged(object sender, EventArgs e)
        {
            if (schLockSettings_Instance.IsTimeLocked)
                DTPicker.Enabled = false;
        }

        private void DTPCutoffTime_EnabledChanged(object sender, EventArgs e)
        {
            if (schLockSettings_Instance.IsCutoffTimeLocked)
                DTPCutoffTime.Enabled = false;
        }

        private void chkCutoffTime_EnabledChanged(object sender, EventArgs e)
        {
            if (schLockSettings_Instance.IsCutoffTimeLocked)
            {
                chkCutoffTime_schctrl.Enabled = false;
                pictCutOffDis.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the e-mail settings disabled while they are locked, whoever enables them.
        /// </summary>
        private void SchedulerEmailNotificationEnabledChanged(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null && ctrl.Enabled && schLockSettings_Instance.IsEMailNotificationLocked && pnlEmailNotification.Contains(ctrl))
                ctrl.Enabled = false;
        }

        private void SchHelpIcons_Click(object sender, EventArgs e)
        {
            Control pictBox = (Control)sender;
            string strTooltip = ToolTips.GetLocalizationString("TT_" + pictBox.Name);
            if (!string.IsNullOrEmpty(strTooltip))
            {
                schToolTip.IsBalloon = true;
                schToolTip.SetToolTip(pictBox, strTooltip);
            }
        }

        private void SchHelpIcons_MouseHover(object sender, EventArgs e)
        {
            SchHelpIcons_Click(sender, e);
        }

        private void SchHelpIcons_MouseLeave(object sender, EventArgs e)
        {
            schToolTip.Hide((Control)sender);
        }

        private void lbl_ManageAllSch_MouseDown(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void lbl_ManageAllSch_MouseHover(object sender, EventArgs e)
        {
            ((Control)sender).ForeColor = Color.FromArgb(0, 53, 96);
        }

        private void lbl_ManageAllSch_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).ForeColor = Color.FromArgb(0, 113, 188);
        }

        /// <summary>
        /// "View and manage all scheduled jobs": the list of all schedules in a window; then the shown set's
        /// schedule is read again.
        /// </summary>
        private void lbl_ManageAllSch_MouseUp(object sender, MouseEventArgs e)
        {
            using (Form frmSchList = new Form())
            {
                SchControl schList = new SchControl(m_GlobalOp, true);
                frmSchList.Text = lbl_ManageAllSch_schctrl.Text;
                frmSchList.AutoSize = true;
                frmSchList.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                frmSchList.StartPosition = FormStartPosition.CenterParent;
                frmSchList.Controls.Add(schList);
                frmSchList.ShowDialog(FindForm());
            }
            mnu_Refresh_Click(null, null);
            DisplaySelectedItem(m_GlobalOp.sUsername, m_schstruct.BackupsetName ?? string.Empty);
        }

        private void lbl_SchRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            mnu_Refresh_Click(sender, e);
        }

        private void lbl_SchDelete_MouseUp(object sender, MouseEventArgs e)
        {
            mnu_Delete_Click(sender, e);
        }

        private void lbl_SchStop_MouseUp(object sender, MouseEventArgs e)
        {
            mnu_Stop_Click(sender, e);
        }

        private void cmbbox_Backupsetname_DropDown(object sender, EventArgs e)
        {
            UnselectTime();
        }

        private void cmbbox_Backupsetname_DropDownClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the schedule of the chosen set; a set with none shows the designer's (daily at 10:10, no
        /// cut-off, no e-mail) and gets a new record when it is saved.
        /// </summary>
        private void cmbbox_Backupsetname_SelectedIndexChanged(object sender, EventArgs e)
        {
            _currentBkpSet = cmbbox_Backupsetname.Text;
            m_schstruct = new GlobalType.Scheduledval { BackupsetName = _currentBkpSet, username = m_GlobalOp.sUsername };
            ChangeScheduleType(_currentBkpSet == RESTORE_SET);
            if (!DisplaySelectedItem(m_GlobalOp.sUsername, _currentBkpSet))
            {
                m_NoSchFlag = false;
                Sch_ShowSelectedRecord(new GlobalType.Scheduledval { Nexttransfer = DateTime.Today.AddHours(10).AddMinutes(10).ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture), ScheduledForDay = "1234567", mailnoti = "0", CuttOffTime = string.Empty });
            }
            CurrentUserName = m_GlobalOp.sUsername;
            CurrentBackupSetName_Lock = _currentBkpSet;
            UpdateSchedulerLockSettings();
        }
        #endregion
    }

    /// <summary>
    /// The scheduler's rules that need no control: a schedule's next run, a new record number, e-mail addresses.
    /// </summary>
    public class SchPresenter
    {
        private readonly SchGlobalOperation m_GlobalOp;
        private readonly string m_SchDataFile;

        public SchPresenter(SchGlobalOperation globalOp, string schDataFile)
        {
            m_GlobalOp = globalOp;
            m_SchDataFile = schDataFile;
        }

        /// <summary>
        /// The next run after now as "MM-dd-yyyy H:mm:ss": on one of days (as GetDayChkBoxCaption gives them)
        /// at time, at the next full hour, or monthly on date's day; "" with no day.
        /// </summary>
        public string pSch_Build_Date(string days, DateTime date, DateTime time)
        {
            DateTime now = DateTime.Now;
            DateTime next = now.Date + time.TimeOfDay;
            if (days == "Hourly")
                next = now.Date.AddHours(now.Hour + 1);
            else if (days == "Monthly")
            {
                next = new DateTime(now.Year, now.Month, Math.Min(date.Day, DateTime.DaysInMonth(now.Year, now.Month))) + time.TimeOfDay;
                if (next <= now)
                    next = next.AddMonths(1);
            }
            else if (days.Replace(",", "") == string.Empty)
                return string.Empty;
            else
            {
                while (next <= now || !days.Contains(((int)next.DayOfWeek + 1).ToString()))
                    next = next.AddDays(1);
            }
            return next.ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One more than the highest record number in the schedule file under appPath\ibcommon\.
        /// </summary>
        public int GetNewSchRecordNo(string ibcommon)
        {
            string data = string.Empty;
            new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath).Read_File(m_GlobalOp.sAppPath + "\\" + ibcommon + "\\", m_SchDataFile, ref data);
            return Regex.Matches(data ?? string.Empty, "recno=\"(\\d+)\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// True for one or more addresses, separated by ';' or ','.
        /// </summary>
        public bool ValidateMailid(string email)
        {
            string[] ids = (email ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return ids.Length > 0 && ids.All(id => Regex.IsMatch(id.Trim(), @"^[\w.%+-]+@[\w-]+(\.[\w-]+)+$"));
        }
    }
}
