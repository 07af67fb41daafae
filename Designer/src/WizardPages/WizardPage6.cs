/*
 * Checks the machine against minimum requirements, gets the SQL Server Express setup executable if
 * it is missing, runs setup silently and then reads its summary log to choose the next page.
 * PageShow drives the flow. It disables the wizard buttons and runs CheckMinimumRequirements on
 * the UI thread. On success it starts a BackgroundWorker whose DoWork launches setup and waits,
 * and the completion handler parses the log. The instance name and password come from the wizard's
 * internal parameters, and the parsed results go back there. Infrastructure and Wizard must be set
 * before PageShow, since every step uses them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Designer.Codebooks;
using System.Net;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.WizardPages {
    public partial class WizardPage6 : UserControl, IWizardPage {

        private const string SETUP_INSHOP_PAGE = @"http://downloads.example/podpora/ke-stazeni";
        private const string EXEC_STRING = "cmd.exe /wait /c \"{0}\"";
        private const string SQL_INSTALL_STRING = " /ACTION=Install /QS /FEATURES=SQLEngine,Conn /InstanceName=\"{0}\"   /SECURITYMODE=SQL /SQLSVCACCOUNT=\"NT AUTHORITY\\SYSTEM\" /SAPWD=\"{1}\" /IACCEPTSQLSERVERLICENSETERMS /BROWSERSVCSTARTUPTYPE=Automatic /HIDECONSOLE";
        private const string SQL_SETUP = "prereq\\sql\\SQLEXPR.EXE";
        private const string SQL_SETUP_X86 = "prereq\\sql\\SQLEXPR_x86_ENU.exe";
        private const string SQL_SETUP_X64 = "prereq\\sql\\SQLEXPR_x64_ENU.exe";
        /// <summary>
        /// Where the outcome of setup is read afterwards. ProgramW6432 expands to the 64-bit
        /// program files folder even from a 32-bit process; ProgramFiles is used on 32-bit systems.
        /// </summary>
        private const string SQL_RESULT_FILE_X64 = "%ProgramW6432%\\Microsoft SQL Server\\100\\Setup Bootstrap\\LOG\\Summary.txt";
        private const string SQL_RESULT_FILE_X32 = "%ProgramFiles%\\Microsoft SQL Server\\100\\Setup Bootstrap\\LOG\\Summary.txt";
        /// <summary>
        /// Line prefixes searched for in the summary log, and the text after a prefix is trimmed to
        /// give the value. The padding spaces inside the prefixes must match the log's column
        /// layout exactly, because matching uses StartsWith.
        /// </summary>
        private const string RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT = "Final result:";
        private const string RESULT_FILE_PARSE_PHRASE_LOGFILE_NAME = "Log File        :";
        private const string RESULT_FILE_PARSE_PHRASE_EXITCODE = "Exit code (Decimal):";
        private const string RESULT_FILE_PARSE_PHRASE_EXITMESSAGE = "Exit message:";
        private const string RESULT_FILE_PARSE_PHRASE_ERROR = "Error String    :";

        /// <summary>
        /// Header lines that mark where the parsed part of the log begins; the parsers ignore every
        /// line before them.
        /// </summary>
        private const string RESULT_PRODUCT = "Product         : Microsoft SQL Server 2008 Express Edition";
        private const string RESULT_OVERALL = "Overall summary";
        
        /// <summary>
        /// Assigned through Infrastructure; supplies localized strings, application paths and the
        /// wait form, so it must be set before PageShow.
        /// </summary>
        DesignerInfrastructure infrastructure = null;

        /// <summary>
        /// Host wizard used for button state, page switches and the shared internal parameters.
        /// </summary>
        Wizard wizard = null;

        public WizardPage6() {
            InitializeComponent();
        }

        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure {
            get {
                return infrastructure;
            }
            set {
                infrastructure = value;
            }
        }

        public Wizard Wizard {
            get {
                return wizard;
            }
            set {
                wizard = value;
            }
        }

        /// <summary>
        /// Runs each check in turn and returns false at the first failure, after showing a message;
        /// true lets installation proceed. The order is the IEVersion string, physical memory, CPU
        /// speed, free space on the first local user path, Windows Installer 4.5, and finally
        /// presence or download of the setup executable.
        /// </summary>
        private bool CheckMinimumRequirements() {
            try {
                // Sets a status text and pumps messages so the label repaints before the slow
                // system queries, because this method runs on the UI thread.
                lblInstalling.Text = infrastructure.LanguageManager.GetString(1716);
                Application.DoEvents();
                string[] parts = Quaretix.Utils.SystemInfo.IEVersion.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                // Every check sits inside this branch, so the checks apply only when IEVersion
                // splits into exactly four parts.
                if (parts.Length == 4) {
                    int major = int.Parse(parts[0]);
                    int minor = int.Parse(parts[1]);
                    int build = int.Parse(parts[2]);
                    int revision = int.Parse(parts[3]);


                    // Any major part above 6 is accepted outright; with major 6, each later part
                    // is compared against its own threshold in turn.
                    bool sqlIEVersionOk = false;
                    if (major > 6) sqlIEVersionOk = true;
                    else if (major == 6)
                        if (minor >= 0)
                            if (build >= 2800)
                                if (revision >= 1106)
                                    sqlIEVersionOk = true;

                    if (!sqlIEVersionOk) {
                        MessageBox.Show(infrastructure.LanguageManager.GetString(1711),
                          infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Physical memory below 192000 stops the check with no override.
                    if (Quaretix.Utils.SystemInfo.PhysicalMemory < 192000) {
                        MessageBox.Show(infrastructure.LanguageManager.GetString(1712),
                         infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    
                    string sVar = Quaretix.Utils.SystemInfo.CPU;
                    uint speed = Quaretix.Utils.SystemInfo.CPUSpeed;
                    
                    // CPU names that contain "intel" in any case face the lower bar of 500, and
                    // the user may override it with Yes, though No is the default button. Other
                    // CPUs need at least 1000, with no override.
                    if (sVar.ToLower().IndexOf("intel") > -1) {
                        if (speed < 500) {
                            DialogResult dRes = MessageBox.Show(infrastructure.LanguageManager.GetString(1713),
                               infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                               MessageBoxDefaultButton.Button2);
                            if (dRes == DialogResult.No)
                                return false;
                        }
                    } else {
                        if (speed < 1000) {
                            MessageBox.Show(infrastructure.LanguageManager.GetString(1714),
                              infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }


                    // Free space is measured for the first LocalUser path and must reach
                    // 629145600.
                    if (Quaretix.Utils.SystemInfo.FreeSpace(infrastructure.DesignerPaths.LocalUser[0]) < 629145600) {
                        MessageBox.Show(infrastructure.LanguageManager.GetString(1715),
                          infrastructure.LanguageManager.GetString(1710), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Without Windows Installer 4.5 the check always stops here. Yes only passes
                    // the OS-specific update location to Process.Start, and a failure to start it
                    // is ignored.
                    if (!IsWindowsInstaller45Installed()) {
                        string win32SetupString = GetInstallerFile();
                        if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(
                            infrastructure.LanguageManager.GetString(1710),
                            infrastructure.LanguageManager.GetString(4496),
                            MessageBoxButtons.YesNo) == DialogResult.Yes) {
                                Process p = new Process();
                                try {
                                    p.StartInfo.FileName = win32SetupString;
                                    p.Start();
                                } catch (Exception) {
                                }
                            }
                        return false;
                    }

                    // Setup is expected under the application root, with one file per OS bitness;
                    // the download address reuses the same file name, so each local file maps to a
                    // matching server file.
                    string sSetupLocation = infrastructure.DesignerPaths.ApplicationRoot;
                    if (CSCheckOSBitness.Is64BitOperatingSystem())
                        sSetupLocation = Path.Combine(sSetupLocation, SQL_SETUP_X64);
                    else
                        sSetupLocation = Path.Combine(sSetupLocation, SQL_SETUP_X86);

                    string sSetupURL = @"http://downloads.example/update/sql/" + Path.GetFileName(sSetupLocation);
                    
                    // A missing setup file is downloaded to the expected path, and the download
                    // result becomes the check result. Exceptions thrown while opening the request
                    // land in the empty catch and give false. An existing file goes straight to
                    // return true.
                    if (!File.Exists(sSetupLocation)) {
                        try {
                            return DownloadFile(sSetupURL, sSetupLocation);
                        } catch (Exception) {
                        }
                        return false;
                    }
                }
            }
            catch (UnauthorizedAccessException) {
                // Access was denied somewhere above. A non-admin user is offered an elevated
                // restart, and the current UI thread exits when that restart starts; every
                // non-admin path returns false. An admin is asked whether to go on, and Yes falls
                // through to return true.
                if (!OSSecurity.IsAdmin()) {
                    DialogResult dRes = MessageBox.Show(infrastructure.LanguageManager.GetString(3566),
                        infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dRes == DialogResult.Yes) {
                        if (OSSecurity.RestartElevated()) {
                            Application.ExitThread();
                            return false;
                        } else
                            return false;
                    } else
                        return false;
                } else {
                    DialogResult dResult = MessageBox.Show(infrastructure.LanguageManager.GetString(3567),
                        infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dResult == DialogResult.No)
                        return false;
                }
            }
            catch (Exception ex) {
                // Any other exception is logged through ProtocolSender together with the
                // infrastructure.
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }

            return true;
        }

        #region IWizardPage Members

        /// <summary>
        /// Called each time the wizard shows this page; firstShow is not read. All buttons stay
        /// disabled, so the page is left only through its own ShowPage calls.
        /// </summary>
        public void PageShow(bool firstShow) {
            wizard.UpdateWizardButtons(false, false, false);

            // Failed checks send the wizard back to page 2.
            if (!CheckMinimumRequirements()) {
                wizard.ShowPage(2);
                return;
            }

            lblInstalling.Text = infrastructure.LanguageManager.GetString(1699);
            // Setup runs on a worker thread so the marquee bar keeps moving. The worker is created
            // on the UI thread, so its completion event is raised there, and the handler can touch
            // controls and switch pages directly.
            BackgroundWorker work = new BackgroundWorker();
            work.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            work.DoWork += new DoWorkEventHandler(worker_DoWork);
            work.RunWorkerAsync();
        }

        /// <summary>
        /// Starts setup with the escaped instance name and password and blocks the worker thread
        /// until the process exits. The exit code is not read here; the outcome comes from the
        /// summary log.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e) {
            ProcessStartInfo si = new ProcessStartInfo();
            si.FileName = GetSetupFile();
            si.Arguments = GetSetupArguments();

            Process p = Process.Start(si);
            p.WaitForExit();
        }


        /// <summary>
        /// The result is judged only from the summary log, whatever happened in DoWork.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            
                CheckInstallationResult2008R2();
        }

        /// <summary>
        /// Parses the summary log. Reading begins after the first line that starts with "Overall
        /// summary" and stops once final result, exit code and exit message are all found, or the
        /// file ends. Lines are trimmed before matching, so indented entries still match. Example:
        /// "Exit code (Decimal):      0" gives exitCode 0 and the success path.
        /// </summary>
        private void CheckInstallationResult2008R2() {

            string InstallResultFile = string.Empty;

            if (CSCheckOSBitness.Is64BitOperatingSystem()) {
                InstallResultFile = System.Environment.ExpandEnvironmentVariables(SQL_RESULT_FILE_X64);
            } else {
                InstallResultFile = System.Environment.ExpandEnvironmentVariables(SQL_RESULT_FILE_X32);
            }
            string result = string.Empty;
            bool resultLoaded = false;
            // Starts at -1 so that a missing file, a missing line or an unparseable value all lead
            // to the failure branch.
            decimal exitCode = -1;
            bool exitCodeLoaded = false;
            string exitMessage = string.Empty;
            bool exitMessageLoaded = false;

            bool saveLines = true;

            if (File.Exists(InstallResultFile)) {
                string sLine = string.Empty;

                using (StreamReader sr = new StreamReader(InstallResultFile)) {
                    while (!sr.EndOfStream && !(resultLoaded && exitCodeLoaded && exitMessageLoaded)) {
                        sLine = sr.ReadLine().Trim();
                        if (sLine.StartsWith(RESULT_OVERALL)) {
                            saveLines = false;
                        } else if (!saveLines) {
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT)) {
                                result = sLine.Substring(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT.Length).Trim();
                                resultLoaded = true;
                            }
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_EXITCODE)) {
                                string val = sLine.Substring(RESULT_FILE_PARSE_PHRASE_EXITCODE.Length).Trim();
                                // TryParse leaves 0 on failure, so the value is reset to -1;
                                // otherwise an unreadable code would count as success.
                                if (!decimal.TryParse(val, out exitCode)) {
                                    exitCode = -1;
                                }
                                exitCodeLoaded = true;
                            }
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_EXITMESSAGE)) {
                                exitMessage = sLine.Substring(RESULT_FILE_PARSE_PHRASE_EXITMESSAGE.Length).Trim();
                                exitMessageLoaded = true;
                            }

                        }
                    }
                }


            }
            
            // The raw result and message are stored on both paths; they are empty strings when the
            // log lacked them.
            wizard.AddToInternalParameters("InstallResult", result);
            wizard.AddToInternalParameters("InstallMessage", exitMessage);

            // Only an exit code of exactly 0 counts as success, and the values for page 8 are
            // stored before that page is shown.
            if (exitCode == 0) {
                wizard.AddToInternalParameters("OkayIndex", 8);
                wizard.AddToInternalParameters("ReturnIndex", 2);
                wizard.AddToInternalParameters("Attempts", 20);
                wizard.AddToInternalParameters("StatusMessage", infrastructure.LanguageManager.GetString(1708));
                wizard.ShowPage(8);
            }
            //instalace nedopadla na chybu
            else {
                string errorMsg = String.Empty;
                // Without an exit message, the fallback text names the expanded summary log path.
                // Either text is formatted into localized string 1701 and shown before the wizard
                // returns to page 2.
                if (String.IsNullOrEmpty(exitMessage)) {
                    errorMsg = "SQL Server Setup failed. For more information, review the Setup log file in " + InstallResultFile + ".";
                } else {
                    errorMsg = exitMessage;
                }
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1700), string.Format(infrastructure.LanguageManager.GetString(1701), errorMsg), MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);                
                wizard.ShowPage(2);
            }
        }

        /// <summary>
        /// Picks the Windows Installer update location for the running OS. Version 6 and up gets a
        /// package matching bitness, 5.x with a minor part of at least 2 gets a second pair, and
        /// anything else gets a single 32-bit package. Example: 5.1 reaches the last branch and 5.2
        /// the middle one.
        /// </summary>
        public string GetInstallerFile() {
            string InstallerFile = string.Empty;

            if (System.Environment.OSVersion.Version.Major >= 6)
                InstallerFile = (CSCheckOSBitness.Is64BitOperatingSystem()) ? "http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/Windows6.0-KB942288-v2-x64.msu" : "http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/Windows6.0-KB942288-v2-x86.msu";
            else if (System.Environment.OSVersion.Version.Major >= 5 && System.Environment.OSVersion.Version.Minor >= 2)
                InstallerFile = (CSCheckOSBitness.Is64BitOperatingSystem()) ? "http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsServer2003-KB942288-v4-x64.exe" : "http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsServer2003-KB942288-v4-x86.exe";
            else
                InstallerFile = @"http://download.microsoft.com/download/2/6/1/261fca42-22c0-4f91-9451-0e0f2e08356d/WindowsXP-KB942288-v3-x86.exe";

            return InstallerFile;
        }

        /// <summary>
        /// Reads the file version of msi.dll in the system directory. A major part above 4, or 4
        /// with a minor part of 5 or more, counts as installed, so 4.5 and 5.0 pass and 4.0 fails.
        /// A missing file gives false, and other errors from GetVersionInfo propagate.
        /// </summary>
        public bool IsWindowsInstaller45Installed() {
            string systemPath = Path.Combine(System.Environment.SystemDirectory, "msi.dll");
            FileVersionInfo msiVersion;
            try {
                msiVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(systemPath);
            } catch (FileNotFoundException) {
                return false;
            }
            if (msiVersion.FileMajorPart > 4)
                return true;
            else if (msiVersion.FileMajorPart == 4)
                if (msiVersion.FileMinorPart >= 5)
                    return true;

            return false;
        }

        /// <summary>
        /// Alternative log parser. It starts after the line beginning with the Express product
        /// header and matches untrimmed lines. It reads the final result, log file and error
        /// string, and treats a case-insensitive "successful" result as success. It then writes the
        /// same wizard parameters and switches to the same pages as CheckInstallationResult2008R2.
        /// </summary>
        private void CheckInstallationResult() {
            string InstallResultFile = string.Empty;

            if (CSCheckOSBitness.Is64BitOperatingSystem()) {
                InstallResultFile = System.Environment.ExpandEnvironmentVariables(SQL_RESULT_FILE_X64);
            } else {
                InstallResultFile = System.Environment.ExpandEnvironmentVariables(SQL_RESULT_FILE_X32);
            }
            string result = string.Empty;
            bool resultLoaded = false;
            string logFile = string.Empty;
            bool logFileLoaded = false;
            string error = string.Empty;
            bool errorLoaded = false;
            bool saveLines = true;

            if (File.Exists(InstallResultFile)) {
                string sLine = string.Empty;
                using (StreamReader sr = new StreamReader(InstallResultFile)) {
                    while (!sr.EndOfStream && !(logFileLoaded && resultLoaded && errorLoaded)) {
                        sLine = sr.ReadLine();
                        if (sLine.StartsWith(RESULT_PRODUCT)) {
                            saveLines = false;
                        } else if (!saveLines) {
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT)) {
                                result = sLine.Substring(RESULT_FILE_PARSE_PHRASE_INSTALL_RESULT.Length).Trim();
                                resultLoaded = true;
                            }
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_LOGFILE_NAME)) {
                                logFile = sLine.Substring(RESULT_FILE_PARSE_PHRASE_LOGFILE_NAME.Length).Trim();
                                logFileLoaded = true;
                            }
                            if (sLine.StartsWith(RESULT_FILE_PARSE_PHRASE_ERROR)) {
                                error = sLine.Substring(RESULT_FILE_PARSE_PHRASE_ERROR.Length).Trim();
                                errorLoaded = true;
                            }
                        }
                    }
                }


            }
            
            wizard.AddToInternalParameters("InstallResult", result);
            wizard.AddToInternalParameters("InstallMessage", error);

            // Case is ignored, so "SUCCESSFUL" after trimming matches as well.
            if (String.Compare(result, "successful", true) == 0) {
                wizard.AddToInternalParameters("OkayIndex", 8);
                wizard.AddToInternalParameters("ReturnIndex", 2);
                wizard.AddToInternalParameters("Attempts", 20);
                wizard.AddToInternalParameters("StatusMessage", infrastructure.LanguageManager.GetString(1708));
                wizard.ShowPage(8);
            }
            //instalace nedopadla na chybu
            else {
                string errorMsg = String.Empty;
                if (String.IsNullOrEmpty(error)) {
                    errorMsg = "SQL Server Setup failed. For more information, review the Setup log file in " + InstallResultFile + ".";
                } else {
                    errorMsg = error;
                }
                Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1700), String.Format(infrastructure.LanguageManager.GetString(1701), errorMsg), MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);
                wizard.ShowPage(2);
            }

        }

        /// <summary>
        /// Resets the label to localized string 1699, the same text PageShow sets before setup
        /// starts.
        /// </summary>
        public void UpdateGUI() {
            lblInstalling.Text = infrastructure.LanguageManager.GetString(1699);
        }

        /// <summary>
        /// Always returns -1, whatever the argument; this page moves on only through its own
        /// ShowPage calls.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed) {
            return -1;
        }

#endregion

        /// <summary>
        /// Uses the same bitness rule as CheckMinimumRequirements, so the file found or downloaded
        /// there is the one launched.
        /// </summary>
        private string GetSetupFile() {
            string execFile = string.Empty;
            if (CSCheckOSBitness.Is64BitOperatingSystem())
                execFile = SQL_SETUP_X64;
            else
                execFile = SQL_SETUP_X86;

            return Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, execFile);
        }

        /// <summary>
        /// Both values are escaped for the quoted slots in SQL_INSTALL_STRING; Convert.ToString
        /// turns a missing parameter into an empty value.
        /// </summary>
        private string GetSetupArguments() {
            return string.Format(SQL_INSTALL_STRING, EscapeArgument(wizard.GetInternalParameter("InstanceName")), EscapeArgument(wizard.GetInternalParameter("PWD")));
        }

        /// <summary>
        /// Escapes text for use inside double quotes on a command line. Backslashes are counted and
        /// held back, then written once each before an ordinary character, doubled plus one before
        /// a quote, and doubled at the end so the closing quote stays a delimiter. Example: a\"b
        /// becomes a\\\"b, and C:\dir\ becomes C:\dir\\. Null or empty input gives an empty string.
        /// </summary>
        private static string EscapeArgument(object value) {
            string text = Convert.ToString(value);
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            int slashes = 0;
            foreach (char ch in text) {
                if (ch == '\\') {
                    slashes++;
                    continue;
                }
                if (ch == '"')
                    sb.Append('\\', slashes * 2 + 1);
                else
                    sb.Append('\\', slashes);
                sb.Append(ch);
                slashes = 0;
            }
            sb.Append('\\', slashes * 2);
            return sb.ToString();
        }

        /// <summary>
        /// Chunk size in bytes for copying the download to disk.
        /// </summary>
        private static readonly int DEF_PACKET_LENGTH = 2048;

        /// <summary>
        /// Streams url to outFile in DEF_PACKET_LENGTH chunks behind a progress form and returns
        /// true only when the copy loop finishes. The request, response and output file are opened
        /// before the try, so failures there throw to the caller. Failures inside the loop are
        /// swallowed, and the finally block closes everything and deletes the partial file.
        /// </summary>
        private bool DownloadFile(string url, string outFile) {
            bool result = false;

            WaitFormHelper waitFormHelper = new WaitFormHelper(infrastructure, false);

            // Create a new web request.
            WebRequest req = WebRequest.Create(url);
            // Get the response from the server.
            HttpWebResponse webResponse = (HttpWebResponse)req.GetResponse();
            // This is the stream to read the response.
            Stream stream = webResponse.GetResponseStream();
            // This is the output file.
            FileStream outStream = new FileStream(outFile, FileMode.Create);
            
            try {
                long length = webResponse.ContentLength;
                // The progress maximum comes from Content-Length. Progress is set to the bytes
                // already written before each chunk is written, so it trails by one chunk.
                waitFormHelper.SetProgressBarMaxValue((int)webResponse.ContentLength);
                waitFormHelper.SetInfoLabel(infrastructure.LanguageManager.GetString(1243));
                waitFormHelper.Show();

                byte[] buffer = new byte[DEF_PACKET_LENGTH];
                int actRead;
                bool exit = false;
                while ((actRead = stream.Read(buffer, 0, buffer.Length)) > 0 && !exit) {
                    waitFormHelper.SetProgressBarValue((int)outStream.Position);
                    if (exit) break;
                    outStream.Write(buffer, 0, actRead);
                }

                result = true;
            } catch {
            } finally {
                waitFormHelper.Hide();
                waitFormHelper.Dispose();

                stream.Close();
                webResponse.Close();
                outStream.Close();
                outStream.Dispose();
                // The delete runs only after outStream is closed, because an open handle would
                // block it; a failed delete is ignored.
                if (!result) {
                    try {
                        File.Delete(outFile);
                    } catch (Exception) {
                    }
                }
            }

            return result;
        }
    }
}
