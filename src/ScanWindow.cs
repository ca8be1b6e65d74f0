using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace WebHistorian
{
    public partial class ScanWindow : Form
    {        
        /// <summary>
        /// The filename on disk that the scan settings are actually serialized to.
        /// </summary>
        public static string MWH_SCAN_SETTINGS_FILENAME = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\MANDIANT\Web Historian\MWHScanConf.xml";
        public static string MWH_DEFAULT_AGENT_PATH = String.Empty;
        public static string MWH_AUDIT_RESULTS_FOLDER = "Audits";
        public static string MWH_SCAN_TMP_LOCATION = "Temp";
        public static string MWH_DEFAULT_WORKING_DIRECTORY = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\MANDIANT\Web Historian";
        /// <summary>
        /// These defaults are fixed from the current directory when the type is first initialized,
        /// not when the defaults are applied. A later change of current directory does not move
        /// them.
        /// </summary>
        public static string MWH_DEFAULT_AGENT_LOG_FILE = System.IO.Directory.GetCurrentDirectory() + @"\MIRAgent.log";
        public static string MWH_DEFAULT_AGENT_CFG_FILE = System.IO.Directory.GetCurrentDirectory() + @"\MIRAgent.loglite.config.xml";

        public static string GetProgramFilesPath()
        {
            // An 8-byte pointer means a 64-bit process. PROCESSOR_ARCHITEW6432 is set only for a
            // 32-bit process on 64-bit Windows. In either case the 32-bit Program Files folder is
            // returned.
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            return System.Environment.GetEnvironmentVariable("ProgramFiles");
        }

        private Process agentProcess;
        public delegate void ScanFinishedNotificationDelegate();
        public ScanFinishedNotificationDelegate ScanFinished;
        private BackgroundWorker workerThread;
        public static string agentProcessStdout = String.Empty;
        private string oldConfigText = String.Empty;
        private int numPbarSteps;
        private int numCompleted;
        private bool ServiceMustBeRestarted;

        /// <summary>
        /// The current settings object.  It represents the current configuration.
        /// </summary>
        public MWHScanSettings scanSettings = new MWHScanSettings();

        /// <summary>
        /// The name of the XML job file generated from the current settings.
        /// It will be located in the working directory.
        /// </summary>
        private string scriptName = string.Empty;

        /// <summary>
        /// A delegate method with a signature of:  void delegate(string).
        /// It is using for object invocation on another thread.  For example,
        /// when you need to UPDATE THE GUI from another thread.
        /// </summary>
        public delegate void InvokeDelegate(string input);

        public ScanWindow()
        {
            InitializeComponent();
        }

        private void ScanWindow_Shown(object sender, EventArgs e)
        {
            // Defaults are written to disk only when no settings file exists. The form is then
            // always filled from the file, so the on-disk copy is the single source.
            if (!File.Exists(MWH_SCAN_SETTINGS_FILENAME))
            {
                SetDefaultScanSettings();
            }
            LoadXmlScanSettingsFromFile();
            ApplySettingsToForm();
            // The window opens on the Settings tab, index 1. Index 0 is the agent output tab.
            ScanWindowTabControl.SelectedIndex = 1;
        }

        /// <summary>
        /// Called when the user clicks the "Close" button.
        /// Just closes the the form.
        /// </summary>
        private void ProgressWindowCloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called when the user clicks "Start" or "Stop."
        /// If the user clicks "Start", save the current scan settings and kick off the agent process.
        /// If they click "Stop", kill the agent process.
        /// </summary>
        private void StopStartScanButton_Click(object sender, EventArgs e)
        {
            if (StopStartScanButton.Text == "Start")
            {
                // Start saves the form to disk, then reloads it and validates it. The scan
                // therefore runs from exactly what was persisted, and the scanSettings field is
                // replaced only by the reload.
                if (!SaveScanSettings())
                {
                    return;
                }
                if (!LoadXmlScanSettingsFromFile())
                {
                    MessageBox.Show("Failed to load scan settings from file.");
                    return;
                }
                string err = String.Empty;
                // This validates the reloaded copy. SaveScanSettings validated its own object, but
                // the file could still fail to deserialize to the same values.
                if (!ValidateScanSettings(scanSettings, ref err))
                {
                    MessageBox.Show("The settings file is corrupt:\r\n\r\n" + err + "\r\n\r\nA possibly remedy is to re-save your settings.");
                    return;
                }
                ProgressWindowLog.Text = "";
                numCompleted = 0;
                ScanWindowTabControl.SelectedIndex = 0;
                ViewScriptButton.Enabled = true;
                // The service is stopped before the agent runs. The flag is set only when this
                // window stopped the service itself, so a service that was already stopped is
                // never started afterwards.
                if (ServiceIsRunning())
                {
                    if (StopService()) // Don't allow agent to run while service is running.
                    {
                        ServiceMustBeRestarted = true; // Remember that we stopped the service so we can start it back up when we're done.
                    }
                }
                // ... Name the script
                scriptName = scanSettings.workingDirectory + @"\job-" + DateTime.UtcNow.ToString("yyyy-MM-dd-HH-mm-ss") + ".xml";
                // ... Create the job script
                CreateJobScript();
                // ... Wait a couple ms for file handle to close
                Thread.Sleep(200);
                // ... Update GUI
                pbar.Visible = true;
                pbar.Minimum = 0;
                numPbarSteps = scanSettings.operations.Length;
                // The bar is sized to the operation count because UpdateLog steps it once per
                // completed command. For example, the default settings give 4 operations, so
                // Maximum is 4 and Step is 1.
                pbar.Maximum = numPbarSteps; // Want a progress increment for every operation
                pbar.Step = 1; // Increment upon completion of each operation
                pbar.Value = 0; // Make sure we start at 0 progress
                StopStartScanButton.Text = "Stop";
                // Close stays disabled until RunWorkerCompleted or Stop re-enables it.
                ProgressWindowCloseButton.Enabled = false; // So user won't close window and quit while the agent is running
                ProgressBarLabel.Text = "Processing " + pbar.Maximum + " operations...";
                statusImage.Image = null;

                workerThread = new BackgroundWorker();
                workerThread.WorkerReportsProgress = false;
                workerThread.WorkerSupportsCancellation = true;
                workerThread.DoWork += new DoWorkEventHandler(WorkerThread_DoWork);
                workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerThread_RunWorkerCompleted);
                // Kick-off the agent process
                workerThread.RunWorkerAsync();

            }
            else
            {
                // CancelAsync only sets a flag. The loop in WorkerThread_DoWork kills the agent on
                // its next pass, and RunWorkerCompleted still fires afterwards.
                workerThread.CancelAsync();
                StopStartScanButton.Text = "Start";
                ProgressBarLabel.Text = "Scan ready.  Click 'Start' to begin";
                ProgressWindowCloseButton.Enabled = true;
            }
        }

        /// <summary>
        /// Just kicks-off a process to open the agent log in notepad.
        /// </summary>
        private void ViewAgentLogButton_Click(object sender, EventArgs e)
        {
            // Notepad is started and then waited on from the UI thread, so the window does not
            // respond until Notepad closes.
            if (File.Exists(scanSettings.agentLogPath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.Arguments = "\"" + scanSettings.agentLogPath + "\"";
                startInfo.FileName = "notepad";
                startInfo.UseShellExecute = true;
                startInfo.CreateNoWindow = true;
                Process simpleProcess = new Process();
                simpleProcess.StartInfo = startInfo;
                simpleProcess.Start();
                simpleProcess.WaitForExit();
                simpleProcess.Close();
            }
            else
            {
                MessageBox.Show("Agent log '" + scanSettings.agentLogPath + "' doesn't exist!");
            }
        }

        /// <summary>
        /// Just kicks-off a process to open the script in notepad.
        /// </summary>
        private void ViewScriptButton_Click(object sender, EventArgs e)
        {
            // scriptName is empty until the first Start, so before that this always shows the
            // error message.
            if (File.Exists(scriptName))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.Arguments = "\"" + scriptName + "\"";
                startInfo.FileName = "notepad";
                startInfo.UseShellExecute = true;
                startInfo.CreateNoWindow = true;
                Process simpleProcess = new Process();
                simpleProcess.StartInfo = startInfo;
                simpleProcess.Start();
                simpleProcess.WaitForExit();
                simpleProcess.Close();
            }
            else
            {
                MessageBox.Show("Script '" + scriptName + "' doesn't exist!");
            }
        }

        private void ScanWindowTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the worker runs, any tab change is reverted to the output tab, so settings
            // cannot be edited mid-scan. Setting the index again re-enters this handler once, but
            // it is already 0.
            if ((workerThread != null)
                && (workerThread.IsBusy))
            {
                ScanWindowTabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Prompts the user to select an executable, stores the selection in the appropriate GUI element.
        /// </summary>
        private void SettingsBrowseButton1_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.CheckFileExists = true;
            OpenFileDialog1.InitialDirectory = "%PROGRAMFILES%";
            OpenFileDialog1.Multiselect = false;
            OpenFileDialog1.Title = "Select the MIRAgent Executable...";
            OpenFileDialog1.Filter = "Executables|*.exe";
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SettingsAgentPath.Text = OpenFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Prompts the user to select a log file, stores the selection in the appropriate GUI element.
        /// </summary>
        private void SettingsBrowseButton2_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog2 = new OpenFileDialog();
            OpenFileDialog2.CheckFileExists = true;
            OpenFileDialog2.InitialDirectory = "%PROGRAMFILES%";
            OpenFileDialog2.Multiselect = false;
            OpenFileDialog2.Title = "Select the MIRAgent log file...";
            OpenFileDialog2.Filter = "Log files|*.log";
            if (OpenFileDialog2.ShowDialog() == DialogResult.OK)
            {
                SettingsAgentLogLocation.Text = OpenFileDialog2.FileName;
            }
        }

        /// <summary>
        /// Prompts the user to select a config file, stores the selection in the appropriate GUI element.
        /// </summary>
        private void SettingsBrowseButton3_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog3 = new OpenFileDialog();
            OpenFileDialog3.CheckFileExists = true;
            OpenFileDialog3.InitialDirectory = "%PROGRAMFILES%";
            OpenFileDialog3.Multiselect = false;
            OpenFileDialog3.Title = "Select the MIRAgent config file...";
            OpenFileDialog3.Filter = "Config files|*.config.xml";
            if (OpenFileDialog3.ShowDialog() == DialogResult.OK)
            {
                SettingsAgentConfigLocation.Text = OpenFileDialog3.FileName;
            }
        }

        /// <summary>
        /// Prompts the user to select a working folder, stores the selection in the appropriate GUI element.
        /// </summary>
        private void SettingsBrowseButton4_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                SettingsWorkingFolder.Text = FolderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Prompts the user to select a profile folder, stores the selection in the
        /// appropriate field.
        /// </summary>
        private void SettingsBrowseButton5_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                ProfilesFolder.Text = FolderBrowserDialog1.SelectedPath;
            }
        }
        /// <summary>
        /// Prompts the user to select a history file, stores the selection in the appropriate field.
        /// </summary>
        private void SettingsBrowseButton6_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.CheckFileExists = true;
            OpenFileDialog1.Multiselect = false;
            OpenFileDialog1.Title = "Select a history file...";
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                HistoryFile.Text = OpenFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Call-back that's fired when the "scan my system" radio button is checked or unchecked.
        /// Disables or enables appropriate GUI elements.
        /// </summary>
        private void ScanMyLocalSystem_CheckedChanged(object sender, EventArgs e)
        {
            ToggleRadioButtons(!ScanMyLocalSystem.Checked, !ScanMyLocalSystem.Checked, ScanMyLocalSystem.Checked);
        }

        /// <summary>
        /// Call-back that's fired when the "profile folder" radio button is checked or unchecked.
        /// Disables or enables appropriate GUI elements.
        /// </summary>
        private void ProfilesFolderRadio_CheckedChanged(object sender, EventArgs e)
        {
            ToggleRadioButtons(!ProfilesFolderRadio.Checked, ProfilesFolderRadio.Checked, !ProfilesFolderRadio.Checked);
        }

        /// <summary>
        /// Call-back that's fired when the "history file" radio button is checked or unchecked.
        /// Disables or enables appropriate GUI elements.
        /// </summary>
        private void HistoryFileRadio_CheckedChanged(object sender, EventArgs e)
        {
            ToggleRadioButtons(HistoryFileRadio.Checked, !HistoryFileRadio.Checked, !HistoryFileRadio.Checked);
        }

        /// <summary>
        /// Disables/enables appropriate GUI elements depending on the parameters.
        /// </summary>
        /// <param name="HistoryValue">Whether to enable the history file editbox.</param>
        /// <param name="ProfilesValue">Whether to enable the profile folder editbox.</param>
        /// <param name="ScanMySystemValue">Whether to enable the scan-my-system radiobutton.</param>
        private void ToggleRadioButtons(bool HistoryValue, bool ProfilesValue, bool ScanMySystemValue)
        {
            // The three radio handlers are detached because setting Checked below would otherwise
            // fire them recursively. They are reattached at the end, so any early return added
            // here would leave them detached.
            ScanMyLocalSystem.CheckedChanged -= new EventHandler(ScanMyLocalSystem_CheckedChanged);
            HistoryFileRadio.CheckedChanged -= new EventHandler(HistoryFileRadio_CheckedChanged);
            ProfilesFolderRadio.CheckedChanged -= new EventHandler(ProfilesFolderRadio_CheckedChanged);
            bool AllowBrowsers = false;

            // The branch is chosen from the radio buttons' current Checked state.
            if (ScanMyLocalSystem.Checked)
            {
                ProfilesFolder.Enabled = false;
                SettingsBrowseButton5.Enabled = false;
                SettingsBrowseButton6.Enabled = false;
                HistoryFileRadio.Checked = false;
                HistoryFile.Enabled = false;
                AllowBrowsers = true;
            }
            else if (ProfilesFolderRadio.Checked)
            {
                ProfilesFolder.Enabled = true;
                SettingsBrowseButton5.Enabled = true;
                SettingsBrowseButton6.Enabled = false;
                HistoryFileRadio.Checked = false;
                HistoryFile.Enabled = false;
                ScanMyLocalSystem.Checked = false;
                AllowBrowsers = true;
            }
            else
            {
                ProfilesFolderRadio.Checked = false;
                ProfilesFolder.Enabled = false;
                SettingsBrowseButton5.Enabled = false;
                SettingsBrowseButton6.Enabled = true;
                HistoryFile.Enabled = true;
                ScanMyLocalSystem.Checked = false;
                AllowBrowsers = false;
            }

            SettingsAuditIE.Enabled = AllowBrowsers;
            SettingsAuditFirefox.Enabled = AllowBrowsers;
            SettingsAuditChromeFrame.Enabled = AllowBrowsers;
            SettingsAuditChrome.Enabled = AllowBrowsers;
            SettingsAuditSafari.Enabled = AllowBrowsers;
            SettingsGetUrlHistory.Enabled = AllowBrowsers;
            SettingsGetCookieHistory.Enabled = AllowBrowsers;
            SettingsGetFileDownloadHistory.Enabled = AllowBrowsers;
            SettingsGetFormHistory.Enabled = AllowBrowsers;
            SettingsChromeThumbs.Enabled = AllowBrowsers;
            SettingsChromeIndexedContent.Enabled = AllowBrowsers;

            // Every browser and data box is re-checked on each toggle. ApplySettingsToForm
            // therefore sets the saved checkbox values after calling this method, not before.
            SettingsAuditChrome.Checked = true;
            SettingsAuditChromeFrame.Checked = true;
            SettingsAuditFirefox.Checked = true;
            SettingsAuditIE.Checked = true;
            SettingsAuditSafari.Checked = true;
            SettingsGetUrlHistory.Checked = true;
            SettingsGetCookieHistory.Checked = true;
            SettingsGetFileDownloadHistory.Checked = true;
            SettingsGetFormHistory.Checked = true;
            SettingsChromeThumbs.Checked = true;
            SettingsChromeIndexedContent.Checked = true;

            // System information is offered only for a local scan. For a folder or file it is
            // cleared, so it cannot be saved as an operation.
            if (ProfilesFolderRadio.Checked || HistoryFileRadio.Checked)
            {
                SettingsGetSystemInformation.Enabled = false;
                SettingsGetSystemInformation.Checked = false;
            }
            else
            {
                SettingsGetSystemInformation.Enabled = true;
            }

            ScanMyLocalSystem.CheckedChanged += new EventHandler(this.ScanMyLocalSystem_CheckedChanged);
            HistoryFileRadio.CheckedChanged += new EventHandler(this.HistoryFileRadio_CheckedChanged);
            ProfilesFolderRadio.CheckedChanged += new EventHandler(this.ProfilesFolderRadio_CheckedChanged);

        }

        /// <summary>
        /// Call-back for the "click here to use default settings" link.
        /// </summary>
        private void DefaultSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetDefaultScanSettings();
            LoadXmlScanSettingsFromFile();
            ApplySettingsToForm();
        }

        #region ------- [ SERVICE HELPER METHODS ] -------------

        /// <summary>
        /// Checks whether the IRAgent service is running.
        /// </summary>
        /// <returns>True if the service is running; false otherwise</returns>
        private bool ServiceIsRunning()
        {
            System.ServiceProcess.ServiceController service = new ServiceController();
            service.MachineName = ".";
            service.ServiceName = "intelligentresponseagent";
            try
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stops the IRAgent service.
        /// </summary>
        /// <returns>True if the service was successfully stopped; false otherwise</returns>
        private bool StopService()
        {
            System.ServiceProcess.ServiceController service = new ServiceController();
            service.MachineName = ".";
            service.ServiceName = "intelligentresponseagent";
            try
            {
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the IRAgent service.
        /// </summary>
        /// <returns>True if the service was successfully started; false otherwise</returns>
        private bool StartService()
        {
            System.ServiceProcess.ServiceController service = new ServiceController();
            service.MachineName = ".";
            service.ServiceName = "intelligentresponseagent";
            try
            {
                service.Start();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Creates the XML job script, serializes it to disk.
        /// The script is written to the path held in scriptName.
        /// </summary>
        public void CreateJobScript()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            sb.AppendLine(@"<script xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" chaining=""implicit"">");
            sb.AppendLine(@"<commands>");
            foreach (string op in scanSettings.operations)
            {
                sb.AppendLine(@"<command xsi:type=""ExecuteModuleCommand"">");
                // The operation name goes into the attribute unescaped. This relies on the
                // operations having passed ValidateScanSettings, whose allowed values contain no
                // XML metacharacters.
                sb.AppendLine(@"<module name=""" + op + @""" version=""1.3.22.0"" />");
                sb.AppendLine(@"<config xsi:type=""ParameterListModuleConfig"">");
                sb.AppendLine(@"<parameters>");
                sb.AppendLine(@"<param name=""Prevent Hibernation"">");
                sb.AppendLine(@"<value xsi:type=""xsd:boolean"">false</value>");
                sb.AppendLine(@"</param>");

                // Add wrapper in case we have a specific profiles folder.
                if(!String.IsNullOrEmpty(scanSettings.PathToHistoryFiles))
                {
                    sb.AppendLine(@"<param name=""PathToHistoryFiles"">");
                    // The user-supplied path is escaped because it can contain characters such as
                    // & or <, which would break the script XML.
                    sb.AppendLine(@"<value xsi:type=""xsd:string"">" + System.Security.SecurityElement.Escape(scanSettings.PathToHistoryFiles) + @"</value>");
                    sb.AppendLine(@"</param>");
                }

                
                // The system-information module receives no TargetBrowser parameters. Instead it
                // alone gets the Filter Behavior parameter further down.
                if (op != "w32system")
                {
                    foreach (string br in scanSettings.browsers)
                    {
                        sb.AppendLine(@"<param name=""TargetBrowser"">");
                        // Browser names are written unescaped. They come from the fixed list
                        // checked in ValidateScanSettings.
                        sb.AppendLine(@"<value xsi:type=""xsd:string"">" + br + @"</value>");
                        sb.AppendLine(@"</param>");
                    }
                }
                
                // The Chrome content and thumbnail flags apply only to the urlhistory command and
                // are ignored for other operations.
                if (scanSettings.getIndexedPageContent && op == "urlhistory")
                {
                    sb.AppendLine(@"<param name=""GetIndexedPageContent"">");
                    sb.AppendLine(@"<value xsi:type=""xsd:string"">True</value>");
                    sb.AppendLine(@"</param>");
                }
                if (scanSettings.getThumbnails && op == "urlhistory")
                {
                    sb.AppendLine(@"<param name=""GetThumbnails"">");
                    sb.AppendLine(@"<value xsi:type=""xsd:string"">True</value>");
                    sb.AppendLine(@"</param>");
                }
                
                if (op == "w32system")
                {
                    sb.AppendLine(@"<param name=""Filter Behavior"">");
                    sb.AppendLine(@"<value xsi:type=""xsd:string"">CompleteItem</value>");
                    sb.AppendLine(@"</param>");
                }

                sb.AppendLine(@"</parameters>");
                sb.AppendLine(@"</config>");
                sb.AppendLine(@"</command>");
            }


            sb.AppendLine(@"</commands>");
            sb.AppendLine(@"</script>");


            // The whole script is written at once, and the writer is closed before the agent is
            // started. StreamWriter overwrites an existing file of the same name.
            StreamWriter sw = new StreamWriter(scriptName);
            sw.WriteLine(sb.ToString());
            sw.Close();
        }

        /// <summary>
        /// Handles spawning and capturing output from the agent process, echoes it to the GUI.
        /// </summary>
        private void WorkerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            DisableColoredConsoleOutput();

            // Since the agent references relative paths from its own folder, we need to change to that folder before invoking the process.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = scanSettings.agentPath;
            // Both paths are wrapped in double quotes so that folders with spaces survive as
            // single arguments. With workingDirectory C:\WH and a script C:\WH\job-X.xml, the
            // arguments become: -allowmultiple -o "C:\WH" -script "C:\WH\job-X.xml" -encoding
            // none.
            startInfo.Arguments = " -allowmultiple -o \"" + scanSettings.workingDirectory + "\" -script \"" + scriptName + "\" -encoding none";
            // Shell execute must be off for stdout and stderr to be redirected into the callbacks
            // below.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            // The agent is started with its own folder as the working directory, because it
            // resolves relative paths from there.
            startInfo.WorkingDirectory = Path.GetDirectoryName(startInfo.FileName);
            startInfo.Verb = "runas"; // Run as Admin
            agentProcess = new Process();
            agentProcess.StartInfo = startInfo;
            // Both streams go to the same callback, so stderr lines are interleaved with stdout
            // lines in the log as they arrive.
            agentProcess.OutputDataReceived += new DataReceivedEventHandler(ProgramOutputCallback);
            agentProcess.ErrorDataReceived += new DataReceivedEventHandler(ProgramOutputCallback);

            try
            {
                agentProcess.Start();
                agentProcess.BeginOutputReadLine();
                agentProcess.BeginErrorReadLine();
            }
            catch (Exception exception)
            {
                string err = "Scan initialization failed:  " + exception.Message;
                if (exception.InnerException != null)
                {
                    err += "\n\n" + exception.InnerException.Message;
                }
                // This message box is shown from the worker thread. Returning here leaves e.Result
                // null, so the window then reports "Scan did not finish."
                MessageBox.Show(err);
                EnableColoredConsoleOutput();
                return;
            }

            bool cancelled = false;
            // This is a busy poll on the worker thread. Cancellation is noticed only here, by
            // checking CancellationPending on every pass, and the loop ends only when the agent
            // exits or Stop is clicked.
            while (!agentProcess.HasExited)
            {
                if (workerThread.CancellationPending)
                {
                    // Both async reads are cancelled before Kill, so the output callbacks stop
                    // feeding the log while the process is torn down.
                    agentProcess.CancelErrorRead();
                    agentProcess.CancelOutputRead();
                    agentProcess.Kill();
                    agentProcess.Close();
                    // On this path e.Result is never set; e.Cancel makes RunWorkerCompleted report
                    // the cancellation.
                    e.Cancel = true;
                    cancelled = true;
                    break;
                }
            }
            // ExitCode is read only when the process ended by itself. After Close the process
            // object can no longer report it.
            if (!cancelled)
            {
                // The exit code is boxed as an int. RunWorkerCompleted compares its string form
                // with "0" to pick the success or failure image.
                e.Result = agentProcess.ExitCode;
                agentProcess.Close();
            }

            EnableColoredConsoleOutput();
        }

        /// <summary>
        /// Handler that's fired when the agent process exits normally.
        /// Displays an error message if the agent process has failed.
        /// </summary>
        private void WorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                pbar.Value = 0;
                ProgressBarLabel.Text = "Scan canceled by user";
                // Image index 1 is the cancel icon and index 0 the accepted icon, following the
                // key order set in InitializeComponent.
                statusImage.Image = imageList1.Images[1];
            }
            else if (e.Error != null)
            {
                pbar.Value = 0;
                ProgressBarLabel.Text = "Error:  " + e.Error.Message;
                statusImage.Image = imageList1.Images[1];
            }
            else if (e.Result != null)
            {
                pbar.Value = 0;
                ProgressBarLabel.Text = "Scan finished with status code " + e.Result.ToString();
                if (e.Result.ToString() != "0")
                {
                    statusImage.Image = imageList1.Images[1];
                }
                else
                {
                    statusImage.Image = imageList1.Images[0];
                }
            }
            else
            {
                pbar.Value = 0;
                ProgressBarLabel.Text = "Scan did not finish.";
                statusImage.Image = imageList1.Images[1];
            }
            // ... Restart service if necessary
            if (ServiceMustBeRestarted)
            {
                StartService();
                ServiceMustBeRestarted = false;
            }
            ProgressWindowCloseButton.Enabled = true;
            StopStartScanButton.Text = "Start";
            // This delegate is invoked on every completion, whether the run succeeded, failed or
            // was cancelled. It must be assigned before a scan starts, or this line throws.
            ScanFinished();
        }

        /// <summary>
        /// Funciton that's called when the process echoes output to the console.
        /// This function in turn echoes it to the GUI so the user can see what's
        /// happening.
        /// </summary>
        /// <param name="sendingProcess">The agent process that produced the output.</param>
        /// <param name="outLine">The string that the agent process produced.</param>
        private void ProgramOutputCallback(Object sendingProcess, DataReceivedEventArgs outLine)
        {
            if (workerThread.IsBusy)
            {
                // This callback runs on a background thread, not the UI thread. The static buffer
                // accumulates across runs because nothing in this class clears it, and lines are
                // joined without separators.
                agentProcessStdout += outLine.Data;
                // ... Append to the GUI
                if (!String.IsNullOrEmpty(outLine.Data))
                {
                    // Controls may be touched only from the UI thread, so the line is marshalled
                    // with BeginInvoke. Empty and null lines, such as the one sent at end of
                    // stream, are not posted.
                    ProgressWindowLog.BeginInvoke(new InvokeDelegate(UpdateLog), new object[] { outLine.Data });
                }
            }
        }

        private void UpdateLog(string data)
        {
            ProgressWindowLog.Text += data + "\r\n";
            ProgressWindowLog.Refresh();

            // Progress advances by one step for each agent line that contains this marker. The
            // bar's Maximum equals the number of operations, so four operations move it to full
            // after four such lines. The count depends on the agent emitting the marker exactly
            // once per command.
            if (data.Contains("Saving command results to"))
            {
                pbar.PerformStep();
                numCompleted++;
                ProgressBarLabel.Text = "Operation " + numCompleted + " of " + numPbarSteps.ToString() + " completed";
            }

        }

        /// <summary>
        /// This method makes sure that you receive non-colored console data during execution of the agent process.
        /// It accomplishes this by looking in the agent's config file and replacing the near impossible-to-strip
        /// <ColoredConsoleAppender /> tag, and replacing it with the appropriate <ConsoleAppender />.
        /// </summary>
        private void DisableColoredConsoleOutput()
        {
            // ... Look in agent config to see which log appender it prefers
            if (File.Exists(this.scanSettings.agentConfigPath))
            {
                string configText = File.ReadAllText(this.scanSettings.agentConfigPath);
                // Keep the unmodified file contents first. EnableColoredConsoleOutput restores
                // them only when this field is non-empty, so a config file that was never read is
                // left untouched.
                this.oldConfigText = configText;
                // Every occurrence of the appender name in the config text is swapped, not only
                // the first one. The text from before the swap is already held in oldConfigText,
                // so EnableColoredConsoleOutput can write it back after the run.
                configText = configText.Replace("ColoredConsoleAppender", "ConsoleAppender");
                File.WriteAllText(this.scanSettings.agentConfigPath, configText);
            }
        }

        /// <summary>
        /// Restores the agent's configuration file to the previous value if it was modified.
        /// </summary>
        private void EnableColoredConsoleOutput()
        {
            // ... Look in agent config to see which log appender it prefers
            if ((File.Exists(this.scanSettings.agentConfigPath)) && (this.oldConfigText != String.Empty))
            {
                // This runs on the worker thread after the agent has exited or been killed, and
                // also on the failed-start path. Every exit from WorkerThread_DoWork should pass
                // through here so the agent config is returned to its original text.
                File.WriteAllText(this.scanSettings.agentConfigPath, this.oldConfigText);
            }
        }

        /// <summary>
        /// A serializable object that represents the current Web Historian configuration.
        /// </summary>
        [XmlRoot("MWHScanSettings", Namespace = "http://www.quarizo.com", IsNullable = false)]
        public class MWHScanSettings
        {
            [System.Xml.Serialization.XmlElement("AgentPath")]
            public string agentPath;
            [System.Xml.Serialization.XmlElement("AgentLogPath")]
            public string agentLogPath;
            [System.Xml.Serialization.XmlElement("AgentConfigPath")]
            public string agentConfigPath;
            [System.Xml.Serialization.XmlElement("WorkingDirectory")]
            public string workingDirectory;
            // If this is empty, it implies "scan-my-system".
            [System.Xml.Serialization.XmlElement("PathToHistoryFiles")]
            public string PathToHistoryFiles;
            [System.Xml.Serialization.XmlArray("Browsers")]
            public string[] browsers;
            [System.Xml.Serialization.XmlArray("Operations")]
            public string[] operations;
            [System.Xml.Serialization.XmlElement("GetThumbnails")]
            public bool getThumbnails;
            [System.Xml.Serialization.XmlElement("GetIndexedPageContent")]
            public bool getIndexedPageContent;
        }

        /// <summary>
        /// Creates a new set of default scan settings.
        /// </summary>
        private bool SetDefaultScanSettings()
        {
            // Hard-code the path to the agent
            MWH_DEFAULT_AGENT_PATH = System.IO.Directory.GetCurrentDirectory() + @"\MIRAgent_WH.exe";

            // Define a default scan
            MWHScanSettings scanSettings = new MWHScanSettings();
            scanSettings.agentPath = MWH_DEFAULT_AGENT_PATH;
            scanSettings.agentLogPath = MWH_DEFAULT_AGENT_LOG_FILE;
            scanSettings.agentConfigPath = MWH_DEFAULT_AGENT_CFG_FILE;
            scanSettings.workingDirectory = MWH_DEFAULT_WORKING_DIRECTORY;
            scanSettings.PathToHistoryFiles = String.Empty;
            ArrayList audits = new ArrayList();
            ArrayList operations = new ArrayList();
            audits.Add("Chrome");
            audits.Add("Chrome Frame");
            audits.Add("Firefox");
            audits.Add("Internet Explorer");
            operations.Add("urlhistory");
            operations.Add("cookiehistory");
            operations.Add("filedownloadhistory");
            operations.Add("formhistory");
            scanSettings.operations = (string[])operations.ToArray(typeof(string));
            scanSettings.browsers = (string[])audits.ToArray(typeof(string));
            scanSettings.getThumbnails = true;
            scanSettings.getIndexedPageContent = true;

            // Serialize it to disk
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MWHScanSettings));
                // Passing false makes the writer truncate any existing settings file, so stale
                // trailing XML never remains.
                TextWriter textWriter = new StreamWriter(MWH_SCAN_SETTINGS_FILENAME, false); // XmlFormatter will throw an exception if you pre-create the file.  So, we just make this TextWriter and overwrite it.
                serializer.Serialize(textWriter, scanSettings);
                textWriter.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Serialization error:  " + e.Message);
                return false;
            }
            // Results go into an Audits subfolder of the working directory. The folder is created
            // here only and is not checked again before a scan.
            if (!System.IO.Directory.Exists(scanSettings.workingDirectory + @"\" + MWH_AUDIT_RESULTS_FOLDER))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(scanSettings.workingDirectory + @"\" + MWH_AUDIT_RESULTS_FOLDER);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Failed to create audit folder directory '" + scanSettings.workingDirectory + @"\" + MWH_AUDIT_RESULTS_FOLDER + @"'" + "\n\n" + e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the XML scan settings from the defined file.  Stores it in scanSettings.
        /// </summary>
        private bool LoadXmlScanSettingsFromFile()
        {
            // Create the desearializer
            XmlSerializer deserializer;
            try
            {
                deserializer = new XmlSerializer(typeof(MWHScanSettings));
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to instantiate XML serializer from the given class." + "\n\n" + e.Message);
                return false;
            }

            // Create the file stream
            FileStream fs;
            try
            {
                fs = new FileStream(MWH_SCAN_SETTINGS_FILENAME, FileMode.Open);
            }
            catch (Exception e)
            {
                MessageBox.Show("File read error:  " + e.Message);
                return false;
            }

            // Deserialize the file and store the result
            try
            {
                scanSettings = (MWHScanSettings)deserializer.Deserialize(fs);
            }
            catch (Exception e)
            {
                // The stream is closed on the failure path too, so the settings file is not left
                // locked for the next save.
                fs.Close();
                MessageBox.Show("Deserialization error:  " + e.Message);
                return false;
            }
            fs.Close();
            return true;
        }

        /// <summary>
        /// Validates that the given settings object represents a workable configuration.
        /// </summary>
        /// <param name="settings">The settings object to validate.</param>
        /// <param name="err">A reference parameter that receives the error message, if any.</param>
        /// <returns>True if the settings object represents a workable configuration.</returns>
        public static bool ValidateScanSettings(MWHScanSettings settings, ref string err)
        {
            // Verify scan settings
            if (settings == null)
            {
                err = "Current settings object is not instantiated.";
                return false;
            }
            else if ((settings.agentPath == String.Empty)
                || (settings.agentConfigPath == String.Empty)
                || (settings.agentLogPath == String.Empty))
            {
                err = "One of agent path, config path, or log path was null.";
                return false;
            }
            else if ((!File.Exists(settings.agentPath)) || (!File.Exists(settings.agentConfigPath)))
            {
                err = "One of agent path or config path does not exist.";
                return false;
            }
            else if (!String.IsNullOrEmpty(settings.PathToHistoryFiles))
            {
                // A path with an extension that is not an existing folder is a history file.
                // ApplySettingsToForm uses the same rule, so a profile folder whose name contains
                // a dot stays a folder.
                if (Path.HasExtension(settings.PathToHistoryFiles) && !Directory.Exists(settings.PathToHistoryFiles))
                {
                    // ... Might be a history file
                    if (!File.Exists(settings.PathToHistoryFiles))
                    {
                        err = "The specified history file '" + settings.PathToHistoryFiles + "' does not exist.";
                        return false;
                    }
                }
                else
                {
                    // The profile-folder branch accepts either an existing file or an existing
                    // directory.
                    if (!File.Exists(settings.PathToHistoryFiles) && !Directory.Exists(settings.PathToHistoryFiles))
                    {
                        err = "The specified profile folder '" + settings.PathToHistoryFiles + "' does not exist.";
                        return false;
                    }
                }
            }
            if (!System.IO.Directory.Exists(settings.workingDirectory))
            {
                err = "Working directory does not exist.";
                return false;
            }
            else if (settings.browsers.Length == 0)
            {
                err = "No browsers were selected.";
                return false;
            }
            else if (settings.operations.Length == 0)
            {
                err = "No operations were selected.";
                return false;
            }
            foreach (string br in settings.browsers)
            {
                // Browser names are compared case-insensitively.
                if (br.ToLower() != "firefox"
                    && br.ToLower() != "internet explorer"
                    && br.ToLower() != "chrome"
                    && br.ToLower() != "chrome frame"
                    && br.ToLower() != "safari")
                {
                    err = "Invalid browser specified:  '" + br + "'";
                    return false;
                }
            }
            foreach (string op in settings.operations)
            {
                // Operation names are compared case-sensitively, although ApplySettingsToForm
                // lowercases them. "UrlHistory" is rejected here but would still tick its box when
                // settings are loaded.
                if (op != "urlhistory"
                    && op != "cookiehistory"
                    && op != "filedownloadhistory"
                    && op != "formhistory"
                    && op != "w32system")
                {
                    err = "Invalid operation specified:  '" + op + "'";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes data from the form and serializes it to disk.  Does NOT call LoadXmlScanSettingsFromFile().
        /// </summary>
        private bool SaveScanSettings()
        {
            // Only an empty history-file box is rejected here. An empty profile folder leaves
            // PathToHistoryFiles empty, which later reads as a local-system scan.
            if ((HistoryFileRadio.Checked) && (HistoryFile.Text == String.Empty))
            {
                MessageBox.Show("You must specify a history file.");
                return false;
            }
            // This local object shadows the scanSettings field. The field is not changed by
            // saving, only by the next LoadXmlScanSettingsFromFile.
            MWHScanSettings scanSettings = new MWHScanSettings();
            scanSettings.agentPath = SettingsAgentPath.Text;
            scanSettings.agentConfigPath = SettingsAgentConfigLocation.Text;
            scanSettings.agentLogPath = SettingsAgentLogLocation.Text;
            scanSettings.workingDirectory = SettingsWorkingFolder.Text;
            if (ProfilesFolderRadio.Checked)
            {
                scanSettings.PathToHistoryFiles = ProfilesFolder.Text;
            }
            else if (HistoryFileRadio.Checked)
            {
                scanSettings.PathToHistoryFiles = HistoryFile.Text;
            }
            ArrayList audits = new ArrayList();
            ArrayList operations = new ArrayList();
            if (SettingsAuditChrome.Checked)
            {
                audits.Add("Chrome");
            }
            if (SettingsAuditChromeFrame.Checked)
            {
                audits.Add("Chrome Frame");
            }
            if (SettingsAuditFirefox.Checked)
            {
                audits.Add("Firefox");
            }
            if (SettingsAuditIE.Checked)
            {
                audits.Add("Internet Explorer");
            }
            if (SettingsAuditSafari.Checked)
            {
                audits.Add("Safari");
            }
            scanSettings.browsers = (string[])(audits.ToArray(typeof(string)));
            if (SettingsGetUrlHistory.Checked)
            {
                operations.Add("urlhistory");
            }
            if (SettingsGetCookieHistory.Checked)
            {
                operations.Add("cookiehistory");
            }
            if (SettingsGetFileDownloadHistory.Checked)
            {
                operations.Add("filedownloadhistory");
            }
            if (SettingsGetFormHistory.Checked)
            {
                operations.Add("formhistory");
            }
            if (SettingsGetSystemInformation.Checked)
            {
                operations.Add("w32system");
            }
            scanSettings.operations = (string[])(operations.ToArray(typeof(string)));
            // Unchecked boxes leave these flags at their default of false.
            if (SettingsChromeThumbs.Checked)
            {
                scanSettings.getThumbnails = true;
            }
            if (SettingsChromeIndexedContent.Checked)
            {
                scanSettings.getIndexedPageContent = true;
            }
            // Verify scan settings
            string err = string.Empty;
            if (!ValidateScanSettings(scanSettings, ref err))
            {
                MessageBox.Show(err);
                return false;
            }

            // Serialize them to disk
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MWHScanSettings));
                TextWriter textWriter = new StreamWriter(MWH_SCAN_SETTINGS_FILENAME, false); // XmlFormatter will throw an exception if you pre-create the file.  So, we just make this TextWriter and overwrite it.
                serializer.Serialize(textWriter, scanSettings);
                textWriter.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Serialization error:  " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies scan settings to the form.  Most likely done after loading saved settings from disk.
        /// </summary>
        private void ApplySettingsToForm()
        {
            // File names and folders
            if (!String.IsNullOrEmpty(scanSettings.agentPath))
            {
                SettingsAgentPath.Text = scanSettings.agentPath;
            }
            if (!String.IsNullOrEmpty(scanSettings.agentConfigPath))
            {
                SettingsAgentConfigLocation.Text = scanSettings.agentConfigPath;
            }
            if (!String.IsNullOrEmpty(scanSettings.agentLogPath))
            {
                SettingsAgentLogLocation.Text = scanSettings.agentLogPath;
            }
            if (!String.IsNullOrEmpty(scanSettings.workingDirectory))
            {
                SettingsWorkingFolder.Text = scanSettings.workingDirectory;
            }

            // Based on whether the user has a specific history file or profile folder
            // defined in settings, check the appropriate radio button.
            if (!String.IsNullOrEmpty(scanSettings.PathToHistoryFiles))
            {
                // An extension on a path that is not an existing folder selects the history-file
                // radio button, otherwise the profile-folder radio button, mirroring the check in
                // ValidateScanSettings.
                if (Path.HasExtension(scanSettings.PathToHistoryFiles) && !Directory.Exists(scanSettings.PathToHistoryFiles))
                {
                    HistoryFileRadio.Checked = true;
                    ToggleRadioButtons(true, false, false);
                    HistoryFile.Text = scanSettings.PathToHistoryFiles;
                }
                else
                {
                    ProfilesFolderRadio.Checked = true;
                    ToggleRadioButtons(false, true, false);
                    ProfilesFolder.Text = scanSettings.PathToHistoryFiles;
                }
            }
            else
            {
                ScanMyLocalSystem.Checked = true;
                ToggleRadioButtons(false, false, true);
            }

            // Chrome options
            if (scanSettings.getIndexedPageContent)
            {
                SettingsChromeIndexedContent.Checked = true;
            }
            else
            {
                SettingsChromeIndexedContent.Checked = false;
            }
            if (scanSettings.getThumbnails)
            {
                SettingsChromeThumbs.Checked = true;
            }
            else
            {
                SettingsChromeThumbs.Checked = false;
            }

            // Browsers
            bool Firefox = false;
            bool InternetExplorer = false;
            bool Chrome = false;
            bool ChromeFrame = false;
            bool Safari = false;
            foreach (string browser in scanSettings.browsers)
            {
                if (browser.ToLower() == "firefox")
                {
                    Firefox = true;
                }
                else if (browser.ToLower() == "internet explorer")
                {
                    InternetExplorer = true;
                }
                else if (browser.ToLower() == "chrome")
                {
                    Chrome = true;
                }
                else if (browser.ToLower() == "chrome frame")
                {
                    ChromeFrame = true;
                }
                else if (browser.ToLower() == "safari")
                {
                    Safari = true;
                }
            }
            // Assigning every box, including to false, overrides the all-checked state that
            // ToggleRadioButtons just set.
            SettingsAuditFirefox.Checked = Firefox;
            SettingsAuditIE.Checked = InternetExplorer;
            SettingsAuditChrome.Checked = Chrome;
            SettingsAuditChromeFrame.Checked = ChromeFrame;
            SettingsAuditSafari.Checked = Safari;

            // Operations
            bool UrlHistory = false;
            bool CookieHistory = false;
            bool FileDownLoadHistory = false;
            bool FormHistory = false;
            bool getSystemInformation = false;

            foreach (string operation in scanSettings.operations)
            {
                if (operation.ToLower() == "urlhistory")
                {
                    UrlHistory = true;
                }
                else if (operation.ToLower() == "cookiehistory")
                {
                    CookieHistory = true;
                }
                else if (operation.ToLower() == "filedownloadhistory")
                {
                    FileDownLoadHistory = true;
                }
                else if (operation.ToLower() == "formhistory")
                {
                    FormHistory = true;
                }
                else if (operation.ToLower() == "w32system")
                {
                    getSystemInformation = true;
                }
            }

            SettingsGetUrlHistory.Checked = UrlHistory;
            SettingsGetCookieHistory.Checked = CookieHistory;
            SettingsGetFileDownloadHistory.Checked = FileDownLoadHistory;
            SettingsGetFormHistory.Checked = FormHistory;
            SettingsGetSystemInformation.Checked = getSystemInformation;

        }
    }
}
