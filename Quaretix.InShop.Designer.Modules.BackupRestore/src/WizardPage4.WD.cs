/*
 * Lets the user pick a folder, lists the backup files found directly in it, and rates each one by
 * comparing the version stored in its trailer with the running application's version.
 * ShowBackupsFromSourceFolder fills the list view and the parallel files list with placeholder
 * rows. It then hands that list to a BackgroundWorker, whose DoWork reads each file through
 * ExploreFile and reports it back so bw_ProgressChanged can restyle its row on the UI thread.
 * ShowFileInfo turns the selected file's state into text and wizard button flags, and for
 * acceptable states records its path in the wizard's internal parameters. The wizard drives the
 * page through PageShow, UpdateGUI and GetNextPageIndex, and the eventsEnabled flag stops
 * programmatic path changes from starting a scan twice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Codebooks;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages
{
    public partial class WizardPage4 : UserControl, IWizardPage
    {
        private DesignerInfrastructure infrastructure;
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        private Wizard wizard;
        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// Entry i belongs to lvFiles.Items[i], because both are filled in the same loop, and
        /// lookups go by the selected item's index. The list is replaced only when a scan finds
        /// files. When the folder is missing or empty, the list view is cleared but this list is
        /// kept, so callers check Items.Count before indexing it.
        /// </summary>
        private List<BackupFile> files;
        /// <summary>
        /// Set on the worker thread before any ExploreFile call, as major and minor joined by the
        /// current culture's decimal separator, so that float.Parse in ExploreFile reads it back.
        /// For example, 4 and 2 become "4,2" under a comma-separator culture.
        /// </summary>
        private string appVersion;
        /// <summary>
        /// Cleared while PageShow assigns tbFolder.Text, so tbFolder_TextChanged does not scan;
        /// PageShow calls ShowBackupsFromSourceFolder itself instead.
        /// </summary>
        private bool eventsEnabled = true;

        public WizardPage4()
        {
            InitializeComponent();
        }

        #region IWizardPage Members

        public void PageShow(bool firstShow)
        {
            // All three flags are false while the folder is examined; the scan and ShowFileInfo
            // set them again afterwards.
            wizard.UpdateWizardButtons(false, false, false);

            eventsEnabled = false;

            // An empty or whitespace-only path falls back to Inshop4\backups under the user's
            // Personal folder.
            if (tbFolder.Text.Trim() == String.Empty)
            {
                tbFolder.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Inshop4\backups");
                ShowBackupsFromSourceFolder();
            }

            if (firstShow)
            {
                // On the first show only, a path saved in SQLConfig by GetNextPageIndex replaces
                // the default and triggers another scan. Later shows just rescan whatever path is
                // in the box.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists("BackupAndRestore", "backuppath"))
                {
                    tbFolder.Text = (string)InstanceInfo.Infrastructure.SQLConfig.ReadValue("BackupAndRestore", "backuppath");
                    ShowBackupsFromSourceFolder();
                }

            }
            else
                ShowBackupsFromSourceFolder();

            eventsEnabled = true;
        }

        public void UpdateGUI()
        {
            lblFolder.Text = infrastructure.LanguageManager.GetString(1872);
            lblBackups.Text = infrastructure.LanguageManager.GetString(1874);
            lblInfo.Text = infrastructure.LanguageManager.GetString(1875);
        }

        /// <summary>
        /// Pressing Next saves the current folder so the next first show reopens it, publishes the
        /// selected file, and moves to page index 6. Any other navigation returns 0.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            if (nextBottonPressed)
            {
                InstanceInfo.Infrastructure.SQLConfig.WriteValue("BackupAndRestore", "backuppath", tbFolder.Text);
                InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

                WriteValuesToInternalParams();
                return 6;
            }
            return 0;
        }

        #endregion

        #region UI Events

        /// <summary>
        /// The folder is rescanned whatever the dialog result, so cancelling still refreshes the
        /// list from the current path.
        /// </summary>
        private void tbBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = infrastructure.LanguageManager.GetString(1873);
            dialog.SelectedPath = tbFolder.Text;

            if (dialog.ShowDialog() == DialogResult.OK)
                tbFolder.Text = dialog.SelectedPath;

            ShowBackupsFromSourceFolder();
        }

        #endregion

        #region Private services

        /// <summary>
        /// A missing folder or a folder without matching files clears the list, shows a message and
        /// returns early; no worker is started then. Otherwise every file gets a grey Unknown row
        /// at once, and the worker fills in the real state later.
        /// </summary>
        private void ShowBackupsFromSourceFolder()
        {
            string directory = tbFolder.Text;
            if (!Directory.Exists(directory))
            {
                tbInfo.Text = infrastructure.LanguageManager.GetString(1883);
                wizard.UpdateWizardButtons(true, true, false);

                lvFiles.Items.Clear();
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Only the top directory is searched, for names ending in Wizard.BACKUP_EXTENSION.
                string[] files = Directory.GetFiles(directory, "*" + Wizard.BACKUP_EXTENSION, SearchOption.TopDirectoryOnly);

                if (files.Length == 0)
                {
                    tbInfo.Text = infrastructure.LanguageManager.GetString(1882);
                    wizard.UpdateWizardButtons(true, true, false);

                    lvFiles.Items.Clear();
                    return;
                }

                this.files = new List<BackupFile>();

                // BeginUpdate is paired with EndUpdate in the finally block so the list view
                // resumes drawing even if building a row throws.
                lvFiles.BeginUpdate();

                try
                {
                    lvFiles.Items.Clear();
                    foreach (string file in files)
                    {

                        BackupFile f = new BackupFile();
                        f.FileName = file;
                        f.FileState = BackupFileState.Unknown;
                        // Image index 0 matches the Unknown style that bw_ProgressChanged also
                        // uses, so rows look the same before and after an unreadable state is
                        // reported.
                        f.ListViewItem = new ListViewItem(Path.GetFileName(f.FileName), 0);
                        f.ListViewItem.SubItems.Add(infrastructure.LanguageManager.GetString(1884),
                            System.Drawing.SystemColors.GrayText, lvFiles.BackColor, lvFiles.Font);

                        f.ListViewItem.ForeColor = System.Drawing.SystemColors.GrayText;
                        lvFiles.Items.Add(f.ListViewItem);
                        this.files.Add(f);

                        if (lvFiles.Items.Count > 0)
                            lvFiles.Items[0].Selected = true;
                        ShowFileInfo();
                    }
                }
                finally
                {
                    lvFiles.EndUpdate();
                }

                // Pumps pending messages so the placeholder rows are painted before the worker
                // starts reading files.
                Application.DoEvents();

                BackgroundWorker bw = new BackgroundWorker();
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.WorkerReportsProgress = true;
                // The worker receives the same list instance the page holds. ExploreFile mutates
                // its entries in place, and ShowFileInfo later reads those changes through files.
                bw.RunWorkerAsync(this.files);

                tbInfo.Text = String.Empty;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Older, OK and Newest come from comparing the app version with the backup's version.
        /// NotSupported covers unreadable or unrecognised files, and Unknown marks rows not yet
        /// examined.
        /// </summary>
        private enum BackupFileState
        {
            Unknown,
            Older,
            OK,
            Newest,
            NotSupported
        }

        private class BackupFile
        {
            private string fileName = String.Empty;
            private BackupFileState fileState = BackupFileState.Unknown;
            private ListViewItem listViewItem;
            private string desc = string.Empty;
            private string dbVersion = string.Empty;
            private DateTime dateTime;
            /// <summary>
            /// Set by ExploreFile before it reads anything, so a file that fails part-way still
            /// counts as loaded and is never examined again.
            /// </summary>
            private bool infoLoaded = false;

            public string FileName
            {
                get { return fileName; }
                set { fileName = value; }
            }
            public BackupFileState FileState
            {
                get { return fileState; }
                set { fileState = value; }
            }
            public ListViewItem ListViewItem
            {
                get { return listViewItem; }
                set { listViewItem = value; }
            }
            public string Desc
            {
                get { return desc; }
                set { desc = value; }
            }
            public string DbVersion
            {
                get { return dbVersion; }
                set { dbVersion = value; }
            }
            public DateTime DateTime
            {
                get { return dateTime; }
                set { dateTime = value; }
            }
            public bool InfoLoaded
            {
                get { return infoLoaded; }
                set { infoLoaded = value; }
            }
        }

        /// <summary>
        /// Shows a prompt when nothing is selected and a waiting message while the selected file is
        /// unexplored. Otherwise it builds a state line, plus a details block for every state
        /// except NotSupported. Only OK and Older pass true as the third UpdateWizardButtons flag.
        /// </summary>
        private void ShowFileInfo()
        {
            if (lvFiles.Items.Count == 0 || lvFiles.SelectedItems.Count == 0)
            {
                wizard.UpdateWizardButtons(true, true, false);
                tbInfo.Text = infrastructure.LanguageManager.GetString(1889);
                return;
            }

            BackupFile file = files[lvFiles.SelectedItems[0].Index];

            if (!file.InfoLoaded)
            {
                tbInfo.Text = infrastructure.LanguageManager.GetString(1891);
                wizard.UpdateWizardButtons(true, true, false);
                return;
            }

            StringBuilder sb = new StringBuilder();

            bool showingRestoreFrame = true;

            switch (file.FileState)
            {
                case BackupFileState.Newest:
                    sb.AppendLine(infrastructure.LanguageManager.GetString(1879));
                    wizard.UpdateWizardButtons(true, true, false);
                    break;
                case BackupFileState.OK:
                    sb.AppendLine(infrastructure.LanguageManager.GetString(1881));
                    wizard.UpdateWizardButtons(true, true, true);
                    break;
                case BackupFileState.Older:
                    sb.AppendLine(infrastructure.LanguageManager.GetString(1880));
                    wizard.UpdateWizardButtons(true, true, true);
                    break;
                case BackupFileState.NotSupported:
                default:
                    sb.AppendLine(infrastructure.LanguageManager.GetString(1890));
                    wizard.UpdateWizardButtons(true, true, false);
                    showingRestoreFrame = false;
                    // Maroon text marks the unsupported case; the details branch below resets the
                    // colour, because the same text box is reused for every selection.
                    tbInfo.ForeColor = System.Drawing.Color.Maroon;
                    break;
            }

            if (showingRestoreFrame)
            {
                // A line of 51 underscores separates the state line from the date, version and
                // optional description.
                sb.AppendLine(new string('_', 51));
                sb.AppendLine();

                sb.AppendLine(string.Format(infrastructure.LanguageManager.GetString(1876), file.DateTime.ToShortDateString() + ", " + file.DateTime.ToShortTimeString()));
                sb.AppendLine(string.Format(infrastructure.LanguageManager.GetString(1877), file.DbVersion));

                if (file.Desc.Trim() != string.Empty)
                    sb.AppendLine(string.Format(infrastructure.LanguageManager.GetString(1878), file.Desc));

                tbInfo.ForeColor = System.Drawing.SystemColors.ControlText;

                // Selecting a file with a readable state publishes its path right away, not only
                // when Next is pressed.
                wizard.AddToInternalParameters("filename", file.FileName);
            }

            tbInfo.Text = sb.ToString();
        }

        /// <summary>
        /// Runs on a worker thread, and each ReportProgress call raises bw_ProgressChanged on the
        /// UI thread. Any exception is logged and ends the loop, so files after the failing one
        /// keep their Unknown rows.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reads the version from the executable's assembly name; only Major and Minor are
                // used.
                System.Version version = Assembly.LoadFile(Application.ExecutablePath).GetName().Version;

                appVersion = version.Major.ToString() + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + version.Minor.ToString();

                foreach (BackupFile file in (List<BackupFile>)e.Argument)
                {
                    if (!file.InfoLoaded)
                        ExploreFile(file);

                    ((BackgroundWorker)sender).ReportProgress(0, file);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Expects the backup to end with Wizard.BACKUP_FILE_IDENTIFIER in ASCII, preceded by an
        /// 8-byte length, preceded by UTF-8 XML. Every exit before the end, including any exception
        /// swallowed by the catch, leaves the state NotSupported.
        /// </summary>
        private void ExploreFile(BackupFile file)
        {
            file.FileState = BackupFileState.NotSupported;
            file.InfoLoaded = true;

            try
            {
                // Check...
                if (!File.Exists(file.FileName))
                    return;

                using (FileStream fs = new FileStream(file.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    if (fs.Length == 0)
                        return;

                    byte[] bytefileIdetifier = Encoding.ASCII.GetBytes(Wizard.BACKUP_FILE_IDENTIFIER);
                    byte[] bytetest = new byte[bytefileIdetifier.Length];

                    // The file must be longer than the identifier alone, or seeking back from the
                    // end would go before the start.
                    if (fs.Length <= bytetest.Length)
                        return;

                    // Compares the last bytes of the file, byte by byte, with the identifier.
                    fs.Position = fs.Length - bytetest.Length;
                    fs.Read(bytetest, 0, bytetest.Length);

                    bool identified = true;
                    for (int i = 0; i <= bytefileIdetifier.Length - 1; i++)
                    {
                        if (bytefileIdetifier[i].CompareTo(bytetest[i]) != 0)
                        {
                            identified = false;
                            break;
                        }

                    }

                    if (!identified)
                        return;

                    // We recognize you
                    if (fs.Length <= bytefileIdetifier.Length + 8)
                        return;

                    // Steps back over the identifier and the 8-byte count just before it.
                    fs.Position = fs.Length - bytefileIdetifier.Length - 8;

                    BinaryReader binaryReader = new BinaryReader(fs);

                    // Example: with a 1000-byte file, a 10-byte identifier and a stored value of
                    // 203, dwords is 200, so bytes 782 to 981 are read as XML.
                    long dwords = binaryReader.ReadInt64() - 3;
                    fs.Position = fs.Length - bytefileIdetifier.Length - 8 - dwords;

                    byte[] bytes = new byte[dwords];
                    fs.Read(bytes, 0, bytes.Length);

                    XmlDocument document = new XmlDocument();
                    // With no resolver, the parser fetches no external DTDs or entities referenced
                    // by the XML.
                    document.XmlResolver = null;
                    Console.WriteLine(Encoding.UTF8.GetString(bytes));
                    document.LoadXml(Encoding.UTF8.GetString(bytes));

                    // Only direct children of the root are examined, with names compared
                    // case-insensitively; a repeated element overwrites the earlier value.
                    XmlNodeList nodes = document.DocumentElement.ChildNodes;
                    for (int i = 0; i <= nodes.Count - 1; i++)
                    {
                        if (String.Compare(nodes[i].Name, "desc", true) == 0)
                            file.Desc = nodes[i].InnerText;

                        if (String.Compare(nodes[i].Name, "dbversion", true) == 0)
                            file.DbVersion = nodes[i].InnerText;

                        // Parsed with en-US rules, so the stored date reads the same under any
                        // user culture.
                        if (String.Compare(nodes[i].Name, "datetime", true) == 0)
                            file.DateTime = DateTime.Parse(nodes[i].InnerText, new System.Globalization.CultureInfo("en-US"));

                    }

                    // The backup's version has its dots replaced by the current decimal separator,
                    // so both strings parse under the same culture. For example, app 4.2 and
                    // backup 4.1 give Older, and backup 4.3 gives Newest.
                    float ver_app = float.Parse(this.appVersion);
                    float ver_db = float.Parse(file.DbVersion.Replace('.', System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]));

                    if (ver_app == ver_db)
                        file.FileState = BackupFileState.OK;
                    else if (ver_app > ver_db)
                        file.FileState = BackupFileState.Older;
                    else if (ver_app < ver_db)
                        file.FileState = BackupFileState.Newest;
                }

            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Publishes the selected file whatever its state, together with remote_mode set to false.
        /// Nothing is written when no row is selected.
        /// </summary>
        private void WriteValuesToInternalParams()
        {
            if (lvFiles.Items.Count != 0 && lvFiles.SelectedItems.Count != 0)
            {
                BackupFile file = files[lvFiles.SelectedItems[0].Index];
                wizard.AddToInternalParameters("filename", file.FileName);
                wizard.AddToInternalParameters("remote_mode", false);
            }
        }

        private void lvFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ShowFileInfo();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }


        /// <summary>
        /// Each change of the folder text rescans while eventsEnabled is set; failures are logged,
        /// not shown.
        /// </summary>
        private void tbFolder_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (eventsEnabled)
                    ShowBackupsFromSourceFolder();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, infrastructure);
            }
        }

        /// <summary>
        /// Refreshes the info box once the worker finishes, because the selection may have been
        /// waiting on a file that was still unexplored.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ShowFileInfo();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Restyles the reported file's row by state. Newest and NotSupported get grey text and
        /// image 1, OK gets green and image 2, Older gets normal text and image 3, and Unknown
        /// returns to image 0.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                BackupFile file = (BackupFile)e.UserState;

                string info = string.Empty;

                switch (file.FileState)
                {
                    case BackupFileState.Newest:
                        file.ListViewItem.SubItems[1].Text = infrastructure.LanguageManager.GetString(1885);
                        file.ListViewItem.ForeColor = System.Drawing.SystemColors.GrayText;
                        file.ListViewItem.ImageIndex = 1;
                        break;
                    case BackupFileState.NotSupported:
                        file.ListViewItem.SubItems[1].Text = infrastructure.LanguageManager.GetString(1886);
                        file.ListViewItem.ForeColor = System.Drawing.SystemColors.GrayText;
                        file.ListViewItem.ImageIndex = 1;
                        break;
                    case BackupFileState.OK:
                        file.ListViewItem.SubItems[1].Text = infrastructure.LanguageManager.GetString(1887);
                        file.ListViewItem.ForeColor = System.Drawing.Color.Green;
                        file.ListViewItem.ImageIndex = 2;
                        break;
                    case BackupFileState.Older:
                        file.ListViewItem.SubItems[1].Text = infrastructure.LanguageManager.GetString(1888);
                        file.ListViewItem.ForeColor = System.Drawing.SystemColors.ControlText;
                        file.ListViewItem.ImageIndex = 3;
                        break;
                    case BackupFileState.Unknown:
                        file.ListViewItem.SubItems[1].Text = infrastructure.LanguageManager.GetString(1884);
                        file.ListViewItem.ForeColor = System.Drawing.SystemColors.GrayText;
                        file.ListViewItem.ImageIndex = 0;
                        break;
                }

            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

    }
}
