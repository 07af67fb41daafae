/*
 * A wizard page that collects the SQL Server instance, the data store name, the login mode and a
 * sharing flag for a new data store. On first show, PageShow fills in a default store name,
 * selects Windows login and loads the server list from the wizard's instances. After that, every
 * radio, selection and text change goes through UpdatePanelStates and UpdateButtons, which tell
 * the wizard whether Next is allowed. GetNextPageIndex then works out the server name, checks for
 * an existing store, and writes the collected values into the wizard's internal parameters. Wizard
 * and Infrastructure must be assigned before PageShow or UpdateGUI runs, because both dereference
 * them without checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WizardPages
{
    /// <summary>
    /// Names the data store, picks a server from the list or by name, and collects the login mode,
    /// then hands these to the wizard's internal parameters.
    /// </summary>
    public class WizardPage4 : UserControl, IWizardPage
    {
        private AVLabeledEdit lePassword;
        private AVLabeledEdit leLogin;
        private RadioButton rbAuto;
        private DoubleBufferedPanel pnlUserMode;
        private AVLabeledEdit leServerName;
        private RadioButton rbUserMode;
        private DoubleBufferedPanel pnlAuto;
        private UnderlineLabel ulLogin;
        private UnderlineLabel underlineLabel1;
        private AVLabeledEdit tbStoreName;
        /// <summary>
        /// rbAuto and rbUserMode choose between picking a server from the list and typing its name,
        /// while rbWA and rbSql, grouped in panel1, choose the login mode.
        /// </summary>
        private RadioButton rbWA;
        private RadioButton rbSql;
        private Panel panel1;
        private ComboBox lbServers;

        /// <summary>
        /// infrastructure provides the LanguageManager used for all localised text, and wizard is
        /// used by every handler that updates buttons or reads the instance list.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private Wizard wizard;
        /// <summary>
        /// Its checked state is passed on as the "EnableStore" parameter.
        /// </summary>
        private CheckBox chbEnableStore;

        public WizardPage4()
        {
            // The designer code sets rbAuto.Checked before attaching its CheckedChanged handler,
            // so no handler runs here while wizard is still null.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose skips it unless other code
        /// fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.rbUserMode = new System.Windows.Forms.RadioButton();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSql = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbEnableStore = new System.Windows.Forms.CheckBox();
            this.tbStoreName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlUserMode = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.leServerName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlAuto = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.lbServers = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.pnlUserMode.SuspendLayout();
            this.pnlAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.Checked = true;
            this.rbAuto.Location = new System.Drawing.Point(22, 83);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(116, 17);
            this.rbAuto.TabIndex = 1;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "Vybrat ze seznamu";
            this.rbAuto.UseVisualStyleBackColor = true;
            this.rbAuto.CheckedChanged += new System.EventHandler(this.RadiosCheckedChanged);
            // 
            // rbUserMode
            // 
            this.rbUserMode.AutoSize = true;
            this.rbUserMode.Location = new System.Drawing.Point(22, 144);
            this.rbUserMode.Name = "rbUserMode";
            this.rbUserMode.Size = new System.Drawing.Size(155, 17);
            this.rbUserMode.TabIndex = 3;
            this.rbUserMode.Text = "Zadat nazev serveru rucne";
            this.rbUserMode.UseVisualStyleBackColor = true;
            this.rbUserMode.CheckedChanged += new System.EventHandler(this.RadiosCheckedChanged);
            // 
            // rbWA
            // 
            this.rbWA.AutoSize = true;
            this.rbWA.Location = new System.Drawing.Point(32, 3);
            this.rbWA.Name = "rbWA";
            this.rbWA.Size = new System.Drawing.Size(119, 17);
            this.rbWA.TabIndex = 23;
            this.rbWA.TabStop = true;
            this.rbWA.Text = "WindowsAutorizace";
            this.rbWA.UseVisualStyleBackColor = true;
            this.rbWA.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // rbSql
            // 
            this.rbSql.AutoSize = true;
            this.rbSql.Location = new System.Drawing.Point(187, 3);
            this.rbSql.Name = "rbSql";
            this.rbSql.Size = new System.Drawing.Size(97, 17);
            this.rbSql.TabIndex = 24;
            this.rbSql.TabStop = true;
            this.rbSql.Text = "SQL autorizace";
            this.rbSql.UseVisualStyleBackColor = true;
            this.rbSql.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbSql);
            this.panel1.Controls.Add(this.rbWA);
            this.panel1.Location = new System.Drawing.Point(16, 239);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(322, 25);
            this.panel1.TabIndex = 25;
            // 
            // chbEnableStore
            // 
            this.chbEnableStore.AutoSize = true;
            this.chbEnableStore.Location = new System.Drawing.Point(56, 38);
            this.chbEnableStore.Name = "chbEnableStore";
            this.chbEnableStore.Size = new System.Drawing.Size(282, 17);
            this.chbEnableStore.TabIndex = 29;
            this.chbEnableStore.Text = "Zpřístupnit datový sklad ostatním uživatelům počítače";
            this.chbEnableStore.UseVisualStyleBackColor = true;
            // 
            // tbStoreName
            // 
            this.tbStoreName.AcceptsReturn = true;
            this.tbStoreName.AcceptsTab = true;
            this.tbStoreName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbStoreName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbStoreName.LabelSpacing = 8;
            this.tbStoreName.LabelText = "Název datového skladu";
            this.tbStoreName.Location = new System.Drawing.Point(135, 11);
            this.tbStoreName.Name = "tbStoreName";
            this.tbStoreName.Size = new System.Drawing.Size(203, 21);
            this.tbStoreName.TabIndex = 22;
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 14;
            this.underlineLabel1.Location = new System.Drawing.Point(13, 65);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(354, 15);
            this.underlineLabel1.TabIndex = 20;
            this.underlineLabel1.Text = "Vyberte SQL server na kterém chcete vytvořit datový sklad";
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLogin.GradientHeight = 1;
            this.ulLogin.GradientLength = 80;
            this.ulLogin.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLogin.LineStartLeft = 0;
            this.ulLogin.LineStartTop = 14;
            this.ulLogin.Location = new System.Drawing.Point(13, 221);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(312, 15);
            this.ulLogin.TabIndex = 19;
            this.ulLogin.Text = "Prihlasovaci udaje";
            // 
            // lePassword
            // 
            this.lePassword.AcceptsReturn = true;
            this.lePassword.AcceptsTab = true;
            this.lePassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Zadejte heslo";
            this.lePassword.Location = new System.Drawing.Point(144, 292);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '●';
            this.lePassword.Size = new System.Drawing.Size(156, 21);
            this.lePassword.TabIndex = 9;
            this.lePassword.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            // 
            // leLogin
            // 
            this.leLogin.AcceptsReturn = true;
            this.leLogin.AcceptsTab = true;
            this.leLogin.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Prihlasovaci jmeno";
            this.leLogin.Location = new System.Drawing.Point(144, 265);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(156, 21);
            this.leLogin.TabIndex = 8;
            this.leLogin.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            // 
            // pnlUserMode
            // 
            this.pnlUserMode.Controls.Add(this.leServerName);
            this.pnlUserMode.Location = new System.Drawing.Point(48, 167);
            this.pnlUserMode.Name = "pnlUserMode";
            this.pnlUserMode.Size = new System.Drawing.Size(290, 42);
            this.pnlUserMode.TabIndex = 4;
            // 
            // leServerName
            // 
            this.leServerName.AcceptsReturn = true;
            this.leServerName.AcceptsTab = true;
            this.leServerName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.leServerName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leServerName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leServerName.LabelSpacing = 0;
            this.leServerName.LabelText = "Nazev instance";
            this.leServerName.Location = new System.Drawing.Point(8, 18);
            this.leServerName.Name = "leServerName";
            this.leServerName.Size = new System.Drawing.Size(244, 21);
            this.leServerName.TabIndex = 0;
            this.leServerName.TextChanged += new System.EventHandler(this.leServerName_TextChanged);
            this.leServerName.Leave += new System.EventHandler(this.leServerName_Leave);
            // 
            // pnlAuto
            // 
            this.pnlAuto.Controls.Add(this.lbServers);
            this.pnlAuto.Location = new System.Drawing.Point(48, 103);
            this.pnlAuto.Name = "pnlAuto";
            this.pnlAuto.Size = new System.Drawing.Size(290, 35);
            this.pnlAuto.TabIndex = 2;
            // 
            // lbServers
            // 
            this.lbServers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lbServers.FormattingEnabled = true;
            this.lbServers.Location = new System.Drawing.Point(0, 0);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(290, 21);
            this.lbServers.TabIndex = 0;
            this.lbServers.SelectedIndexChanged += new System.EventHandler(this.lbServers_SelectedIndexChanged);
            this.lbServers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbServers_Format);
            // 
            // WizardPage4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbEnableStore);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tbStoreName);
            this.Controls.Add(this.underlineLabel1);
            this.Controls.Add(this.ulLogin);
            this.Controls.Add(this.lePassword);
            this.Controls.Add(this.leLogin);
            this.Controls.Add(this.pnlUserMode);
            this.Controls.Add(this.rbUserMode);
            this.Controls.Add(this.pnlAuto);
            this.Controls.Add(this.rbAuto);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage4";
            this.Padding = new System.Windows.Forms.Padding(10, 20, 20, 20);
            this.Size = new System.Drawing.Size(365, 342);
            this.VisibleChanged += new System.EventHandler(this.WizardPage4_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlUserMode.ResumeLayout(false);
            this.pnlUserMode.PerformLayout();
            this.pnlAuto.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

        #region IWizardPage Members

        /// <summary>
        /// Must be set before UpdateGUI and before the list formats any item.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Must be set before PageShow, since PageShow and every button update call into it.
        /// </summary>
        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// Later shows only refresh button and panel state, keeping anything the user has entered.
        /// </summary>
        public void PageShow(bool firstShow)
        {
            if (!firstShow)
            {
                UpdateButtons();
                UpdatePanelStates();
                return;
            }

            tbStoreName.Text = wizard.GetDefaultStoreName();
            // Checking this runs rbWA_CheckedChanged, which disables the login and password
            // fields.
            rbWA.Checked = true;

            // EndUpdate sits in finally so the list repaints again even if reading the instances
            // throws.
            lbServers.BeginUpdate();
            try
            {
                lbServers.Items.Clear();
                // The items are the instance objects themselves, and lbServers_Format supplies
                // their display text. For example, "10.50" is kept, while "8.00" and "11.0" are
                // dropped.
                foreach (SQLServerInstanceInfo i in wizard.SqlServerInstances)
                {
                    // Only instances whose version starts with "9" or "10", or whose version is
                    // empty (unknown), are offered.
                    if (i.Version.StartsWith("9") || i.Version.StartsWith("10") || i.Version == string.Empty)
                    {
                        lbServers.Items.Add(i);
                    }
                }

                // An empty list leaves SelectedIndex at -1, which keeps Next disabled in list
                // mode.
                if (lbServers.Items.Count > 0)
                    lbServers.SelectedIndex = 0;
            }
            finally
            {
                lbServers.EndUpdate();
            }

            // This runs after the list is filled, so the state of Next reflects the item selected
            // above.
            UpdateButtons();
            UpdatePanelStates();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localised strings looked up by numeric id.
        /// </summary>
        public void UpdateGUI()
        {
            rbAuto.Text = infrastructure.LanguageManager.GetString(1688);
            rbUserMode.Text = infrastructure.LanguageManager.GetString(1689);

            leLogin.LabelText = infrastructure.LanguageManager.GetString(1691);
            lePassword.LabelText = infrastructure.LanguageManager.GetString(1692);
            leServerName.LabelText = infrastructure.LanguageManager.GetString(1693);
            tbStoreName.LabelText = infrastructure.LanguageManager.GetString(2288);
            rbWA.Text = infrastructure.LanguageManager.GetString(2279);
            rbSql.Text = infrastructure.LanguageManager.GetString(2280);

            underlineLabel1.Text = infrastructure.LanguageManager.GetString(1687);
            ulLogin.Text = infrastructure.LanguageManager.GetString(1690);
            chbEnableStore.Text = infrastructure.LanguageManager.GetString(2621);
        }

        public int GetNextPageIndex(bool nextBottonPressed)
        {
            // Back always returns to page 2.
            if (!nextBottonPressed) return 2;

            Wizard.EnumDuplicateWareHouseReason reason;
            string name;

            // The cast relies on UpdateButtons enabling Next only while an item is selected.
            if (rbAuto.Checked)
                name = ((SQLServerInstanceInfo)lbServers.SelectedItem).FullName;
            else
                name = leServerName.Text;

            // If the store already exists, the wizard moves to page 5 and none of the parameters
            // below are recorded.
            if (wizard.IsExistWareHouse(tbStoreName.Text, name, string.Empty, true, out reason))
            {
                return 5;
            }

            // These values are written only on the new-store path. UID and PWD are written even
            // under Windows login and hold whatever the disabled fields contain, so later pages
            // must use WA to decide which login applies.
            wizard.AddToInternalParameters("OkayIndex", 8);
            wizard.AddToInternalParameters("ReturnIndex", 5);
            wizard.AddToInternalParameters("ServerName", name);
            wizard.AddToInternalParameters("UID", leLogin.Text);
            wizard.AddToInternalParameters("PWD", lePassword.Text);
            wizard.AddToInternalParameters("WA", rbWA.Checked);
            wizard.AddToInternalParameters("StoreName", tbStoreName.Text);
            wizard.AddToInternalParameters("EnableStore", chbEnableStore.Checked);

            // Page 6 is returned only when no store with this name exists on the chosen server.
            return 6;            
        }

        #endregion IWizardPage Members

        #region (Events)

        private void cbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((SQLServerInstanceInfo)e.ListItem).FullName;
        }

        /// <summary>
        /// Display text for each list entry. A local "(local)" entry, matched case-insensitively,
        /// shows the localised name; others are upper-cased. The version follows after two spaces,
        /// or a localised placeholder when it is empty, e.g. "srv\inst" with version "9.00" shows
        /// "SRV\INST  (9.00)".
        /// </summary>
        private void lbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            // The cast holds because PageShow adds only SQLServerInstanceInfo objects to the list.
            SQLServerInstanceInfo ssii = (SQLServerInstanceInfo)e.ListItem;
            string name;
            // The comparison ignores case, so "(LOCAL)" also matches, but only when IsLocal is set
            // as well.
            if (ssii.IsLocal && string.Compare(ssii.FullName, "(local)", true) == 0)
            {
                name = infrastructure.LanguageManager.GetString(1709);
            }
            else
                name = ssii.FullName.ToUpper();
            if (ssii.Version != string.Empty)
                name = name + "  (" + ssii.Version + ")";
            else
                name = name + "  (" + infrastructure.LanguageManager.GetString(1661) + ")";
            e.Value = name;
        }

        /// <summary>
        /// Normalises the typed name, e.g. " //host/inst " becomes "\\host\inst", is collapsed to
        /// "\host\inst", and ends as "host\inst".
        /// </summary>
        private void leServerName_Leave(object sender, EventArgs e)
        {
            // Trimming happens first, so spaces around slashes at the ends are removed before the
            // conversion.
            string s = leServerName.Text.Trim().Replace("/", @"\");
            // One Replace pass can leave pairs behind, for example three backslashes become two,
            // so the loop repeats until no pair remains.
            while (s.IndexOf(@"\\") > -1)
            {
                s = s.Replace(@"\\", @"\");
            }
            // After collapsing there is at most one leading backslash, so removing a single
            // character is enough.
            if (s.StartsWith(@"\"))
                s = s.Remove(0, 1);
            // Setting Text fires TextChanged, so UpdateButtons runs again on the normalised name.
            leServerName.Text = s;
        }

        /// <summary>
        /// Next is enabled only when a server is chosen (a list selection, or non-empty typed text)
        /// and either Windows login is selected or a login name is filled in; the password may stay
        /// empty.
        /// </summary>
        private void UpdateButtons()
        {
            bool enable = false;

            if (rbAuto.Checked)
            {
                // In list mode only the selection counts, and any text in leServerName is ignored.
                if (lbServers.SelectedIndex >= 0 && lbServers.Items.Count > 0)
                {
                    if ((leLogin.Text != string.Empty || rbWA.Checked))
                    {
                        enable = true;
                    }
                }
            }
            else
            {
                // In typed mode the name is checked only for emptiness. It is not normalised until
                // the field loses focus.
                if (leServerName.Text != string.Empty && (leLogin.Text != string.Empty || rbWA.Checked)) enable = true;
            }

            // Only the third argument varies, and the first two are always passed as true.
            wizard.UpdateWizardButtons(true, true, enable);
        }

        /// <summary>
        /// Shared by the server name, login and password fields.
        /// </summary>
        private void leServerName_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// A new selection, or the list becoming empty, can change whether Next is allowed.
        /// </summary>
        private void lbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Only the panel of the active mode accepts input.
        /// </summary>
        private void UpdatePanelStates()
        {
            // Both radios sit on this control, so exactly one panel is enabled once a choice
            // exists.
            pnlAuto.Enabled = rbAuto.Checked;
            pnlUserMode.Enabled = rbUserMode.Checked;
        }

        /// <summary>
        /// Fires for both rbAuto and rbUserMode, once for the one being unchecked and once for the
        /// one being checked.
        /// </summary>
        private void RadiosCheckedChanged(object sender, EventArgs e)
        {
            // The panel state is updated before the buttons, though UpdateButtons reads only the
            // radios and fields, not the panels.
            UpdatePanelStates();
            UpdateButtons();
        }

        private void WizardPage4_VisibleChanged(object sender, EventArgs e)
        {
            bool connectChecked = false;
            if (wizard.InternalParameters.ContainsKey("Connect"))
                connectChecked = (bool)wizard.InternalParameters["Connect"];
        }

        private void lDb_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Shared by rbWA and rbSql; the login fields are editable only under SQL login.
        /// </summary>
        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the fields keeps their text, which GetNextPageIndex still passes on as UID
            // and PWD.
            leLogin.Enabled = rbSql.Checked;
            lePassword.Enabled = rbSql.Checked;
            UpdateButtons();
        }
    }
}
