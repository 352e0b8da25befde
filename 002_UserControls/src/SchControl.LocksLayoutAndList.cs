/*
 * Applies remote lock flags, layout and schedule list handling to the scheduler control, which
 * runs in one of two layouts chosen by _showlistview: a list of schedules beside an editor, or a
 * single editor with a header. SchControl_Load arranges the layout, then sets CurrentUserName and
 * CurrentBackupSetName_Lock, and only then calls UpdateSchedulerLockSettings, which reads both.
 * Picking a row in Sch_list_lv may first save or discard pending edits, then copies the matching
 * m_schlist entry into m_schstruct and reapplies locks. m_SelectedIndex, m_LoadFlag and
 * bSettingsChanged are shared by the click, save, stop and delete paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UserControls.Utility;

using IDComponent.Utility;

namespace UserControls
{
    public partial class SchControl : UserControl
    {
        /// <summary>
        /// Reads the lock string for CurrentUserName and turns six characters of it into lock
        /// flags, then enables or disables each editor section. A section is editable only when it
        /// is not locked and some frequency is chosen. Its lock picture is shown exactly when it is
        /// locked.
        /// </summary>
        public void UpdateSchedulerLockSettings()
        {
            // This Util is built from the local path and the application startup path, not from
            // the m_GlobalOp paths used elsewhere in this class.
            IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), System.Windows.Forms.Application.StartupPath);

            string sLockSettings = objutil.GetRemoteManageLockSettings(CurrentUserName);
            // blockFlag stays false unless the current set is a Backup or Continuous set, and in
            // that case every flag below is forced to false.
            bool blockFlag = false;
            // The length check keeps the highest index read in range: a Continuous set reads
            // positions 16 to 21, so at least 22 characters are needed. A shorter or empty string
            // leaves the previous flag values in schLockSettings_Instance.
            if (!String.IsNullOrEmpty(sLockSettings) && sLockSettings.Length >= 22)
            {
                // Six consecutive flags start at position 10, or at 16 for Continuous sets, and
                // are read in a fixed order. For example, a Continuous set reads 16 (time), 17
                // (days), 18 (cutoff), 19 (e-mail), 20 (desktop) and 21 (missed backup).
                int iIdx = 10;
                if(!string.IsNullOrEmpty(CurrentBackupSetName_Lock))
                {
                    BackupSetType? ValuesetType = objutil.GetBackupsetType(CurrentBackupSetName_Lock, CurrentUserName);
                    if (ValuesetType == BackupSetType.Backup || ValuesetType == BackupSetType.Continuous)
                        blockFlag = true;
                    if (ValuesetType == BackupSetType.Continuous)
                        iIdx = 16;
                }

                schLockSettings_Instance.IsTimeLocked          = (blockFlag && sLockSettings[iIdx] == '1');
                // The pre-increment moves to the next position before reading, so these lines must
                // stay in this order.
                schLockSettings_Instance.IsDaysLocked          = (blockFlag && sLockSettings[++iIdx] == '1');
                schLockSettings_Instance.IsCutoffTimeLocked    = (blockFlag && sLockSettings[++iIdx] == '1');
                schLockSettings_Instance.IsEMailNotificationLocked = (blockFlag && sLockSettings[++iIdx] == '1');
                schLockSettings_Instance.IsNotifyMeOnDesktopLocked = (blockFlag && sLockSettings[++iIdx] == '1');
                schLockSettings_Instance.IsStartMissedSchBkpLocked = (blockFlag && sLockSettings[++iIdx] == '1');
            }

            ChangeEnableStatus(flowPnlDays, !schLockSettings_Instance.IsDaysLocked);
            pictSchFreqDis.Visible = schLockSettings_Instance.IsDaysLocked;
            chkImmediate_schctrl.Enabled = !schLockSettings_Instance.IsDaysLocked;
            optHourly_schctrl.Enabled = !schLockSettings_Instance.IsDaysLocked;

            // A frequency counts as chosen if any checkbox directly inside Panel_DaysCheckBox is
            // checked, or if hourly or immediate is selected. Nested checkboxes are not searched.
            bool isDaysChecked = false;
            foreach (Control ctrl in Panel_DaysCheckBox.Controls)
            {
                if (ctrl is CheckBox)
                {
                    if (((CheckBox)ctrl).CheckState == CheckState.Checked)
                    {
                        isDaysChecked = true;
                        break;
                    }
                }
            }

            if (!isDaysChecked)
            {
                if (optHourly_schctrl.Checked || chkImmediate_schctrl.Checked)
                    isDaysChecked = true;
            }

            // Time controls need the time flag unlocked and a chosen frequency; with no frequency
            // they stay disabled even when unlocked.
            if (!schLockSettings_Instance.IsTimeLocked && isDaysChecked) { panel4.Enabled = true; DTPicker.Enabled = true; }
            else { panel4.Enabled = false; DTPicker.Enabled = false; }
            pictJobTimeDis.Visible = schLockSettings_Instance.IsTimeLocked;

            if (!schLockSettings_Instance.IsCutoffTimeLocked && isDaysChecked) { chkCutoffTime_schctrl.Enabled = true; DTPCutoffTime.Enabled = true; pictCutOffDis.Visible = schLockSettings_Instance.IsCutoffTimeLocked; }
            else { chkCutoffTime_schctrl.Enabled = false; DTPCutoffTime.Enabled = false; pictCutOffDis.Visible = schLockSettings_Instance.IsCutoffTimeLocked; }

            if (!schLockSettings_Instance.IsEMailNotificationLocked && isDaysChecked)
            {
                ChangeEnableStatus(pnlEmailNotification, true);
                // When e-mail is enabled and ticked, the localized example placeholder is cleared
                // so the user types into an empty box.
                if (ChkEmailNotification_schctrl.Checked)
                {
                    if (txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                        txtEmailNotification.Text = "";
                }
                else
                {
                    // The chained assignment sets all four values to false, unchecking and
                    // disabling both notify options when e-mail notification is off.
                    rbnNotifyAlways_schctrl.Checked = rbnNotifyFailure_schctrl.Checked = rbnNotifyAlways_schctrl.Enabled = rbnNotifyFailure_schctrl.Enabled = false;
                    // Calls the Leave handler directly with null arguments, so that handler must
                    // not use sender or e.
                    txtEmailNotification_Leave(null, null);
                }
            }
            else ChangeEnableStatus(pnlEmailNotification, false);
            pictEmailDis.Visible = schLockSettings_Instance.IsEMailNotificationLocked;

            if (!schLockSettings_Instance.IsNotifyMeOnDesktopLocked && isDaysChecked) chkdesktop_schctrl.Enabled = true; else chkdesktop_schctrl.Enabled = false;
            pictDeskNotiDis.Visible = schLockSettings_Instance.IsNotifyMeOnDesktopLocked;

            if (!schLockSettings_Instance.IsStartMissedSchBkpLocked  && isDaysChecked) chkMissedBackup_schctrl.Enabled = true; else chkMissedBackup_schctrl.Enabled = false;
            pictMissedSchDis.Visible = schLockSettings_Instance.IsStartMissedSchBkpLocked;


            // Hides the delete link while any lock picture is shown. It is never made visible
            // again here.
            if (IsAnySettingLocked()) lbl_SchDelete_schctrl.Visible = false;
        }

        /// <summary>
        /// Checks the visibility of the lock pictures set by UpdateSchedulerLockSettings rather
        /// than the flags themselves, so it only gives the right answer after that method has run.
        /// </summary>
        private bool IsAnySettingLocked()
        {
            if (pictJobTimeDis.Visible || pictSchFreqDis.Visible || pictCutOffDis.Visible || pictEmailDis.Visible || pictDeskNotiDis.Visible) return true;
            else return false;
        }
        /// <summary>
        /// Sets Enabled on every control inside the panel, going into nested Panel and
        /// BufferedFlowLayoutPanel containers. PictureBox controls are skipped so lock pictures
        /// keep their state. Errors are traced and not rethrown.
        /// </summary>
        private void ChangeEnableStatus(Control panel, bool isEnable)
        {
            try
            {
                for (int i = 0; i < panel.Controls.Count; i++)
                {
                    Control ctrl = panel.Controls[i];
                    // FlowLayoutPanel derives from Panel, so the Panel branch also recurses into
                    // ordinary flow panels.
                    if (ctrl is BufferedFlowLayoutPanel)
                        ChangeEnableStatus(ctrl, isEnable);
                    else if (ctrl is Panel)
                        ChangeEnableStatus(ctrl, isEnable);
                    else if (!(ctrl is PictureBox))
                    {
                        // The handler is detached while Enabled changes so
                        // SchedulerEmailNotificationEnabledChanged does not run for these bulk
                        // changes. It is added back afterwards, so every control touched here ends
                        // up with the handler attached.
                        ctrl.EnabledChanged -= SchedulerEmailNotificationEnabledChanged;
                        ctrl.Enabled = isEnable;
                        ctrl.EnabledChanged += SchedulerEmailNotificationEnabledChanged;
                    }
                }
            }
            catch (Exception ex) 
            {
                IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                objutil.Write_Trace(String.Format("Exception in ChangeEnableStatus() : {0}",ex.Message));
            }
        }
        private void SchControl_Load(object sender, EventArgs e)
        {
            // The placeholder is localized only while the box is disabled, when the user cannot
            // have typed over it.
            if (txtEmailNotification.Text.Contains("Example") && !txtEmailNotification.Enabled) 
            {
                txtEmailNotification.Text = txtEmailNotification.Text.Replace("Example", LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE"));
            }
            if (ShowMultiBkpset && ShowBackupsetCmbBox)
                pnl_BackupsetName.Show();

            // List mode puts the schedule list on top and removes panelSch5_schctrl from the flow.
            // Single mode keeps the header and the manage-all link instead.
            if (_showlistview)
            {
                flowLayoutPanel1.Size = this.Size;
                flowLayoutPanel1.Height = 540;
                flowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
                panelSch6.Show();
                if (flowLayoutPanel1.Controls.Contains(panelSch5_schctrl))
                    flowLayoutPanel1.Controls.Remove(panelSch5_schctrl);

                // A top margin of 0 in list mode against 45 in single mode sets the gap above the
                // save-button row.
                flowLayoutPanel4.Margin = new Padding(flowLayoutPanel4.Margin.Left, 0, flowLayoutPanel4.Margin.Right, flowLayoutPanel4.Margin.Bottom);
                pnl_SchOperations_schctrl.Show();                
                ArrangeComponents();
                DrawPanelBorder();
                lbl_ManageAllSch_schctrl.Visible = false;
                lbl_SchStop_schctrl.Visible = false;
                lbl_SchDelete_schctrl.Visible = false;

                int iTop = 3;
                int iBottom = 0;
                int iLeft = 15;
                int iRight = 15;
                panelSch1.Margin = new Padding(iLeft, 1, iRight, iBottom);
                flowPnlDays.Margin = new Padding(iLeft, iTop, iRight, iBottom);
                panelSch3_schctrl.Margin = new Padding(iLeft, iTop, iRight, iBottom);
                pnlEmailNotification.Margin = new Padding(iLeft, iTop, iRight, iBottom);
                int cts_width = 0;
                // Content width is the client width minus the left offset on both sides. For
                // example, a client width of 600 with a left of 15 gives 570. The days panel is
                // then kept 15 pixels narrower than that.
                int cts_left = panelSch1.Left;
                cts_width = flowLayoutPanel1.ClientSize.Width - (cts_left * 2);
                
                panelSch1.MinimumSize = new System.Drawing.Size(cts_width, panelSch1.Height);
                panelSch1.Width = cts_width;
                flowPnlDays.MinimumSize = new System.Drawing.Size(cts_width, flowPnlDays.Height);
                flowPnlDays.Width = cts_width - 15;
                panelSch3_schctrl.MinimumSize = new System.Drawing.Size(cts_width, panelSch3_schctrl.Height);
                panelSch3_schctrl.Width = cts_width;
                pnlEmailNotification.MinimumSize = new System.Drawing.Size(cts_width, pnlEmailNotification.Height);
                pnlEmailNotification.Width = cts_width;
            }
            else
            {
                flowLayoutPanel4.Margin = new Padding(flowLayoutPanel4.Margin.Left, 45, flowLayoutPanel4.Margin.Right, flowLayoutPanel4.Margin.Bottom);
                pnl_SchOperations_schctrl.Hide();
                lbl_ManageAllSch_schctrl.Visible = true;
                ArrangeComponents();
            }            
            
            // These two assignments must come before UpdateSchedulerLockSettings, which reads them
            // to fetch and index the lock string.
            CurrentUserName = m_GlobalOp.sUsername;
            CurrentBackupSetName_Lock = _currentBkpSet;

            UpdateSchedulerLockSettings();
        }
        /// <summary>
        /// Stacks the editor panels top to bottom, each placed from the Bottom of the one above it,
        /// so the order of these lines matters. Gaps are 3 pixels in list mode and 30 in single
        /// mode. Both branches end by calling SchPanelResize.
        /// </summary>
        private void ArrangeComponents()
        {
            if (_showlistview)
            {
                MainHeader.Visible = false;

                flowLayoutPanel1.Margin = new Padding(0, 0, 0, 0);
                // In list mode the editor begins just under the list panel panelSch6, and the
                // operations panel is aligned to panelSch6's right edge.
                flowLayoutPanel1.Location = new Point(1, panelSch6.Bottom + 1);
                panelSch6.BackColor = Color.FromArgb(234, 241, 247);
                panelSch6.Width = flowLayoutPanel1.Width;
                pnl_SchOperations_schctrl.Location = new System.Drawing.Point(panelSch6.Right - pnl_SchOperations_schctrl.Width + 5, panelSch6.Bottom);
                panelSch1.Location = new Point(1, panelSch6.Bottom + 20);
                flowPnlDays.Location = new Point(1, panelSch1.Bottom + 3);
                panelSch3_schctrl.Location = new Point(1, flowPnlDays.Bottom + 3);
                pnlEmailNotification.Location = new Point(1, panelSch3_schctrl.Bottom + 3);
                SchPanelResize();
            }
            else
            {
                MainHeader.Visible = true;
                MainHeader.Location = new Point(28, 0);
                flowLayoutPanel1.Location = new Point(30, MainHeader.Bottom + 1);
                panelSch1.Location = new Point(0, 0);
                flowPnlDays.Location = new Point(1, panelSch1.Bottom + 30);
                panelSch3_schctrl.Location = new Point(1, flowPnlDays.Bottom + 30);
                pnlEmailNotification.Location = new Point(1, panelSch3_schctrl.Bottom + 30);
                panelSch5_schctrl.Location = new Point(1, pnlEmailNotification.Bottom + 30);
                lbl_ManageAllSch_schctrl.Location = new Point(panelSch5_schctrl.Right - lbl_ManageAllSch_schctrl.Width, panelSch5_schctrl.Bottom + 10);
                flowLayoutPanel4.Location = new Point(15, panelSch5_schctrl.Bottom + 13);
                // In single mode the control's own height is set to end 10 pixels below the
                // manage-all link.
                this.Height = (lbl_ManageAllSch_schctrl.Bottom + 10);
                MainHeader.Width = panelSch1.Width + 4;
                SchPanelResize();
            }
        }
        private void DrawPanelBorder()
        {
        }
        /// <summary>
        /// Returns the m_schlist field itself, so changes the caller makes to the list are seen by
        /// this control.
        /// </summary>
        public List<IDComponent.Utility.GlobalType.Scheduledval> GetSchList()
        {
            return m_schlist;
        }
        /// <summary>
        /// Does nothing when m_GlobalOp is null. Otherwise it builds a new Util for each call to
        /// write the trace line.
        /// </summary>
        private void Write_Trace(String str)
        {
            if (m_GlobalOp != null)
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                objUtil.Write_Trace(str);
            }
        }

        /// <summary>
        /// Shows a checked day in bold and an unchecked one in regular type at 12 pixels. A new
        /// Font is created on each change, so the old one is disposed once it has been replaced.
        /// </summary>
        private void ChkBoxWeeks_CheckedChanged(object sender, EventArgs e)
        {
            Font oldFont = (sender as CheckBox).Font;
            if ((sender as CheckBox).Checked)
                (sender as CheckBox).Font = new Font(strFontName, 12F, FontStyle.Bold, GraphicsUnit.Pixel);
            else (sender as CheckBox).Font = new Font(strFontName, 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            if (!ReferenceEquals(oldFont, (sender as CheckBox).Font))
                oldFont.Dispose();
        }

        /// <summary>
        /// Sizes the flow panel and save-button bar to the control, then fixes every editor section
        /// to one shared width. SuspendLayout and ResumeLayout bracket the changes so the panel
        /// lays out once. It runs on every Resize and from ArrangeComponents.
        /// </summary>
        private void SchPanelResize()
        {
            flowLayoutPanel1.SuspendLayout();
            if (_showlistview)
            {
                // In list mode the size set here is overridden by the fixed height of 300 below,
                // and the control's height then follows flowLayoutPanel1.Bottom plus 40.
                flowLayoutPanel1.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - bufferedFlowLayoutPanel1.Height);
                bufferedFlowLayoutPanel1.BackColor = Color.White;
                bufferedFlowLayoutPanel1.Top = flowLayoutPanel1.Height;
                bufferedFlowLayoutPanel1.Size = new System.Drawing.Size(this.Width, (bufferedFlowLayoutPanel1.Size.Height));
                flowLayoutPanel1.Height = 300;
                this.Height = flowLayoutPanel1.Bottom + 40;
                bufferedFlowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
                cstbtnSaveChanges.Height = 28;
                bufferedFlowLayoutPanel1.Height = 35;
            }
            else
            {
                flowLayoutPanel1.Size = new System.Drawing.Size(this.Size.Width-50, this.Size.Height - bufferedFlowLayoutPanel1.Height - MainHeader.Height - 5);
                bufferedFlowLayoutPanel1.BackColor = Color.White;
                bufferedFlowLayoutPanel1.Top = MainHeader.Height + flowLayoutPanel1.Height + 5;
                bufferedFlowLayoutPanel1.Size = new System.Drawing.Size(this.Width - 5, (bufferedFlowLayoutPanel1.Size.Height));
            }
            // The 2-pixel shrink is applied to the width just set in either branch, so repeated
            // calls do not keep narrowing the panel.
            flowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
            int cts_width = 0;
            int cts_left = 0;
            cts_left = panelSch1.Left;
            // Same content-width rule as in SchControl_Load, applied as both MinimumSize and
            // MaximumSize width so that flow layout cannot stretch or squeeze the sections.
            cts_width = flowLayoutPanel1.ClientSize.Width - (cts_left * 2);

            panelSch1.MinimumSize = new Size(cts_width, panelSch1.MinimumSize.Height);
            panelSch1.MaximumSize = new Size(cts_width, panelSch1.MaximumSize.Height);
            panelSch1.Width = cts_width;

            flowPnlDays.MinimumSize = new System.Drawing.Size(cts_width, flowPnlDays.MinimumSize.Height);
            flowPnlDays.MaximumSize = new System.Drawing.Size(cts_width, flowPnlDays.MaximumSize.Height);
            flowPnlDays.Width = cts_width;

            panelSch3_schctrl.MinimumSize = new Size(cts_width, panelSch3_schctrl.MinimumSize.Height);
            panelSch3_schctrl.MaximumSize = new Size(cts_width, panelSch3_schctrl.MaximumSize.Height);
            panelSch3_schctrl.Width = cts_width;
            pnlEmailNotification.MinimumSize = new Size(cts_width, pnlEmailNotification.MinimumSize.Height);
            pnlEmailNotification.MaximumSize = new Size(cts_width, pnlEmailNotification.MaximumSize.Height);
            pnlEmailNotification.Width = cts_width;

            panelSch5_schctrl.MinimumSize = new Size(cts_width, panelSch5_schctrl.MinimumSize.Height);
            panelSch5_schctrl.MaximumSize = new Size(cts_width, panelSch5_schctrl.MaximumSize.Height);
            panelSch5_schctrl.Width = cts_width;
            flowLayoutPanel4.MinimumSize = new Size(cts_width, flowLayoutPanel4.MinimumSize.Height);
            flowLayoutPanel4.MaximumSize = new Size(cts_width, flowLayoutPanel4.MaximumSize.Height);
            flowLayoutPanel4.Width = cts_width;
            
            int cts_left1 = 0;
            cts_left1 = this.Width - (flowLayoutPanel1.Left * 2);
            if (_showlistview)
            {
                // Pushes the save button to the right through its left margin: the row width minus
                // the button width minus 25. Single mode also leaves room for the manage-all link.
                cstbtnSaveChanges.Margin = new Padding(flowLayoutPanel4.Width - cstbtnSaveChanges.Width - (25), cstbtnSaveChanges.Margin.Top, cstbtnSaveChanges.Margin.Right, cstbtnSaveChanges.Margin.Bottom);
                panelSch6.Width = flowLayoutPanel1.Width + 10;
                panelSch6.Height = 120;
                Sch_list_lv.Columns[0].Width = 160;
            }
            else
            {
                cstbtnSaveChanges.Margin = new Padding(flowLayoutPanel4.Width - cstbtnSaveChanges.Width - lbl_ManageAllSch_schctrl.Width - (30), cstbtnSaveChanges.Margin.Top, cstbtnSaveChanges.Margin.Right, cstbtnSaveChanges.Margin.Bottom);
                lbl_ManageAllSch_schctrl.Location = new Point(panelSch5_schctrl.Right - lbl_ManageAllSch_schctrl.Width, panelSch5_schctrl.Bottom + 10);
            }
            // Places the lock pictures near the right edges through their left margins. For
            // example, a section 700 wide gives the cutoff picture a left margin of 105.
            pictCutOffDis.Margin = new Padding(panelSch3_schctrl.Width - (595), pictCutOffDis.Margin.Top, pictCutOffDis.Margin.Right, pictCutOffDis.Margin.Bottom);
            pictEmailDis.Margin = new Padding(pnlEmailNotification.Width - (45), pictEmailDis.Margin.Top, pictEmailDis.Margin.Right, pictEmailDis.Margin.Bottom);
            pnl_BackupsetName.Location = new Point((MainHeader.Width - pnl_BackupsetName.Width - 20), 10);                      
            flowLayoutPanel1.ResumeLayout();
        }

        private void SchControl_Resize(object sender, EventArgs e)
        {
            SchPanelResize();
        }

        /// <summary>
        /// Handles a click in the schedule list. Clicking the row that is already selected only
        /// rehides the delete link when something is locked. Moving to another row with unsaved
        /// edits asks whether to save first, then loads the new row.
        /// </summary>
        private void Sch_list_lv_Click(object sender, EventArgs e)
        {
            String sUsername = "";
            ListView schview = sender as ListView;
            try
            {
                if (schview.SelectedItems.Count > 0)
                {
                    if (m_SelectedIndex == schview.SelectedItems[0].Index)
                    {
                        if (IsAnySettingLocked())
                            lbl_SchDelete_schctrl.Visible = false;
                        return;
                    }
                    // Saving goes to the previously selected row, m_SelectedIndex, before the new
                    // selection is displayed.
                    if (bSettingsChanged)
                    {
                        DialogResult dr = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SETTINGS_CHANGED"), IDComponent.Utility.Util.ProductName, MessageBoxFormButtons.YesNo);
                        if (dr == DialogResult.Yes)
                        {

                            // A row showing "Not Scheduled" is written with WriteSchData and then
                            // removed from the list instead of being saved through the normal save
                            // path.
                            if (schview.Items[m_SelectedIndex].SubItems[0].Text == "Not Scheduled")
                            {
                                WriteSchData(m_schstruct);
                                Sch_list_lv.Items.RemoveAt(m_SelectedIndex);
                            }
                            else
                            {
                                bool bPrevState = m_LoadFlag;
                                try
                                {
                                    // If the e-mail is invalid, the selection is moved back to the
                                    // old row and nothing is saved or loaded.
                                    if (!IfEmailValid())
                                    {
                                        schview.SelectedItems.Clear();
                                        schview.Items[m_SelectedIndex].Selected = true;
                                        return;
                                    }
                                    // m_LoadFlag is set while filling and saving so
                                    // DTPicker_Update does not refresh the list view during that
                                    // time. The previous value is restored on success and on
                                    // failure.
                                    m_LoadFlag = true;
                                    Sch_Filldata(ref m_schstruct);
                                    cstbtnSaveChanges_Click(null, null);
                                    m_LoadFlag = bPrevState;
                                }
                                catch (Exception ex)
                                {//if user want to discard the changes, no need to show any error
                                    m_LoadFlag = bPrevState;
                                    Write_Trace("Sch_list_lv_Click save: " + ex.Message);
                                }
                            }

                        }
                        else
                        {
                            // Answering No reloads through the refresh menu handler, throwing away
                            // the pending edits.
                            mnu_Refresh_Click(null, null);
                        }
                    }


                   sUsername= DispalySelectedSchedulersetings(schview);
                }
                else
                {
                    lbl_SchStop_schctrl.Visible = false;
                    lbl_SchDelete_schctrl.Visible = false;
                }


            }
            catch (Exception ex)
            {
                Write_Trace("Sch_list_lv_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Records the new selection and loads the row's user (sub-item 2) and backup set (sub-item
        /// 3) into the editor. For AppID "1", a row whose Tag contains sBackupnowsetName (ignoring
        /// case) has its editor sections disabled. Locks are applied last so they override the
        /// enabling done here.
        /// </summary>
        private string DispalySelectedSchedulersetings(ListView schview)
        {
            lbl_SchDelete_schctrl.Visible = true;
            m_SelectedIndex = SelListIndex = schview.SelectedItems[0].Index;
            string sUsername = schview.SelectedItems[0].SubItems[2].Text;
            if (AppID == "1" && schview.SelectedItems[0].Tag != null && (schview.SelectedItems[0].Tag.ToString().ToLowerInvariant().Contains(sBackupnowsetName.ToLowerInvariant())))
            {
                panelSch1.Enabled = panelSch3_schctrl.Enabled = false;
                ChangeEnableStatus(pnlEmailNotification, false);
                ChangeEnableStatus(flowPnlDays, false);
                lbl_SchStop_schctrl.Visible = false;
            }
            else
            {
                panelSch1.Enabled = panelSch3_schctrl.Enabled =  true;
                ChangeEnableStatus(pnlEmailNotification, true);
                ChangeEnableStatus(flowPnlDays, true);
                lbl_SchStop_schctrl.Visible = false;
            }
            // Restore-set rows switch the editor to the restore schedule type.
            if (schview.SelectedItems[0].SubItems[3].Text == RESTORE_SET)
                ChangeScheduleType(true);
            else ChangeScheduleType(false);
            DisplaySelectedItem(sUsername, schview.SelectedItems[0].SubItems[3].Text);

            CurrentUserName = sUsername;
            CurrentBackupSetName_Lock = schview.SelectedItems[0].SubItems[3].Text;
            UpdateSchedulerLockSettings();
            return sUsername;
        }

        /// <summary>
        /// Finds the first m_schlist entry whose username matches exactly and whose set name
        /// matches ignoring case, and makes it m_schstruct. It returns false when none matches, and
        /// then m_schstruct keeps its previous value, which is still compared with cur_rec below.
        /// </summary>
        public bool DisplaySelectedItem(String sUsername, string backupsetname)
        {
            try
            {
                bool bStatus = false;
                for (int i = 0; i < m_schlist.Count; i++)
                {
                    if ((m_schlist[i].username == sUsername) && (m_schlist[i].BackupsetName.ToLowerInvariant() == backupsetname.ToLowerInvariant()))
                    {
                        m_schstruct = m_schlist[i];
                        Sch_ShowSelectedRecord(m_schstruct);
                        bStatus = true;
                        break;
                    }
                }
                // Same enable rule as in DispalySelectedSchedulersetings, but tested on the set
                // name instead of the row Tag, because callers may arrive here without a list row.
                if (AppID == "1" &&  (backupsetname.ToLowerInvariant().Contains(sBackupnowsetName.ToLowerInvariant())))
                {
                    panelSch1.Enabled = panelSch3_schctrl.Enabled = false;
                    ChangeEnableStatus(pnlEmailNotification, false);
                    ChangeEnableStatus(flowPnlDays, false);
                }
                else
                {
                    panelSch1.Enabled = panelSch3_schctrl.Enabled = true;
                    ChangeEnableStatus(pnlEmailNotification, true);
                    ChangeEnableStatus(flowPnlDays, true);
                }

                IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                // _blockkupdate becomes true only when the cur_rec value in the schedule data
                // file, trimmed, equals the selected record number. A missing or empty value
                // leaves it false.
                String sRecordID = objutil.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec");
                if (!string.IsNullOrEmpty(sRecordID))
                {
                    if (m_schstruct.recordno == sRecordID.Trim())
                        _blockkupdate = true;
                    else
                        _blockkupdate = false;
                }
                else
                    _blockkupdate = false;

                return bStatus;
            }
            catch (Exception ex)
            {
                Write_Trace("DisplaySelectedItem: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Selects the named set in the combo box, adding it when no existing item matches it
        /// trimmed and ignoring case, then shows the set panel. It returns false if anything fails,
        /// for example a combo item that is not a string, which makes Cast throw.
        /// </summary>
        public bool AddBackupsetToSchCmbbox(string bkpsetname)
        {
            bool bStatus;
            try
            {
                if (cmbbox_Backupsetname.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == bkpsetname.Trim().ToLowerInvariant()))
                {
                    // An existing match is selected by setting Text to the name as passed, not to
                    // the stored item.
                    cmbbox_Backupsetname.Text = bkpsetname;
                }
                else
                {
                    // Items.Add returns the new item's index, so the added name becomes the
                    // selection.
                    cmbbox_Backupsetname.SelectedIndex = cmbbox_Backupsetname.Items.Add(bkpsetname);
                }
                pnl_BackupsetName.Visible = true;
                bStatus = true;
            }
            catch (Exception ex)
            {
                Write_Trace("AddBackupsetToSchCmbbox: " + ex.Message);
                bStatus = false;
            }
            return bStatus;
        }

        /// <summary>
        /// In list mode draws a border from the bottom of panelSch6 around the editor area.
        /// Painting errors are swallowed so a failed paint does not raise.
        /// </summary>
        private void SchControl_Paint(object sender, PaintEventArgs e)
        {
            if (_showlistview)
            {
                try
                {
                    Graphics gcls = e.Graphics;
                    
                    Pen pen = new Pen(Color.FromArgb(171, 180, 197));
                    Rectangle rect = new Rectangle(panelSch1.Location.X - 2, panelSch1.Location.Y - 2, panelSch5_schctrl.Width + 2, panelSch5_schctrl.Bottom + 2);
                    gcls.DrawRectangle(pen, 0, panelSch6.Bottom, flowLayoutPanel1.Width, flowLayoutPanel1.Height - bufferedFlowLayoutPanel1.Height + 5);
                    pen.Dispose();
                }
                catch
                {
                }
            }
        }

        private void DTPicker_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the list view only when no programmatic load is in progress, as marked by
        /// m_LoadFlag, and then clears bNeedUpdate.
        /// </summary>
        private void DTPicker_Update(object sender)
        {
            try
            {
                if (!m_LoadFlag)
                {
                    UpdateSchListView();
                    bNeedUpdate = false;
                }
            }
            catch
            {
            }
        }

        private void DTPicker_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void DTPicker_ValueChanged(object sender, EventArgs e)
        {
        }

        private void DTPicker_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The context menu allows Stop only for a row whose status text is exactly "In
        /// Progress..." and allows Delete only for other rows. With no selection both keep their
        /// previous state.
        /// </summary>
        private void Menu_ManageSchList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    if (Sch_list_lv.SelectedItems[0].SubItems[1].Text == "In Progress...")
                    {
                        mnu_Stop.Enabled = true;
                        mnu_Delete.Enabled = false;
                    }
                    else
                    {
                        mnu_Stop.Enabled = false;
                        mnu_Delete.Enabled = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs the same stop flow as the context menu, including its confirmation prompt.
        /// </summary>
        public void StopSchBackup()
        {
            try
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);

                this.mnu_Stop_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("StopSchBackup: " + ex.Message);
            }
        }
        /// <summary>
        /// After confirmation, writes "3" to the termination file for backups, or to the restore
        /// termination file for restore sets, then marks the row as stopping. An m_SelectedIndex
        /// that does not point at a row makes the indexing throw, and the error is only traced.
        /// </summary>
        private void mnu_Stop_Click(object sender, EventArgs e)
        {
            String sJobType = "";
            try
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    sJobType = Sch_list_lv.SelectedItems[0].SubItems[3].Text;
                }

                DialogResult dr = MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_STOPSCHEDULEDBKP"), Sch_list_lv.Items[m_SelectedIndex].SubItems[3].Text == RESTORE_SET ? "restore" : "backup"), "", MessageBoxFormButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    if (Sch_list_lv.SelectedItems.Count > 0)
                    {
                        // The job type is compared ignoring case, so any spelling of the restore
                        // set name goes to the restore termination file.
                        if (sJobType.ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                            objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                        else objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_RESTORE_TERM_FILE, "3", true);
                        Sch_list_lv.Items[m_SelectedIndex].SubItems[1].Text = LocalizationUtility.GetLocalizedMessage("MSG_STOPNG");
                        lbl_SchStop_schctrl.Visible = false;
                    }
                }


            }
            catch (Exception ex)
            {
                Write_Trace("mnu_Stop_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected schedule after confirmation. Rows with an empty user name are
        /// ignored.
        /// </summary>
        private void mnu_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    if (String.IsNullOrEmpty(Sch_list_lv.SelectedItems[0].SubItems[2].Text))
                        return;
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_DELETE_RECORD_CONFIRM"), "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                        return;
                    // Unchecking every frequency option before saving makes the saved record hold
                    // no schedule. m_NoSchFlag is set just before WriteData.
                    if (chkDaily_schctrl.Checked) chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    if (chkImmediate_schctrl.Checked) chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    if (optHourly_schctrl.Checked) optHourly_schctrl.CheckState = CheckState.Unchecked;

                    UpdateSchListView();
                    m_NoSchFlag = true;
                    WriteData(m_schstruct);
                    Sch_list_lv.Items.RemoveAt(m_SelectedIndex);

                    if (Sch_list_lv.Items.Count > 0)
                    {
                        // Clearing bSettingsChanged skips the save prompt, and setting
                        // m_SelectedIndex to -1 stops the click handler from treating row 0 as
                        // already selected, so the first row is fully loaded.
                        bSettingsChanged = false;
                        m_SelectedIndex = -1;
                        Sch_list_lv.Items[0].Selected = true;
                        Sch_list_lv_Click(Sch_list_lv, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_Delete_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Validates the address on every key release. A valid address turns the text green, is
        /// saved as EMAILID in the user's profile file, and is copied into m_schstruct. An invalid
        /// address turns the text black. Errors are swallowed.
        /// </summary>
        private void txtEmailNotification_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            String sEmail = txtbox.Text;
            try
            {
                isEmailValid = m_SchPresenter.ValidateMailid(sEmail);

                if (isEmailValid)
                {
                    txtbox.ForeColor = Color.Green;
                    IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                    objUtil.WriteUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "EMAILID", txtbox.Text);

                    m_schstruct.Mailto = sEmail;
                    Sch_Filldata(ref m_schstruct);
                    
                    
                }
                else
                {
                    txtbox.ForeColor = Color.Black;
                }
            }
            catch
            {
            }
        }

        private void DTPicker_MouseDown(object sender, MouseEventArgs e)
        {
            int clicked = 0;
            clicked++;

        }


    }
}
