/*
 * Wizard page where the user enters a SQL server, the kind of authentication, a database and a
 * store name. PageShow fills the server list from the wizard on the first show, UpdateGUI replaces
 * the built-in texts with localized strings, and GetNextPageIndex hands the entries to the wizard.
 * Any change of server, authentication, login or password clears the database list and rechecks
 * whether Next is enabled; databases are read from the server only when their list drops down.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.WizardPages
{
    /// <summary>
    /// Join path (page 9): the user names an existing data store - SQL server, login, database and the
    /// store's name. Page 10 checks the database and saves the store.
    /// </summary>
    public class WizzardPage8 : UserControl, IWizardPage
    {
        DesignerInfrastructure infrastructure;
        Wizard wizard;

        private GUI.Components.UnderlineLabel ulLabel;
        private Label lblServers;
        private ComboBox cbServers;
        private GUI.Components.UnderlineLabel ulLogin;
        private RadioButton rbWMA;
        private RadioButton rbSQL;
        private GUI.Components.AVLabeledEdit leLogin;
        private GUI.Components.AVLabeledEdit lePassword;
        private Label lblDatabase;
        private ComboBox cbDatabases;
        private GUI.Components.AVLabeledEdit leWarehouse;

        public WizzardPage8()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ulLabel = new GUI.Components.UnderlineLabel();
            this.lblServers = new Label();
            this.cbServers = new ComboBox();
            this.ulLogin = new GUI.Components.UnderlineLabel();
            this.rbWMA = new RadioButton();
            this.rbSQL = new RadioButton();
            this.leLogin = new GUI.Components.AVLabeledEdit();
            this.lePassword = new GUI.Components.AVLabeledEdit();
            this.lblDatabase = new Label();
            this.cbDatabases = new ComboBox();
            this.leWarehouse = new GUI.Components.AVLabeledEdit();
            this.SuspendLayout();
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLabel.Location = new System.Drawing.Point(14, 12);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new System.Drawing.Size(312, 15);
            this.ulLabel.Text = "Databázový server";
            // 
            // lblServers
            // 
            this.lblServers.AutoSize = true;
            this.lblServers.Location = new System.Drawing.Point(30, 36);
            this.lblServers.Name = "lblServers";
            this.lblServers.Text = "Dostupné servery:";
            // 
            // cbServers
            // 
            this.cbServers.Location = new System.Drawing.Point(30, 52);
            this.cbServers.Name = "cbServers";
            this.cbServers.Size = new System.Drawing.Size(306, 21);
            this.cbServers.TabIndex = 1;
            this.cbServers.Format += new ListControlConvertEventHandler(this.cbServers_Format);
            this.cbServers.TextChanged += new EventHandler(this.connection_Changed);
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.Location = new System.Drawing.Point(14, 84);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.Text = "Přihlášení k serveru";
            // 
            // rbWMA
            // 
            this.rbWMA.AutoSize = true;
            this.rbWMA.Location = new System.Drawing.Point(17, 106);
            this.rbWMA.Name = "rbWMA";
            this.rbWMA.TabIndex = 2;
            this.rbWMA.Text = "Ověření systému Windows";
            this.rbWMA.CheckedChanged += new EventHandler(this.rbAuthentication_CheckedChanged);
            // 
            // rbSQL
            // 
            this.rbSQL.AutoSize = true;
            this.rbSQL.Location = new System.Drawing.Point(204, 106);
            this.rbSQL.Name = "rbSQL";
            this.rbSQL.TabIndex = 3;
            this.rbSQL.Text = "Ověření SQL Serveru";
            this.rbSQL.CheckedChanged += new EventHandler(this.rbAuthentication_CheckedChanged);
            // 
            // leLogin
            // 
            this.leLogin.LabelPosition = GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Uživatel";
            this.leLogin.Location = new System.Drawing.Point(125, 132);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(147, 21);
            this.leLogin.TabIndex = 4;
            this.leLogin.TextChanged += new EventHandler(this.connection_Changed);
            // 
            // lePassword
            // 
            this.lePassword.LabelPosition = GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Heslo";
            this.lePassword.Location = new System.Drawing.Point(125, 159);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '●';
            this.lePassword.Size = new System.Drawing.Size(147, 21);
            this.lePassword.TabIndex = 5;
            this.lePassword.TextChanged += new EventHandler(this.connection_Changed);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(30, 192);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Text = "Databáze";
            // 
            // cbDatabases
            // 
            this.cbDatabases.Location = new System.Drawing.Point(30, 208);
            this.cbDatabases.Name = "cbDatabases";
            this.cbDatabases.Size = new System.Drawing.Size(306, 21);
            this.cbDatabases.TabIndex = 6;
            this.cbDatabases.DropDown += new EventHandler(this.cbDatabases_DropDown);
            this.cbDatabases.TextChanged += new EventHandler(this.input_Changed);
            // 
            // leWarehouse
            // 
            this.leWarehouse.LabelPosition = GUI.Components.LabelPosition.Left;
            this.leWarehouse.LabelSpacing = 8;
            this.leWarehouse.LabelText = "Název datového skladu";
            this.leWarehouse.Location = new System.Drawing.Point(155, 244);
            this.leWarehouse.Name = "leWarehouse";
            this.leWarehouse.Size = new System.Drawing.Size(181, 21);
            this.leWarehouse.TabIndex = 7;
            this.leWarehouse.TextChanged += new EventHandler(this.input_Changed);
            // 
            // WizzardPage8
            // 
            this.Controls.Add(this.ulLabel);
            this.Controls.Add(this.lblServers);
            this.Controls.Add(this.cbServers);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.rbWMA);
            this.Controls.Add(this.rbSQL);
            this.Controls.Add(this.leLogin);
            this.Controls.Add(this.lePassword);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.cbDatabases);
            this.Controls.Add(this.leWarehouse);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizzardPage8";
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IWizardPage members

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// The first show offers the found servers (page 0's search) and SQL Server authentication; later
        /// shows keep what the user entered.
        /// </summary>
        public void PageShow(bool firstShow)
        {
            // A failure while filling the page is logged through ProtocolSender, and the page
            // keeps whatever was filled so far.
            try
            {
                if (firstShow)
                {
                    cbServers.Items.Clear();
                    foreach (SQLServerInstanceInfo serverInfo in wizard.SqlServerInstances)
                        cbServers.Items.Add(serverInfo);

                    if (cbServers.Items.Count > 0)
                        cbServers.SelectedIndex = 0;

                    leWarehouse.Text = wizard.GetDefaultStoreName();
                    // Checking rbSQL raises CheckedChanged, which enables the login fields, clears
                    // the database list and updates the buttons.
                    rbSQL.Checked = true;
                }

                updateButtons();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, infrastructure);
            }
        }

        public void UpdateGUI()
        {
            ulLabel.Text = infrastructure.LanguageManager.GetString(2275);
            lblServers.Text = infrastructure.LanguageManager.GetString(1680);
            ulLogin.Text = infrastructure.LanguageManager.GetString(1681);
            rbWMA.Text = infrastructure.LanguageManager.GetString(2279);
            rbSQL.Text = infrastructure.LanguageManager.GetString(2280);
            leLogin.LabelText = infrastructure.LanguageManager.GetString(1682);
            lePassword.LabelText = infrastructure.LanguageManager.GetString(1683);
            lblDatabase.Text = infrastructure.LanguageManager.GetString(4383);
            leWarehouse.LabelText = infrastructure.LanguageManager.GetString(2288);
        }

        /// <summary>
        /// Back returns to the choice of page 1. Next keeps the store's parameters (read by page 10 under these
        /// keys) and goes to page 10.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            if (!nextBottonPressed)
                return 1;

            wizard.AddToInternalParameters("ServerName", serverName());
            // WA is stored as a bool and the others as strings. The login and password are passed
            // as typed, while the database and store names are trimmed.
            wizard.AddToInternalParameters("WA", rbWMA.Checked);
            wizard.AddToInternalParameters("UID", leLogin.Text);
            wizard.AddToInternalParameters("PWD", lePassword.Text);
            wizard.AddToInternalParameters("StoreDB", cbDatabases.Text.Trim());
            wizard.AddToInternalParameters("StoreName", leWarehouse.Text.Trim());

            return 10;
        }

        #endregion

        /// <summary>
        /// A found server is kept by its full name; a server typed in is taken as it is.
        /// </summary>
        private string serverName()
        {
            SQLServerInstanceInfo serverInfo = cbServers.SelectedItem as SQLServerInstanceInfo;
            return serverInfo != null ? serverInfo.FullName : cbServers.Text.Trim();
        }

        private void updateButtons()
        {
            // Next is enabled only with a server, a database and a store name, plus a user name
            // under SQL Server authentication; the password may be empty. For example, Windows
            // authentication with the server and database filled but no store name keeps Next
            // disabled.
            wizard.UpdateWizardButtons(true, true, serverName() != string.Empty && cbDatabases.Text.Trim() != string.Empty &&
                leWarehouse.Text.Trim() != string.Empty && (rbWMA.Checked || leLogin.Text != string.Empty));
        }

        private void cbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            SQLServerInstanceInfo serverInfo = e.ListItem as SQLServerInstanceInfo;
            // The local default instance, "(local)" in any letter case, is shown with a localized
            // label, and other servers are shown upper-cased; the item itself keeps its FullName,
            // which is what serverName() returns.
            if (serverInfo != null)
                e.Value = serverInfo.IsLocal && string.Compare(serverInfo.FullName, "(local)", true) == 0
                    ? infrastructure.LanguageManager.GetString(1709) : serverInfo.FullName.ToUpper();
        }

        /// <summary>
        /// The databases of the server are listed when the list opens, with the login entered.
        /// </summary>
        private void cbDatabases_DropDown(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The typed name is put back after the refill, so a name entered by hand survives
                // opening the list.
                string text = cbDatabases.Text;
                cbDatabases.Items.Clear();
                cbDatabases.Items.AddRange(wizard.ReadDB(serverName(), rbWMA.Checked, lePassword.Text, leLogin.Text));
                cbDatabases.Text = text;
            }
            catch (Exception exc)
            {
                // If the server can't be read, an error with the exception text is shown and the
                // list stays empty.
                GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697),
                    string.Format(infrastructure.LanguageManager.GetString(1698), exc.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void rbAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            leLogin.Enabled = rbSQL.Checked;
            // The login fields are enabled only under SQL Server authentication and keep their
            // text; under Windows authentication, leLogin no longer decides whether Next is
            // enabled.
            lePassword.Enabled = rbSQL.Checked;

            // Both radio buttons share this handler, so one switch runs it twice, once for each
            // button's change.
            connection_Changed(sender, e);
        }

        /// <summary>
        /// Another server or login: the listed databases belong to the previous one.
        /// </summary>
        private void connection_Changed(object sender, EventArgs e)
        {
            // Only the items are cleared, not the typed database name, so a name entered by hand
            // stays and still counts for Next.
            cbDatabases.Items.Clear();
            input_Changed(sender, e);
        }

        private void input_Changed(object sender, EventArgs e)
        {
            // Changes made before the Wizard property is set leave the buttons alone.
            if (wizard != null)
                updateButtons();
        }
    }
}
