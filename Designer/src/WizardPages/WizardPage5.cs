/*
 * Checks that the SQL Server chosen earlier in the wizard is reachable and of a supported version,
 * and then moves the wizard on by itself. PageShow disables the wizard buttons and starts a
 * BackgroundWorker. Its DoWork tries to start the Windows service for the ServerName parameter,
 * connects, and reads SERVERPROPERTY values. ProductVersion, Edition and MachineName are written
 * back as internal parameters, either from the query result or as empty strings after the final
 * connection failure. The shared result field then picks either the OkayIndex or the ReturnIndex
 * page when the worker completes.
 */
#region

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.Utils;

#endregion

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage5 : UserControl, IWizardPage
    {
        private DesignerInfrastructure infrastructure;
        private Wizard wizard;
        /// <summary>
        /// Written by the worker thread and read in RunWorkerCompleted, which runs only after
        /// DoWork has returned.
        /// </summary>
        private bool result;

        public WizardPage5()
        {
            this.InitializeComponent();
        }

        #region IWizardPage Members

        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        public Wizard Wizard
        {
            get { return this.wizard; }

            set { this.wizard = value; }
        }

        public void PageShow(bool firstShow)
        {
            this.wizard.UpdateWizardButtons(false, false, false);
            if (this.wizard.InternalParameters.ContainsKey("StatusMessage"))
            {
                // A StatusMessage parameter, when present, replaces the text set by UpdateGUI.
                this.lblTesting.Text = this.wizard.GetInternalParameter("StatusMessage").ToString();
            }

            // A new worker is started on each show, so the check is repeated every time the page
            // appears.
            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // With the default of 2, a failing server gets two connection tries with a 5-second
            // pause between them. The first failure leaves attempts at 1 and sleeps; the second
            // leaves it at 0 and reports the error.
            int attempts = 2;

            if (this.wizard.InternalParameters.ContainsKey("Attempts"))
            {
                attempts = (int) this.wizard.GetInternalParameter("Attempts");
            }

            this.result = false;
            while (attempts >= 0 &&
                   !this.result)
            {
                attempts--;
                try
                {
                    SQLServerServiceManager manager = new SQLServerServiceManager();
                    string serverName = (string) this.wizard.GetInternalParameter("ServerName");
                    if (string.Compare(serverName, "MSSQLSERVER", true) == 0)
                    {
                        // MSSQLSERVER is treated as the default instance, so it is passed as an
                        // empty machine name.
                        serverName = string.Empty;
                    }

                    if (serverName.IndexOf("\\") > -1)
                    {
                        string[] servers = serverName.Split(new char[] {'\\'});
                        manager.MachineName = servers[0];
                        manager.InstanceName = servers[1];
                    }
                    else
                    {
                        manager.MachineName = serverName;
                    }

                    // Any failure to query or start the service is swallowed, so the connection
                    // attempt below still runs.
                    if (manager.GetServiceStatus() != ServiceStatus.Running)
                        manager.StartService();
                }
                catch { }

                string connectionString;
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
                connectionBuilder.DataSource = Convert.ToString(this.wizard.GetInternalParameter("ServerName"));
                // WA must be present as a bool; the cast fails otherwise, and the exception is not
                // caught here.
                if ((bool) this.wizard.GetInternalParameter("WA"))
                {
                    connectionBuilder.IntegratedSecurity = true;
                }
                else
                {
                    connectionBuilder.UserID = Convert.ToString(this.wizard.GetInternalParameter("UID"));
                    connectionBuilder.Password = Convert.ToString(this.wizard.GetInternalParameter("PWD"));
                }
                connectionString = connectionBuilder.ConnectionString;

                try
                {
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        using (
                            SqlCommand command =
                                new SqlCommand(
                                    "SELECT SERVERPROPERTY('ProductVersion') AS ProductVersion, SERVERPROPERTY('Edition') AS Edition, SERVERPROPERTY('MachineName') AS MachineName, SERVERPROPERTY('ServerName') AS ServerName",
                                    connection))
                        {
                            command.Connection.Open();

                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    String productVersion = reader["ProductVersion"].ToString();
                                    String edition = reader["Edition"].ToString();
                                    String machineName = reader["MachineName"].ToString();

                                    if (SQLInstaller.IsSuportedSQLVersion(productVersion))
                                    {
                                        this.result = true;
                                    }
                                    else
                                    {
                                        StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(1695),
                                                                string.Format(
                                                                    this.infrastructure.LanguageManager.GetString(1696),
                                                                    productVersion, edition),
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error, this.infrastructure.LanguageManager);
                                        // An unsupported version ends the loop with result false,
                                        // so the wizard goes to ReturnIndex without retrying.
                                        attempts = -1;
                                    }

                                    // Stored for both supported and unsupported versions.
                                    this.wizard.AddToInternalParameters("ProductVersion", productVersion);
                                    this.wizard.AddToInternalParameters("Edition", edition);
                                    this.wizard.AddToInternalParameters("MachineName", machineName);
                                }

                                command.Connection.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The final failure reports the error, clears the server details and leaves
                    // result false.
                    if (attempts <= 0)
                    {
                        StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(1697),
                                                string.Format(this.infrastructure.LanguageManager.GetString(1698),
                                                              ex.Message),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error, this.infrastructure.LanguageManager);
                        this.wizard.AddToInternalParameters("ProductVersion", string.Empty);
                        this.wizard.AddToInternalParameters("Edition", string.Empty);
                        this.wizard.AddToInternalParameters("MachineName", string.Empty);

                        return;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(5000);
                    }
                }

                // Empties the connection pools so the next attempt opens a new physical connection
                // instead of reusing a pooled one.
                SqlConnection.ClearAllPools();
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // OkayIndex and ReturnIndex must be set as int internal parameters before this page
            // runs.
            if (this.result)
                this.wizard.ShowPage((int) this.wizard.GetInternalParameter("OkayIndex"));
            else
                this.wizard.ShowPage((int) this.wizard.GetInternalParameter("ReturnIndex"));
        }

        public void UpdateGUI()
        {
            this.lblTesting.Text = this.infrastructure.LanguageManager.GetString(1694);
        }

        public int GetNextPageIndex(bool nextBottonPressed)
        {
            // Returns -1 because navigation happens in worker_RunWorkerCompleted through ShowPage,
            // and the buttons stay disabled meanwhile.
            return -1;
        }

        #endregion
    }
}
