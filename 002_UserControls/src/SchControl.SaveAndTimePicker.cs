using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

namespace UserControls
{
    partial class SchControl
    {
        /// <summary> 
        /// Method to save data whenever Ok is clicked
        /// </summary>
        private void SaveScheduledData()
        {
            // In list mode each entry in m_schlist is written as it stands. Otherwise the single
            // schedule is rebuilt from the controls first.
            if (_showlistview)
            {
                foreach (IDComponent.Utility.GlobalType.Scheduledval value in m_schlist)
                {
                    WriteSchData(value);
                }
            }
            else
            {
                Sch_Filldata(ref m_schstruct);
                WriteSchData(m_schstruct);
                string strOutput = string.Empty, strRemOutput = string.Empty;
                //To send schedule data to server
                IDComponent.Utility.Util.BuildRemoteManageXMLOutput(m_schstruct, ref strRemOutput);

                if (null != ScheduleDataChanged)
                {
                    // The backup set name is passed only when m_NoSchFlag is set. strOutput is
                    // always empty here.
                    if (!(m_NoSchFlag))
                        ScheduleDataChanged(strOutput, strRemOutput, string.Empty);
                    else
                        ScheduleDataChanged(strOutput, strRemOutput, m_schstruct.BackupsetName);
                }
            }
            // The basic settings are saved in both modes.
            SaveSettings();
        }

        /// <summary>
        /// Method to save the basic settings.
        /// </summary>
        private void SaveSettings()
        {
            IDComponent.Utility.Util m_util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);

            BriveDorInitSchData["SCHDATE"] = GetTime().ToString();
            BriveDorInitSchData["SCHEDULEDFORDAY"] = GetSchedule();
            BriveDorInitSchData["CUTOFFTIMEVAL"] = DTPCutoffTime.Value.ToString();
            BriveDorInitSchData["CUTOFFTIME"] = chkCutoffTime_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["EMAILADDRESS"] = txtEmailNotification.Text;
            BriveDorInitSchData["EMAIL"] = ChkEmailNotification_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["NOTIFYFAILURE"] = rbnNotifyFailure_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["NOTIFYALWAYS"] = rbnNotifyAlways_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["MISSEDBACKUP"] = chkMissedBackup_schctrl.Checked ? "1" : "0";//VSPP-5484
            BriveDorInitSchData["NOTIFYDESKTOP"] = chkdesktop_schctrl.Checked ? "1" : "0";

            // When the cutoff is off, the profile gets "0" instead of a time string.
            m_util.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "CUTOFFTIME", chkCutoffTime_schctrl.Checked ? CutoffTime.ToLongTimeString() : "0");
            m_util.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", chkMissedBackup_schctrl.Checked ? "1" : "0");
            m_util.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", chkdesktop_schctrl.Checked ? "1" : "0");
            // Cleared only after every value has been written.
            bSettingsChanged = false;
        }

        private void flowPnlDays_EnabledChanged(object sender, EventArgs e)
        {
            // Setting Enabled inside this handler raises EnabledChanged again. The handler is
            // detached first so the lock check does not recurse, and it must be reattached on the
            // way out.
            flowPnlDays.EnabledChanged -= new EventHandler(flowPnlDays_EnabledChanged); //VSPP-6085
            if (schLockSettings_Instance.IsDaysLocked)    //Scheduling:Backup Plan:Backup time unchecked : To bug : VSPP-4979
            {
                ChangeEnableStatus(flowPnlDays, false);
                pictSchFreqDis.Visible = true;
            }
            flowPnlDays.EnabledChanged += new EventHandler(flowPnlDays_EnabledChanged);//VSPP-6085
        }

        private void chkImmediate_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            chkImmediate_schctrl.EnabledChanged -= new EventHandler(chkImmediate_schctrl_EnabledChanged);//VSPP-6085
            if (schLockSettings_Instance.IsDaysLocked)
                chkImmediate_schctrl.Enabled = false;
            chkImmediate_schctrl.EnabledChanged += new EventHandler(chkImmediate_schctrl_EnabledChanged);//VSPP-6085
        }

        private void optHourly_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            optHourly_schctrl.EnabledChanged -= new EventHandler(optHourly_schctrl_EnabledChanged);//VSPP-6085
            if (schLockSettings_Instance.IsDaysLocked)
                optHourly_schctrl.Enabled = false;
            optHourly_schctrl.EnabledChanged += new EventHandler(optHourly_schctrl_EnabledChanged);//VSPP-6085
        }

        private void pnlEmailNotification_EnabledChanged(object sender, EventArgs e)
        {
            pnlEmailNotification.EnabledChanged -= new EventHandler(pnlEmailNotification_EnabledChanged);//VSPP-6085
            if (schLockSettings_Instance.IsEMailNotificationLocked)    //Scheduling:Backup Plan:Email notification unchecked : To bug : VSPP-4979
            {
                ChangeEnableStatus(pnlEmailNotification, false);
                pictEmailDis.Visible = !pnlEmailNotification.Enabled;
            }
            pnlEmailNotification.EnabledChanged += new EventHandler(pnlEmailNotification_EnabledChanged);//VSPP-6085
        }

        private void chkdesktop_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            chkdesktop_schctrl.EnabledChanged -= new EventHandler(chkdesktop_schctrl_EnabledChanged);//VSPP-6085
            if (schLockSettings_Instance.IsNotifyMeOnDesktopLocked)
            {
                chkdesktop_schctrl.Enabled = false;
                pictDeskNotiDis.Visible = !chkdesktop_schctrl.Enabled;
            }
            chkdesktop_schctrl.EnabledChanged += new EventHandler(chkdesktop_schctrl_EnabledChanged);//VSPP-6085
        }

        private void chkMissedBackup_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            chkMissedBackup_schctrl.EnabledChanged -= new EventHandler(chkMissedBackup_schctrl_EnabledChanged);//VSPP-6085
            if (schLockSettings_Instance.IsStartMissedSchBkpLocked)
                chkMissedBackup_schctrl.Enabled = false;
            chkMissedBackup_schctrl.EnabledChanged +=  new EventHandler(chkMissedBackup_schctrl_EnabledChanged);//VSPP-6085
        }

        private void LockIconsClickOrHover(object sender, EventArgs e)
        {
            try
            {
                if (sender is PictureBox)
                {
                    string strTooltip = string.Empty;
                    PictureBox pictBox = (sender as PictureBox);
                    strTooltip = IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");

                    // With no localised text, no tooltip is set.
                    if (!string.IsNullOrEmpty(strTooltip))
                    {
                        schToolTip.IsBalloon = true;
                        schToolTip.SetToolTip(pictBox, strTooltip);
                    }
                }
            }
            catch
            {

            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics gx = this.CreateGraphics();
                Pen penGray = new Pen(Color.FromArgb(143, 172, 187), 2);

                // Draws a 2 px border around flowLayoutPanel1 using its location in this control's
                // coordinates.
                gx.DrawRectangle(penGray, flowLayoutPanel1.Location.X, flowLayoutPanel1.Location.Y, flowLayoutPanel1.Width, flowLayoutPanel1.Height);
                penGray.Dispose();
                gx.Dispose();
            }
            catch
            {

            }
        }

        public void DisableCommonPanel()
        {
            pnl_BackupsetName.Visible = false;            
        }

        public void AddBlueStrip(BufferedPanel pnl_BlueStrip)
        {
            pnl_BlueStrip.Parent = MainHeader;
            pnl_BlueStrip.Size = MainHeader.Size;
            pnl_BlueStrip.Dock = DockStyle.Fill;
            pnl_BlueStrip.Location = MainHeader.Location;
            pnl_BlueStrip.AutoSize = true;

            // Fonts and colours are read before reparenting and assigned back afterwards. This
            // makes them explicit, so the labels keep their current look instead of inheriting
            // from the strip.
            Font lblbackupset = lbl_Backupsetname_schctrl.Font;
            Font lblset = lbl_BkpsetType_schctrl.Font;
            Font lblbkpsetname = pnl_BackupsetName.Font;
            Color colorbackupset = lbl_Backupsetname_schctrl.ForeColor;
            Color colorset = lbl_BkpsetType_schctrl.ForeColor;

            pnl_BackupsetName.Parent = pnl_BlueStrip;
            pnl_BackupsetName.Font = lblbkpsetname;
            lbl_Backupsetname_schctrl.Font = lblbackupset;
            lbl_Backupsetname_schctrl.ForeColor = colorbackupset;
            lbl_BkpsetType_schctrl.Font = lblset;
            lbl_BkpsetType_schctrl.ForeColor = colorset;
            pnl_BackupsetName.Visible = true;
            // Right-aligned with a 30 px margin, 10 px from the top. For example, an 800 px strip
            // and a 200 px panel give x = 570.
            pnl_BackupsetName.Location = new Point(pnl_BlueStrip.Width - pnl_BackupsetName.Width - 30, 10);
        }

        private void HourLabel_Click(object sender, EventArgs e)
        {
            selectedTime = timeSelector.hour;
            SetBackgroundToDefault();
            hourLabel.Select();
            hourLabel.BackColor = Color.FromArgb(0, 113, 188);
        }

        private void SetBackgroundToDefault()
        {
            hourLabel.BackColor = Color.FromArgb(102, 147, 177);
            minLabel.BackColor = Color.FromArgb(102, 147, 177);
            meridienLabel.BackColor = Color.FromArgb(102, 147, 177);
        }

        private void MinLabel_Click(object sender, EventArgs e)
        {
            selectedTime = timeSelector.minute;
            SetBackgroundToDefault();
            minLabel.Select();
            minLabel.BackColor = Color.FromArgb(0, 113, 188);
        }

        private void MeridienLabel_Click(object sender, EventArgs e)
        {
            selectedTime = timeSelector.meridien;
            SetBackgroundToDefault();
            meridienLabel.Select();
            meridienLabel.BackColor = Color.FromArgb(0, 113, 188);
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            CheckTimeFormat();
            switch (selectedTime)
            {
                case timeSelector.hour:
                    ChangeHour(true);
                    break;
                case timeSelector.minute:
                    ChangeMin(true);
                    break;
                case timeSelector.meridien:
                    ChangeMeridien();
                    break;
                // With no field selected, the button selects minutes and steps them.
                default:
                    MinLabel_Click(sender, e);
                    ChangeMin(true);
                    break;
            }
        }

        private void ChangeHour(bool increment, int changeBy = 1)
        {
            int hour = int.Parse(hourLabel.Text.Trim());
            if (increment)
            {
                hour += changeBy;
                if (sysTimeFormat == timeFormat.h12)
                {
                    // In 12-hour form the hour stays in 1-12, wrapping 12 to 1 going up and 1 to
                    // 12 going down. In 24-hour form it stays in 0-23. The wrap checks handle
                    // steps of 0 or 1 only, which is all the callers pass.
                    if (hour > 12)
                        hour -= 12;
                }
                else
                {
                    if (hour == 24)
                        hour = 0;
                }
            }
            else
            {
                hour -= changeBy;
                if (sysTimeFormat == timeFormat.h12)
                {
                    if (hour <= 0)
                        hour = 12;
                }
                else
                {
                    if (hour <= -1)
                        hour = 23;
                }
            }
            if (hour < 10)
                hourLabel.Text = "0" + hour.ToString();
            else
                hourLabel.Text = hour.ToString();
        }

        public void SetTime(DateTime dateTime)
        {
            int hour = dateTime.Hour;
            if (sysTimeFormat == timeFormat.h12)
            {
                // Hour 0 is shown as 12 AM and 13-23 as 1-11 PM. AM or PM is taken from the
                // unconverted hour.
                if (hour == 0)
                    hour = 12;
                else if (hour > 12)
                    hour -= 12;
                meridienLabel.Show();
            }
            else
                meridienLabel.Hide();
            hourLabel.Text = hour < 10 ? "0" + hour.ToString() : hour.ToString();
            minLabel.Text = dateTime.Minute < 10 ? "0" + dateTime.Minute.ToString() : dateTime.Minute.ToString();
            meridienLabel.Text = dateTime.Hour >= 12 ? "PM" : "AM";
        }
        public DateTime GetTime()
        {
            DateTime dtNow = DateTime.Now;
            // The labels may hold a space-padded single digit such as " 5". short.Parse accepts
            // that because its default style allows leading and trailing white space.
            short hour = short.Parse(hourLabel.Text);
            short min = short.Parse(minLabel.Text);
            if (curTimeFormat == timeFormat.h12)
            {
                // The 12-hour label value is converted to 0-23. 12 AM becomes 0, 3 PM becomes 15,
                // and 12 PM becomes 24, which the constructor below turns back into 12.
                if (meridienLabel.Text == "PM")
                    hour += 12;
                else if (hour == 12)
                    hour = 0;
                // The date part is always today and seconds are always 0.
                return new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, hour != 24 ? hour : 12, min, 0);
            }
            else
                return new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, hour, min, 0);
        }

        private void ChangeMin(bool increment)
        {
            int min = short.Parse(minLabel.Text);
            if (increment)
            {
                min = (min + 1) % 60;
            }
            else
            {
                // Adding 59 mod 60 steps down with a wrap, so 0 becomes 59.
                min = (min + 59) % 60;
            }
            if (min < 10)
                minLabel.Text = "0" + min.ToString();
            else
                minLabel.Text = min.ToString();
        }

        private void ChangeMeridien()
        {
            // A label text not in meridienList gives IndexOf -1, which selects the first entry.
            meridienLabel.Text = meridienList[(meridienList.IndexOf(meridienLabel.Text) + 1) % meridienList.Count];
        }

        private void KeyDownPressed(bool mouseEvent = false)
        {
            if (mouseEvent || (selectedTime != timeSelector.none))
                DownButton_Click(null, null);
        }

        private void KeyUpPressed(bool mouseEvent = false)
        {
            // A mouse press passes true, so it steps even when nothing is selected. A held key
            // steps only while a field is selected.
            if (mouseEvent || (selectedTime != timeSelector.none))
                UpButton_Click(null, null);
        }

        private void ArrowKeyPressed(object sender, KeyEventArgs e)
        {
            CheckTimeFormat();
            // 38 and 40 are the Up and Down key codes. Other keys leave the picker untouched.
            if (e.KeyValue == 38)
                KeyUpPressed();
            else if (e.KeyValue == 40)
                KeyDownPressed();
            else
                return;
            DatePickerUpdation(sender);
        }

        private void DatePickerUpdation(object sender)
        {
            try
            {
                // Exceptions from updating the picker are swallowed.
                DTPicker_Update(sender);
            }
            catch
            {
            }
        }

        #region Time picker and panel handlers

        private void upButton_MouseHover(object sender, EventArgs e)
        {
            upButton.Image = UserControls.Properties.Resources.set_time_up_arrow_hover;
        }

        private void downButton_MouseHover(object sender, EventArgs e)
        {
            downButton.Image = UserControls.Properties.Resources.set_time_down_arrow_hover;
        }

        private void downButton_MouseLeave(object sender, EventArgs e)
        {
            downButton.Image = UserControls.Properties.Resources.set_time_down_arrow_normal;
        }

        private void upButton_MouseLeave(object sender, EventArgs e)
        {
            upButton.Image = UserControls.Properties.Resources.set_time_up_arrow_normal;
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            CheckTimeFormat();
            switch (selectedTime)
            {
                case timeSelector.hour:
                    ChangeHour(false);
                    break;
                case timeSelector.minute:
                    ChangeMin(false);
                    break;
                case timeSelector.meridien:
                    ChangeMeridien();
                    break;
                default:
                    MinLabel_Click(sender, e);
                    ChangeMin(false);
                    break;
            }
        }

        private void MainHeader_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void lbl_Backupsetname_schctrl_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void UpButton_MouseDown(object sender, MouseEventArgs e)
        {
            mouseAction = KeyUpPressed;
            mouseClick = true;
            StartSchTimer();
        }

        private void UpButton_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                PerformMouseUp(sender);
                FocusTime();
            }
            catch
            {
            }
        }

        private void DownButton_MouseDown(object sender, MouseEventArgs e)
        {
            mouseAction = KeyDownPressed;
            mouseClick = true;
            StartSchTimer();
        }

        private void DownButton_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                PerformMouseUp(sender);
                FocusTime();
            }
            catch
            {
            }
        }

        private void StartSchTimer()
        {
            interval = 200;
                if (schTimer == null)
                {
                    schTimer = new System.Timers.Timer(interval);
                    // Elapsed is marshalled through upButton, so the label updates in mouseAction
                    // run on the UI thread.
                    schTimer.SynchronizingObject = upButton;
                    schTimer.Elapsed +=  new System.Timers.ElapsedEventHandler(SchTimerElapsed);
                }
                else
                {
                    schTimer.Interval = interval;
                }
                // A held key with no field selected never starts the repeat. A mouse press always
                // does.
                if (mouseClick || (selectedTime != timeSelector.none))
                    schTimer.Start();
        }

        private void SchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // An Elapsed call queued before Stop can still arrive after release. The Enabled check
            // drops it so no step happens after the button or key is let go.
            if (!schTimer.Enabled)
                return;
            // A tick means the press is being held. Clearing isClick stops PerformMouseUp from
            // applying an extra step on release.
            isClick = false;
            upButton.Invoke(new MethodInvoker(() => mouseAction(mouseClick)));
            // The repeat speeds up by 10% per tick with a 70 ms floor. The intervals go 200, 180,
            // 162, 145, 130, 117, 105, 94, 84, 75, then 67 is clamped to 70.
            interval = (int)(interval * 0.9);
            if (interval >= 70)
                schTimer.Interval = interval;
            else
                schTimer.Interval = 70;
        }

        private void PerformMouseUp(object sender)
        {
            DisposeSchTimer();
            // A release before the first tick (under 200 ms) still gives exactly one step here.
            if (isClick)
                mouseAction(mouseClick);
            isClick = true;
            mouseClick = false;
        }

        private void DisposeSchTimer()
        {
            if (schTimer != null)
            {
                // The timer is only stopped, not released. StartSchTimer reuses it and resets the
                // interval to 200.
                schTimer.Stop();
            }
        }

        private void panel4_EnabledChanged(object sender, EventArgs e)
        {
            //VSPP-5387
            try
            {
                if (!panel4.Enabled)
                {
                    SetBackgroundToDefault();
                    // Only on OS major version 5 or lower is the picture's background switched to
                    // match the enabled state.
                    if (Environment.OSVersion.Version.Major <= 5)
                        pictureBox1_ToHide.BackColor = SystemColors.Control;
                }
                else
                {
                    if (Environment.OSVersion.Version.Major <= 5)
                        pictureBox1_ToHide.BackColor = Color.White;
                }


                // Detach and reattach as in the other EnabledChanged handlers, so that disabling a
                // locked panel does not re-enter this handler.
                panel4.EnabledChanged -= new EventHandler(panel4_EnabledChanged);//VSPP-6085
                if (schLockSettings_Instance.IsTimeLocked)    //Scheduling:Backup Plan:Backup time unchecked : To bug : VSPP-4979
                {
                    panel4.Enabled = false;
                    pictJobTimeDis.Visible = true;
                }
                panel4.EnabledChanged += new EventHandler(panel4_EnabledChanged);//VSPP-6085
            }
            catch
            {
            }
        }

        private void panel4_MouseEnter(object sender, EventArgs e)
        {
            
        }

        private void flowLayoutPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void flowPnlDays_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panelSch3_schctrl_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void pnlEmailNotification_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void flowPnlNotifyMeOnDesktop_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void flowPnlStartMissedBkp_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void flowLayoutPanel4_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panelSch5_schctrl_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void bufferedFlowLayoutPanel2_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void flowPanelDailySchedule_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panel3_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panel5_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panel4_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void panel6_MouseClick(object sender, MouseEventArgs e)
        {
            UnselectTime();
        }

        private void UnselectTime()
        {
            SetBackgroundToDefault();
            selectedTime = timeSelector.none;
            DisposeSchTimer();
            TimeLabel_LostFocus(hourLabel, null);
            TimeLabel_LostFocus(minLabel, null);
            // Both time labels are validated and padded before the picker is updated from them.
            DTPicker_Update(null);
        }

        public void CheckTimeFormat()
        {
            string strShortTime = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            // Only a short time pattern beginning with lowercase "h" counts as 12-hour. Every
            // other pattern is treated as 24-hour.
            if (strShortTime.StartsWith("h"))
                sysTimeFormat = timeFormat.h12;
            else
                sysTimeFormat = timeFormat.h24;

            // The meridien label's visibility is the only record of the format currently on
            // screen. Whatever shows or hides it also changes what GetTime and ValidateLabel
            // assume.
            if (meridienLabel.Visible)
                curTimeFormat = timeFormat.h12;
            else
                curTimeFormat = timeFormat.h24;

            if (curTimeFormat != sysTimeFormat)
            {
                ChangeTimeFormat();
            }
        }

        private void ChangeTimeFormat()
        {
            try
            {
                if (sysTimeFormat == timeFormat.h12)
                {
                    meridienLabel.Show();
                }
                else
                {
                    meridienLabel.Hide();
                }
                // GetTime reads the labels using the old curTimeFormat, and SetTime writes them
                // using the new sysTimeFormat, so curTimeFormat may only be updated after this
                // round trip. Example: 15:30 shown in 24-hour form is read as 15 and rewritten as
                // 03, 30, PM.
                SetTime(GetTime());
                curTimeFormat = sysTimeFormat;
                // A step of 0 only re-pads the hour label to two digits without changing its
                // value.
                ChangeHour(true, 0);
            }
            catch
            {
            }
        }

        private void upButton_Enter(object sender, EventArgs e)
        {
            // Focus is moved off the arrow buttons onto keypressBtn so key input keeps reaching
            // the key handlers.
            keypressBtn.Select();
        }

        private void downButton_Enter(object sender, EventArgs e)
        {
            keypressBtn.Select();
        }

        private void TimeLabel_LostFocus(object sender, EventArgs e)
        {
            UserControls.Custom.CustomLabel lbl = sender as UserControls.Custom.CustomLabel;
            if (lbl != null)
            {
                // Validation runs before padding so that a clamped value is padded too.
                ValidateLabel(lbl);
                if (lbl.Text.Trim().Length == 1)
                {
                    lbl.Text = "0" + lbl.Text.Trim();
                }
                // Focus moving to the up or down button keeps the selection, so clicking the
                // arrows does not clear the field being stepped.
                if (lbl.Equals(hourLabel) && (selectedTime == timeSelector.hour) && (!upButton.Focused && !downButton.Focused))
                    UnselectTime();
                else if (lbl.Equals(minLabel) && (selectedTime == timeSelector.minute) && (!upButton.Focused && !downButton.Focused))
                    UnselectTime();
                else if (lbl.Equals(meridienLabel) && (selectedTime == timeSelector.meridien) && (!upButton.Focused && !downButton.Focused))
                    UnselectTime();
            }
        }

        private void ValidateLabel(UserControls.Custom.CustomLabel lbl)
        {
            if (lbl != null)
            {
                // The hour and minute labels are told apart by their designer Name. Renaming those
                // controls silently turns off validation and digit entry.
                if (lbl.Name.Equals("hourTextBox"))
                {
                    if (curTimeFormat == timeFormat.h12)
                        ValidateTime(lbl, 1, 12);
                    else
                        ValidateTime(lbl, 0, 23);
                }
                else if (lbl.Name.Equals("minTextBox"))
                {
                    ValidateTime(lbl, 0, 59);
                }
            }
        }

        /// <summary>
        /// Forms the text for Time fields based on the key pressed
        /// </summary>
        /// <param name="lbl">Text field whose text is to be updated</param>
        /// <param name="key">Char from the key pressed</param>
        private void UpdateLabel(UserControls.Custom.CustomLabel lbl, Char key)
        {
            if (lbl != null && Char.IsDigit(key))
            {
                if (lbl.Name.Equals("hourTextBox") && (selectedTime == timeSelector.hour))
                {
                    if (curTimeFormat == timeFormat.h12)
                        ValidateInput(lbl, key, 1, 12);
                    else
                        ValidateInput(lbl, key, 0, 23);
                }
                else if (lbl.Name.Equals("minTextBox") && (selectedTime == timeSelector.minute))
                {
                    ValidateInput(lbl, key, 0, 59);
                }
            }
        }

        private void ValidateInput(UserControls.Custom.CustomLabel lbl, Char key, int lowerBound, int upperBound)
        {
            string input = string.Empty;
            // A label that already holds two digits starts over with the new digit. Otherwise the
            // digit is appended. In 12-hour form, "1" then "5" gives 15, which is out of range, so
            // the label becomes " 5".
            if (lbl.Text.Trim().Length >= 2)
                input = key.ToString();
            else
                input = lbl.Text.Trim() + key.ToString();
            int val = Convert.ToInt32(input);
            if ((val >= lowerBound) && (val <= upperBound))
            {
                if (input.Length == 2)
                    lbl.Text = input;
                else
                    lbl.Text = " " + input;
            }
            else
                lbl.Text = " " + key.ToString();
        }

        private void ValidateTime(UserControls.Custom.CustomLabel lbl, int lowerBound, int upperBound)
        {
            int val = Convert.ToInt32(lbl.Text.Trim());
            // An out-of-range value is clamped to the upper bound, e.g. hour 0 in 12-hour form
            // becomes 12. Convert.ToInt32 throws if the text is empty or non-numeric.
            if (val < lowerBound || val > upperBound)
                lbl.Text = upperBound.ToString();
        }

        private void TimeLabel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            mouseClick = false;
            isSave = false;
            if ((selectedTime != timeSelector.none) &&
                (e.Alt) && (e.KeyCode == Keys.S))
            {
                isSave = true;
            }
            else
            { 
                if (e.KeyValue == 38)
                    mouseAction = KeyUpPressed;
                else if (e.KeyValue == 40)
                    mouseAction = KeyDownPressed;
                else if ((((e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9)) ||
                        (e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9)))
                {
                    // Key codes 96 and up are NumPad0-9. Subtracting 48 maps them to digit
                    // characters, e.g. NumPad5 (101) becomes '5' (53). D0-D9 already equal their
                    // digit characters.
                    if (e.KeyValue >= 96)
                        UpdateLabel((sender as UserControls.Custom.CustomLabel), (Char)(e.KeyValue - 48));
                    else
                        UpdateLabel((sender as UserControls.Custom.CustomLabel), (Char)e.KeyValue);
                    return;
                }
                else
                    return;

                //VSPP-4166
                if ((schTimer == null) || !schTimer.Enabled)
                    StartSchTimer();


            }
           
        }

        private void TimeLabel_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 38 || e.KeyValue == 40)
                    PerformMouseUp(sender);
            }
            catch
            {
            }
        }

        private void Listview_SchControl_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 38 || e.KeyValue == 40)
                {
                    // Focus is put back on the selected field before the repeat stops.
                    FocusTime();
                    PerformMouseUp(sender);
                }
            }
            catch
            {
            }
        }

        private void FocusTime()
        {
            switch (selectedTime)
            {
                case timeSelector.hour:
                    hourLabel.Focus();
                    break;
                case timeSelector.minute:
                    minLabel.Focus();
                    break;
                case timeSelector.meridien:
                    meridienLabel.Focus();
                    break;
            }

        }

        private void MeridienTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            isSave = false;
            if ((selectedTime != timeSelector.none) &&
                (e.Alt) && (e.KeyCode == Keys.S))
            {
                isSave = true;
            }
            else
            { 
                // Here arrows step once per key-down, without the repeat timer. 80 and 65 are the
                // P and A key codes.
                if (e.KeyValue == 38)
                    KeyUpPressed();
                else if (e.KeyValue == 40)
                    KeyDownPressed();
                else if (e.KeyValue == 80 || e.KeyValue == 112)
                    meridienLabel.Text = "PM";
                else if (e.KeyValue == 65 || e.KeyValue == 97)
                    meridienLabel.Text = "AM";
            }
                
        }
        private void FindFocusedControlName(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                // A later focused match overwrites an earlier one.
                if (ctrl.Focused)
                    name = ctrl.Name;
                if (ctrl.Controls.Count > 0)
                    FindFocusedControlName(ctrl);
            }
        }
        private void ShowFocus()
        {
            label1.Text =
                "H:" + hourLabel.Focused +
                ",Mi:" + minLabel.Focused +
                ",Me:" + meridienLabel.Focused + "K:" +
                keypressBtn.Focused +
                ",Dk:" + dummyKeypressBtn.Focused;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the key. While a field is selected, Up and Down are consumed
            // so they step the time, through PreviewKeyDown, instead of moving focus.
            if (dummyKeypressBtn.Focused && ((keyData == Keys.Up) || (keyData == Keys.Down) ||
                (keyData == Keys.Left) || (keyData == Keys.Right)))
                return true;
            else if ((selectedTime != timeSelector.none) &&
                (keyData == Keys.Up || keyData == Keys.Down))
            {
                return true;
            }
            else if ((selectedTime != timeSelector.none) && (keyData == Keys.Tab))
            {
                // Clear the selection before tabbing so the time fields are validated and padded
                // as focus leaves.
                UnselectTime();
                this.ProcessTabKey(true);
                return true;
            }
            else if ((selectedTime != timeSelector.none) && (isSave))
            {
                isSave = false;
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else if (FocusTime(keyData))
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Left and Right cycle hour, minute and meridien. Returning true for any key while a field
        /// is selected swallows every other command key.
        /// </summary>
        private bool FocusTime(Keys keyData)
        {
            if (selectedTime == timeSelector.hour)
            {
                if (keyData == Keys.Right)
                {
                    MinLabel_Click(null, null);
                }
                else if (keyData == Keys.Left)
                {
                    MeridienLabel_Click(null, null);
                }
                return true;
            }
            else if (selectedTime == timeSelector.minute)
            {
                if (keyData == Keys.Right)
                {
                    MeridienLabel_Click(null, null);
                    meridienLabel.Select();
                }
                else if (keyData == Keys.Left)
                {
                    HourLabel_Click(null, null);
                }
                return true;
            }
            else if (selectedTime == timeSelector.meridien)
            {
                if (keyData == Keys.Right)
                {
                    HourLabel_Click(null, null);
                }
                else if (keyData == Keys.Left)
                {
                    MinLabel_Click(null, null);
                }
                return true;
            }
            return false;
        }

        private void DummyKeypressBtn_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        #endregion
    }
}
