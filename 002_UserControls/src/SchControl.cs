/*
 * Edits one backup schedule on a Windows Forms control and moves it between the on-screen
 * controls, the in-memory list `m_schlist` and text output. `Sch_Filldata` reads the controls and
 * the INI profile values into a `Scheduledval`, adding a new record to `m_schlist` when needed and
 * writing the result back over the matching entry. `Sch_ShowSelectedRecord` goes the other way: it
 * sets the controls from a record and stores each initial value in `BriveDorInitSchData` through
 * `AddToBriveDorSchInitSettings`. Both rely on the same encodings: `Nexttransfer` in "MM-dd-yyyy
 * H:mm:ss", day digits 1 (Sunday) to 7 (Saturday), and `mailnoti` "0", "2" or "3". The tab-change
 * and exit handlers call `SavePreference` and then `Sch_Filldata`, so the struct matches the
 * screen before moving on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using UserControls.Utility;
using IDComponent.Utility;
namespace UserControls
{
    public partial class SchControl : System.Windows.Forms.UserControl
    {
        #region Private Methods
        /// <summary>
        /// Builds one self-closing `&lt;item&gt;` element from a record. Only the free-text fields
        /// (set name, destination, mail list, user names, drive) go through
        /// `SecurityElement.Escape`, while the coded fields are inserted as they are. `sOutBuffer`
        /// is assigned only on success; if the concatenation throws, the method returns false and
        /// leaves the caller's buffer unchanged.
        /// </summary>
        private bool BuildXMLOutput(GlobalType.Scheduledval wizsch, ref string sOutBuffer)
        {
            string strEntry;

            try
            {
                strEntry = "<item "
                        + "recno=\"" + wizsch.recordno + "\" "
                        + "bksetname=\"" + System.Security.SecurityElement.Escape(wizsch.BackupsetName) + "\" "
                        + "nxttrftime=\"" + wizsch.Nexttransfer + "\" "
                        + "schtime=\"" + wizsch.Actualtransfer + "\" "
                        + "dstpath=\"" + System.Security.SecurityElement.Escape(wizsch.destination) + "\" "
                        + "encopt=\"" + wizsch.EncOption + "\" "
                        + "mirropt=\"" + wizsch.Mirroring + "\" "
                        + "mailnoti=\"" + wizsch.mailnoti + "\" "
                        + "email=\"" + System.Security.SecurityElement.Escape(wizsch.Mailto) + "\" "
                        + "uname=\"" + System.Security.SecurityElement.Escape(wizsch.username) + "\" "
                        + "freq=\"" + wizsch.ScheduledForDay + "\" "
                        + "cutoff=\"" + wizsch.CuttOffTime + "\" "
                        + "ProfileUser=\"" + System.Security.SecurityElement.Escape(wizsch.ProfileUser) + "\" "
                        + "Drive=\"" + System.Security.SecurityElement.Escape(wizsch.Drive) + "\"/>";
                sOutBuffer = strEntry;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Appends the list view's items to the caller's list without clearing it first, so calling
        /// it twice duplicates entries. A null list makes `Add` throw, and that exception is caught
        /// and traced here.
        /// </summary>
        private void GetSchList(ref List<ListViewItem> listviewitems)
        {
            try
            {
                for (int i = 0; i < Sch_list_lv.Items.Count; i++)
                    listviewitems.Add(Sch_list_lv.Items[i]);
            }
            catch (Exception ex)
            {
                string sMsg = ex.Message;
                Write_Trace("GetSchList  " + sMsg);
            }
        }

        /// <summary>
        /// Maps a frequency caption to an index from 1 to 7, in the order Once, Hourly, Daily,
        /// Weekly, Monthly, weekdays, weekend. For example, "Weekly" gives 4. The match is exact
        /// and case-sensitive, so any other text, including null, falls to the default and gives 0.
        /// </summary>
        private int GetFrequencyIndex(string ItemData)
        {
            int return_value = 0;
            switch (ItemData)
            {
                case "Once": return_value = 1;
                    break;
                case "Hourly": return_value = 2;
                    break;
                case "Daily": return_value = 3;
                    break;
                case "Weekly": return_value = 4;
                    break;
                case "Monthly": return_value = 5;
                    break;
                case "Weekdays (Mon - Fri)": return_value = 6;
                    break;
                case "WeekEnd (Sun & Sat)": return_value = 7;
                    break;
                default: return_value = 0; break;
            }
            return return_value;
        }
        /// <summary>
        /// Fills the record from the controls and the profile files, then stores it in `m_schlist`
        /// under its record number. Nothing happens when `m_NoSchFlag` is set. Any exception is
        /// traced and the list is left as it was at that point.
        /// </summary>
        private void Sch_Filldata(ref GlobalType.Scheduledval schstruct)
        {
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            // The lookup at the end uses this record number; it is replaced below when a new
            // record number is assigned.
            string recordNum = schstruct.recordno;

            try
            {
                if (!m_NoSchFlag)
                {
                    // A missing set name is replaced by a default name ending in the current
                    // user's name. Every later name comparison depends on this value.
                    if (schstruct.BackupsetName == "" || schstruct.BackupsetName ==null)
                        schstruct.BackupsetName = "Default BackupSet_" + Util.CurrentUser(m_GlobalOp.sAppPath);

                    if (ChkEmailNotification_schctrl.Checked)
                    {
                        // Semicolons are turned into commas in the stored list. `mailnoti` becomes
                        // "3" when the notify-always option is chosen, "2" otherwise, and "0" when
                        // the box is blank or notification is off. These are the same codes that
                        // `Sch_ShowSelectedRecord` decodes.
                        schstruct.Mailto = txtEmailNotification.Text.Replace(';', ',');
                        if (txtEmailNotification.Text.Trim() != "")
                            schstruct.mailnoti = (rbnNotifyAlways_schctrl.Checked) ? "3" : "2";
                        else
                            schstruct.mailnoti = "0";
                    }
                    else
                    {
                        schstruct.Mailto = "";
                        schstruct.mailnoti = "0";
                    }
                    if (chkCutoffTime_schctrl.Checked)
                    {
                        schstruct.CuttOffTime = DTPCutoffTime.Text;

                        // When `_blockkupdate` is set, the cutoff is also saved to the server
                        // profile under the key "<set name>_Cutoff".
                        if (_blockkupdate)
                            objUtil.WriteUserServerProfile(schstruct.BackupsetName + "_Cutoff", DTPCutoffTime.Text, m_GlobalOp.sUsername);
                    }
                    else
                    {
                        schstruct.CuttOffTime = "";
                    }
                    if (chkImmediate_schctrl.Checked)
                    {
                        // An immediate run is due now. The invariant-culture pattern "MM-dd-yyyy
                        // H:mm:ss" is the one `Sch_ShowSelectedRecord` parses with `ParseExact`.
                        // The hour is not padded, so 9:05:07 is written as "9:05:07".
                        schstruct.Nexttransfer = System.DateTime.Now.ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
                        schstruct.ScheduledForDay = "Immediate";
                    }
                    else
                    {
                        // A preset `m_NextSch` takes priority. Otherwise the presenter computes
                        // the next run from the day caption, the monthly picker date and the
                        // selected time.
                        string nextSchTime = ((m_NextSch == "") ? m_SchPresenter.pSch_Build_Date(GetDayChkBoxCaption(), DTPMonthly.Value, GetTime()) : m_NextSch);
                        try
                        {
                            schstruct.Nexttransfer = nextSchTime;
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("Sch_Filldata nextSchTime: " + nextSchTime + ": " + ex.Message);
                        }
                        // Commas are removed so the day string is compact; for example, a caption
                        // of "2,4,6" would be stored as "246".
                        schstruct.ScheduledForDay = GetDayChkBoxCaption().Replace(",", "");
                    }
                    // Unlike `Nexttransfer`, this uses the current culture's default format, so it
                    // is read back with `Convert.ToDateTime` and not `ParseExact`.
                    schstruct.Actualtransfer = System.DateTime.Now.ToString();

                    string strMirrInPrf = "";
                    int sfileres = objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref strMirrInPrf);
                    BackupSetType? bkpType = objUtil.GetBackupsetType(schstruct.BackupsetName, m_GlobalOp.sUsername);
                    // File mode ("0") applies only when MIRROR is "0", the set is not a
                    // secondary-account set and its name does not end with "[local]" in any
                    // casing. A null set type counts as not secondary. All other cases use mirror
                    // mode ("1") with the root destination "/".
                    if (strMirrInPrf == "0" && (bkpType != BackupSetType.SecondaryAccount && !schstruct.BackupsetName.ToLowerInvariant().EndsWith("[local]")))
                    {
                        schstruct.Mirroring = "0";//File;
                        string strCustPath = "";
                        // The first line of the custom backup-location file becomes the
                        // destination. When it is empty, the destination falls back to
                        // "//<computer name>//".
                        objUtil.Read_File_Line(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", BACKUP_LOCATION, ref strCustPath);
                        if(strCustPath!="")
                            schstruct.destination = strCustPath;
                        else
                            schstruct.destination = "//" + objUtil.GetCompName(m_GlobalOp.sUsername) + "//";
                    }
                    else
                    {
                        schstruct.Mirroring = "1";//Mirror
                        schstruct.destination = "/";
                    }
                    // The restore set overrides whatever destination was chosen above. It uses the
                    // current restore location, or the user's Personal (Documents) folder when
                    // that is empty.
                    if (schstruct.BackupsetName.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant())
                    {
                        if (!string.IsNullOrEmpty(this.CurRestoreLocation))
                            schstruct.destination = this.CurRestoreLocation;
                        else
                            schstruct.destination = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    // Encryption stays "0" unless ACCTYPE is "IBWIN" and ENCON is "1". Both are
                    // read from the user's server INI.
                    schstruct.EncOption = "0";//Not Enable

                    string Acctype = "";
                    objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref Acctype);
                    if (Acctype == "IBWIN")
                    {
                        string sEncryption = "";
                        objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref sEncryption);
                        if (sEncryption == "1")
                            schstruct.EncOption = "1";
                    }

                    // `recno` is null-coalesced so the `Any` lambda compares against a real
                    // string. A new record number is assigned, and the record is appended, in any
                    // of these cases: the no-user-name flag is set for a non-restore set, the
                    // record number is empty or null, or no list entry has it. `recordNum` then
                    // follows the new number so the lookup at the end finds the appended entry.
                    string recno = schstruct.recordno ?? string.Empty;
                    if ((m_NoUserNameFlag && schstruct.BackupsetName != RESTORE_SET) || schstruct.recordno == "" || schstruct.recordno == null || !m_schlist.Any(k => k.recordno == recno))
                    {
                        schstruct.recordno = m_SchPresenter.GetNewSchRecordNo(IBCOMMON).ToString();
                        schstruct.ProfileUser = Util.CurrentUser(m_GlobalOp.sAppPath);
                        recordNum = schstruct.recordno;
                        m_schlist.Add(schstruct);
                        m_NoUserNameFlag = false;
                    }
                    string strDriveData = string.Empty;
                    // For the local variant of the system backup set (trimmed, case-insensitive),
                    // the drive comes from EMBLOCALBACKUPPATH in the user profile, falling back to
                    // PortableDrive in the shared INI. Every other set reads PortableDrive
                    // directly.
                    if (schstruct.BackupsetName.Trim().ToLower() == (IDComponent.Utility.Constants.SYSTEM_BKPSET + "[Local]").Trim().ToLower())
                    {
                        string strTempToBackupPath = string.Empty;
                        objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "EMBLOCALBACKUPPATH", ref strTempToBackupPath);
                        if (string.IsNullOrEmpty(strTempToBackupPath))
                        {
                            strTempToBackupPath = string.Empty;
                            objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strTempToBackupPath);
                        }
                        strDriveData = strTempToBackupPath;
                    }
                    else
                    {
                        objUtil.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strDriveData);
                    }
                    if (!string.IsNullOrEmpty(strDriveData))
                        schstruct.Drive = strDriveData.Trim();
                    else
                        schstruct.Drive = "";

                    // The entry with `recordNum` is overwritten with the finished record, so
                    // fields set after the `Add` above, such as `Drive`, reach the list too.
                    int index = m_schlist.IndexOf(m_schlist.Where(itm => itm.recordno == recordNum).FirstOrDefault());
                    m_schlist[index] = schstruct;
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                string sMsg = ex.Message;
                Write_Trace("Sch_Filldata(string)  " + sMsg);
            }
        }
        /// <summary>
        /// Forwards the record to `WriteSchData` unchanged.
        /// </summary>
        private void WriteData(GlobalType.Scheduledval schstruct) 
        {
            WriteSchData(schstruct);
        }
        /// <summary>
        /// Appends the record as one line to `PRV_SCH_DATA_FILE` in UTF-16, with the fields
        /// separated by two backspace characters. Nothing is written when `Nexttransfer` is empty.
        /// Both dates are re-parsed with `Convert.ToDateTime` (current culture) and reformatted as
        /// "MM-dd-yyyy H:mm:ss", so a parse failure is traced and the line is skipped. The
        /// user-name field comes from `m_GlobalOp`, not from the record.
        /// </summary>
        private void WritePrvSchData(GlobalType.Scheduledval m_schstruct)
        {
            string WrtBuffer = "";
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                if (m_schstruct.Nexttransfer == "") return;
                WrtBuffer = m_schstruct.recordno + "\b\b" + m_schstruct.BackupsetName + "\b\b" + Convert.ToDateTime(m_schstruct.Nexttransfer).ToString("MM-dd-yyyy H:mm:ss") + "\b\b" + Convert.ToDateTime(m_schstruct.Actualtransfer).ToString("MM-dd-yyyy H:mm:ss") + "\b\b" + m_schstruct.destination + "\b\b" + m_schstruct.Frequency + "\b\b" + m_schstruct.Type + "\b\b" + m_schstruct.Mailto + "\b\b" + m_schstruct.Ccto + "\b\b" + m_schstruct.hostname + "\b\b" + m_schstruct.Attachlog + "\b\b" + m_schstruct.EncOption + "\b\b" + m_schstruct.Mirroring + "\b\b" + m_schstruct.mailnoti + "\b\b" + m_schstruct.Datesort + "\b\b" + m_GlobalOp.sUsername + "\b\b" + m_schstruct.deletefile + "\b\b" + m_schstruct.ScheduledForDay;
                objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", PRV_SCH_DATA_FILE, WrtBuffer, false, false, 0, System.Text.Encoding.Unicode);

            }
            catch (Exception exp)
            {
                string sMsg = exp.Message;
                Write_Trace("WritePrvSchData(Scheduledval)  " + sMsg);
            }
        }
        /// <summary>
        /// Turns a day-digit string (1 = Sunday ... 7 = Saturday) into a frequency caption by exact
        /// string comparison. "1234567" gives Daily, "17" gives the weekend caption, "23456" gives
        /// the weekdays caption, and any single digit gives Weekly. Anything else gives "0": for
        /// example, "246" or "71" (the weekend digits out of order) both give "0".
        /// </summary>
        private string LoadScheduledDateParam(string dateforschedule, string nexttrfdatetime)
        {
            string alldays, weekday, sun, mon, tues, wed, thurs, fri, sat;
            string frequency = "0";
            string form_schdate = dateforschedule;
            sun = "1";
            mon = "2";
            tues = "3";
            wed = "4";
            thurs = "5";
            fri = "6";
            sat = "7";
            alldays = sun + mon + tues + wed + thurs + fri + sat;
            weekday = mon + tues + wed + thurs + fri;

            if (form_schdate.ToLowerInvariant() == alldays.ToLowerInvariant())
                frequency = "Daily";
            else if (form_schdate.ToLowerInvariant() == sun.ToLowerInvariant() + sat.ToLowerInvariant())
                frequency = "WeekEnd (Sun & Sat)";
            else if (form_schdate.ToLowerInvariant() == weekday.ToLowerInvariant())
                frequency = "Weekdays (Mon - Fri)";
            else if (form_schdate.ToLowerInvariant() == sun.ToLowerInvariant() || form_schdate.ToLowerInvariant() == mon.ToLowerInvariant() || form_schdate.ToLowerInvariant() == tues.ToLowerInvariant() || form_schdate.ToLowerInvariant() == wed.ToLowerInvariant() || form_schdate.ToLowerInvariant() == thurs.ToLowerInvariant() || form_schdate.ToLowerInvariant() == fri.ToLowerInvariant() || form_schdate.ToLowerInvariant() == sat.ToLowerInvariant())
                frequency = "Weekly";
            return frequency;
        }
        /// <summary>
        /// Inserts the key or overwrites its value, so showing a record again replaces the earlier
        /// initial values instead of throwing on a duplicate key.
        /// </summary>
        private void AddToBriveDorSchInitSettings(string key, string value)
        {
            if (!BriveDorInitSchData.ContainsKey(key))
                BriveDorInitSchData.Add(key, value);
            else
                BriveDorInitSchData[key] = value;
        }
        /// <summary>
        /// Loads a record into the controls and records the initial value of each setting in
        /// `BriveDorInitSchData`. `m_bIsShowMode` stays true for the whole call and is reset in
        /// `finally`, even after the early return or an exception.
        /// </summary>
        public void Sch_ShowSelectedRecord(GlobalType.Scheduledval schdata)
        {
            int i = 0;
            string scheduledDays;
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            m_bIsShowMode = true;
            try
            {

                // In list-view mode a record is always shown, whatever the no-schedule flag held.
                if (_showlistview)
                {
                    m_NoSchFlag = false;
                }
                if (m_NoSchFlag)
                {
                    DisplayNoSchData(true);
                    return;
                }
                DisplayNoSchData(false);
                bNeedUpdate = false;
                // `Nexttransfer` must match "MM-dd-yyyy H:mm:ss" exactly. Otherwise `ParseExact`
                // throws, the outer catch traces it, and the rest of the controls, including
                // `LoadPreference`, are skipped.
                DTPicker.Value = DateTime.ParseExact(schdata.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                SetTime(DateTime.ParseExact(schdata.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                AddToBriveDorSchInitSettings("SCHDATE", GetTime().ToString());

                if (!schdata.ScheduledForDay.Equals(""))
                {
                    scheduledDays = schdata.ScheduledForDay.Trim();
                    // The day boxes and the daily, immediate and hourly options are cleared first,
                    // so only the record's own choices end up checked.
                    foreach (Control myControl in Panel_DaysCheckBox.Controls)
                    {
                        if (myControl is System.Windows.Forms.CheckBox)
                            ((System.Windows.Forms.CheckBox)myControl).CheckState = CheckState.Unchecked;
                    }

                    chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    optHourly_schctrl.CheckState = CheckState.Unchecked;
                    strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                    strResourceValue = (!String.IsNullOrEmpty(strResourceValue)) ? strResourceValue : "Daily Schedule";
                    this.chkDaily_schctrl.Text = strResourceValue;
                    pictSelDayHelp.Show();
                    // Specific day lists take this branch. Each digit checks its day box (1 =
                    // Sunday ... 7 = Saturday), and other characters check nothing. The label
                    // switches to the week-days text and the help picture is hidden.
                    if (scheduledDays.CompareTo("1234567") != 0 && scheduledDays.CompareTo("Immediate") != 0 && scheduledDays.ToLowerInvariant().CompareTo("monthly") != 0 && scheduledDays.ToLowerInvariant().CompareTo("hourly") != 0)
                    {
                        for (int n = 0; n < scheduledDays.Length; n++)
                        {
                            strResourceValue = LocalizationUtility.GetLocalizationString("MSG_WEEKDAYS");
                            strResourceValue = (!String.IsNullOrEmpty(strResourceValue)) ? strResourceValue : " Week-Day(s)";
                            switch (scheduledDays.Substring(n, 1))
                            {
                                case "1":
                                    ChkBox_Sunday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "2":
                                    ChkBox_Monday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "3":
                                    ChkBox_Tuesday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "4":
                                    ChkBox_Wednesday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "5":
                                    ChkBox_Thursday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "6":
                                    ChkBox_Friday_schctrl.CheckState = CheckState.Checked;
                                    break;
                                case "7":
                                    ChkBox_Saturday_schctrl.CheckState = CheckState.Checked;
                                    break;
                            }
                            this.chkDaily_schctrl.Text = strResourceValue;
                            pictSelDayHelp.Hide();
                        }
                        // The daily option is checked whenever at least one day box ended up
                        // checked.
                        for (i = 0; i < Panel_DaysCheckBox.Controls.Count; i++)
                        {
                            if (Panel_DaysCheckBox.Controls[i] is System.Windows.Forms.CheckBox && ((System.Windows.Forms.CheckBox)Panel_DaysCheckBox.Controls[i]).Checked)
                                chkDaily_schctrl.CheckState = CheckState.Checked;
                        }
                        chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                        optMonthly.CheckState = CheckState.Unchecked;
                        optHourly_schctrl.CheckState = CheckState.Unchecked;
                        DTPicker.Enabled = true;
                        panel4.Enabled = true;
                        // The digits are stored in ascending order, so "642" is recorded as "246".
                        // A non-digit character makes `short.Parse` throw, which the outer catch
                        // traces.
                        var tok = scheduledDays.ToArray();
                        var sorted = tok.OrderBy(day => short.Parse(day.ToString())).Select(day => day.ToString()).ToArray();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", string.Join("", sorted));
                    }
                    else if (scheduledDays.CompareTo("Immediate") == 0)
                    {
                        chkImmediate_schctrl.CheckState = CheckState.Checked;
                        m_NxtSchTime = "Immediate";
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = (!String.IsNullOrEmpty(strResourceValue)) ? strResourceValue : "Daily Schedule";
                        this.chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Immediate");
                    }
                    else if (scheduledDays.CompareTo("Monthly") == 0)
                    {
                        optMonthly.CheckState = CheckState.Checked;
                        DTPMonthly.Enabled = true;
                        // The monthly picker uses the current year and month, with the record's
                        // day clamped to that month's length. For example, a stored day of 31
                        // becomes 30 in a 30-day month.
                        DTPMonthly.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, Math.Min(DateTime.ParseExact(schdata.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).Day, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)));
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Monthly");
                    }
                    else if (scheduledDays.ToLowerInvariant().CompareTo("Hourly".ToLowerInvariant()) == 0)
                    {
                        optHourly_schctrl.CheckState = CheckState.Checked;
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = (!String.IsNullOrEmpty(strResourceValue)) ? strResourceValue : "Daily Schedule";
                        this.chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Hourly");
                    }
                    else if (scheduledDays.CompareTo("1234567") == 0)
                    {
                        chkDaily_schctrl.CheckState = CheckState.Checked;
                        foreach (Control myControl in Panel_DaysCheckBox.Controls)
                        {
                            if (myControl is System.Windows.Forms.CheckBox)
                                ((System.Windows.Forms.CheckBox)myControl).CheckState = CheckState.Checked;
                        }
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = (!String.IsNullOrEmpty(strResourceValue)) ? strResourceValue : "Daily Schedule";
                        this.chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        DTPicker.Enabled = true;
                        panel4.Enabled = true;
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "1234567");
                    }
                    // Decodes the codes written by `Sch_Filldata`: "3" means notify always, "2"
                    // means notify on failure, and anything else turns notification off. Each
                    // branch records EMAIL, NOTIFYALWAYS and NOTIFYFAILURE as "1" or "0".
                    if (schdata.mailnoti.CompareTo("3") == 0)
                    {
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Checked = true;
                        if (schdata.Mailto != "")
                        {
                            txtEmailNotification.Text = schdata.Mailto;
                        }
                        txtEmailNotification.Enabled = true;
                        txtEmailNotification.ForeColor = Color.Black;
                        AddToBriveDorSchInitSettings("EMAIL", "1");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "1");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "0");
                    }
                    else if (schdata.mailnoti.CompareTo("2") == 0)
                    {
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        rbnNotifyFailure_schctrl.Checked = true;
                        if (schdata.Mailto != "")
                        {
                            txtEmailNotification.Text = schdata.Mailto;
                        }
                        txtEmailNotification.Enabled = true;
                        AddToBriveDorSchInitSettings("EMAIL", "1");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "1");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "0");
                    }
                    else
                    {
                        rbnNotifyFailure_schctrl.Checked = false;
                        rbnNotifyAlways_schctrl.Checked = false;
                        rbnNotifyFailure_schctrl.Enabled = false;
                        rbnNotifyAlways_schctrl.Enabled = false;
                        ChkEmailNotification_schctrl.CheckState = CheckState.Unchecked;
                        txtEmailNotification.Enabled = false;
                        // In list-view mode the disabled box shows the localized example
                        // placeholder instead of staying blank.
                        if (_showlistview)
                        {
                            txtEmailNotification.Text = LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL");
                            txtEmailNotification.Enabled = false;
                        }
                        AddToBriveDorSchInitSettings("EMAIL", "0");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "0");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "0");
                    }
                    // When the box holds the fixed example text, the localized placeholder message
                    // is recorded instead of that text; otherwise the address text itself is
                    // recorded.
                    if (!string.IsNullOrEmpty(txtEmailNotification.Text) && (txtEmailNotification.Text == "Example: test@myworld.com;test@sample.com"))
                        AddToBriveDorSchInitSettings("EMAILADDRESS", LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"));
                    else
                        AddToBriveDorSchInitSettings("EMAILADDRESS", txtEmailNotification.Text);

                    // The cutoff is parsed with `Convert.ToDateTime` in the current culture. If
                    // parsing fails, the box stays checked but CUTOFFTIMEVAL and CUTOFFTIME are
                    // not recorded for this record.
                    if (!string.IsNullOrEmpty(schdata.CuttOffTime))
                    {
                        chkCutoffTime_schctrl.CheckState = CheckState.Checked;
                        DTPCutoffTime.Enabled = true;
                        pictCutOffDis.Visible = false;
                        chkCutoffTime_schctrl.Enabled = true;
                        try
                        {
                            CutoffTime = Convert.ToDateTime(schdata.CuttOffTime);
                            AddToBriveDorSchInitSettings("CUTOFFTIMEVAL", CutoffTime.ToString());
                            AddToBriveDorSchInitSettings("CUTOFFTIME", "1");
                        }
                        catch { }
                    }
                    else
                    {
                        // The time picker stays enabled even when no cutoff is set, and CUTOFFTIME
                        // is recorded as "0".
                        chkCutoffTime_schctrl.CheckState = CheckState.Unchecked;
                        DTPCutoffTime.Enabled = true;
                        pictCutOffDis.Visible = false;
                        AddToBriveDorSchInitSettings("CUTOFFTIME", "0");
                    }
                }
                LoadPreference();
            }
            catch (Exception ex)
            {
                string sMsg = ex.Message;
                Write_Trace("Sch_ShowSelectedRecord(Scheduledval)  " + sMsg);
            }
            finally
            {
                m_bIsShowMode = false;
            }
        }

        /// <summary>
        /// With `true`, clears and disables the schedule controls and sets `m_NxtSchTime` to "No
        /// Event". With `false`, re-enables them, but the date pickers come back only when neither
        /// the immediate nor the hourly option is checked.
        /// </summary>
        public void DisplayNoSchData(bool NoSch)
        {
            try
            {
                if (NoSch)
                {
                    chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    foreach (Control myControl in Panel_DaysCheckBox.Controls)
                    {
                        if (myControl is System.Windows.Forms.CheckBox)
                        {
                            ((System.Windows.Forms.CheckBox)myControl).CheckState = CheckState.Unchecked;
                        }
                    }
                    ChkEmailNotification_schctrl.CheckState = CheckState.Unchecked;
                    txtEmailNotification.Enabled = false;
                    ChkEmailNotification_schctrl.Enabled = false;
                    chkdesktop_schctrl.Enabled = false;
                    chkMissedBackup_schctrl.Enabled = false;
                    DTPicker.Enabled = false;
                    panel4.Enabled = false;
                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    optHourly_schctrl.CheckState = CheckState.Unchecked;
                    m_NxtSchTime = "No Event";
                    DTPCutoffTime.Enabled = true;
                    pictCutOffDis.Visible = false;
                    chkCutoffTime_schctrl.Enabled = false;
                    chkCutoffTime_schctrl.CheckState = CheckState.Unchecked;
                }
                else
                {
                    ChkEmailNotification_schctrl.Enabled = true;
                    chkCutoffTime_schctrl.Enabled = true;
                    if (chkCutoffTime_schctrl.Checked)
                    {
                        DTPCutoffTime.Enabled = true;
                        pictCutOffDis.Visible = false;
                    }
                    chkdesktop_schctrl.Enabled = true;
                    chkMissedBackup_schctrl.Enabled = true;
                    if (!chkImmediate_schctrl.Checked && !optHourly_schctrl.Checked)
                    {
                        panel4.Enabled = true;
                        DTPicker.Enabled = true;
                    }
                    chkCutoffTime_schctrl.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                Write_Trace("DisplayNoSchData  " + ex.ToString());
            }
        }
        /// <summary>
        /// Reads the first line of `SCHDATAFILE` from the common folder. An empty line gives "", a
        /// one-character line is returned after trimming CR/LF, and any longer line gives "0". For
        /// example, "1" gives "1" and "10" gives "0". If the read throws, the trace is written and
        /// whatever `line` held is returned.
        /// </summary>
        private string ReadFirstbit(string path)
        {
            string line = "";
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {

                objUtil.Read_File_Line(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref line);
                if (line != "")
                {
                    if (line.Length == 1)
                        line = line.TrimEnd(new char[] { '\r', '\n' });
                    else
                        return "0";
                }
            }
            catch (Exception ex)
            {
                string sMsg = ex.Message;
                Write_Trace("ReadFirstbit(string)  " + sMsg);
            }
            return line;

        }
        private void SetDefaults()
        {
            //Set the defaults for the scheduled date part ie a Monthly date selector day can be selected from the current month
            DTPMonthly.Value = System.DateTime.Now;
        }
        #endregion ..Private Methods
        #region Event Hanlders
        /// <summary>
        /// Saves preferences and refreshes the record from the controls before the application
        /// exits.
        /// </summary>
        private void Exit_Click(object sender, EventArgs e)
        {
            SavePreference();
            Sch_Filldata(ref m_schstruct);
            Application.Exit();
        }
        private void chkdesktop_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void chkMissedBackup_Click(object sender, EventArgs e)
        {
            SavePreference();
        }
        private void chkdesktop_Click(object sender, EventArgs e)
        {
            SavePreference();
        }
        private void DTPCutoffTime_ValueChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Switching tabs saves preferences and copies the controls into `m_schstruct`, so the
        /// other tab sees current values.
        /// </summary>
        private void tabControlEx1_Selected(object sender, TabControlEventArgs e)
        {
            SavePreference();
            Sch_Filldata(ref m_schstruct);
        }
        /// <summary>
        /// Typing turns the text black, ending the grey placeholder look.
        /// </summary>
        private void txtEmailNotification_KeyDown(object sender, KeyEventArgs e)
        {
            txtEmailNotification.ForeColor = Color.Black;
        }
        /// <summary>
        /// Leaving the box blank restores the grey placeholder and unchecks email notification. If
        /// that changes the check state, `ChkEmailNotification_CheckedChanged` runs and writes
        /// MAILNOTI "0".
        /// </summary>
        private void txtEmailNotification_Leave(object sender, EventArgs e)
        {
            if(txtEmailNotification.Text.Trim() == "")
            {
                txtEmailNotification.Text = LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL");
                txtEmailNotification.ForeColor = Color.Gray;
                ChkEmailNotification_schctrl.Checked = false;
            }
        }
        /// <summary>
        /// Clicking on the placeholder puts the caret at the start of the text.
        /// </summary>
        private void txtEmailNotification_Click(object sender, EventArgs e)
        {
            if (txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                txtEmailNotification.SelectionStart = 0;
        }
        /// <summary>
        /// Checking the box clears the placeholder so an address can be typed. Unchecking it clears
        /// and disables both notify options, writes MAILNOTI "0" to the user profile, and then runs
        /// the Leave handler to restore the placeholder if the box is blank. That handler sets
        /// `Checked` to false again, which raises no further event because the box is already
        /// unchecked.
        /// </summary>
        private void ChkEmailNotification_CheckedChanged(object sender, EventArgs e)
        {
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            if (ChkEmailNotification_schctrl.Checked)
            {
                if (txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                    txtEmailNotification.Text = "";
            }
            else
            {
                rbnNotifyAlways_schctrl.Checked = rbnNotifyFailure_schctrl.Checked = false;
                rbnNotifyAlways_schctrl.Enabled = rbnNotifyFailure_schctrl.Enabled = false;
                objUtil.WriteUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername +"\\", IBWINSERVERINI, ELMERAIDRIVE, "MAILNOTI", "0");
                txtEmailNotification_Leave(sender, e);
            }
        }
        #endregion ..Event Handlers
        #region Public Properties
        public string CurrentUserName { get; set; }
        public string CurrentBackupSetName_Lock { get; set; }
        #endregion
    }
}
