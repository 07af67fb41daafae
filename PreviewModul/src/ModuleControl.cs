/*
 * Sets up a local preview of the shop and shows it in an embedded web browser. The constructor
 * builds the UI, then runs five setup steps behind a progress form, each on its own background
 * thread and strictly one after another. The steps make sure the Cassini service is running
 * (installing it if needed), copy the preview site into the user's local app-data folder, write
 * its config.xml, download pages from the server, and register server modules and templates. It
 * then registers the copied site with the web server executable and points the browser at it, and
 * webBrowser_DocumentCompleted keeps reloading until the site answers. Most steps log their errors
 * through ProtocolSender and return, so a failed step does not stop construction.
 */
using System;
using Quaretix.InShop.Designer.GUI.Dialogs;
using CF = System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using System.ServiceProcess;
using Quaretix.InShop.Designer.Warehouses;
using System.Diagnostics;
using Quaretix.InShop.Designer.Codebooks;
using System.Xml;
using System.Security.Permissions;

namespace PreviewModule
{
    /// <summary>
    /// User control with a header, the browser and a status strip. All preview setup runs inside
    /// its constructor, so creating an instance can block the creating thread for a long time and
    /// can even end the process (see InstallAndStartCassini).
    /// </summary>
    public class ModuleControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel panelHeadLine;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;

        /// <summary>
        /// Key read from the "Shop.Connection.&lt;warehouse index&gt;" config section in
        /// SaveConfigXML; its value becomes the preview's ShopName.
        /// </summary>
        const string WWW_ADDRESS = "WWWAddress";
        /// <summary>
        /// Application identifier used twice: it is passed to the web server's /register call in
        /// RegisterAndStartShop and as the AppID query value when navigating. The two must match
        /// for the browser to reach the registered site.
        /// </summary>
        const string APPLICATION_GUID = "ce760cb0-df34-11de-8a39-0800200c9a66";
        const string LOCALHOST = "localhost:";
        /// <summary>
        /// Config files copied one by one from the installation's config folder into the preview's
        /// Bin\Config folder by CopyFilesForPreview.
        /// </summary>
        readonly string[] CONFIG_FILES = new string[] { "businesscollections_cfg.xml", "businessobject_cfg.xml", "constraint_cfg.xml", "sqlquery_cfg.xml" };

        /// <summary>
        /// Collects the registration tool's standard output. RegisterWebAplication replaces it
        /// before each run, and proces_OutputDataReceived appends to it from the process output
        /// callbacks.
        /// </summary>
        StringBuilder processOutput;        
        /// <summary>
        /// Progress form created in the constructor. HideWaitForm and ShowWaitForm check it for
        /// null because it is assigned nowhere else.
        /// </summary>
        Quaretix.InShop.Designer.WaitForm.WaitFormHelper waitForm = null;
        
        delegate void WaitFormDelegate();   // pomocny element pro start a stop formulare
        delegate void NavigeteWebBrowserDelegate(string file);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 32-pixel header panel docked on top, with the icon on the left and
        /// the title filling the rest; the browser fills the remaining space and the status strip
        /// sits at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelHeadLine = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelHeadLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeadLine
            // 
            this.panelHeadLine.Controls.Add(this.lblTabDesc);
            this.panelHeadLine.Controls.Add(this.pbImage);
            this.panelHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeadLine.Location = new System.Drawing.Point(0, 0);
            this.panelHeadLine.Name = "panelHeadLine";
            this.panelHeadLine.Size = new System.Drawing.Size(697, 32);
            this.panelHeadLine.TabIndex = 0;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(32, 0);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(665, 32);
            this.lblTabDesc.TabIndex = 5;
            this.lblTabDesc.Text = "Nahled";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 32);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(697, 555);
            this.webBrowser.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new CF.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 565);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(697, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(34, 17);
            this.lblStatus.Text = "         ";
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panelHeadLine);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(697, 587);
            this.panelHeadLine.ResumeLayout(false);
            this.panelHeadLine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;

        // konstruktor
        public ModuleControl()
        {
            // The whole sequence sits in one try, so an exception anywhere is logged and the
            // control is still created. Any steps after the failing point are skipped.
            try
            {
                InitializeComponent();                          // inicializace komponent    

                // Needs lblTabDesc and pbImage, so it must come after InitializeComponent.
                UpdateGui();                                    // aktualizace zobrazení dle zadaných parametrů

                // The using block disposes the helper at its end. The field keeps the same
                // reference for HideWaitForm and ShowWaitForm.
                using (Quaretix.InShop.Designer.WaitForm.WaitFormHelper h = this.waitForm = new Quaretix.InShop.Designer.WaitForm.WaitFormHelper(InstanceInfo.Infrastructure, false))
                {
                    this.waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3578));
                    this.waitForm.Close_Event += new Quaretix.InShop.Designer.WaitForm.WaitFormHelper.Close_Delegate(waitForm_Close_Event);
                    // Progress runs on a 0 to 100 scale. It starts at 10 and each finished step
                    // adds 10.
                    this.waitForm.SetProgressBarMaxValue(100);
                    this.waitForm.Show();
                    this.waitForm.SetProgressBarValue(10);

                    // All five threads are created here, but each is started only after the
                    // previous one has ended. The order matters: the copy step fills the
                    // LocalPreview tree that SaveConfigXML, DownloadPagesFromServer and the
                    // registration write into or read from.
                    Thread Installer = new Thread(new ThreadStart(InstallAndStartCassini));
                    Thread filecopy = new Thread(new ThreadStart(CopyFilesForPreview));
                    Thread confWriter = new Thread(new ThreadStart(SaveConfigXML));
                    Thread dowloadpages = new Thread(new ThreadStart(DownloadPagesFromServer));
                    Thread serverMod = new Thread(new ThreadStart(InstallServerModulesAndTemplates));
                    // Marked as background so a still-running step does not keep the process alive
                    // after the application closes.
                    Installer.IsBackground = true;
                    Installer.Start();
                    // Blocks here until the install/start step ends. This gives the web server
                    // service a chance to be present before the files are used.
                    WaitWhileIsAlive(Installer);

                    this.waitForm.IncreaseProgressBarValue(10);
                    filecopy.IsBackground = true;
                    filecopy.Start();
                    // SaveConfigXML runs next and overwrites the config.xml copied here, so this
                    // step must finish first.
                    WaitWhileIsAlive(filecopy);

                    this.waitForm.IncreaseProgressBarValue(10);
                    confWriter.IsBackground = true;
                    confWriter.Start();
                    WaitWhileIsAlive(confWriter);

                    this.waitForm.IncreaseProgressBarValue(10);
                    dowloadpages.IsBackground = true;
                    dowloadpages.Start();
                    WaitWhileIsAlive(dowloadpages);
                    
                    this.waitForm.IncreaseProgressBarValue(10);
                    serverMod.IsBackground = true;
                    serverMod.Start();
                    WaitWhileIsAlive(serverMod);

                    // After five increments the bar stands at 60 of 100 when registration begins.
                    this.waitForm.IncreaseProgressBarValue(10);

                    // Runs on the constructor's own thread because it shows dialogs and drives the
                    // browser control directly.
                    RegisterAndStartShop();

                    this.waitForm.Hide();
                    this.waitForm.Dispose();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Polls the thread every 100 ms. After 200 polls, about 20 seconds, it asks the user
        /// whether to keep waiting. The loop only ends when the thread is no longer alive, so after
        /// an abort it keeps polling until the thread actually stops.
        /// </summary>
        private void WaitWhileIsAlive(Thread thread)
        {
            try
            {
                int i = 0;

                while (thread.IsAlive)
                {
                    Thread.Sleep(100);
                    i++;

                    if (i >= 200)
                    {
                        // A Yes answer resets the counter, so the question comes back after
                        // another 20 seconds of waiting.
                        if (AskToKill(thread))
                            i = 0;
                        else
                        {
                            // Any other answer, or a failed dialog (AskToKill returns false),
                            // aborts the worker. The counter is reset so the user is not asked
                            // again at once while the abort takes effect.
                            thread.Abort();
                            i = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Zobrazi dialog s volbou zda dale cekat a neukoncovat nebo jestli ukoncit
        /// </summary>
        /// <param name="thread"></param>
        /// <returns></returns>
        private bool AskToKill(Thread thread)
        {
            // Returns true only for a Yes answer, which the caller treats as "keep waiting".
            try
            {
                CF.DialogResult result = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3642), CF.MessageBoxButtons.YesNo, CF.MessageBoxIcon.Question);
                if (result == CF.DialogResult.Yes)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                // A failing dialog counts as No, which makes WaitWhileIsAlive abort the thread.
                return false;
            }
        }

        void waitForm_Close_Event()
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the web server executable, registers the copied preview folder with it and opens
        /// the site in the browser. The lookup tries three places in turn: the default install
        /// path, a search of Program Files, then a file chosen by the user. If any stage comes up
        /// empty, it returns without registering and the browser is left as it was.
        /// </summary>
        void RegisterAndStartShop()
        {
            // Declared outside the try so the chosen path can be included in the exception log.
            string cassiniServer = string.Empty;
            try
            {
                string defaultCassiniServer = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\UltiDev\Cassini Web Server for ASP.NET 2.0\UltiDevCassinWebServer2.exe";
                bool exeRegistred = File.Exists(defaultCassiniServer);

                if (exeRegistred)
                {
                    cassiniServer = defaultCassiniServer;
                }
                else
                {
                    // The default path is missing, so fall back to a recursive search of Program
                    // Files.
                    cassiniServer = TryToFindCassini();
                    if (string.IsNullOrEmpty(cassiniServer))
                    {
                        // The search found nothing, so ask the user whether they want to locate
                        // the executable by hand.
                        CF.DialogResult dialogResult = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3640), CF.MessageBoxButtons.YesNo, CF.MessageBoxIcon.Question);

                        if (dialogResult == CF.DialogResult.Yes)
                        {
                            cassiniServer = UresTryToFindCassini();
                            if (string.IsNullOrEmpty(cassiniServer))
                            {
                                // The user cancelled the file dialog, so registration is skipped.
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // Points into the same LocalUserAppDataPath\LocalPreview tree that
                // CopyFilesForPreview filled.
                string previewDir = CF.Application.LocalUserAppDataPath + @"\LocalPreview\inshop\Scripts";
                // Registration is attempted only if the copied site contains Shop.aspx and the
                // chosen executable exists. The second check also covers a path picked by hand in
                // the file dialog.
                if (File.Exists(previewDir + @"\Shop.aspx") && !string.IsNullOrEmpty(cassiniServer) && File.Exists(cassiniServer))
                {
                    // Builds arguments of the form: /register "<previewDir>" <APPLICATION_GUID>
                    // Shop.aspx. The folder is quoted because the app-data path may contain
                    // spaces.
                    StringBuilder registrationArguments = new StringBuilder();
                    registrationArguments.Append(" /register");
                    registrationArguments.Append(" \"");
                    registrationArguments.Append(previewDir);
                    registrationArguments.Append("\" ");
                    registrationArguments.Append(APPLICATION_GUID);
                    registrationArguments.Append(" ");
                    registrationArguments.Append("Shop.aspx");
                    // The browser is opened only when the registration output shows none of the
                    // failure markers.
                    if (RegisterWebAplication(cassiniServer, registrationArguments))
                    {
                        OpenWebInCassini();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, " cassiniServer: " + cassiniServer);
            }
        }

        /// <summary>
        /// Shows an open-file dialog starting at C:\ and filtered to the server executable name. It
        /// returns the chosen path, or an empty string on cancel or error.
        /// </summary>
        private string UresTryToFindCassini()
        {
            try
            {
                CF.OpenFileDialog dlg = new CF.OpenFileDialog();
                dlg.InitialDirectory = @"c:\";
                dlg.Filter = "Cassini Server (UltiDevCassinWebServer2.exet)|UltiDevCassinWebServer2.exe|All files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                dlg.Multiselect = false;

                if (dlg.ShowDialog() == CF.DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dlg.FileName))
                    {
                        return dlg.FileName;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return string.Empty;
            }
        }

        /// <summary>
        /// Searches every folder under Program Files for the executable and returns the first hit.
        /// If any subfolder cannot be read, Directory.GetFiles throws. The whole search then fails
        /// and returns an empty string, which makes the caller ask the user.
        /// </summary>
        private string TryToFindCassini()
        {
            try
            {
                //vyhleda pouze prvni nalezeny

                string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "UltiDevCassinWebServer2.exe", SearchOption.AllDirectories);

                if (files != null && files.Length > 0)
                    return files[0];
                return string.Empty;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return string.Empty;
            }

        }

        /// <summary>
        /// Starts the first navigation to the registered application. webBrowser_DocumentCompleted
        /// handles every later load, including the retries.
        /// </summary>
        private void OpenWebInCassini()
        {
            try
            {
                // The handler is attached on each call. RegisterAndStartShop calls this method
                // only once per registration.
                webBrowser.DocumentCompleted += new CF.WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                webBrowser.Url = new Uri("http://localhost:7756/GoToApplication.aspx?AppID=" + APPLICATION_GUID);
                lblStatus.Text = "Čekejte prosím, než naběhne server...";
                // The wait cursor is set back to default in webBrowser_DocumentCompleted once a
                // URL ending in "aspx" has loaded.
                CF.Cursor.Current = CF.Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Retries navigation until the browser settles on a URL ending in "aspx". The starting URL
        /// ends with the AppID value, not "aspx". For example, a completed load of
        /// ".../GoToApplication.aspx?AppID=..." fails the check and triggers another attempt one
        /// second later. Each attempt adds a dot to the status text. There is no limit on the
        /// number of tries.
        /// </summary>
        void webBrowser_DocumentCompleted(object sender, CF.WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (sender is CF.WebBrowser)
                {
                    if (webBrowser.Url != null && !webBrowser.Url.AbsoluteUri.EndsWith("aspx"))
                    {
                        lblStatus.Text = lblStatus.Text + ".";
                        this.Refresh();
                        // Blocks the UI thread for one second so the server has time to start
                        // before the next try.
                        System.Threading.Thread.Sleep(1000);
                        webBrowser.Url = new Uri("http://localhost:7756/GoToApplication.aspx?AppID=" + APPLICATION_GUID);
                    }
                    else
                    {
                        // A page ending in "aspx" has loaded: restore the cursor, update the
                        // status and refresh the view.
                        lblStatus.Text = "Náhled zobrazen.";
                        CF.Cursor.Current = CF.Cursors.Default;
                        this.Refresh();
                        webBrowser.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Registrace cesty k preview
        /// </summary>
        /// <param name="cassiniServer">cesta k aplikaci Cassini Web Server (eXe)</param>
        /// <param name="registrationArguments">argumenty</param>
        /// <returns>true/false - true pokud vse ok</returns>
        private bool RegisterWebAplication(string cassiniServer, StringBuilder registrationArguments)
        {
            // Runs the server executable with the registration arguments and judges the result
            // only by its standard output text; the exit code is not read.
            try
            {
                Process proces = new Process();
                proces.StartInfo.UseShellExecute = false;
                proces.StartInfo.RedirectStandardOutput = true;
                // A new buffer for each run, so output from an earlier registration is never
                // re-examined.
                processOutput = new StringBuilder();
                proces.StartInfo.FileName = cassiniServer;
                proces.StartInfo.Arguments = registrationArguments.ToString();
                proces.OutputDataReceived += new DataReceivedEventHandler(proces_OutputDataReceived);
                proces.Start();
                // Asynchronous line reading has to begin after Start. From then on, each output
                // line arrives in proces_OutputDataReceived.
                proces.BeginOutputReadLine();
                // With asynchronous output redirected, WaitForExit() also waits until the output
                // callbacks have finished, so the buffer is complete before it is checked.
                proces.WaitForExit();

                if (processOutput != null)
                {
                    string output = processOutput.ToString();
                    if (!string.IsNullOrEmpty(output))
                    {
                        // The three markers ("VerifyFolder", "VerifyDefaultDoc", "Exception") lead
                        // to the same message and a logged copy of the output. Output with none of
                        // them, or no output at all, counts as success.
                        if (output.Contains("VerifyFolder"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3641), CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Information);
                            ProtocolSender.Instance.LogEvent(output, InstanceInfo.Infrastructure);
                            return false;
                        }
                        else if (output.Contains("VerifyDefaultDoc"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3641), CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Information);
                            ProtocolSender.Instance.LogEvent(output, InstanceInfo.Infrastructure);
                            return false;
                        }
                        else if (output.Contains("Exception"))
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3641), CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Information);
                            ProtocolSender.Instance.LogEvent(output, InstanceInfo.Infrastructure);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return false;
            }
        }

        /// <summary>
        /// Called on a thread-pool thread for each output line. Empty lines are skipped, and each
        /// kept line is prefixed with a newline, so a non-empty buffer always starts with one.
        /// </summary>
        void proces_OutputDataReceived(Object sender, DataReceivedEventArgs outLine)
        {
            try
            {
                if (!String.IsNullOrEmpty(outLine.Data))
                {
                    processOutput.Append(Environment.NewLine + outLine.Data);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Stahne stranky ze serveru
        /// </summary>
        private void DownloadPagesFromServer()
        {
            // The paths are declared outside the try so the exception log can show how far the
            // derivation got.
            string curDir = string.Empty;
            string configDir = string.Empty;
            string path = string.Empty;
            try
            {
                curDir = Directory.GetCurrentDirectory();
                // Cuts the working directory at its last "bin" and appends "config". For example,
                // "C:\App\bin\Debug" becomes "C:\App\config". Without "bin", LastIndexOf returns
                // -1 and Remove throws, which ends in the catch.
                configDir = curDir.Remove(curDir.LastIndexOf("bin")) + "config";
                string fileName = System.IO.Path.Combine(configDir, "config.xml");
                path = CF.Application.LocalUserAppDataPath + @"\LocalPreview\inshop\Layout\Pages\";

                Quaretix.InShop.DataExchange.MainExchanger wp;
                // The exchanger gets the server config file, the current warehouse index as text
                // and the current session ID.
                wp = new Quaretix.InShop.DataExchange.MainExchanger(fileName, InstanceInfo.Infrastructure.WarehouseIndex.ToString(), InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession);
                
                // The target pages folder is created if it is missing, before the download writes
                // into it.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                wp.DownloadPages(path);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "curDir: " + curDir + " \nconfigDir: " + configDir + " \npath: " + path);
                // After logging, the worker thread ends itself, which lets WaitWhileIsAlive in the
                // constructor move on.
                Thread.CurrentThread.Abort();
            }
        }

        /// <summary>
        /// Instalace serverovych modulu na serveru
        /// </summary>
        private void InstallServerModulesAndTemplates()
        {
            // Registers the preview's server modules and installs templates through
            // InshopInstaller. It does nothing when either the module folder or the config folder
            // is missing.
            string curDir = string.Empty;
            string configDir = string.Empty;
            string moduleDir = string.Empty;
            string account = string.Empty;
            string sectionName = string.Empty;
            try
            {
                string definedTypes = string.Empty;
                curDir = Directory.GetCurrentDirectory();
                configDir = curDir.Remove(curDir.LastIndexOf("bin")) + "config";
                // Uses the same "bin" cut as configDir. For example, "C:\App\bin\Debug" gives
                // "C:\App\LocalPreview\inshop\bin", which is the installation's copy, not the
                // app-data one.
                moduleDir = curDir.Remove(curDir.LastIndexOf("bin")) + @"LocalPreview\inshop\bin";
                sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();

                if (Directory.Exists(moduleDir) && Directory.Exists(configDir))
                {
                    Quaretix.InShop.DataExchange.InshopInstaller installer = new Quaretix.InShop.DataExchange.InshopInstaller(InstanceInfo.Infrastructure.BusinessCore, configDir);

                    // Relative to the working directory. For example, "C:\App\bin\Debug" resolves
                    // to "C:\App\bin\UpgradeDB".
                    string upgradeDbPath = System.IO.Path.Combine(Directory.GetCurrentDirectory(), @"..\UpgradeDB");

                    // Both calls get the same UpgradeDB path; modules are registered before
                    // templates are installed.
                    installer.RegisterModules(moduleDir, upgradeDbPath);
                    installer.InstallTemplates(configDir, upgradeDbPath);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "curDir: " + curDir + " \nconfigDir: " + configDir + " \nmoduleDir: " + moduleDir + " \nsectionName: " + sectionName);
            }
        }
                
        /// <summary>
        /// ulozi aktualni nastaveni configu
        /// </summary>
        private void SaveConfigXML()
        {
            // Builds the preview's config.xml from the embedded template resource, not from any
            // file on disk. It fills in three values: the database connection string, the cache
            // folder and the shop name.
            try
            {
                XmlDocument config = new XmlDocument();
                config.InnerXml = PreviewModul.Properties.Resources.config;

                // Only direct children of the root element are examined. Keys must sit directly
                // inside a matching section.
                XmlNodeList nodes = config.DocumentElement.ChildNodes;
                if (nodes != null)
                    foreach (XmlNode node in nodes)
                    {
                        // A section without a "name" attribute makes this cast yield null and
                        // throw. The catch then shows the error and the file is not written.
                        if (node.Name == "section" && ((XmlAttribute)node.Attributes.GetNamedItem("name")).Value == "Shop.DatabaseLayer")
                        {
                            foreach (XmlNode conStrnode in node.ChildNodes)
                            {
                                if (conStrnode.Name == "key" && ((XmlAttribute)conStrnode.Attributes.GetNamedItem("name")).Value == "SqlConnectionString")
                                {
                                    ((XmlAttribute)conStrnode.Attributes.GetNamedItem("value")).Value = InstanceInfo.Infrastructure.DbEngine.ConnectionString;
                                }
                            }
                        }
                        // Keeps the trailing backslash so the value reads as a folder path.
                        string temporaryDirectory = CF.Application.LocalUserAppDataPath + "\\Cache\\";
                        if (node.Name == "section" && ((XmlAttribute)node.Attributes.GetNamedItem("name")).Value == "Shop.Cache")
                        {
                            foreach (XmlNode conStrnode in node.ChildNodes)
                            {
                                if (conStrnode.Name == "key" && ((XmlAttribute)conStrnode.Attributes.GetNamedItem("name")).Value == "CacheDirectory")
                                {
                                    ((XmlAttribute)conStrnode.Attributes.GetNamedItem("value")).Value = temporaryDirectory;
                                }
                            }
                        }

                        string sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        // The address is read again for every top-level node. The value only
                        // matters for the Shop.Info section.
                        string wwwaddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, WWW_ADDRESS);
                        if (node.Name == "section" && ((XmlAttribute)node.Attributes.GetNamedItem("name")).Value == "Shop.Info")
                        {
                            foreach (XmlNode conStrnode in node.ChildNodes)
                            {
                                if (conStrnode.Name == "key" && ((XmlAttribute)conStrnode.Attributes.GetNamedItem("name")).Value == "ShopName")
                                {
                                    ((XmlAttribute)conStrnode.Attributes.GetNamedItem("value")).Value = wwwaddress;
                                }
                            }
                        }
                    }

                string dataPath = CF.Application.LocalUserAppDataPath + @"\LocalPreview";
                string configPath = dataPath + "\\inshop\\Bin\\Config\\";
                // Deletes and rewrites the config.xml that CopyFilesForPreview may have just
                // copied into this tree. That is why this step runs after the copy step.
                if (File.Exists(configPath + "config.xml"))
                    File.Delete(configPath + "config.xml");
                if (!Directory.Exists(configPath))
                    Directory.CreateDirectory(configPath);
                config.Save(configPath + "config.xml");
            }
            catch (Exception ex)
            {
                // Shows the error to the user from this worker thread, then logs it.
                CF.MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Warning);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Vlozi soubory nahledu a konfigurace do appdata uzivatele
        /// </summary>
        private void CopyFilesForPreview()
        {
            // Copies the installation's LocalPreview folder into the user's app data, then
            // refreshes the four CONFIG_FILES inside it.
            try
            {
                string curDir = Directory.GetCurrentDirectory();
                // Cuts at the last backslash rather than at "bin". For example, "C:\App\bin"
                // becomes "C:\App\LocalPreview".
                string dir = curDir.Remove(curDir.LastIndexOf('\\')) + "\\LocalPreview";

                string path = CF.Application.LocalUserAppDataPath + @"\LocalPreview";
                CopyDirectory(dir, path);

                // From "C:\App\bin", this gives "C:\App\config\".
                string configDir = curDir.Remove(curDir.LastIndexOf('\\')) + @"\config\";
                string configPath = path + "\\inshop\\Bin\\Config\\";

                if (!Directory.Exists(configPath))
                    Directory.CreateDirectory(configPath);
                // File.Copy without overwrite fails on an existing target, so each file is deleted
                // first. A missing source file throws, and the remaining files are skipped.
                foreach (string fileName in CONFIG_FILES)
                {
                    if (File.Exists(configPath + fileName))
                    {
                        File.Delete(configPath + fileName);
                    }
                    File.Copy(configDir + fileName, configPath + fileName);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Recursively copies every file and subfolder, overwriting existing files. If the source
        /// does not exist, nothing happens, with no error raised.
        /// </summary>
        private void CopyDirectory(string SourceDirectory, string TargetDirectory)
        {
            DirectoryInfo dirSource = new DirectoryInfo(SourceDirectory);
            DirectoryInfo dirTarget = new DirectoryInfo(TargetDirectory);

            if (!dirSource.Exists)
                return;
            if (!dirTarget.Exists)
                dirTarget.Create();

            FileInfo[] sourceFiles = dirSource.GetFiles();
            for (int i = 0; i < sourceFiles.Length; i++)
                File.Copy(sourceFiles[i].FullName, dirTarget.FullName + "\\" + sourceFiles[i].Name, true);

            DirectoryInfo[] subDirs = dirSource.GetDirectories();
            for (int i = 0; i < subDirs.Length; i++)
                if (subDirs[i].Name.Contains(".svn"))
                    continue;
                else
                    CopyDirectory(subDirs[i].FullName, dirTarget.FullName + "\\" + subDirs[i].Name);
        }

        /// <summary>
        /// Nainstaluje Cassini a nastartuje ho
        /// </summary>
        private void InstallAndStartCassini()
        {
            // Makes sure the web server service runs, installing the two setup packages when it
            // cannot be started. Both branches end by writing the waiting-page file.
            try
            {
                //spuštění Shop serveru
                if (CheckServices())
                {
                    ShowWaitingPreview();
                }
                else
                {
                    // Installing needs administrator rights. The user is offered an elevated
                    // restart, and the install below is attempted unless that restart succeeds.
                    if (!OSSecurity.IsAdmin())
                    {
                        CF.DialogResult result = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3500), CF.MessageBoxButtons.YesNo, CF.MessageBoxIcon.Warning);
                        if (result == CF.DialogResult.Yes)
                        {
                            if (OSSecurity.RestartElevated(string.Empty))
                            {
                                // If the elevated restart reports success, the current process
                                // ends at once from this worker thread, and no install runs here.
                                Environment.Exit(0);
                            }
                        }
                    }

                    //instalace Cassini Exploreru
                    InstallExplorer();

                    //instalace Cassini serveru
                    InstallServer();

                    // Runs once both installers have exited.
                    ShowWaitingPreview();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void HideWaitForm()
        {
            try
            {
                if (waitForm != null)
                {
                    waitForm.Hide();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void ShowWaitForm()
        {
            try
            {
                if (waitForm != null)
                {
                    waitForm.Show();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Ignores a null browser and an empty target.
        /// </summary>
        private void NavigateWebBrowser(string file)
        {
            try
            {
                if (webBrowser != null && !string.IsNullOrEmpty(file))
                {
                    webBrowser.Navigate(file);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Writes the embedded indexmht resource to indexmht.mht under the roaming application-data
        /// folder.
        /// </summary>
        private void ShowWaitingPreview()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Quaretix InShop Manager\";
                string file = path + "indexmht.mht";

                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(path);

                if (Directory.Exists(path))
                {
                    // OpenWrite does not truncate an existing file. Deleting it first keeps a
                    // longer old file from leaving stray bytes after the new content.
                    if (File.Exists(file))
                        File.Delete(file);
                    FileInfo f = new FileInfo(file);
                    FileStream fs1 = f.OpenWrite();
                    fs1.Write(PreviewModul.Properties.Resources.indexmht, 0, PreviewModul.Properties.Resources.indexmht.Length);
                    fs1.Close();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Sets the header title from the language manager and the header icon from resources.
        /// </summary>
        private void UpdateGui()
        {
            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3571);
            pbImage.Image = PreviewModul.Properties.Resources.nahled_obchodu_nadpis;
        }

        // ulozeni nastaveni prvku po posledni uprave 
        public bool SaveSettings()
        {
            return true;
        }

        internal void ChangeLanguage()
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only if the named service is running, starting it first when needed.
        /// WaitForStatus has no timeout, so this blocks until the service reports Running.
        /// </summary>
        private bool CheckServices()
        {
            //kontrola jestli ma sluzby bezi
            try
            {
                ServiceController cassini; //cassini 
                cassini = new ServiceController("UltiDev Cassini Web Server for ASP.NET 2.0");
                if (cassini.Status != ServiceControllerStatus.Running)
                {
                    cassini.Start();
                    cassini.WaitForStatus(ServiceControllerStatus.Running);
                }
                if (cassini.Status == ServiceControllerStatus.Running)
                    return true;
                return false;
            }
            catch (Exception)
            {
                //just return false
                return false;
            }
        }

        /// <summary>
        /// Writes the embedded explorer setup package to the application-data folder and runs it
        /// with msiexec. Afterwards it waits for the installer to exit; the exit code is not
        /// checked.
        /// </summary>
        private void InstallExplorer()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Quaretix InShop Manager\";
                string file = path + "CassiniExplorerSetup.msi";

                Directory.CreateDirectory(path);

                if (Directory.Exists(path))
                {
                    // The old package is deleted first because OpenWrite would otherwise keep its
                    // trailing bytes.
                    if (File.Exists(file))
                        File.Delete(file);
                    FileInfo f = new FileInfo(file);
                    FileStream fs1 = f.OpenWrite();
                    fs1.Write(PreviewModul.Properties.Resources.CassiniExplorerSetup, 0, PreviewModul.Properties.Resources.CassiniExplorerSetup.Length);
                    fs1.Close();
                }

                Process p = new System.Diagnostics.Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.FileName = "msiexec.exe";
                // The /passive switch shows installer progress without asking questions. The path
                // is quoted because the application-data folder may contain spaces.
                startInfo.Arguments = "/passive /i \"" + file + "\"";
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                p.StartInfo = startInfo;

                p.Start();
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                // Install errors are shown to the user from this worker thread, then logged.
                CF.MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Warning);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Same sequence as InstallExplorer but with the server setup package.
        /// InstallAndStartCassini runs it after the explorer install.
        /// </summary>
        private void InstallServer()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Quaretix InShop Manager\";
                string file = path + "CassiniServer2Setup.msi";

                Directory.CreateDirectory(path);

                if (Directory.Exists(path))
                {
                    // The old package is deleted first for the same OpenWrite reason as in
                    // InstallExplorer.
                    if (File.Exists(file))
                        File.Delete(file);
                    FileInfo f = new FileInfo(file);
                    FileStream fs1 = f.OpenWrite();
                    fs1.Write(PreviewModul.Properties.Resources.CassiniServer2Setup, 0, PreviewModul.Properties.Resources.CassiniServer2Setup.Length);
                    fs1.Close();
                }

                Process p = new System.Diagnostics.Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.FileName = "msiexec.exe";
                startInfo.Arguments = "/passive /i \"" + file + "\"";
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                p.StartInfo = startInfo;

                p.Start();
                // Blocks the install thread until msiexec exits, so ShowWaitingPreview and the
                // later steps run only after setup has finished.
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                CF.MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, ex.Message, CF.MessageBoxButtons.OK, CF.MessageBoxIcon.Warning);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
