/*
 * Runs once, when the page is first shown: it makes sure the SQLBrowser service is set to start
 * automatically and is running, builds the list of SQL Server instances, and moves the wizard to
 * page 1. PageShow drives this sequence and calls worker_DoWork and worker_RunWorkerCompleted
 * directly on its own thread, not through a BackgroundWorker. worker_DoWork merges instances from
 * the SMO network enumeration with local instances listed in the registry, sorts them, and
 * replaces wizard.SqlServerInstances under a lock. The host must set infrastructure and wizard
 * through the properties before calling PageShow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Modules;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.Collections;
using Quaretix.InShop.Designer.WaitForm;
using Microsoft.SqlServer.Management.Smo;
using System.ComponentModel;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Windows.Forms;
using System.Data;
using System.Management;
using System.ServiceProcess;
using System.Diagnostics;

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage0 : UserControl, IWizardPage
    {
        DesignerInfrastructure infrastructure;
        Wizard wizard;
        /// <summary>
        /// Created, shown and disposed within each CheckSQLBrowserService call; afterwards the
        /// field still holds the disposed instance.
        /// </summary>
        WaitFormHelper waitForm = null;
        #region SQLServerInstanceInfoComparer class
        private class SQLServerInstanceInfoComparer : IComparer<SQLServerInstanceInfo>
        {
            #region IComparer<SQLServerInstanceInfo> Members
            public int Compare(SQLServerInstanceInfo x, SQLServerInstanceInfo y)
            {
                return string.Compare(x.FullName, y.FullName, true);
            }
            #endregion
        }
        #endregion

        public WizardPage0()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When the service is installed, this sets it to automatic start and runs it while a wait
        /// form is shown. A missing service ends the method quietly. An InvalidOperationException,
        /// which ServiceController.Start throws when it cannot start the service, is shown to the
        /// user. Any other exception is only logged. In every case the finally block closes the
        /// wait form.
        /// </summary>
        private void CheckSQLBrowserService()
        {
            try
            {
                //Pokud neni nainstalován SQL server, pak nema ani SQL Browser --> rovnou skocime na Exception
                waitForm = new WaitFormHelper(infrastructure, false);
                waitForm.SetInfoLabel(infrastructure.LanguageManager.GetString(3724));
                waitForm.progressBar = new ProgressBar();
                waitForm.Show();

                // Constructing the object does not query WMI. Get() does the lookup and throws
                // when no service has that name.
                ManagementObject wmiService = new ManagementObject("Win32_Service.Name='SQLBrowser'");
                try
                {
                    wmiService.Get();
                }
                catch (Exception)
                {
                    // This return still runs the finally block, so the wait form is hidden and
                    // disposed.
                    return;
                }
                //service je nainstalován - zjistím stav
                string smode = wmiService["StartMode"].ToString();
                // Every branch ends in CheckAndStartService. Only the automatic modes skip the
                // reconfiguration, and an unlisted mode is also logged.
                switch (smode)
                {
                    case "Auto":
                    case "Automatic":
                        CheckAndStartService();
                        break;

                    case "Disabled":
                    case "Manual":
                        //nastavim na auto
                        SetStartupType(wmiService);
                        CheckAndStartService();
                        break;
                    
                    default:
                        ProtocolSender.Instance.LogEvent("Neočekávaný stav wmiService[\"StartMode\"].ToString() je " + smode);
                        SetStartupType(wmiService);
                        CheckAndStartService();
                        break;
                }
            }
            catch (System.InvalidOperationException exc)
            {
                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), exc.Message.Replace(" . ", " ")
                  , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, this.infrastructure, "Neni nainstalovan SQL Server nebo se nepodařilo nastartovat službu SQL Browser.");
            }
            finally
            { 
                if (waitForm != null)
                {
                    waitForm.Hide();
                    waitForm.Dispose();
                }
            }
        }


        /// <summary>
        /// Runs sc.exe against this machine to set SQLBrowser to automatic start, then rereads the
        /// mode through WMI and warns the user when it is not "Auto". Exceptions are logged and
        /// swallowed, so the caller still goes on to CheckAndStartService.
        /// </summary>
        private void SetStartupType(ManagementObject wmiService)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.WorkingDirectory = Environment.CurrentDirectory;
                psi.FileName = "sc";
                psi.Verb = "runas";
                psi.Arguments = "\\\\" + Environment.MachineName + " config SQLBrowser start= auto";
                Process proc = new Process();
                proc.StartInfo = psi;
                proc = Process.Start(psi);
                // Reading standard output to the end waits until sc closes its output, so the mode
                // is reread only after the command has finished writing.
                string stdout = proc.StandardOutput.ReadToEnd();
                // Assigning the parameter replaces only this method's local reference; the
                // caller's object is not refreshed. The property read below binds the new object
                // to WMI.
                wmiService = new ManagementObject("Win32_Service.Name='SQLBrowser'"); //nacitam znova - kvuli jistote
                string sstype = wmiService["StartMode"].ToString();
                // Only the exact text "Auto" counts as success, and the dialog result is not used.
                if (sstype != "Auto")
                {
                    DialogResult dr = StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3618), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }
        }

        /// <summary>
        /// Starts SQLBrowser when it is not running, blocks with no timeout until it reports
        /// Running, then pauses a further 5000 ms. Start and wait failures propagate to
        /// CheckSQLBrowserService.
        /// </summary>
        private void CheckAndStartService()
        {
            ServiceController service = new ServiceController("SQLBrowser");
            if (service.Status != ServiceControllerStatus.Running)
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running);
                Thread.Sleep(5000);
            }
        }

        #region IWizardPage members

        /// <summary>
        /// Later displays return at once. On the first display the steps run in order: lock the
        /// wizard buttons, read the warehouses, prepare the service, enumerate instances, then
        /// switch pages. An exception not caught earlier is logged and skips the page switch.
        /// </summary>
        public void PageShow(bool firstShow)
        {
            try
            {
                if (!firstShow)
                    return;

                wizard.UpdateWizardButtons(true, false, false);// prevent changing page during start guessing :-)
                wizard.ReadWarehouses();
                CheckSQLBrowserService();
                try
                {
                    // If an assembly that worker_DoWork references cannot be loaded,
                    // FileNotFoundException is raised at this call, outside worker_DoWork's own
                    // try blocks. It is swallowed so that the page switch below still happens.
                    worker_DoWork(new object(), new DoWorkEventArgs(""));
                }
                catch (System.IO.FileNotFoundException)
                {
                }
                // worker_RunWorkerCompleted ignores its arguments and only shows page 1, so the
                // wizard moves on whether or not any instance was found.
                worker_RunWorkerCompleted(new object(), new RunWorkerCompletedEventArgs(new object(), new Exception(), true));
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, this.infrastructure);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wizard.ShowPage(1);
        }

        /// <summary>
        /// Works in two phases, each with its own try. A failure in the SMO phase leaves the list
        /// empty or partial, and the registry phase still runs. A failure in the registry phase,
        /// which also covers sorting and publishing, is logged. If it happens before the publish
        /// step, wizard.SqlServerInstances keeps its old contents and the SMO results are discarded
        /// as well.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<SQLServerInstanceInfo> list = new List<SQLServerInstanceInfo>();
            Exception localException = null;
            //nejprve pomocí native code
            //bez připojení (objeví se i cizí sql servery v prostředí Active Directory)
            try
            {
                DataTable servers = SmoApplication.EnumAvailableSqlServers(false);
                if (servers.Rows.Count > 0)
                {
                    foreach (DataRow row in servers.Rows)
                    {
                        SQLServerInstanceInfo serverInfo = new SQLServerInstanceInfo();
                        if (string.Compare(row["Server"].ToString(), Environment.MachineName, true) == 0)
                        {
                            serverInfo.IsLocal = true;
                        }
                        serverInfo.FullName = row["Name"].ToString();
                        serverInfo.ServerName = row["Server"].ToString();
                        serverInfo.InstanceName = row["Instance"].ToString();
                        serverInfo.Version = row["Version"].ToString(); //empty pro 2000 server!!!
                        // This overwrites the IsLocal value set from the Server column above, so
                        // the enumeration's IsLocal column decides; the merge below matches only
                        // entries where it is true.
                        serverInfo.IsLocal = string.Compare(row["IsLocal"].ToString(), "true", true) == 0;
                        list.Add(serverInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                localException = ex;
            }

            try
            {
                string[] instances = null;
                if (CSCheckOSBitness.Is64BitOperatingSystem())
                    instances = GetInstances64();
                else
                    instances = GetInstances32();

                if (instances != null)
                {
                    foreach (string instance in instances)
                    {
                        RegistryKey rkey = Registry.LocalMachine.OpenSubKey(String.Format(@"Software\Microsoft\Microsoft SQL Server\{0}\MSSQLServer\CurrentVersion", instance));
                        if (rkey != null)
                        {
                            string version = (string)rkey.GetValue("CurrentVersion", null);
                            if (version != null)
                            {
                                // For example, machine PC1 and instance SQLEXPRESS give
                                // "PC1\SQLEXPRESS".
                                string fullname = Environment.MachineName + (@"\" + instance);
                                //pokud se zde nachazeji named servery, ktere nebere smoapplication - enum.available.servers budou nakonec pridany
                                bool exists = false;
                                // Matches case-insensitively against local entries only. A match
                                // adds nothing and only fills an empty Version. So an SMO entry
                                // "PC1\SQLEXPRESS" with no version takes the registry version
                                // instead of gaining a duplicate.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].IsLocal)
                                    {
                                        if (string.Compare(list[i].FullName, fullname, true) == 0)
                                        {
                                            exists = true;
                                            if (list[i].Version == string.Empty)
                                                list[i].Version = version;
                                            break;
                                        }
                                    }
                                }
                                if (!exists)
                                {
                                    SQLServerInstanceInfo serverInfo = new SQLServerInstanceInfo();
                                    serverInfo.FullName = fullname;
                                    serverInfo.InstanceName = instance;
                                    serverInfo.ServerName = Environment.MachineName;
                                    serverInfo.Version = version;
                                    serverInfo.IsLocal = true;
                                    list.Add(serverInfo);
                                }
                            }

                            rkey.Close();
                        }
                    }
                }
                list.Sort(new SQLServerInstanceInfoComparer());
                bool lockTaken = false;
                try 
                {   // Request the lock, and block until it is obtained.
                    // The lock object is this page instance, so only code that locks the same
                    // object is kept out while the wizard's list is cleared and refilled.
                    Monitor.Enter(this, ref lockTaken);
                    // When the lock is taken, update the shared resource.

                    wizard.SqlServerInstances.Clear();
                    wizard.SqlServerInstances.AddRange(list);
                }
                finally 
                {   // Ensure that the lock is released.
                    if (lockTaken) 
                        Monitor.Exit(this);
                }
            }
            catch (Exception ex)
            {
                localException = ex;
                ProtocolSender.Instance.LogException(localException);
            }
        }

        /// <summary>
        /// Returns the InstalledInstances multi-string as an array, or null when the key or the
        /// value is missing. A value of another type throws InvalidCastException, which
        /// worker_DoWork catches.
        /// </summary>
        private string[] GetInstances32()
        {
            string[] instances = null;
            RegistryKey rkey = null;

            rkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server");

            try
            {
                if (rkey != null)
                {
                    instances = (string[])rkey.GetValue("InstalledInstances", null);
                }
            }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }
            return instances;
        }

        private string[] GetInstances64()
        {
            string instancesString = Read64bitRegistryFrom32bitApp.RegistryWOW6432.GetRegKey64(Read64bitRegistryFrom32bitApp.RegHive.HKEY_LOCAL_MACHINE, @"Software\Microsoft\Microsoft SQL Server", "InstalledInstances");
            // The helper returns the multi-string as one text with NUL separators. Splitting with
            // RemoveEmptyEntries turns "SQLEXPRESS\0MSSQLSERVER" into two names and turns "" into
            // an empty array.
            return instancesString.Split(new string[]{"\0"}, StringSplitOptions.RemoveEmptyEntries);
        }

        public void UpdateGUI()
        {
            lblSearching.Text = infrastructure.LanguageManager.GetString(1673);//search
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }

        public Wizard Wizard
        {
            get
            {
                return wizard;
            }
            set
            {
                wizard = value;
            }
        }

        /// <summary>
        /// Returns -1 for both buttons; this page leaves instead through worker_RunWorkerCompleted
        /// calling ShowPage(1).
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            return -1;
        }

        #endregion
    }
}
