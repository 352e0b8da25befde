/*
 * Adds the drivers in a chosen folder to the boot image inside the selected ISO and writes a new
 * ISO next to it. The add-button click checks the inputs and starts a worker thread running
 * StartInjecting. That clears leftovers under %TEMP%\WINRETEMP, mounts the ISO, copies its files
 * out with robocopy and copies SOURCES into TempWIM. InjectDriversIntoImage then mounts BOOT.WIM
 * with the Windows image cmdlets, adds the drivers, saves, copies the image back and builds the
 * ISO. Worker and UI share the path fields, shellCommand and hasErrors, and every control update
 * from the worker goes through BeginInvoke. The stop button aborts the worker; each long step
 * catches ThreadAbortException to unmount and delete the temp folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IsoCreator.Forms;
using IDComponent;
using UserControls;


namespace IsoIntegrator
{
    public partial class IsoIntegratorForm : RoundEdgedForm
    {
        /// <summary>
        /// Volume label given to MainForm.CreateISO for the rebuilt ISO.
        /// </summary>
        private const string VOLUMENAME = "IDRIVEWINRE";
        
        /// <summary>
        /// Copied from the text boxes by the worker at the start of each run; the temp paths below
        /// are derived there too.
        /// </summary>
        string isoFilePath = string.Empty;
        string driversFolderPath = string.Empty;
        string WINRETEMPPATH = string.Empty;
        string WINRETEMPOSPATH = string.Empty;
        string WINRETEMPMountPATH = string.Empty;
        string WINRETEMPWIMPATH = string.Empty;
        /// <summary>
        /// The token taken from this source in the click handler is stored but not checked by any
        /// loop shown; stopping is done by Thread.Abort.
        /// </summary>
        public CancellationTokenSource tokenSource = new CancellationTokenSource();
        CancellationToken token;
        /// <summary>
        /// Parameter set for the next cmdlet, keyed by parameter name. ExecuteShellCommand replaces
        /// it with an empty dictionary after every call, so callers must add all parameters again
        /// before each cmdlet.
        /// </summary>
        Dictionary<string, string> shellCommand = new Dictionary<string, string>();
        /// <summary>
        /// Static and recreated on every run; only the runspace field is built from it.
        /// </summary>
        static RunspaceConfiguration config;
        /// <summary>
        /// Opened at the start of StartInjecting and disposed in its finally. ExecuteShellCommand
        /// opens its own runspace per call rather than using this one.
        /// </summary>
        Runspace runspace;
        string finalIsoPath = string.Empty;
        /// <summary>
        /// Drive letter of the mounted ISO; StartInjecting appends a colon, e.g. "E" becomes "E:".
        /// </summary>
        string mountedDrive = string.Empty;
        /// <summary>
        /// Set by the browse and add handlers; the three buttons are re-enabled from the browse
        /// handlers only when both this and hasValidIso are true.
        /// </summary>
        bool hasInfFile = false;
        bool hasValidIso = false;
        /// <summary>
        /// Cleared when a run starts and set by any failing or aborted step; the completion action
        /// shows the success message only while it is false.
        /// </summary>
        bool hasErrors = false;
        /// <summary>
        /// Created per click of the add button; btnStop_Click and button1_Click_1 abort it.
        /// </summary>
        Thread workerThread;
        /// <summary>
        /// Counter the timer writes into the progress bar, wrapping at 100.
        /// </summary>
        int nProgressVal = 0;

        /// <summary>
        /// Win32 message and hit-test code passed to SendMessage so a press on the client area is
        /// handled as a press on the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// user32 imports used only by IsoIntegratorForm_MouseDown to drag the window.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Designer code wires all handlers; no other setup happens here.
        /// </summary>
        public IsoIntegratorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry function for Injecting
        /// </summary>
        private void StartInjecting() // Background thread from btnAddDriverToIso_Click
        {
            // Runs on workerThread. Any exception or abort ends in hasErrors = true, and the
            // finally always cleans the temp folders and re-enables the buttons, even after the
            // early return on success.
            try
            {

                config = RunspaceConfiguration.Create();
                this.runspace = RunspaceFactory.CreateRunspace(config);
                runspace.Open();
                // Controls belong to the UI thread, so the text box values are read through
                // Invoke, which waits for the UI thread to return them.
                this.isoFilePath = (string)this.Invoke(new Func<string>(() => this.isotxtbox.Text));
                this.driversFolderPath = (string)this.Invoke(new Func<string>(() => this.driverstxtbox.Text));
                // This path is used later for creating ISO from the folder having contents of inject iso
                finalIsoPath = Directory.GetParent(this.isoFilePath).ToString().TrimEnd(new char[] { '\\' }) + "\\BriveDor360WinRE_Updated.iso";
                // Path.GetTempPath ends with a backslash, so this yields e.g.
                // C:\Users\x\AppData\Local\Temp\WINRETEMP; OS, Mount\ (with trailing slash) and
                // TempWIM live under it.
                this.WINRETEMPPATH = Path.GetTempPath() + "WINRETEMP";
                this.WINRETEMPOSPATH = WINRETEMPPATH + "\\OS";
                this.WINRETEMPMountPATH = WINRETEMPPATH + "\\Mount\\";
                this.WINRETEMPWIMPATH = WINRETEMPPATH + "\\TempWIM";

                // delete old temporary folder existing in WINRETEMP folder
                KillWimServ();

                // Clears anything left by an earlier run before any copying: Dismount-DiskImage on
                // the old BOOT.WIM path, then the Windows image dismount below. Failures here are
                // only logged.
                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                // Dismount-DiskImage does not release a mounted Windows image; this does.
                string member = string.Empty;
                shellCommand = new Dictionary<string, string>();
                shellCommand.Add("Path", WINRETEMPMountPATH);
                shellCommand.Add("Discard", "");
                ExecuteShellCommand("Dismount-WindowsImage", shellCommand, ref member);
                // Pause between the dismount and the deletions that follow.
                Thread.Sleep(500);

                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);

                // Subfolders are removed first, then the WINRETEMP root itself.
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);

                Thread.Sleep(100);

                this.mountedDrive = string.Empty;

                bool status = false;

                Logger.Log("isoFilePath : " + isoFilePath, Logger.Severity.Info);
                Logger.Log("driversFolderPath : " + driversFolderPath, Logger.Severity.Info);

                // Each stage label is posted to the UI thread; the timer keeps the bar moving
                // between stages.
                UpdateProgressLevel("Mounting Image...");

                //Mount the ISO and get Drive letter
                status = MountImageAndGetDriveName(isoFilePath, ref this.mountedDrive);
                // Logged before the colon is added below, so the log shows the bare letter.
                Logger.Log("After mounting drive letter is " + this.mountedDrive, Logger.Severity.Info);


                // Files are copied only if the mount step reported success.
                if (status)
                {
                    this.mountedDrive = this.mountedDrive + ":";

                    UpdateProgressLevel("Copying ISO...");
                    //Copy ISO content from Image
                    status = CopyIsoContentToTempPath(this.mountedDrive, this.WINRETEMPOSPATH);
                }

                // The ISO is dismounted whether or not mounting or copying worked.
                UpdateProgressLevel("Unmounting...");
                // Unmount ISO
                Unmount(isoFilePath);

                //We cannot inject to a mounted drive, so copying the install file present anywhere to %tmp%\winretemp\TempWIM
                UpdateProgressLevel("Copying ISO...");
                // Copies the whole SOURCES folder from the copied tree into TempWIM, so BOOT.WIM
                // is serviced from a writable copy. This runs even when status is false, and its
                // result is not assigned.
                CopyIsoContentToTempPath(this.WINRETEMPOSPATH + "\\SOURCES", this.WINRETEMPWIMPATH);

                // Injection runs only when mounting and copying both succeeded; otherwise the run
                // is flagged as failed at the end of the try.
                if (status)
                {
                    //Inject drivers
                    status = InjectDriversIntoImage(WINRETEMPPATH, this.driversFolderPath);
                    // OR-assignment keeps any error already flagged by an inner step, e.g. a
                    // caught abort inside a helper.
                    hasErrors |= !status;
                    // if this function is over means completed , return back now
                    return;
                }
                // Reached only when mounting or copying failed.
                hasErrors = true;
            }
            catch (ThreadAbortException)
            {
                // Abort from btnStop_Click; the runtime raises it again after this block, but the
                // finally still runs first.
                hasErrors = true;
                return;
            }
            catch (Exception)
            {
                hasErrors = true;
                return;
            }
            finally
            {
                // Runs after success, failure and abort alike. It repeats the startup cleanup,
                // disposes the runspace and posts the button re-enable to the UI thread.
                KillWimServ();

                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                // Waits one second after the dismount before the temp folders are deleted.
                Thread.Sleep(1000);

                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);
                runspace?.Dispose();
                EnableDisableButtons(true);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Kills the running wimserv process
        /// </summary>
        private void KillWimServ()
        {
            try
            {
                // Only the first process whose name contains "wimserv" is killed. It runs before
                // every cleanup so that process is ended before the temp folders are dismounted
                // and deleted.
                Process wimProcess = Process.GetProcesses(Environment.MachineName).FirstOrDefault(p => p.ProcessName.Contains("wimserv"));

                if (wimProcess != null)
                {
                    // Any failure, such as access denied or a process that already exited, is
                    // swallowed.
                    wimProcess.Kill();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Create Iso from the content copied from injected image
        /// </summary>
        /// <returns></returns>
        private bool CreateIsoFromInjectedImage()
        {
            // Always returns true; a failure only shows up as hasErrors being set.
            try
            {
                MainForm form = new MainForm();

                // Builds the ISO from the OS folder, which by now holds the saved BOOT.WIM, and
                // writes it to finalIsoPath next to the source ISO.
                form.CreateISO(this.WINRETEMPOSPATH, finalIsoPath, VOLUMENAME);
            }
            catch (ThreadAbortException)
            {
                hasErrors = true;
            }
            catch (Exception)
            {
                hasErrors = true;
            }

            return true;
        }
        /// <summary>
        /// Removes Read Only permission from injected boot.wim
        /// </summary>
        /// <param name="path"></param>
        private void RemoveReadOnlyAttribute(string path)
        {
            try
            {
                // Only the read-only bit is cleared; other attributes are written back unchanged.
                FileAttributes attributes = System.IO.File.GetAttributes(path);
                // Files robocopy copied from the mounted ISO can keep the ISO's read-only
                // attribute; this is cleared before the image is mounted and later saved.
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attributes = attributes & ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(path, attributes);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the injection goes on.
                Logger.Log("Error while change file read only permission :" + ex.Message, Logger.Severity.Info);
            }

        }

        /// <summary>
        /// Removes Read only permission on inject directory
        /// </summary>
        /// <param name="path"></param>
        private void RemoveReadOnlyAttributeDir(string path)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                // Clears only the read-only flag on the folder itself, not on its contents.
                dir.Attributes = dir.Attributes & ~FileAttributes.ReadOnly;
            }
            catch (Exception ex)
            {
                Logger.Log("Error while change Directory read only permission :" + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Injects driver into the image
        /// </summary>
        /// <param name="winreTempPath"></param>
        /// <param name="driversFolderPath"></param>
        /// <returns></returns>
        private bool InjectDriversIntoImage(string winreTempPath, string driversFolderPath)
        {
            // The initial value doubles as the property name that ExecuteShellCommand reads from
            // Get-WindowsImage output and as a sentinel meaning no index was found.
            var WimIndexMember = "ImageIndex";
            var bootImage_Wim = winreTempPath + @"\TempWIM\BOOT.WIM";
            // Mount folder for Mount-WindowsImage; it is emptied and recreated here before
            // mounting.
            var mountDir = WINRETEMPMountPATH;

            // To create the parameters of shell like Add-WindowsDriver -Path $mountDir -Driver $driversFolderPath -Recurse
            shellCommand = new Dictionary<string, string>();

            // A leftover mount folder is removed and recreated so the mount starts in an empty
            // directory.
            if (!Directory.Exists(mountDir))
                Directory.CreateDirectory(mountDir);
            else
            {
                //delete all files from mount folder present
                KillWimServ();
                DeleteFilesAndFoldersRecursively(mountDir);
                Thread.Sleep(100);
                Directory.CreateDirectory(mountDir);
            }

            // Clears read-only on the image, the mount folder and the folder the new ISO is
            // written to.
            RemoveReadOnlyAttribute(bootImage_Wim);
            RemoveReadOnlyAttributeDir(mountDir);
            RemoveReadOnlyAttributeDir(Directory.GetParent(this.isoFilePath).FullName);
            try
            {
                shellCommand.Add("ImagePath", bootImage_Wim);
                UpdateProgressLevel("Getting windows image...");

                // Get-WindowsImage returns one object per image in the WIM; WimIndexMember ends up
                // holding the ImageIndex of the last one. A WIM with indexes 1 and 2 gives "2".
                ExecuteShellCommand("Get-WindowsImage", shellCommand, ref WimIndexMember);
                // if non discarded imagepath has been detected , pass the wimindex 
                if (WimIndexMember != "ImageIndex")
                {
                    // ExecuteShellCommand reset the field after Get-WindowsImage, so these keys go
                    // into a fresh dictionary and do not clash with the earlier ImagePath.
                    shellCommand.Add("Path", mountDir);
                    shellCommand.Add("ImagePath", bootImage_Wim);
                    shellCommand.Add("Index", WimIndexMember);
                    // An empty member makes ExecuteShellCommand pipe the output through Out-String
                    // and log it instead of reading a property.
                    WimIndexMember = "";

                    try
                    {
                        UpdateProgressLevel("Mounting windows image...");

                        bool status = ExecuteShellCommand("Mount-WindowsImage", shellCommand, ref WimIndexMember);

                        // A failed mount is dismounted with Discard so no partial mount stays on
                        // mountDir.
                        if (!status)
                        {
                            shellCommand.Add("Path", mountDir);
                            shellCommand.Add("Discard", "");
                            UpdateProgressLevel("DisMounting windows image...");

                            ExecuteShellCommand("Dismount-WindowsImage", shellCommand, ref WimIndexMember);
                        }
                    }
                    catch (Exception)
                    {


                    }
                }

                // Parameters are rebuilt again because the previous call emptied the shared
                // dictionary.
                shellCommand.Add("Path", mountDir);
                shellCommand.Add("Driver", driversFolderPath);
                shellCommand.Add("Recurse", "");
                // Each stage label is posted to the UI thread before the cmdlet runs.
                UpdateProgressLevel("Adding Drivers...");
                // Recurse also picks up .inf files in subfolders, while the folder checks in the
                // UI look only at the top level. It also fails when the image was not mounted; the
                // image is then dismounted with Discard and no ISO is built.
                if (!ExecuteShellCommand("Add-WindowsDriver", shellCommand, ref WimIndexMember))
                {
                    shellCommand.Add("Path", mountDir);
                    shellCommand.Add("Discard", "");
                    ExecuteShellCommand("Dismount-WindowsImage", shellCommand, ref WimIndexMember);
                    return false;
                }

                //Unmount the WIM
                shellCommand.Add("Path", mountDir);
                // Save writes the added drivers into BOOT.WIM on dismount, unlike Discard on the
                // failure paths.
                shellCommand.Add("Save", "");
                UpdateProgressLevel("DisMounting windows image...");

                // If saving fails, the ISO is not built and the run is reported as failed.
                if (!ExecuteShellCommand("Dismount-WindowsImage", shellCommand, ref WimIndexMember))
                    return false;

                UpdateProgressLevel("Copying ISO...");

                //TempWIM has got Boot.wim which is injected and ready , copy it to source iso content folder for reinsertion
                CopyIsoContentToTempPath(this.WINRETEMPWIMPATH, this.WINRETEMPOSPATH + @"\SOURCES");

                // Stage label shown while the ISO is built from the OS folder.
                UpdateProgressLevel("Creating Drivers Injected ISO...");

                // Its return value is ignored; failures come back through hasErrors.
                CreateIsoFromInjectedImage();
                Action copDone = () =>
                {
                    StopProgress();
                };
                // Hides the progress panel on the UI thread as soon as the ISO is written; the
                // click handler's completion action calls StopProgress again afterwards.
                this.BeginInvoke(copDone);
            }
            catch (ThreadAbortException)
            {
                // The runtime raises the abort again after this block, so the final return true is
                // not reached on an abort.
                hasErrors = true;
            }
            catch (Exception)
            {
                // Any other failure during the cmdlet sequence returns false, which StartInjecting
                // turns into hasErrors.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recursively deletes the file and folders
        /// </summary>
        /// <param name="target_dir"></param>
        public void DeleteFilesAndFoldersRecursively(string target_dir)
        {
            try
            {
                // Quoted so paths with spaces reach rmdir as one argument.
                string path = "\"" + target_dir + "\"";
                // rmdir /s removes the whole tree and /q skips the prompt.
                string argument = "/C rmdir /s /q " + path;
                var processInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = argument,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                };

                // Reading standard output to its end waits until cmd exits. Only stdout is
                // redirected, so rmdir's message for a missing folder is neither logged nor
                // raised.
                var output = Process.Start(processInfo).StandardOutput;
                Logger.Log("Trying to delete files..", Logger.Severity.Info);
                while (!output.EndOfStream)
                {
                    Logger.Log(output.ReadLine(), Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only; callers never learn whether the folder was removed.
                Logger.Log($"Error in { this.GetType().Name}.DeleteFilesAndFoldersRecursively: " + ex.Message, Logger.Severity.Info);
            }

        }

        /// <summary>
        /// Execute powershell cmdlet
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        private bool ExecuteShellCommand(string command, Dictionary<string, string> parameters, ref string member)
        {
            // Stays true unless a non-abort exception occurs. Errors a cmdlet writes to its error
            // stream without throwing are not checked.
            bool status = true;
            PowerShell powerShell = PowerShell.Create();

            try
            {
                Logger.Log("Inside ExecuteShellCommand, executing " + command, Logger.Severity.Info);
                // Every call opens a runspace of its own, disposed in the finally below.
                Runspace runSpace = RunspaceFactory.CreateRunspace();
                runSpace.Open();
                powerShell.Runspace = runSpace;
                powerShell.AddCommand(command);
                foreach (var p in parameters)
                {
                    // An empty value marks a switch: {Path: dir, Discard: ""} becomes
                    // Dismount-WindowsImage -Path dir -Discard.
                    if (p.Value != "")
                    {
                        powerShell.AddParameter(p.Key, p.Value);
                        Logger.Log($"{p.Key} {p.Value}", Logger.Severity.Info);
                    }
                    else
                    {
                        powerShell.AddParameter(p.Key);
                        Logger.Log($"{p.Key}", Logger.Severity.Info);
                    }
                }

                // A non-empty member names an output property to return through the ref parameter.
                // If there is no output, member keeps the name it came in with.
                if (member != "")
                {
                    string key = member;
                    foreach (PSObject outputItem in powerShell.Invoke())
                    {
                        // Later outputs overwrite earlier ones, so the last object wins. If the
                        // property is missing, Members returns null and the call ends up in the
                        // failure branch.
                        member = outputItem.Members[key].Value.ToString();
                    }
                }
                else
                {
                    // Out-String turns the cmdlet output into text for the log.
                    powerShell.AddCommand("Out-String");
                    var results = powerShell.Invoke();
                    runSpace.Close();

                    foreach (PSObject PSOutput in results)
                    {
                        Logger.Log("Driver Injection log:\n" + PSOutput, Logger.Severity.Info);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Abort while a cmdlet runs: stop it, unmount BOOT.WIM, delete the temp folders
                // and post the add button's re-enable. status stays true, but the runtime raises
                // the abort again after this block.
                hasErrors = true;
                powerShell.Stop();

                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Thread.Sleep(500);
                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                Thread.Sleep(500);
                Logger.Log("Going to call unmount after opertion aborto ---force,ignore exception", Logger.Severity.Info);

                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);
                Thread.Sleep(500);
                Logger.Log("Going to enable button after opertion abort from ShellExecute ---force,ignore exception", Logger.Severity.Info);

                Action act = () =>
                {
                    this.btnAddDriverToIso.Enabled = true;
                };
                this.BeginInvoke(act);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any other exception stops the pipeline and makes the call return false.
                Logger.Log($"Exception occured in ExecuteShell for command:{command}" + "with : " + ex.Message, Logger.Severity.Info);
                powerShell.Stop();
                status = false;
            }
            finally
            {
                // Resets the shared parameter field after every call, including the calls from
                // btnStop_Click and StartInjecting, so parameters never carry over.
                this.shellCommand = new Dictionary<string, string>();
                powerShell.Runspace.Dispose();
                powerShell.Dispose();
            }

            return status;
        }

        /// <summary>
        /// Copies the iso content from one directory to another usng robocopy
        /// </summary>
        /// <param name="SourceDirectory"></param>
        /// <param name="TargetDirectory"></param>
        /// <returns></returns>
        private bool CopyIsoContentToTempPath(string SourceDirectory, string TargetDirectory)
        {
            // robocopy needs an existing target folder.
            if (!Directory.Exists(TargetDirectory))
            {
                Directory.CreateDirectory(TargetDirectory);
            }

            var processInfo = new ProcessStartInfo();
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;
            processInfo.FileName = "CMD.EXE";
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.RedirectStandardOutput = true;
            // Gives e.g. /C ROBOCOPY "E:" "...\WINRETEMP\OS" /e /MT:16. /e copies all subfolders
            // including empty ones, and /MT:16 uses 16 copy threads.
            processInfo.Arguments = string.Format("/C ROBOCOPY {0} {1} {2}", "\"" + SourceDirectory + "\"", "\"" + TargetDirectory + "\"", @" /e /MT:16");
            Logger.Log("Copying ISO to temp", Logger.Severity.Info);
            // The process starts outside the try, so a failure to start it goes to the caller.
            var pro = Process.Start(processInfo);

            try
            {

                // Logs each robocopy line and waits until robocopy ends. Success here means only
                // that the output was read to its end; robocopy's exit code is not checked.
                while (!pro.StandardOutput.EndOfStream)
                {
                    Logger.Log(pro.StandardOutput.ReadLine(), Logger.Severity.Info);
                }
            }
            catch (ThreadAbortException)
            {
                // Abort during the copy: kill robocopy, then run the same unmount and delete
                // cleanup as the other abort handlers.
                pro.Kill();
                pro.Close();
                KillWimServ();
                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);
                Thread.Sleep(500);
                Logger.Log("Going to enable button after opertion abort ---force,ignore exception", Logger.Severity.Info);

                EnableDisableButtons(true);
                hasErrors = true;

            }
            catch (Exception ex)
            {
                // Any other read failure kills robocopy and reports failure.
                pro.Kill();
                pro.Close();
                Logger.Log($"Exception occured in  {this.GetType().Name}.CopyIsoContentToTempPath:" + ex.Message, Logger.Severity.Info);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mounts image to a drive DriveLetter: method
        /// </summary>
        /// <param name="isoPath"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        private bool MountImageAndGetDriveName(string isoPath, ref string output)
        {
            // Set to true only after both pipelines ran without throwing.
            bool result = false;

            Logger.Log("Entered into MountImageAndGetDriveName", Logger.Severity.Info);
            try
            {
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {

                    // use "AddCommand" to add individual commands/cmdlets to the end of the execution pipeline.
                    PowerShell psMount = PowerShellInstance.AddCommand("Mount-DiskImage");
                    // Mounts the ISO at its path.
                    psMount.AddParameter("ImagePath", isoPath);
                    // AddCommand returns the same PowerShell instance, so psMount and
                    // PowerShellInstance are one object; the invoke below runs Mount-DiskImage |
                    // Out-String.
                    PowerShellInstance.AddCommand("Out-String");
                    // invoke execution on the pipeline (collecting output)
                    foreach (PSObject outputItem in psMount.Invoke())
                    {
                        Logger.Log("Mounting logs:\n" + outputItem.ToString(), Logger.Severity.Info);

                    }

                    // Clears the mount commands so the instance is not reused with them.
                    PowerShellInstance.Commands.Clear();

                    // A separate pipeline on the same instance's runspace queries the mounted
                    // image.
                    Pipeline pipeline = PowerShellInstance.Runspace.CreatePipeline();
                    //create a new runspace command 
                    Command Cmd = new Command("Get-DiskImage");
                    // Get-DiskImage finds the image by its path and Get-Volume maps it to its
                    // volume.
                    Cmd.Parameters.Add("ImagePath", isoPath);


                    //add the runspace command to the pipeline
                    pipeline.Commands.Add(Cmd);

                    // calling get-volume to get drive letter for mounted iso
                    pipeline.Commands.Add("Get-Volume");
                    // Holds the last drive letter seen; output is only changed when a volume comes
                    // back.
                    string outString = null;
                    //evoke the command again -- this time we get it back
                    foreach (PSObject volume in pipeline.Invoke())
                    {
                        // DriveLetter is a single letter such as "E"; StartInjecting adds the
                        // colon. With several volumes the last one wins.
                        outString = volume.Members["DriveLetter"].Value.ToString();
                        output = outString;

                    }

                    //clear the commands for the next run
                    pipeline.Commands.Clear();
                    // true whenever nothing threw, even if no volume was returned; output then
                    // keeps the value the caller passed in.
                    result = true;
                }
            }
            catch (ThreadAbortException)
            {
                // Abort during the mount: the same cleanup as in the other handlers, then the
                // buttons are posted back to enabled.
                Cursor.Current = Cursors.WaitCursor;
                KillWimServ();

                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);
                Thread.Sleep(500);
                Logger.Log("Going to enable button after opertion abort from MountImageFunc ---force,ignore exception", Logger.Severity.Info);

                EnableDisableButtons(true);
                Cursor.Current = Cursors.Default;
                hasErrors = true;

            }
            catch (Exception ex)
            {
                // Other failures return false, so StartInjecting skips the copy and the injection.
                Logger.Log("Exception occured in MountImageAndGetDriveName:" + ex.Message, Logger.Severity.Info);
                return false;
            }

            Logger.Log("Exited into MountImageAndGetDriveName", Logger.Severity.Info);
            return result;
        }

        /// <summary>
        /// Unmounts the drive
        /// </summary>
        /// <param name="isoPath"></param>
        private void Unmount(string isoPath)
        {
            // Used both for the ISO and for the TempWIM BOOT.WIM path. A failure, e.g. nothing
            // mounted at that path, is only logged.
            try
            {
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    PowerShellInstance.AddCommand("Dismount-DiskImage").AddParameter("ImagePath", isoPath);
                    PowerShellInstance.Invoke();
                    //clear the commands for the next run
                    PowerShellInstance.Commands.Clear();
                }
            }
            catch (ThreadAbortException)
            {
                // Only flags the error; the runtime raises the abort again after this block.
                hasErrors = true;
            }
            catch (Exception ex)
            {
                Logger.Log("Exception occured in IsoIntegratorForm.Unmount:" + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// run the power shell script
        /// </summary>
        /// <param name="strCommand"></param>
        /// <param name="strPipeCommand"></param>
        /// <param name="soutput"></param>
        private void RunScript(string strCommand, string strPipeCommand, ref string soutput)
        {
            // Runs strCommand, ignoring any error, then runs strPipeCommand with -Force and
            // ErrorAction SilentlyContinue. Its output is discarded and exceptions are logged.
            try
            {
                // Create the poershell runspace and configure the pipeline
                Runspace runSpace = RunspaceFactory.CreateRunspace(RunspaceConfiguration.Create());
                runSpace.Open();

                RunspaceInvoke invoker = new RunspaceInvoke(runSpace);
                try
                {
                    invoker.Invoke(strCommand);
                }
                catch (Exception)
                { }


                // Setup the pipeline where we set the parameters and execute it
                Pipeline pipeLine = runSpace.CreatePipeline();
                Command cmd = new Command(strPipeCommand);
                // Add Parameters to the cmdlet
                cmd.Parameters.Add("-Force", "");
                cmd.Parameters.Add("ErrorAction", "SilentlyContinue");

                pipeLine.Commands.Add(cmd);

                pipeLine.Commands.Add(cmd);

                // Execute the cmdlets 
                try
                {
                    foreach (PSObject temp in pipeLine.Invoke())
                    {
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception occured in IsoIntegratorForm.RunScript:" + ex.Message, Logger.Severity.Info);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Exception occured in IsoIntegratorForm.RunScript:" + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Lets the user drag the window from any point of the client area by handing the press to
        /// Windows as a title-bar press.
        /// </summary>
        private void IsoIntegratorForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            { }
        }

        /// <summary>
        /// After a Yes, Environment.Exit ends the whole process, including a running worker thread.
        /// </summary>
        private void pictClose_Click(object sender, EventArgs e)
        {
            try
            {
                var dialogResult = MessageBoxForm.Show("Are you sure you want to close?", MessageBoxFormButtons.YesNo);
                // Compares the result's text, so only a result that prints as "Yes" closes the
                // app.
                if (dialogResult.ToString() == "Yes")
                {
                    Application.ExitThread();
                    this.Close();
                    Environment.Exit(Environment.ExitCode);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Accepts only a file with the expected ISO name, compared case-insensitively; any other
        /// choice clears the box and shows a message.
        /// </summary>
        private void btnBrowseIsoFile_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog fileBrowse = new LocalFileBrowseDialog();
                string strfileName = string.Empty;
                fileBrowse.IsMultiSelect = false;
                fileBrowse.IncludeNetworkDrive = false;
                fileBrowse.ShowNetworkComputers = false;
                fileBrowse.Caption = "Select the BriveDor360WinRE.iso file";

                // Reset before the dialog, so a cancelled dialog leaves the ISO marked as not
                // valid.
                hasValidIso = false;
                if (fileBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    strfileName = fileBrowse.FileName;
                    Logger.Log("Inside ISoBrowser and file name is :" + strfileName, Logger.Severity.Info);

                    if (Path.GetFileName(strfileName).ToLower() != "BriveDor360WinRE.iso".ToLower())
                    {
                        ShowMessage("Please select entire machine BriveDor360WinRE iso");
                        this.isotxtbox.Clear();
                    }
                    else
                    {
                        hasValidIso = true;
                        // Collapses doubled backslashes in the chosen path, e.g. C:\\a\\b.iso
                        // becomes C:\a\b.iso.
                        this.isotxtbox.Text = strfileName.Replace("\\\\", "\\");
                    }
                }
                // The buttons are only re-enabled here when a valid ISO and a driver folder with
                // .inf files have both been chosen.
                if (hasValidIso && hasInfFile)
                    EnableDisableButtons(true);

                // Failures are swallowed, so the dialog is not closed if an earlier step threw.
                fileBrowse.Close();
                fileBrowse.Dispose();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Checks only the top level of the chosen folder for an .inf file; an empty or .inf-less
        /// folder clears the box and shows a message.
        /// </summary>
        private void btnBrowseDriverDir_Click(object sender, EventArgs e)
        {
            LocalFolderBrowseDialog folderBrowse = new LocalFolderBrowseDialog();
            try
            {
                string strfolderName = string.Empty;
                folderBrowse.IncludeNetworkDrive = false;
                folderBrowse.ShowNetworkComputers = false;
                hasInfFile = false;
                folderBrowse.Caption = "Select the drivers folder";
                if (folderBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    strfolderName = folderBrowse.SelectedFolder.Trim();
                    // Directory.GetFiles is not recursive, so an .inf file only in a subfolder is
                    // not found here.
                    foreach (var file in Directory.GetFiles(strfolderName))
                    {
                        if (file.ToLower().EndsWith(".inf"))
                        {
                            Logger.Log("Inside Driver Folder and file name is :" + file, Logger.Severity.Info);
                            hasInfFile = true;
                            break;
                        }
                    }

                    this.driverstxtbox.Text = strfolderName;

                    if (!hasInfFile)
                    {
                        this.driverstxtbox.Text = "";
                        this.driverstxtbox.Refresh();

                        ShowMessage("Failed to find .inf file in: " + strfolderName);

                    }
                }
                else
                    return;
                // A cancelled dialog returns before this, leaving hasInfFile false.
                if (hasValidIso && hasInfFile)
                    EnableDisableButtons(true);

                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                // Disposes the dialog on every path, including cancel and exceptions.
                if (folderBrowse != null)
                {
                    folderBrowse.Dispose();
                    folderBrowse = null;
                }
            }
        }

        /// <summary>
        /// Puts the chosen folder into the drivers box without any .inf check; network drives are
        /// allowed here.
        /// </summary>
        private void btnBrowseInjIsoDir_Click(object sender, EventArgs e)
        {
            LocalFolderBrowseDialog folderBrowse = new LocalFolderBrowseDialog();
            try
            {
                string strfolderName = string.Empty;
                folderBrowse.IncludeNetworkDrive = true;

                folderBrowse.Caption = "Select Injected ISO folder";

                if (folderBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    strfolderName = folderBrowse.SelectedFolder.Trim();

                }
                else
                    return;

                this.driverstxtbox.Text = strfolderName;
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                if (folderBrowse != null)
                {
                    folderBrowse.Dispose();
                    folderBrowse = null;
                }
            }
        }

        /// <summary>
        /// Safe to call from the worker because the change is posted to the UI thread. The reset to
        /// 0 only lasts until the next timer tick, which writes nProgressVal again.
        /// </summary>
        private void UpdateProgressLevel(string s)
        {
            try
            {
                Action act = () =>
                {
                    lblProgressTitle.Text = s;
                    progressCreatingIso.Value = 0;
                };
                this.BeginInvoke(act);
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in updateprogresslevel " + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Posted with BeginInvoke, so it returns before the buttons change; calls from the worker
        /// and the UI are applied in order on the UI thread.
        /// </summary>
        private void EnableDisableButtons(bool value)
        {
            try
            {
                Action act = () =>
                {
                    this.btnAddDriverToIso.Enabled = value;
                    this.btnBrowseIsoFile.Enabled = value;
                    this.btnBrowseDriverDir.Enabled = value;
                };
                this.BeginInvoke(act);
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in updateprogresslevel " + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// The message box is posted to the UI thread, so calls from the worker do not block it.
        /// </summary>
        private void ShowMessage(string msg)
        {
            try
            {
                Action act = () =>
                {
                    MessageBoxForm.Show(msg);
                };
                this.BeginInvoke(act);
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in ShowMessage " + ex.Message, Logger.Severity.Info);
            }
        }

        /// <summary>
        /// Validates the ISO name and the driver folder on the UI thread, then hands all the slow
        /// work to a new worker thread.
        /// </summary>
        private void btnAddDriverToIso_Click(object sender, EventArgs e)
        {

            try
            {
                // to check the execution time
                var watch = new System.Diagnostics.Stopwatch();
                watch.Start();


                //does not support generation of custom winre.
                if (Path.GetFileName(this.isotxtbox.Text.ToLower()) != "BriveDor360WinRE.iso".ToLower())
                {
                    ShowMessage("Please select entire machine BriveDor360WinRE iso");
                    return;
                }

                try
                {
                    // An invalid path string can throw here instead of returning false, so both
                    // cases show the same message.
                    if (!Directory.Exists(this.driverstxtbox.Text))
                    {
                        ShowMessage("Please select driver folder having .inf files");
                        return;
                    }
                }
                catch (Exception)
                {
                    ShowMessage("Please select driver folder having .inf files");
                    return;
                }

                this.hasInfFile = false;
                // Top-level .inf check again, so the folder typed in the box is checked too;
                // Add-WindowsDriver later searches subfolders as well.
                foreach (var dirfile in Directory.GetFiles(this.driverstxtbox.Text))
                {
                    if (dirfile.ToLower().EndsWith(".inf"))
                    {
                        this.hasInfFile = true;
                        break;
                    }
                }
                if (!this.hasInfFile)
                {
                    ShowMessage("Failed to find .inf file");
                    return;
                }

                // Cleared before the worker starts; every failing step sets it again.
                this.hasErrors = false;
                StartProgress();
                UpdateProgressLevel("Initializing data...");
                EnableDisableButtons(false);
                this.isoUpdate.Text = "";
                token = tokenSource.Token;

                // The worker runs StartInjecting, then posts the completion work to the UI thread.
                // An abort ends the thread inside StartInjecting, so the completion action is not
                // posted then.
                workerThread = new Thread(() =>
                {
                    StartInjecting();
                    Action act = () =>
                    {
                        watch.Stop();
                        Logger.Log($"Execution Time: {watch.ElapsedMilliseconds / 1000} secs", Logger.Severity.Info);

                        // Success message only when no step set hasErrors.
                        if (!hasErrors)
                            ShowMessage("Drivers Injected ISO at: " + finalIsoPath);

                        StopProgress();
                        EnableDisableButtons(true);

                        // These dismounts and sleeps run on the UI thread, so the window stops
                        // responding for about a second after each run.
                        Unmount(isoFilePath);
                        Thread.Sleep(500);
                        Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                        Thread.Sleep(500);
                    };
                    this.BeginInvoke(act);
                });
                workerThread.Start();
            }
            catch (Exception ex)
            {

            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens MainForm as a modal dialog.
                MainForm form = new MainForm();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Log("Exception in button1_Click " + ex.Message, Logger.Severity.Info);
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Aborting a thread that was never started throws, and that exception is
                // swallowed.
                workerThread.Abort();
            }
            catch (ThreadAbortException ex)
            {

            }
        }

        /// <summary>
        /// The designer sets no Interval, so the default 100 ms applies. The bar shows 0 through 99
        /// and wraps: at 99 the value is set to 99, then the counter becomes 100 % 100 = 0.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                progressCreatingIso.Value = nProgressVal++;
                nProgressVal %= 100;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Touches controls directly, so it must run on the UI thread; the worker reaches it
        /// through BeginInvoke.
        /// </summary>
        private void StopProgress()
        {
            try
            {
                nProgressVal = 0;
                EnableDisableButtons(true);
                progressCreatingIso.Value = nProgressVal;
                this.timer1.Stop();
                this.timer1.Enabled = false;
                this.pnlProgress.Visible = false;
                this.btnAddDriverToIso.Visible = true;
                btnAddDriverToIso.BringToFront();
                this.Height = 210;
                // DoEvents processes pending messages, such as the queued button and label
                // updates, before the form is redrawn.
                Thread.Sleep(100);
                Application.DoEvents();
                this.Invalidate();
            }
            catch
            {

            }
            finally
            {
                EnableDisableButtons(true);
            }
        }

        /// <summary>
        /// The progress panel sits over the area of the add button, so the button is hidden while
        /// the panel shows; the timer then starts moving the bar.
        /// </summary>
        private void StartProgress()
        {
            try
            {
                this.Height = 210;
                Thread.Sleep(100);
                Application.DoEvents();
                this.Invalidate();
                this.pnlProgress.Visible = true;
                this.pnlProgress.BringToFront();
                this.btnAddDriverToIso.Visible = false;
                nProgressVal = 0;
                this.timer1.Enabled = true;
                this.timer1.Start();
            }
            catch
            { }
        }

        /// <summary>
        /// btnStop sits in pnlProgress, which only StartProgress shows, so workerThread is normally
        /// set by the time it is clicked. The catch covers the null case.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            // Abort raises ThreadAbortException in the worker. Join then blocks the UI thread
            // until the worker's abort handlers and StartInjecting's finally, with their
            // half-second sleeps, have finished.
            try
            {
                StopProgress();
                workerThread.Abort();
                workerThread.Join();

                // Posted, so it shows after this handler returns.
                ShowMessage("ISO Creation Aborted!");
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Thread.Sleep(100);
                EnableDisableButtons(true);
            }
            catch
            {

            }
            finally
            {
                // Runs even if the abort or join threw. It repeats the unmount, dismount and
                // delete cleanup on the UI thread in case the worker did not finish it.
                Action act = () =>
                {
                    Cursor.Current = Cursors.WaitCursor;
                };
                this.BeginInvoke(act);

                Cursor.Current = Cursors.WaitCursor;

                Thread.Sleep(500);
                Unmount(isoFilePath);
                Thread.Sleep(500);

                KillWimServ();

                Unmount(WINRETEMPPATH + "\\TempWIM\\BOOT.WIM");
                Thread.Sleep(500);
                string memeber = string.Empty;
                // The worker may have left keys in shellCommand between cmdlets, so the dismount
                // starts from an empty one.
                shellCommand = new Dictionary<string, string>();
                try
                {
                    shellCommand.Add("Path", WINRETEMPMountPATH);
                    shellCommand.Add("Discard", "");
                }
                catch { }
                // Discard drops any changes in a still-mounted image; the call resets shellCommand
                // afterwards like every other call.
                ExecuteShellCommand("Dismount-WindowsImage", shellCommand, ref memeber);
                Logger.Log("Going to call unmount after opertion abort--force, ignore exception", Logger.Severity.Info);
                DeleteFilesAndFoldersRecursively(WINRETEMPWIMPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPOSPATH);
                Thread.Sleep(500);
                DeleteFilesAndFoldersRecursively(WINRETEMPPATH);
                Thread.Sleep(500);
                Logger.Log("Going to enable button after opertion abort--force, ignore exception", Logger.Severity.Info);
                EnableDisableButtons(true);
                // Posts the cursor reset so it runs after the wait cursor posted above.
                act = () =>
                {
                    Cursor.Current = Cursors.Default;
                };
                this.BeginInvoke(act);
            }
        }

        private void button1_Click_3(object sender, EventArgs e)
        {
            StartProgress();
        }

        /// <summary>
        /// Sets the same height that StartProgress and StopProgress use.
        /// </summary>
        private void IsoIntegratorForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Height = 210;
            }
            catch { }
        }

        private void driverstxtbox_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Opens the help page in the default handler; any failure to start it is ignored.
        /// </summary>
        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("https://www.brivedor.com/endpoint/machine-backup-faq#ecb-iw");
            }
            catch
            {

            }
        }
    }
}
