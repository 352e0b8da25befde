/*
 * Turns a removable drive into a bootable rescue USB. The user picks a removable drive and a
 * partition style. A separate thread then runs two diskpart scripts: a preliminary wipe to a
 * single NTFS volume, so the drive's size can be measured, and then the real partitioning chosen
 * by style and size. Next it downloads the rescue ISO or takes a user-selected updated one, mounts
 * it through PowerShell, and copies every file to the new volume on a BackgroundWorker. Static
 * fields carry the disk number, drive letters, size flag, stop flag and download flags between
 * these steps. Screens are switched by showing one of three panels, and work off the UI thread
 * reaches controls through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IDComponent;
using UserControls;


namespace IsoIntegrator
{
    public partial class ISOBuilder : UserControl
    {
        /// <summary>
        /// Text of the chosen combo item, such as "E:". It is set by the click handler and
        /// overwritten with the same value in BeforePrepareBootableUSBCreationCommand.
        /// </summary>
        public static string selectedDrive = string.Empty;
        /// <summary>
        /// Single letter taken from selectedDrive, for example "E" from "E:". It is used as the WMI
        /// lookup key for the disk number.
        /// </summary>
        public static string ActualDriveLetter = string.Empty;
        /// <summary>
        /// Trimmed text of the partition style combo. PrepareBootableUSBCreationCommand compares it
        /// with "UEFI", and any other value, including "MBR", takes the MBR script branch.
        /// </summary>
        public static string selectedPartitionStyle = string.Empty;
        /// <summary>
        /// Letter diskpart gives the final partition. DownloadAndExtractISO builds the copy
        /// destination "X:\" from it, and the progress texts show it.
        /// </summary>
        public static string assignedLetter = string.Empty;
        /// <summary>
        /// Letter given to the preliminary NTFS volume. DoCreateBootableUSB looks up that volume by
        /// this letter to measure the drive's total size.
        /// </summary>
        public static string beforeassigning = string.Empty;
        /// <summary>
        /// Set to true when the preliminary volume is larger than 32 GiB. Under UEFI this selects
        /// the script that creates a 32000 MB FAT32 partition instead of one spanning the whole
        /// disk.
        /// </summary>
        static bool exFATCheck = false;
        /// <summary>
        /// Result of the last download. It is reset in DownloadISOFileAsync and set to true only in
        /// the success branch of the completed handler.
        /// </summary>
        private static bool _isISODownloadSuccessful = false;
        /// <summary>
        /// Set in the finally block of the completed handler. DownloadISOFileAsync polls it,
        /// because it may only read the download result once the handler has finished.
        /// </summary>
        private static bool _isISODownloadCompleted = false;
        /// <summary>
        /// Last download percentage shown, kept as text, so the bar and label are redrawn only when
        /// the whole-number percent changes.
        /// </summary>
        private static string eProgressPercentage = string.Empty;
        /// <summary>
        /// Mirrors the updated-ISO checkbox. When true, the click handler refuses to start unless
        /// the path box holds the expected updated ISO file name.
        /// </summary>
        private static bool IsoWithDrivers = false;
        /// <summary>
        /// Disk number used in "select disk". BeforePrepareBootableUSBCreationCommand sets it, and
        /// it is -1 when the drive letter could not be resolved to a disk.
        /// </summary>
        public static int index;
        /// <summary>
        /// Set to true only when the browse dialog returned a file whose name matches the expected
        /// updated ISO name.
        /// </summary>
        private bool hasValidIso;
        /// <summary>
        /// Runs the file copy from the mounted ISO to the USB volume. It reports percentages and
        /// accepts cancellation from the Stop button.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Set by the Stop button and cleared at the start of each run. The download progress
        /// handler, the copy loop and the progress handler read it, and the mount and drive-missing
        /// messages are suppressed while it is set.
        /// </summary>
        private static bool StopCopying = false;
        /// <summary>
        /// Raised by the Back button with a false flag. Subscribers decide what to do with it.
        /// </summary>
        public event EventHandler<VisibleInfoArgs> InfoVisibleChanged;
        /// <summary>
        /// Position of the looping progress animation shown while diskpart runs. timer1_Tick
        /// advances it and wraps it below 100.
        /// </summary>
        public int nProgressVal { get; set; }
        /// <summary>
        /// Reset to false just before the copy starts and set to true only after every file is
        /// copied. The completed handler shows the error panel whenever it is still false.
        /// </summary>
        public bool CopySuccess { get; set; }

        /// <summary>
        /// Builds the controls, fills the drive list once, and wires the copy worker. Any exception
        /// here is swallowed, so the control can come up half initialised without a message.
        /// </summary>
        public ISOBuilder()
        {
            try
            {
                InitializeComponent();
                LoadPendriveDrives();
                // BackgroundWorker throws InvalidOperationException from ReportProgress and
                // CancelAsync unless these two flags are set, and DoWork and the Stop button call
                // both.
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += BackgroundWorker_DoWorkNew;
                backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
                backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            }
            catch
            { }
        }

        /// <summary>
        /// The worker is started from the non-UI creation thread, so its events may arrive on a
        /// pool thread. This handler therefore re-enters itself on the UI thread through Invoke
        /// before touching controls.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () => {
                            BackgroundWorker_RunWorkerCompleted(sender, e);
                        }));
                }
                else
                {
                    writetrace("Entered into BackgroundWorker_RunWorkerCompleted");

                    // Hides the progress strip and unlocks the inputs whatever the outcome, so the
                    // user can start another run.
                    pnlProgress.Visible = false;
                    EnableDisableControls(true);

                    try
                    {
                        // Stop, a missing drive, a missing ISO, a mount failure, a copy exception
                        // and a disconnect timeout all leave CopySuccess false, so each of them
                        // ends on the error panel.
                        if (CopySuccess == false)
                        {
                            ShowErrorScreen();
                        }
                    }
                    catch
                    { }
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in BackgroundWorker_RunWorkerCompleted :" + ex.ToString());
            }
        }
        /// <summary>
        /// Marshals itself to the UI thread like the completed handler, then mirrors the copy
        /// percentage into the bar and label.
        /// </summary>
        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {

                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () => {
                            BackgroundWorker_ProgressChanged(sender, e);
                        }));
                }
                else
                {

                    // The percentage comes from copied * 100 / totalFiles in DoWork. A failed or
                    // stopped copy reports 0.
                    progressCreatingIso.Value = e.ProgressPercentage;
                    lblProgressTitle.Text = "Copying ISO file to " + assignedLetter + " drive... " + e.ProgressPercentage.ToString() + " %";
                    // Integer division reaches 100 only when copied equals totalFiles. For
                    // example, three files report 33, 66 and then 100, so the completed panel
                    // appears only after the last file.
                    if (e.ProgressPercentage == 100)
                    {
                        pnlCreateUSB.Visible = pnlError.Visible = false;
                        pnlCompleted.Location = new Point(0, 0);
                        pnlCompleted.Visible = true;
                        pnlCompleted.BringToFront();
                        lblProgressTitle.Text = "ISO file copied to " + assignedLetter + " drive";
                        EnableDisableControls(true);
                    }
                    // After Stop, this blanks the label text written just above.
                    if (StopCopying == true)
                    {
                        lblProgressTitle.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in BackgroundWorker_ProgressChanged :" + ex.ToString());
            }
        }

        /// <summary>
        /// Wired to Load by the designer code but does nothing. All setup happens in the
        /// constructor.
        /// </summary>
        private void ISOBuilder_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Lets the user re-scan after plugging in or removing a stick, since the list is otherwise
        /// built only at construction and after an error.
        /// </summary>
        private void pictRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadPendriveDrives();
            }
            catch
            { }
        }

        /// <summary>
        /// Lists removable drives by name without the trailing backslash, so "E:\" appears as "E:".
        /// That is the form ExtractDriveLetter and the click handler expect.
        /// </summary>
        private void LoadPendriveDrives()
        {
            try
            {

                // Clearing first stops repeated refreshes from adding the same drive twice.
                disksComboBox.Items.Clear();
                List<string> driveList = DriveInfo.GetDrives()
                                                  .Where(d => d.DriveType == DriveType.Removable)
                                                  .Select(d => d.Name.TrimEnd('\\')).ToList();

                if (driveList.Count > 0)
                {
                    foreach (string drive in driveList)
                    {
                        disksComboBox.Items.Add(drive);
                    }
                }
                else
                {
                    // The click handler rejects this exact placeholder text, so both strings must
                    // stay identical.
                    disksComboBox.Items.Add("No devices available");
                }

            }
            catch { }


        }
        /// <summary>
        /// Appends one timestamped line to a fixed trace file, opening and closing it on every
        /// call. It is static so the static helpers can log too, and every exception is swallowed
        /// so logging cannot interrupt the flow.
        /// </summary>
        public static void writetrace(string tracecontent)
        {
            try
            {

                StreamWriter sw = null;
                // Create or Append to the log file
                sw = new StreamWriter("C:\\ProgramData\\" + "\\ISOTrace.txt", true);
                
                if (sw != null)
                {
                    var time = DateTime.Now;
                    // Minute resolution only, so lines within the same minute share a timestamp
                    // and their order comes only from their position in the file.
                    var pCurTime = time.ToString("MM/dd/yyyy H:mm");

                    sw.WriteLine(pCurTime + " :: " + tracecontent);
                    sw.Close();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Only notifies subscribers through InfoVisibleChanged. This control changes none of its
        /// own panels here.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                if (InfoVisibleChanged != null)
                {
                    InfoVisibleChanged(this, new VisibleInfoArgs(false));
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Validates the inputs on the UI thread, asks for confirmation, locks the controls, and
        /// hands the destructive work to a new thread so the window keeps painting during diskpart
        /// and the download.
        /// </summary>
        private void btnCreateBootableUSB_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder commandsExecuted = new StringBuilder();
                string strDriveLetter = string.Empty;
                string DiskNumber = string.Empty;

                // In updated-ISO mode the path must contain the expected file name. The browse
                // handler fills the box only with a matching name, so an empty box stops here.
                if ((IsoWithDrivers == true) && (txtUpdatedISO.Text.Contains("BriveDor360WinRE_Updated.iso") == false))
                {
                    MessageBoxForm.Show("Enter a valid BriveDor360WinRE_Updated.iso path");
                    return;
                }

                writetrace("Entered into CreateBootableUSB_Click");
                // Rejects no selection, the "No devices available" placeholder and empty text
                // before any disk is touched.
                if (disksComboBox.SelectedItem == null || disksComboBox.SelectedItem.ToString() == "No devices available" ||
                    string.IsNullOrEmpty(disksComboBox.SelectedItem.ToString()))
                {
                    MessageBoxForm.Show("Select a drive.");
                    disksComboBox.Focus();
                    return;
                }
                else
                {
                    selectedDrive = disksComboBox.SelectedItem.ToString();
                    // The list can be stale, so this checks that the drive root still exists. The
                    // drive may have been unplugged since the last refresh.
                    if (!System.IO.Directory.Exists(selectedDrive[0].ToString() + @":\"))
                    {

                        MessageBoxForm.Show("The thumb drive " + selectedDrive[0].ToString() + @":\" + " is disconnected. Reconnect to continue.");
                        writetrace("The thumb drive " + selectedDrive[0].ToString() + @":\" + " is disconnected." + "Reconnect to continue.");

                        return;
                    }
                    writetrace("Selected Disk is :" + selectedDrive);
                }
                if (partitionStyleCombobox.SelectedItem != null)
                {

                    var partitionStyle = partitionStyleCombobox.SelectedItem.ToString();
                    // Stores the combo's Text rather than the item. With DropDownList style both
                    // give "UEFI" or "MBR".
                    selectedPartitionStyle = partitionStyleCombobox.Text.Trim().ToString();
                    writetrace("Selected partition type  is :" + partitionStyle);
                }
                else
                {
                    MessageBoxForm.Show("Select a partition type.");
                    partitionStyleCombobox.Focus();
                    return;
                }

                strDriveLetter = disksComboBox.SelectedItem.ToString();
                // Maps "E:" to "E" and then, through WMI, to text such as "Disk 1". An empty
                // result skips the confirmation, and BeforePrepareBootableUSBCreationCommand later
                // aborts on -1.
                DiskNumber = CheckDiskNumner(ExtractDriveLetter(strDriveLetter));
                if (!string.IsNullOrEmpty(DiskNumber))
                {
                    // Answering No returns before any diskpart command has run, so the drive is
                    // left untouched.
                    if (MessageBoxForm.Show("This will completely format the disk in " + DiskNumber + " Do you want to proceed?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Clears the old text and the stop flag from any previous run, locks the inputs,
                // and starts the looping progress. Stop stays disabled until StopDummyProgress
                // re-enables it.
                lblProgressTitle.Text = "";
                StopCopying = false;
                EnableDisableControls(false);
                StartDummyProgress();

                // The same StringBuilder collects every diskpart line from both scripts. The
                // thread is not tracked afterwards, and its result reaches the UI only through the
                // shared fields and Invoke calls.
                Thread t = new Thread(() => { DoCreateBootableUSB(commandsExecuted, strDriveLetter); });
                t.Start();
            }
            catch (Exception ex)
            {
                writetrace("Exception in CreateBootableUSB_Click(): " + ex.ToString());
            }
        }
        /// <summary>
        /// Runs the preliminary wipe, measures the drive, runs the real partitioning, then
        /// downloads or selects the ISO and copies it, all on the caller's thread. The order
        /// matters because each step reads fields the previous one set.
        /// </summary>
        private void DoCreateBootableUSB(StringBuilder commandsExecuted, string strDriveLetter)
        {
            try
            {
                // Reset for every run, so a large drive used earlier cannot push a smaller one
                // into the 32000 MB branch.
                exFATCheck = false;
                List<string> beforeCommands = BeforePrepareBootableUSBCreationCommand(strDriveLetter);
                // A null list means the disk number was not found. The animation is stopped and
                // the controls unlocked without running diskpart.
                if (beforeCommands == null)
                {
                    StopDummyProgress();
                    EnableDisableControls(true);
                    return;
                }
                // After this script the disk holds one NTFS volume under beforeassigning, so
                // DriveInfo can report the whole drive's usable size.
                FormatBefore(beforeCommands, commandsExecuted);

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.Name.Contains(beforeassigning))
                    {
                        // TotalSize is in bytes and is divided by 1024^3 to give GiB. A stick of
                        // 64,000,000,000 bytes gives about 59.6, which sets exFATCheck, while a 16
                        // GB stick gives about 14.9 and does not.
                        var total_drive_size = drive.TotalSize / (Math.Pow(1024, 3));
                        if (total_drive_size > 32)
                        {
                            exFATCheck = true;
                            writetrace("exFATCheck file System is choosen as size of drive is :" + total_drive_size.ToString());
                        }
                    }
                }
                // Must follow the size check, because the script built here reads exFATCheck. The
                // call also picks the letter the final partition will get.
                List<string> commands = PrepareBootableUSBCreationCommand(strDriveLetter);
                CreateBootableUSB(commands, commandsExecuted);
                // Runs on this same non-UI thread, which is why its control access goes through
                // Invoke.
                DownloadAndExtractISO();
            }
            catch (Exception ex)
            {
                writetrace("Error in ISOBuilder.DoCreateBootableUSB: " + ex.ToString());
            }
        }
        /// <summary>
        /// Contains no await, so it runs to the end on the calling thread. The download inside it
        /// blocks until finished, and only the copy is handed to the BackgroundWorker.
        /// </summary>
        private async void DownloadAndExtractISO()
        {
            try
            {
                writetrace("Entered into DownloadAndExtractISO");

                // Stops the looping animation so the real download or copy percentage can drive
                // the bar.
                StopDummyProgress();

                string downloadUrl = "https://downloads.rescuemedia.example/downloads/ISO/BriveDor360/BriveDor360WinRE.iso";
                string tempFolder = Path.GetTempPath();
                string isoFilePath = tempFolder.TrimEnd('\\') + "\\BriveDor360WinRE.iso";
                string extractPath = tempFolder.TrimEnd('\\') + "\\ExtractedISO";
                // Root of the freshly assigned final partition, for example "G:\". DoWork copies
                // the ISO's files here.
                string destinationPath = assignedLetter + @":\";
                // Removes any file left by an earlier run, so an old ISO cannot be mistaken for a
                // fresh download.
                if (File.Exists(isoFilePath))
                {
                    File.Delete(isoFilePath);
                }
                if (!chkUpdatedISO.Checked)
                {
                    // Returns only after the download has completed, failed or been cancelled,
                    // because DownloadISOFileAsync waits for the completed handler.
                    DownloadISOFileAsync(downloadUrl, isoFilePath);
                }
                // A failed or cancelled download ends the run here with the inputs unlocked and
                // nothing copied.
                if (!chkUpdatedISO.Checked && !_isISODownloadSuccessful)
                {
                    EnableDisableControls(true);
                    return;
                }
                var extractPathBriveDor = destinationPath;

                // Reset before the worker starts, so the completed handler reports failure unless
                // DoWork reaches the end of its loop.
                CopySuccess = false;
                if (!chkUpdatedISO.Checked)
                {
                    if (File.Exists(isoFilePath))
                    {
                        var argument = new Tuple<string, string>(isoFilePath, extractPathBriveDor);
                        // Resets the bar through Invoke, because this method runs off the UI
                        // thread.
                        this.Invoke(new MethodInvoker(() => progressCreatingIso.Value = 0));
                        // DoWork unpacks the tuple as (ISO path, destination root).
                        backgroundWorker.RunWorkerAsync(argument);
                    }
                    else
                    {
                        MessageBoxForm.Show("BriveDor360WinRE.iso has been downloaded incorrectly.");
                    }
                }
                else
                {
                    // Reads the path box through Invoke, since the TextBox belongs to the UI
                    // thread. It holds the file chosen in the browse dialog.
                    isoFilePath = (string)this.Invoke(new Func<string>(() => txtUpdatedISO.Text));
                    var argument = new Tuple<string, string>(isoFilePath, extractPathBriveDor);
                    this.Invoke(new MethodInvoker(() => progressCreatingIso.Value = 0));
                    backgroundWorker.RunWorkerAsync(argument);
                }
                writetrace("BriveDor360WinRE.iso file is downloaded in this location :" + isoFilePath);
                writetrace("ISO file data is extracted into :" + destinationPath);
            }
            catch (Exception ex)
            {
                writetrace("Exception in DownloadAndExtractISO: " + ex.ToString());
                MessageBoxForm.Show("Error: " + ex.Message.ToString());
                EnableDisableControls(true);
                ShowErrorScreen();
            }
        }
        /// <summary>
        /// Sorts the download outcome into cancelled, failed or succeeded, and records it in
        /// _isISODownloadSuccessful for DownloadISOFileAsync to read.
        /// </summary>
        private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            WebClient_DownloadFileCompleted(sender, e);
                        }));
                }
                else
                {
                    // Cancellation is tested first. Stop, an unplugged drive and a failed
                    // connectivity probe all call CancelAsync, and each of them arrives here.
                    if (e.Cancelled)
                    {
                        _isISODownloadSuccessful = false;
                        lblProgressTitle.Text = "ISO file downloading cancelled.";
                        writetrace("ISO file downloading cancelled.");
                    }
                    else if (e.Error != null)
                    {
                        _isISODownloadSuccessful = false;
                        lblProgressTitle.Text = "Error in ISO file downloading: " + e.Error.Message.ToString();
                        MessageBoxForm.Show("Error in ISO file downloading: " + e.Error.Message.ToString());
                        writetrace("Error in ISO file downloading: " + e.Error.ToString());
                    }
                    else
                    {
                        writetrace("ISO file download completed.");
                        _isISODownloadSuccessful = true;

                        try
                        {
                            if (_isISODownloadSuccessful == false)
                            {
                                ShowErrorScreen();
                            }
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception ex)
            {
                writetrace($"Error in WebClient_DownloadFileCompleted: {ex.Message}");
            }
            finally
            {
                // Runs on every path, including the outer call that re-dispatched through Invoke,
                // so the waiting loop in DownloadISOFileAsync is always released.
                _isISODownloadCompleted = true;
            }

        }
        /// <summary>
        /// Marshals to the UI thread, updates the bar only when the percent changes, and cancels
        /// the download on Stop or when the target drive disappears.
        /// </summary>
        private void WebClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            WebClient_DownloadProgressChanged(sender, e);
                        }));
                }
                else
                {
                    if (e.ProgressPercentage <= 100)
                    {
                        // WebClient raises many events per percent. For example, several events at
                        // 42 cause a single redraw, because the text matches the stored value
                        // after the first one.
                        if (e.ProgressPercentage.ToString().Trim() != eProgressPercentage)
                        {
                            eProgressPercentage = e.ProgressPercentage.ToString().Trim();
                            if (!pnlProgress.Visible)
                            {
                                pnlProgress.Visible = true;
                            }
                            progressCreatingIso.Value = e.ProgressPercentage;
                            lblProgressTitle.Text = string.Format("Downloading ISO file... {0} %", e.ProgressPercentage);
                           

                        }

                        // The Stop button only sets the flag, so the download is cancelled on the
                        // next progress event and lands in the Cancelled branch of the completed
                        // handler.
                        if (StopCopying == true)
                        {
                            (sender as WebClient).CancelAsync();
                            MessageBoxForm.Show("ISO file download cancelled.");
                        }
                        // The destination root is checked on every event, so unplugging the stick
                        // mid-download cancels it instead of copying to a missing drive later.
                        if (!Directory.Exists(assignedLetter + @":\"))
                        {
                            (sender as WebClient).CancelAsync();
                            MessageBoxForm.Show("ISO file download has stopped as the thumb drive is disconnected. Reconnect to continue.");
                        }
                    }

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Treats any exception while opening a read stream to a public web address as no
        /// connectivity. The stream is disposed unread.
        /// </summary>
        private bool IsInternetAvailable()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    using (client.OpenRead("http://www.google.com"))
                    { return true; }
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Despite its name, this blocks the caller until the download ends. It starts
        /// DownloadFileAsync, probes connectivity about once a second while the client is busy,
        /// then waits for the completed handler before returning.
        /// </summary>
        public void DownloadISOFileAsync(string fileUrl, string destinationPath)
        {
            // Clears the previous run's result and progress text before anything can fail, so a
            // failure here reads as unsuccessful.
            _isISODownloadSuccessful = false;
            _isISODownloadCompleted = false;
            eProgressPercentage = string.Empty;
            try
            {
                writetrace("Entered into DownloadISOFileAsync");
                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }
                // The handlers are detached before the using block disposes the client.
                using (WebClient client = new WebClient())
                {
                    client.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    client.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                    client.DownloadFileAsync(new Uri(fileUrl), destinationPath);                 

                    do
                    {
                        Thread.Sleep(1000); // Prevents tight looping

                        // A failed probe cancels the download and shows the error panel. The
                        // completed handler then records the cancellation, so
                        // DownloadAndExtractISO stops without copying.
                        if (!IsInternetAvailable())
                        {
                            MessageBoxForm.Show("A network error has occurred. Check your internet connection and try again.");
                            client.CancelAsync();
                            ShowErrorScreen();
                        }
                    } while (client.IsBusy);                  
                    // IsBusy turns false before the completed handler has set the result.
                    while (!_isISODownloadCompleted)
                    {
                        // Polls every 100 ms.
                        Thread.Sleep(100);
                    }
                    if (client != null)
                    {
                        client.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                        client.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
                    }
                }
            }
            catch (WebException ex)
            {
                // A refused connection gets the network message and an unexpected status gets a
                // generic one. A request cancelled by the user or by a disconnect already produced
                // its own message, so it stays silent.
                if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    MessageBoxForm.Show("A network error has occurred. Check your internet connection and try again.");
                }
                else if (ex.Status != WebExceptionStatus.RequestCanceled)
                {
                    MessageBoxForm.Show("An unknown error has occurred:  " + ex.Message);
                }
                writetrace("Exception in DownloadISOFileAsync() :" + ex.ToString());
                _isISODownloadSuccessful = false;
            }
        }

        /// <summary>
        /// Feeds each command line to diskpart's standard input, copies it into commandsExecuted
        /// and the trace, then logs the whole output. It returns standard output, or an empty
        /// string if launching or reading failed.
        /// </summary>
        public string CreateBootableUSB(List<string> commandList, StringBuilder commandsExecuted)
        {

            try
            {
                // Called from the worker thread, so the label is updated through Invoke. The text
                // shows the disk number held in index.
                if (lblProgressTitle.InvokeRequired)
                {
                    lblProgressTitle.Invoke(new MethodInvoker(
                            () =>
                            {
                                lblProgressTitle.Text = "Formatting the disk in Disk " + index;
                            }));
                }
                else
                {
                    lblProgressTitle.Text = "Formatting the disk in Disk " + index;
                }
            }
            catch
            { }
            writetrace("Entered into CreateBootableUSB");
            string output = string.Empty;
            try
            {

                using (Process p = new Process())
                {
                    // diskpart reads the script from the redirected input line by line. The
                    // closing "exit" command in each list is what ends the process and lets the
                    // ReadToEnd calls return.
                    p.StartInfo.FileName = "diskpart.exe";
                    p.StartInfo.Verb = "runas";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardInput = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.RedirectStandardError = true;
                    p.Start();

                    // Write the commands to the StandardInput of the process
                    foreach (string command in commandList)
                    {
                        p.StandardInput.WriteLine(command);
                        commandsExecuted.Append(command + Environment.NewLine);
                        writetrace(command);
                    }
                    // Read the output and errors
                    output = p.StandardOutput.ReadToEnd();
                    writetrace(output);
                    var err = p.StandardError.ReadToEnd();
                    if (!string.IsNullOrEmpty(err))
                    {
                        writetrace("Errors: " + err);
                    }

                    // Output is read fully before waiting for exit, so a full output pipe cannot
                    // block diskpart while this thread waits on it.
                    p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in  CreateBootableUSB :" + ex.ToString());
            }

            return output;
        }
        /// <summary>
        /// Builds the final diskpart script. For UEFI on a small drive with disk 2 and letter G it
        /// is: select disk 2, clean, convert gpt, create partition primary, select partition 1,
        /// format quick fs=FAT32, assign letter=G, exit.
        /// </summary>
        public List<string> PrepareBootableUSBCreationCommand(string letter)
        {
            List<string> commands = new List<string>();
            try
            {
                writetrace("Entered into PrepareBootableUSBCreationCommand");

                // Chosen while the preliminary volume still holds beforeassigning, so DriveInfo
                // lists that letter as used and the first free letter found is a different one.
                assignedLetter = AssigningDriveLetterToDisk();
                writetrace("Assigned Drive Leeter is :" + assignedLetter);
                // Below commands are need to run for USB creation
                try
                {



                    // index comes from BeforePrepareBootableUSBCreationCommand, and "clean" wipes
                    // that disk's partition table before the style is set.
                    commands.Add("select disk " + index);
                    commands.Add("clean");
                    if (selectedPartitionStyle == "UEFI")
                    {

                        writetrace("Adding convert GPT command");

                        writetrace("Checking the disk parttion split logic");
                        // For drives over 32 GiB the disk passes through MBR and is cleaned again
                        // before GPT. It gets a 32000 MB partition, in diskpart's MB units, which
                        // stays within the 32 GB FAT32 limit of the Windows format tools. The rest
                        // of the disk is left unallocated.
                        if (exFATCheck)
                        {
                            commands.Add("convert mbr");
                            commands.Add("clean");
                            commands.Add("convert gpt");
                            commands.Add("create partition primary size=32000");
                            commands.Add("select partition 1");
                            commands.Add("format quick fs=FAT32");
                        }
                        else
                        {
                            commands.Add("convert gpt");
                            commands.Add("create partition primary");
                            commands.Add("select partition 1");
                            commands.Add("format quick fs=FAT32");
                        }
                       
                        writetrace("Convert GPT command is added in PrepareBootableUSB function");

                        writetrace("End of checking the disk parttion split logic");
                    }
                    else
                    {
                        // MBR path: a single NTFS partition marked active, so BIOS firmware will
                        // boot from it.
                        commands.Add("convert mbr");
                        commands.Add("create partition primary");
                        commands.Add("select partition 1");
                        commands.Add("format quick fs=NTFS");
                        commands.Add("active");
                    }
                    // The letter assigned here is the one DownloadAndExtractISO later uses as the
                    // copy destination.
                    commands.Add("assign letter=" + assignedLetter);
                    commands.Add("exit");
                }
                catch (Exception ex)
                {
                    writetrace("Exception in  PrepareBootableUSBCreationCommand: " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in  PrepareBootableUSBCreationCommand: " + ex.ToString());
            }

            return commands;
        }
        /// <summary>
        /// Runs the preliminary script through diskpart in the same way as CreateBootableUSB. Only
        /// the label text and the trace prefix differ.
        /// </summary>
        public string FormatBefore(List<string> commandList, StringBuilder commandsExecuted)
        {
            try
            {
                if (lblProgressTitle.InvokeRequired)
                {
                    lblProgressTitle.Invoke(new MethodInvoker(
                            () =>
                            {
                                lblProgressTitle.Text = "Checking file system...";
                            }));
                }
                else
                {
                    lblProgressTitle.Text = "Checking file system...";
                }
            }
            catch
            { }
            writetrace("Entered into FormatBefore");
            string output = string.Empty;
            try
            {

                using (Process p = new Process())
                {
                    p.StartInfo.FileName = "diskpart.exe";
                    p.StartInfo.Verb = "runas";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardInput = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.RedirectStandardError = true;
                    p.Start();

                    // Write the commands to the StandardInput of the process
                    foreach (string command in commandList)
                    {
                        p.StandardInput.WriteLine(command);
                        commandsExecuted.Append(command + Environment.NewLine);
                        writetrace("Before Format: " + command);
                    }
                    // Read the output and errors
                    output = p.StandardOutput.ReadToEnd();
                    writetrace(output);
                    var err = p.StandardError.ReadToEnd();
                    if (!string.IsNullOrEmpty(err))
                    {
                        writetrace("Errors: " + err);
                    }

                    p.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in FormatBefore: " + ex.ToString());
            }

            return output;
        }
        /// <summary>
        /// Keeps only the digits of the text and parses them: "Disk 12" gives 12. An empty string
        /// fails TryParse and a null string throws inside the try, so both give -1.
        /// </summary>
        public static int GetDiskNumber(string selectedDisk)
        {
            try
            {
                writetrace("Entered into GetDiskNumber");
                if (int.TryParse(new string(selectedDisk.Where(char.IsDigit).ToArray()), out int num))
                {
                    return num;
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in  GetDiskNumber: " + ex.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Returns the drive letters from C to Z that no current drive uses, in alphabetical order.
        /// A and B are never offered.
        /// </summary>
        static List<string> GetAvailableDriveLetters()
        {
            writetrace("Entered into GetAvailableDriveLetters");
            List<string> availableLetters = new List<string>();

            try
            {
                List<char> usedDriveLetters = new List<char>();

                // Get all connected drives
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                if (allDrives != null)
                {
                    foreach (DriveInfo d in allDrives)
                    {
                        // Only the first character of each root name, such as 'E' from "E:\", is
                        // recorded as used.
                        usedDriveLetters.Add(d.Name[0]);
                    }
                }

                // Check for available letters from 'C' to 'Z'
                for (char letter = 'C'; letter <= 'Z'; letter++)
                {
                    // For example, with C, D and E in use the list starts at "F", which
                    // AssigningDriveLetterToDisk then takes.
                    if (!usedDriveLetters.Contains(letter))
                    {
                        availableLetters.Add(letter.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in GetAvailableDriveLetters: " + ex.ToString());
            }

            return availableLetters;
        }

        /// <summary>
        /// Returns the first free letter, or null when none is left. In that case the user sees a
        /// message but the caller still receives null and carries on.
        /// </summary>
        static string AssigningDriveLetterToDisk()
        {
            string availableLetter = GetAvailableDriveLetters().FirstOrDefault();
            writetrace("Entered into AssigningDriveLetterToDisk");
            try
            {
                if (string.IsNullOrEmpty(availableLetter))
                {
                    MessageBoxForm.Show("No drive letters are available.");
                }
                writetrace("Assigned Drive Letter is: " + availableLetter);
            }
            catch (Exception ex)
            {
                writetrace("Exception in  AssigningDriveLetterToDisk: " + ex.ToString());
            }


            return availableLetter;
        }

        /// <summary>
        /// Resolves the selected drive to a disk number and returns a script that wipes the disk
        /// into one active NTFS partition under a temporary letter. It returns null when the disk
        /// cannot be resolved.
        /// </summary>
        public List<string> BeforePrepareBootableUSBCreationCommand(string letter)
        {
            List<string> commands = new List<string>();
            try
            {
                writetrace("Entered into BeforePrepareBootableUSBCreationCommand");
                selectedDrive = letter;
                // Traces the chain "E:" to "E", then through WMI to "Disk 1", and finally to 1 in
                // GetDiskNumber.
                ActualDriveLetter = ExtractDriveLetter(selectedDrive);
                var DiskNumber = CheckDiskNumner(ActualDriveLetter);
                writetrace("Selected Drive is: " + selectedDrive + " " + "Disk Number is: " + DiskNumber);
                index = GetDiskNumber(DiskNumber);

                // -1 means WMI returned no partition for the letter, for example because the stick
                // was pulled. Returning null keeps diskpart from selecting an unknown disk.
                if (index == -1)
                {
                    MessageBoxForm.Show("Pendrive Disconnected!");
                    return null;
                }
                // Stored in its own field so DoCreateBootableUSB can find this temporary volume
                // and measure its size.
                beforeassigning = AssigningDriveLetterToDisk();
                writetrace("Assigned PendriveLetter is: " + assignedLetter);
                // Below before commands are need to run for USB creation
                try
                {
                    // Wiping to one NTFS partition gives a known, measurable volume whatever
                    // layout the stick had before.
                    commands.Add("select disk " + index);
                    commands.Add("clean");
                    commands.Add("convert mbr");
                    commands.Add("create partition primary");

                    commands.Add("select partition 1");
                    commands.Add("format quick fs=NTFS");
                    commands.Add("active");
                    commands.Add("assign letter=" + beforeassigning);
                    commands.Add("exit");

                }
                catch (Exception ex)
                {
                    writetrace("Exception in  BeforePrepareBootableUSBCreationCommand: " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in  PrepareBootableUSBCreationCommand: " + ex.ToString());
            }

            return commands;
        }
        /// <summary>
        /// Returns the first character when the second is a colon, so "E:" gives "E". Null,
        /// single-character or colonless input gives null.
        /// </summary>
        public static string ExtractDriveLetter(string input)
        {
            try
            {
                if (!string.IsNullOrEmpty(input) && input.Length > 1 && input[1] == ':')
                {
                    return input.Substring(0, 1);
                }
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// Asks WMI for the partitions linked to the logical disk "X:" and turns each partition's
        /// DeviceID into "Disk N". The last partition returned wins, and an empty string means none
        /// was found or the query failed.
        /// </summary>
        public string CheckDiskNumner(string selectedDisk)
        {
            string diskNumber = string.Empty;
            try
            {
                string driveLetter = selectedDisk;

                // Open a ManagementObjectSearcher to retrieve the physical disk information
                string queryStr =
                    $"ASSOCIATORS OF {{Win32_LogicalDisk.DeviceID='{driveLetter}:'}} WHERE AssocClass=Win32_LogicalDiskToPartition";




                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", queryStr))
                {
                    // Iterate through the partitions associated with the logical disk
                    foreach (ManagementObject disk in searcher.Get())
                    {
                        // Partition DeviceIDs have the form "Disk #1, Partition #0", which
                        // ExtractDiskNumber parses.
                        diskNumber = ExtractDiskNumber(disk["DeviceID"].ToString());
                    }
                }

            }
            catch
            { }
            return diskNumber;
        }
        /// <summary>
        /// Cuts the text between "Disk #" and the next comma, or the end of the string. For
        /// example, "Disk #1, Partition #0" gives "Disk 1".
        /// </summary>
        public static string ExtractDiskNumber(string input)
        {
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    int startIndex = input.IndexOf("Disk #") + "Disk #".Length;

                    // IndexOf returns -1 when the marker is absent, which makes startIndex 5, less
                    // than the marker length 6, so the method falls through to return null.
                    if (startIndex >= "Disk #".Length)
                    {
                        int endIndex = input.IndexOf(',', startIndex);

                        if (endIndex == -1)
                        {
                            endIndex = input.Length;
                        }

                        string diskNumber = input.Substring(startIndex, endIndex - startIndex).Trim();
                        return "Disk " + diskNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxForm.Show(ex.Message.ToString());
            }

            return null;
        }

        /// <summary>
        /// Handles both the Done and Retry buttons, since the designer code wires both to it. It
        /// returns to the main panel.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            try
            {
                bool wasErrorShown = pnlError.Visible;
                pnlCompleted.Visible = pnlError.Visible = false;
                pnlCreateUSB.Visible = true;
                pnlCreateUSB.BringToFront();
                // The drive list is reloaded only after an error, because the failed run may have
                // wiped or re-lettered the stick.
                if(wasErrorShown==true)
                {
                    LoadPendriveDrives();
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Worker body. It checks that the destination and the ISO exist, mounts the ISO, and
        /// copies every file with its relative path to the USB root while reporting a percentage.
        /// Stop, cancellation, disconnects and copy errors end it early.
        /// </summary>
        private void BackgroundWorker_DoWorkNew(object sender, DoWorkEventArgs e)
        {
            try
            {
               

                var argument = (Tuple<string, string>)e.Argument;
                string isoFile = argument.Item1;
                string destinationPath = argument.Item2;
                // The destination root is missing, so the stick was removed or never got its
                // letter. The message is skipped when the user has already pressed Stop.
                if (!Directory.Exists(destinationPath))
                {
                    if (StopCopying == false)
                    {
                        MessageBoxForm.Show("Make sure that the thumb drive is properly inserted and accessible and then try again.");                        
                    }
                    return;
                }
                if(!File.Exists(isoFile))
                {
                    MessageBoxForm.Show("ISO file does not exist.");
                    return; 
                }
                // Mounts the ISO and returns the letter Windows gave the mounted image. An empty
                // result means mounting failed.
                string drive_letter = ExtractISO(isoFile, destinationPath);
                if(string.IsNullOrEmpty(drive_letter))
                {
                    MessageBoxForm.Show("There was a problem mounting the ISO file. Try again or use a different ISO.");
                    return;
                }
                // The file list is taken once before copying, so totalFiles fixes the denominator.
                // With no files the loop does not run and no percentage is reported.
                string[] files = Directory.GetFiles(drive_letter + @":\", "*.*", SearchOption.AllDirectories);
                var totalFiles = files.Length;
                var copied = 0;

                foreach (var file in files)
                {
                    // Set by CancelAsync from the Stop button.
                    if (backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (StopCopying == false)
                    {
                        bool DriveConnectedStatus = Directory.Exists(destinationPath);
                        if (DriveConnectedStatus == false)
                        {
                            MessageBoxForm.Show("ISO file could not be copied as the thumb drive is disconnected. Reconnect to continue.");
                            writetrace("Pendrive disconnected. Please reconnect to continue copying.");
                            var startTime = DateTime.Now;
                            // Waits up to one minute for the drive, polling once a second. If it
                            // returns in time, the same file is copied and the loop continues.
                            while (DriveConnectedStatus == false && (DateTime.Now - startTime).TotalMinutes < 1)
                            {
                                System.Threading.Thread.Sleep(1000);
                                DriveConnectedStatus = Directory.Exists(destinationPath);
                            }

                            if (DriveConnectedStatus == false)
                            {
                                MessageBoxForm.Show("Copying ISO file failed as the thumb drive was not reconnected in time.");
                                DismountIso(isoFile);
                                writetrace("Failed !!!! --> Pendrive not reconnected within 1 minute. Copying process failed.");
                                // Resets the bar to 0 before reporting the failure.
                                backgroundWorker.ReportProgress(0);
                                this.Invoke(new MethodInvoker(() => lblProgressTitle.Text = "Copying Failed !!"));
                                CopySuccess = false;
                                return;
                            }
                        }
                        try
                        {
                            // Strips the mount root. With the ISO on "H", the file
                            // "H:\sources\boot.wim" loses 1+2 characters to become
                            // "sources\boot.wim", and combined with "G:\" it becomes
                            // "G:\sources\boot.wim".
                            var relativePath = file.Substring(drive_letter.Length + 2);
                            var destFile = Path.Combine(destinationPath, relativePath);

                            // GetFiles returns only files, so each parent folder is created before
                            // its file is copied.
                            Directory.CreateDirectory(Path.GetDirectoryName(destFile));
                            // Overwriting lets a repeated run reuse a partly filled drive without
                            // failing on files already there.
                            File.Copy(file, destFile, true);
                            copied++;

                            // Integer percentage: 37 of 120 files copied gives 30.
                            var progressPercentage = copied * 100 / totalFiles;
                            backgroundWorker.ReportProgress(progressPercentage);
                        }
                        catch (Exception)
                        {
                            // Any copy error dismounts the image and leaves CopySuccess false, so
                            // the completed handler shows the error panel.
                            DismountIso(isoFile);
                            return;
                        }
                    }
                    else
                    {
                        backgroundWorker.ReportProgress(0);
                        this.Invoke(new MethodInvoker(() => lblProgressTitle.Text = "Copying Stopped."));
                        writetrace("Copying cancelled by user.");
                        MessageBoxForm.Show("Copying ISO file cancelled.");
                        DismountIso(isoFile);
                        return;
                    }
                }
                // Reached only after every listed file has been copied, and set before the worker
                // completes so the completed handler sees it.
                CopySuccess = true;
                DismountIso(isoFile);
            }
            catch (Exception ex)
            {
                writetrace("Error in ISOBuilder.BackgroundWorker_DoWorkNew: " + ex.ToString());
                CopySuccess = false;
                
            }
        }

        /// <summary>
        /// Doubles single quotes so a path can sit inside a PowerShell single-quoted string. For
        /// example, "a'b.iso" becomes "a''b.iso", and null stays null.
        /// </summary>
        private static string EscapePowerShellLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Mounts the ISO with PowerShell's Mount-DiskImage and returns the mounted volume's drive
        /// letter from the script output. It copies nothing itself. It returns null when the ISO is
        /// missing, and an empty string when launching or parsing fails.
        /// </summary>
        private string ExtractISO(string isoPath, string extractPath)
        {
            string driverLetter = string.Empty;
            try
            {

                if (!File.Exists(isoPath))
                {
                    MessageBoxForm.Show("ISO file is not available in the path " + isoPath);
                    writetrace("ISO file not found at " + isoPath);
                    return null;
                }
                // A missing destination only produces a message. Mounting still goes ahead.
                if (!Directory.Exists(extractPath))
                {
                    MessageBoxForm.Show("System cannot find the path " + extractPath);
                    writetrace("Extract path not found at " + extractPath);
                }
                string safeIsoPath = EscapePowerShellLiteral(isoPath);
                string safeExtractPath = EscapePowerShellLiteral(extractPath);
                // The script is passed inline to -Command inside double quotes. Its last line
                // writes the mounted volume's letter to standard output.
                var script = $@"
                $isoPath = '{safeIsoPath}'
                $destinationPath = '{safeExtractPath}'

                # Mount the ISO
                $mountResult = Mount-DiskImage -ImagePath $isoPath -PassThru
                $driveLetter = ($mountResult | Get-Volume).DriveLetter
                $driveLetter
                ";

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = $"-NoProfile -ExecutionPolicy Bypass -Command \"{script}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.Start();
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    
                    // Takes the first character of the output, so "H\r\n" gives "H". Empty output
                    // throws, which leaves the result empty, and DoWork then reports a mount
                    // problem.
                    driverLetter = output[0].ToString();
                    process.WaitForExit();
                    writetrace("ISOBuilder.ExtractISO Output: " + output);
                    writetrace("ISOBuilder.ExtractISO error: " + error);
                }
            }
            catch (Exception ex)
            {
                if (StopCopying == false)
                {
                    MessageBoxForm.Show("Script exception: " + ex.ToString());
                }
            }
            return driverLetter;
        }
        /// <summary>
        /// Opens the file browser and accepts only a file whose name matches the expected updated
        /// ISO name, ignoring case. Any other choice clears the path box.
        /// </summary>
        private void btnBrowseUpdatedISO_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog fileBrowse = new LocalFileBrowseDialog();
                fileBrowse.IsMultiSelect = false;
                fileBrowse.IncludeNetworkDrive = false;
                fileBrowse.ShowNetworkComputers = false;
                string _isoFilePath = string.Empty;
                fileBrowse.Caption = "Select the BriveDor360WinRE_Updated.iso file";
                hasValidIso = false;
                if (fileBrowse.ShowDialog() == DialogResult.OK)
                {
                    _isoFilePath = fileBrowse.FileName;
                    Logger.Log("Inside ISoBrowser and file name is :" + _isoFilePath, Logger.Severity.Info, true, 0);
                    if (Path.GetFileName(_isoFilePath).ToLower() != "BriveDor360WinRE_Updated.iso".ToLower())
                    {
                        MessageBoxForm.Show("Please select entire machine BriveDor360WinRE_Updated ISO");
                        txtUpdatedISO.Text = string.Empty;
                    }
                    else
                    {
                        hasValidIso = true;
                        // Doubled backslashes are reduced to single ones before the path is shown
                        // and later read by DownloadAndExtractISO.
                        txtUpdatedISO.Text = _isoFilePath.Replace(@"\\", @"\");
                    }
                }
                fileBrowse.Close();
                fileBrowse.Dispose();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Shows the path box and browse button only in updated-ISO mode. The flag copied here is
        /// what the click handler checks, while DownloadAndExtractISO reads the checkbox itself.
        /// </summary>
        private void chkUpdatedISO_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtUpdatedISO.Visible = btnBrowseUpdatedISO.Visible = chkUpdatedISO.Checked;
                IsoWithDrivers = chkUpdatedISO.Checked;
            }
            catch
            { }
        }

        /// <summary>
        /// Runs Get-DiskImage and Dismount-DiskImage for the ISO path in PowerShell. Its output is
        /// read and dropped, and only a failure to launch is logged.
        /// </summary>
        private void DismountIso(string isoPath)
        {
            try
            {
                writetrace("Entered into Dismount ISO");
                string safeIsoPath = EscapePowerShellLiteral(isoPath);
                var script = $@"
                                        $mountResult = Get-DiskImage -ImagePath '{safeIsoPath}'
                                        Dismount-DiskImage -ImagePath '{safeIsoPath}'";

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = "powershell.exe",
                    Arguments = $"-NoProfile -ExecutionPolicy Bypass -Command \"{script}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.Start();

                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();

                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                writetrace("Exception in dismounting iso: "+ex.ToString());
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {

                // Setting the flag first lets the download progress handler and the copy loop see
                // it. The error panel and unlocked inputs follow at once, before the worker has
                // actually stopped.
                StopCopying = true;
                ShowErrorScreen();
                EnableDisableControls(true);
                // Cancellation is requested only while the copy worker runs. During the download,
                // the flag alone leads the progress handler to cancel the WebClient.
                if (backgroundWorker.IsBusy && backgroundWorker.WorkerSupportsCancellation)
                {
                    lblProgressTitle.Text = "Copying Stopped";
                    MessageBoxForm.Show("Copying ISO file cancelled.");
                    backgroundWorker.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBoxForm.Show("Error: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Marshals to the UI thread, then replaces the other panels with the error panel.
        /// </summary>
        private void ShowErrorScreen()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            ShowErrorScreen();
                        }));
                }
                else
                {
                    pnlCreateUSB.Visible = pnlCompleted.Visible = false;
                    // The designer code places the error panel at x 599, beside the main panel, so
                    // it is moved to the origin before being shown.
                    pnlError.Location = new Point(0, 0);
                    pnlError.Visible = true;
                    pnlError.BringToFront();
                }
            }
            catch(Exception ex)
            {
                writetrace("Error in ISOBuilder.ShowErrorScreen: " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the fixed ISO download address with the shell's default handler, so the user can
        /// fetch the image manually.
        /// </summary>
        private void lblErrorMsg1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://downloads.rescuemedia.example/downloads/ISO/BriveDor360/BriveDor360WinRE.iso");
            }
            catch (Exception ex)
            {
                MessageBoxForm.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Locks or unlocks all inputs together. It is called from both the UI thread and worker
        /// threads, hence the Invoke check.
        /// </summary>
        private void EnableDisableControls(bool bEnable)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            EnableDisableControls(bEnable);
                        }));
                }
                else
                {
                    disksComboBox.Enabled = pictRefresh.Enabled = partitionStyleCombobox.Enabled = bEnable;
                    chkUpdatedISO.Enabled = btnBrowseUpdatedISO.Enabled = btnBack.Enabled = bEnable;
                    btnCreateBootableUSB.Enabled = bEnable;
                    // The progress strip is hidden only when unlocking. Locking leaves its
                    // visibility to StartDummyProgress.
                    if (bEnable)
                    {
                        pnlProgress.Visible = false;
                    }

                }
            }
            catch
            { }

        }

        /// <summary>
        /// Ends the looping animation, resets the bar to 0, and enables Stop once diskpart has
        /// finished.
        /// </summary>
        private void StopDummyProgress()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            StopDummyProgress();
                        }));
                }
                else
                {
                    nProgressVal = 0;
                    progressCreatingIso.Value = nProgressVal;
                    timer1.Stop();
                    timer1.Enabled = false;
                    btnStop.Enabled = true;

                    // The short pause, DoEvents and Invalidate let the change repaint right away
                    // when this runs on the UI thread.
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();

                    this.Invalidate();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Shows the progress strip and starts the looping animation.
        /// </summary>
        private void StartDummyProgress()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(
                        () =>
                        {
                            StartDummyProgress();
                        }));
                }
                else
                {
                    pnlProgress.Visible = true;
                    pnlProgress.BringToFront();
                    nProgressVal = 0;
                    timer1.Enabled = true;
                    timer1.Start();
                    // Stop stays disabled while diskpart runs, and StopDummyProgress re-enables
                    // it.
                    btnStop.Enabled = false;

                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();

                    this.Invalidate();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sets the bar to the counter and then advances it. The designer code leaves the timer's
        /// Interval at the Windows Forms default of 100 ms, so one sweep takes about ten seconds.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (progressCreatingIso.InvokeRequired)
                {
                    progressCreatingIso.Invoke(new MethodInvoker(
                       () =>
                       {
                           
                               progressCreatingIso.Value = nProgressVal++;
                         
                       }));
                }
                else
                {

                    progressCreatingIso.Value = nProgressVal++;
                }
                // Wraps after the increment, so once the value 99 is shown the counter goes from
                // 100 to 0 and the bar starts again.
                nProgressVal %= 100;
            }
            catch
            { }
        }
    }
}
