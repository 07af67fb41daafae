/*
 * Renders a collection through an HTML template on a background worker while PrintForm shows
 * progress, then opens the result in a browser print preview. The worker's Parameters list carries
 * the collection, the template name and later the PrintingCore, so cancel and progress can reach
 * the running parse. Before the preview opens, the browser's page-setup header and footer registry
 * values are saved and replaced. A second worker polls until the preview window is gone, then
 * writes the saved values back and disposes the browser.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.GUI.Components;
using Quaretix.InShop.Modules;
using Microsoft.Win32;
using System.IO;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Printing
{
    public class PrintingHelper
    {
        /// <summary>
        /// Subfolder of the designer's languages path that holds one template folder per language
        /// code.
        /// </summary>
        public const string TEMPLATES_DIR = "templates";

        /// <summary>
        /// Current-user key whose header and footer values the browser print preview uses for page
        /// headers and footers.
        /// </summary>
        const string IE_PAGE_SETUP_KEY = @"Software\Microsoft\Internet Explorer\PageSetup";

        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;

        ///<summary>access to win32 API function FindWindow</summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        private PrintForm printForm;
        /// <summary>
        /// Holds the collection at index 0 and the template name at index 1; bw_DoWork appends the
        /// PrintingCore at index 2.
        /// </summary>
        private AVBackgroundWorker bw;
        /// <summary>
        /// Waits for the preview window to disappear and then triggers the registry restore.
        /// </summary>
        private AVBackgroundWorker ieCloseHandler;

        //temporary print result
        string result;

        //temporary ie settings
        string ieHeader;
        string ieFooter;

        //current ie settings to be used
        string currentHeader;
        string currentFooter;

        //optional settings
        System.Collections.Hashtable settingsTable;

        DesignerInfrastructure infrastructure;

        public PrintingHelper(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Returns once the worker starts, and the preview opens later from bw_RunWorkerCompleted.
        /// A null header or footer leaves that registry value unchanged, and a null settingsTable
        /// adds no setvalue tags.
        /// </summary>
        public void Print(BasicCollection collection, string templateFileName, string header, string footer, System.Collections.Hashtable settingsTable)
        {
            this.currentHeader = header;
            this.currentFooter = footer;
            this.settingsTable = settingsTable;

            this.printForm = new PrintForm(this.infrastructure);
            this.printForm.Message = this.infrastructure.LanguageManager.GetString(1769);
            this.printForm.OnCancelled += new EventHandler(printForm_OnCancelled);
            this.printForm.Show();

            this.bw = new AVBackgroundWorker();
            using (this.bw)
            {
                this.bw.Parameters.Add(collection);
                this.bw.Parameters.Add(templateFileName);
                this.bw.WorkerReportsProgress = true;
                this.bw.WorkerSupportsCancellation = true;
                this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
                this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                this.bw.RunWorkerAsync();
            }
        }

        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.printForm != null)
                this.printForm.Message = this.infrastructure.LanguageManager.GetString(1771);

            // After a cancel the form is disposed and no preview is shown, so the registry is
            // never touched.
            if (this.printForm.Cancelled)
            {
                this.printForm.Dispose();
                return;
            }

            //first get "parent" Window for later activation (MAIN CRITERION for IE to LOST FOCUS after closing IE ON TASK BAR)
            Form mainForm = (Form)this.infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("core", "GetMainForm", new object[0]);

            //show preview to use IE's preview
            // The preview runs on this browser, which stays until the watcher finds the preview
            // closed and disposes it then.
            WebBrowser webBrowser = new WebBrowser();
            {
                webBrowser.Parent = mainForm;
                webBrowser.DocumentText = this.result;
                // The document loads only while messages are pumped, and this handler runs on the
                // UI thread, so the loop calls DoEvents between 50 ms sleeps.
                while (webBrowser.ReadyState != WebBrowserReadyState.Complete)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
                // This must come before PutNewIERegistryValues, otherwise the new header and
                // footer would be saved as the ones to restore.
                this.SaveIERegistryValuesToMemory();

                this.PutNewIERegistryValues(this.currentHeader, this.currentFooter);
                if (this.printForm != null)
                    this.printForm.Dispose();

                this.ieCloseHandler = new AVBackgroundWorker();
                this.ieCloseHandler.DoWork += new System.ComponentModel.DoWorkEventHandler(ieCloseHandler_DoWork);
                this.ieCloseHandler.RunWorkerCompleted +=new System.ComponentModel.RunWorkerCompletedEventHandler(ieCloseHandler_RunWorkerCompleted);
                // Handlers run in subscription order, so the registry is restored before the
                // browser is disposed.
                this.ieCloseHandler.RunWorkerCompleted += delegate { webBrowser.Dispose(); };
                webBrowser.ShowPrintPreviewDialog();
                // If no preview window exists at the first check, the watcher finishes at once and
                // restores the registry right away.
                this.ieCloseHandler.RunWorkerAsync();
            }
        }

        private void ieCloseHandler_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // DoWork always sets true, so the saved values are always written back.
            if ((bool)e.Result)
                this.RollbackIERegistryValues();
        }

        /// <summary>
        /// Runs on a pool thread and checks every 100 ms for a window of the preview dialog class;
        /// FindWindow returns 0 once none exists.
        /// </summary>
        private void ieCloseHandler_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //wait until IE preview form is active
            while (FindWindow("Internet Explorer_TridentDlgFrame", null) > 0)
            {//dividne 'find' search using windows name (IE Preview) returning windows pointer (!< 1)
                // if form exists > nothing > or Thread.Sleep for optional use
                System.Threading.Thread.Sleep(100);
            }

            //IE preview form no atcive > return true > backgrounds Worker will be used (fires event RunWorkCompleted)
            e.Result = true;
        }

        /// <summary>
        /// Sets the flag on the PrintingCore that bw_DoWork appended at index 2 of the worker's
        /// Parameters.
        /// </summary>
        private void printForm_OnCancelled(object sender, EventArgs e)
        {
            ((PrintingCore)bw.Parameters[2]).Cancelled = true;
        }

        /// <summary>
        /// Runs on the UI thread with the ProgressHolder sent by printingCore_CollectionProgress.
        /// </summary>
        private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ProgressHolder ph = (ProgressHolder)e.UserState;
            // Integer division is used, so 37 of 120 items gives 3700 / 120 = 30 and {0} in the
            // message becomes "30%".
            this.printForm.Message = string.Format(ph.Message, Convert.ToString(100 * ph.Progress / ph.MaxProgress) + "%");
            this.printForm.Progress = ph.Progress;
            this.printForm.MaxProgress = ph.MaxProgress;
            this.printForm.Refresh();
        }

        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread and leaves the rendered HTML in result for
            // bw_RunWorkerCompleted.
            PrintingCore printingCore = new PrintingCore();

            BasicCollection printCollection = (BasicCollection)bw.Parameters[0];
            ((InShopCollection)printCollection).Tag = "@base";
            printingCore.Collections.Add((InShopCollection)printCollection);
            string templateFileName = (string)bw.Parameters[1];
            bw.Parameters.Add(printingCore);
            // With code "en", templates are looked up in <languages>\templates\en.
            printingCore.TemplatesDir = System.IO.Path.Combine(System.IO.Path.Combine(this.infrastructure.DesignerPaths.Languages, TEMPLATES_DIR), this.infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            // Stored on the form so printingCore_CollectionProgress can reach this worker.
            printForm.Tag = bw;

            //create parse string expression
            System.Text.StringBuilder expression = new System.Text.StringBuilder();
            if (this.settingsTable != null)
            {//add setvalue tags from settings tables if exists
                // With settings {title: Stock} and template "list.htm", the expression becomes
                // <setvalue _name="title" _value="Stock" /><include _template="list.htm" />.
                foreach (object key in this.settingsTable.Keys)
                    expression.Append(string.Format("<setvalue _name=\"{0}\" _value=\"{1}\" />", key, this.settingsTable[key]));
            }
            expression.Append(string.Format("<include _template=\"{0}\" />", templateFileName));

            printingCore.CollectionProgress += new PrintingCore.OnCollectionProgress(printingCore_CollectionProgress);
            this.result = printingCore.Parse(expression.ToString());
            // Every print overwrites PrintHelper.txt in the user's local application data folder
            // with the rendered HTML.
            using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrintHelper.txt"), false))
                sw.WriteLine(this.result);
        }

        /// <summary>
        /// PrintingCore raises this on the worker thread. ReportProgress passes the holder to
        /// bw_ProgressChanged on the UI thread, so the percent argument stays 0 and the real
        /// numbers travel in the holder.
        /// </summary>
        private void printingCore_CollectionProgress(object sender, string reportText, int actualItem, int totalItems)
        {
            ProgressHolder ph = new ProgressHolder();
            ph.Message = reportText;
            ph.MaxProgress = totalItems;
            ph.Progress = actualItem;
            ((AVBackgroundWorker)printForm.Tag).ReportProgress(0, ph);
        }

        private void SaveIERegistryValuesToMemory()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(IE_PAGE_SETUP_KEY, true))
            {
                if (key != null)
                {
                    // A missing key or value leaves empty strings, and those are what the rollback
                    // later writes.
                    ieHeader = key.GetValue("header", string.Empty).ToString();
                    ieFooter = key.GetValue("footer", string.Empty).ToString();
                }
                else
                {
                    ieHeader = string.Empty;
                    ieFooter = string.Empty;
                }
            }
        }

        private void PutNewIERegistryValues(string header, string footer)
        {
            // CreateSubKey creates the key if it is missing, and a null argument keeps that value
            // as it was.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(IE_PAGE_SETUP_KEY))
            {
                if (header != null)
                    key.SetValue("header", header);

                if (footer != null)
                    key.SetValue("footer", footer);
            }
        }

        private void RollbackIERegistryValues()
        {
            // Writes back what SaveIERegistryValuesToMemory stored, so a value that was missing
            // before now holds an empty string instead of being removed.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(IE_PAGE_SETUP_KEY))
            {
                key.SetValue("header", ieHeader);
                key.SetValue("footer", ieFooter);
            }
        }
    }

    /// <summary>
    /// Carries message, current item and item count from the worker thread to the UI thread through
    /// UserState.
    /// </summary>
    class ProgressHolder
    {
        public string Message;
        public int Progress;
        public int MaxProgress;
        public ProgressHolder()
        { }
    }
}
