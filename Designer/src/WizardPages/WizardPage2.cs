/*
 * Lets the user pick a local SQL Server instance of an accepted version, choose Windows or SQL
 * authentication, name the data store and set whether it is shared, then hands these choices to
 * the wizard. On first display PageShow fills the combo box from wizard.SqlServerInstances, which
 * page 0 filled. The radio-button and text handlers keep Next enabled only while a server is
 * selected and credentials are given. GetNextPageIndex stores the choices as wizard internal
 * parameters when Next is pressed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WaitForm;
using System.Management;
using Microsoft.Win32;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage2 : UserControl, IWizardPage
    {
        DesignerInfrastructure infrastructure;
        Wizard wizard;
        private bool eventsEnabled = true;

        public WizardPage2()
        {
            InitializeComponent();
        }

        #region IWizardPage members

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

        public void PageShow(bool firstShow)
        {
            eventsEnabled = false;

            if (!firstShow)
            {
                wizard.UpdateWizardButtons(true, true, (leLogin.Text != String.Empty || rbWMA.Checked) && cbServers.SelectedItem != null);
            }
            else
            {
                cbServers.BeginUpdate();
                try
                {
                    cbServers.Items.Clear();

                    // Lists only local instances whose Version starts with "9" or "10", or is
                    // empty. For example, "10.50.1600.1" passes, while "11.0.2100.60" and
                    // "8.00.194" are dropped.
                    foreach (SQLServerInstanceInfo serverInfo in wizard.SqlServerInstances)
                    {
                        //server je pro quaretix povolen, kdyz je to version 2005 a vyssi
                        if (serverInfo.IsLocal == true && (serverInfo.Version.StartsWith("9") || serverInfo.Version.StartsWith("10") || serverInfo.Version == string.Empty))
                            cbServers.Items.Add(serverInfo);
                    }

                    if (cbServers.Items.Count > 0)
                        cbServers.SelectedIndex = 0;
                }
                finally
                {
                    cbServers.EndUpdate();
                }

                leWarehouse.Text = wizard.GetDefaultStoreName();
                rbWMA.Checked = true;

                //default je IS autentizace
                wizard.UpdateWizardButtons(true, true, (leLogin.Text != String.Empty || rbWMA.Checked) && cbServers.SelectedItem != null);
                // Setting Checked raises CheckedChanged only when the value changes, so this
                // explicit call still disables the login fields when rbWMA was already checked.
                radioButton2_CheckedChanged(this, EventArgs.Empty);

                eventsEnabled = true;
            }
        }

        /// <summary>
        /// Replaces the designer-time texts with localized strings, so Infrastructure must be set
        /// first.
        /// </summary>
        public void UpdateGUI()
        {
            //Titulek
            ulLabel.Text = infrastructure.LanguageManager.GetString(1679);
            lblServers.Text = infrastructure.LanguageManager.GetString(1680);
            ulLogin.Text = infrastructure.LanguageManager.GetString(1681);
            leLogin.LabelText = infrastructure.LanguageManager.GetString(1682);
            lePassword.LabelText = infrastructure.LanguageManager.GetString(1683);

            rbWMA.Text = infrastructure.LanguageManager.GetString(2279);
            rbSQL.Text = infrastructure.LanguageManager.GetString(2280);
            leWarehouse.LabelText = infrastructure.LanguageManager.GetString(2288);
            chbEnableStore.Text = infrastructure.LanguageManager.GetString(2621);
            this.lblPasswordDescription.Text = infrastructure.LanguageManager.GetString(3782);
        }

        /// <summary>
        /// Back always returns 2. On Next, if a warehouse with the typed name already exists on the
        /// selected server, it returns 3 without storing anything; otherwise it stores the choices
        /// and returns 8. The SelectedItem cast needs a selected server, which the rule that
        /// enables Next also requires.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            if (!nextBottonPressed)
                return 2;

            Wizard.EnumDuplicateWareHouseReason reason;
            if (wizard.IsExistWareHouse(leWarehouse.Text, ((SQLServerInstanceInfo)cbServers.SelectedItem).FullName, string.Empty, true, out reason))
                return 3;

            wizard.AddToInternalParameters("OkayIndex", 7);//kopirovani souboru
            wizard.AddToInternalParameters("ReturnIndex", 2);

            wizard.AddToInternalParameters("EnableStore", chbEnableStore.Checked);

            wizard.AddToInternalParameters("ServerName", ((SQLServerInstanceInfo)cbServers.SelectedItem).FullName);
            wizard.AddToInternalParameters("UID", leLogin.Text);
            wizard.AddToInternalParameters("PWD", lePassword.Text);
            wizard.AddToInternalParameters("WA", rbWMA.Checked);
            wizard.AddToInternalParameters("PWD", lePassword.Text);
            wizard.AddToInternalParameters("StoreName", leWarehouse.Text);

            return 8;
        }

        #endregion

        /// <summary>
        /// A local "(local)" entry shows localized string 1709, and any other entry shows FullName
        /// in upper case, so "pc1\sqlexpress" appears as "PC1\SQLEXPRESS".
        /// </summary>
        private void cbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            SQLServerInstanceInfo serverInfo = (SQLServerInstanceInfo)e.ListItem;
            if (serverInfo.IsLocal && string.Compare(serverInfo.FullName, "(local)",true) == 0)
            {
                e.Value = infrastructure.LanguageManager.GetString(1709);
            }
            else
                e.Value = serverInfo.FullName.ToUpper();
        }

        private void leLogin_TextChanged(object sender, EventArgs e)
        {
            // Here Next is enabled by a login, a password or Windows authentication, and only with a
            // selected server. PageShow instead uses a login or Windows authentication.
            wizard.UpdateWizardButtons(true, true, (leLogin.Text != String.Empty || lePassword.Text != String.Empty || rbWMA.Checked) && cbServers.SelectedItem != null);
        }

        /// <summary>
        /// Trims surrounding spaces when focus leaves. If that changes the text, TextChanged fires
        /// again and the Next state is re-evaluated.
        /// </summary>
        private void leLogin_Leave(object sender, EventArgs e)
        {
            leLogin.Text = leLogin.Text.Trim();
        }

        private void WizardPage2_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both radio buttons share this handler. Login and password are editable only under SQL
        /// authentication, and Next is recomputed because Windows authentication alone can enable
        /// it.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            leLogin.Enabled = rbSQL.Checked;
            lePassword.Enabled = rbSQL.Checked;
            leLogin_TextChanged(sender, e);
        }
    }
}
