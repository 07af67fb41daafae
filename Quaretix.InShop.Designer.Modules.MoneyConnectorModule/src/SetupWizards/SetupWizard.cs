/*
 * Modal dialog that collects an application path, an agenda and an accounting year and writes
 * them, with the year's currency, into the caller's settings object. The caller must set
 * ConnectorManagerSettings before showing the form, since Load reads it. Changing the path, by
 * leaving the text box or through the finder dialog, reloads the agendas, and selecting an agenda
 * fills the year list from it. OK closes only when both lists hold a value; Cancel closes without
 * touching the settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.Designer.Codebooks;
using MoneySetuper = Quaretix.InShop.MoneyConnectors.MoneySetuper;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards
{
    /// <summary>
    /// Pruvodce zakladnim nastavenim propojeni: program Money S3, agenda a ucetni rok. Po OK jsou
    /// hodnoty zapsany do ConnectorManagerSettings (ulozi je az volajici).
    /// </summary>
    public class SetupWizard : Form
    {
        private Label lblMoneyAppPath;
        private TextBox txbMoneyAppPath;
        private Button btnBrowse;
        private Label lblAgenda;
        private ComboBox cmbAgenda;
        private Label lblYear;
        private ComboBox cmbYear;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Read on Load to preselect the path, agenda and year; written only by a successful OK.
        /// </summary>
        private MoneyConnectorManagerSettings connectorManagerSettings;

        public SetupWizard()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblMoneyAppPath = new Label();
            txbMoneyAppPath = new TextBox();
            btnBrowse = new Button();
            lblAgenda = new Label();
            cmbAgenda = new ComboBox();
            lblYear = new Label();
            cmbYear = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblMoneyAppPath.Location = new Point(12, 15);
            lblMoneyAppPath.Size = new Size(110, 13);
            lblMoneyAppPath.Text = "Money S3:";
            txbMoneyAppPath.Location = new Point(128, 12);
            txbMoneyAppPath.Size = new Size(300, 20);
            txbMoneyAppPath.Name = "txbMoneyAppPath";
            txbMoneyAppPath.Leave += new EventHandler(txbMoneyAppPath_Leave);
            btnBrowse.Location = new Point(434, 10);
            btnBrowse.Size = new Size(30, 23);
            btnBrowse.Text = "...";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            lblAgenda.Location = new Point(12, 45);
            lblAgenda.Size = new Size(110, 13);
            lblAgenda.Name = "lblAgenda";
            cmbAgenda.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAgenda.Location = new Point(128, 42);
            cmbAgenda.Size = new Size(300, 21);
            cmbAgenda.Name = "cmbAgenda";
            cmbAgenda.SelectedIndexChanged += new EventHandler(cmbAgenda_SelectedIndexChanged);
            lblYear.Location = new Point(12, 75);
            lblYear.Size = new Size(110, 13);
            lblYear.Name = "lblYear";
            cmbYear.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbYear.Location = new Point(128, 72);
            cmbYear.Size = new Size(300, 21);
            cmbYear.Name = "cmbYear";
            btnOK.Location = new Point(308, 110);
            btnOK.Size = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(389, 110);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Storno";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(476, 145);
            Controls.AddRange(new Control[] { lblMoneyAppPath, txbMoneyAppPath, btnBrowse, lblAgenda, cmbAgenda, lblYear, cmbYear, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetupWizard";
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(SetupWizard_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Nastaveni konektoru, ktere pruvodce vyplni.
        /// </summary>
        public MoneyConnectorManagerSettings ConnectorManagerSettings
        {
            get { return connectorManagerSettings; }
            set { connectorManagerSettings = value; }
        }

        private void SetupWizard_Load(object sender, EventArgs e)
        {
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.TbsbSetupWizard);
            lblAgenda.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MoneyAgenda);
            lblYear.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MoneyYear);
            txbMoneyAppPath.Text = connectorManagerSettings.MoneyAppPath;
            LoadAgends();
        }

        /// <summary>
        /// Agendy se nacitaji z instalace Money; neplatna cesta je jen vyprazdni.
        /// </summary>
        private void LoadAgends()
        {
            // Clearing both lists first means a missing file or a failed read leaves them empty
            // instead of showing the previous agenda and its years.
            cmbAgenda.DataSource = null;
            cmbYear.DataSource = null;
            if (!File.Exists(txbMoneyAppPath.Text))
                return;
            try
            {
                // Binding the agendas selects the first one, which fills the year list through
                // cmbAgenda_SelectedIndexChanged. If a stored agenda code is set, it is then
                // selected by value.
                cmbAgenda.DataSource = MoneySetuper.GetAgends(txbMoneyAppPath.Text);
                cmbAgenda.ValueMember = "Code";
                cmbAgenda.DisplayMember = "Name";
                if (!string.IsNullOrEmpty(connectorManagerSettings.MoneyAgend))
                    cmbAgenda.SelectedValue = connectorManagerSettings.MoneyAgend;
            }
            catch (Exception ex)
            {
                // A failed read is only logged. The lists stay empty, and OK will refuse to close.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null once the agenda list is cleared, and the year list is cleared
            // with it.
            MoneySetuper.MoneyAgenda agenda = cmbAgenda.SelectedItem as MoneySetuper.MoneyAgenda;
            cmbYear.DataSource = agenda != null ? agenda.Years : null;
            if (agenda != null)
            {
                cmbYear.ValueMember = "Code";
                cmbYear.DisplayMember = "Name";
                // Tries to reselect the stored year after each agenda change.
                if (!string.IsNullOrEmpty(connectorManagerSettings.MoneyYear))
                    cmbYear.SelectedValue = connectorManagerSettings.MoneyYear;
            }
        }

        private void txbMoneyAppPath_Leave(object sender, EventArgs e)
        {
            LoadAgends();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Starts the finder at the current path. Setting Text in code does not raise Leave, so
            // the agendas are reloaded explicitly after OK.
            MoneyFinderForm finder = new MoneyFinderForm();
            finder.MoneyAppPath = txbMoneyAppPath.Text;
            if (finder.ShowDialog(this) == DialogResult.OK)
            {
                txbMoneyAppPath.Text = finder.MoneyAppPath;
                LoadAgends();
            }
        }

        /// <summary>
        /// Bez agendy a roku nelze propojeni pouzit, proto pruvodce bez nich neskonci.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // SelectedValue is the Code member; a code that is empty or not a string counts as
            // missing and shows a warning.
            if (string.IsNullOrEmpty(cmbAgenda.SelectedValue as string) || string.IsNullOrEmpty(cmbYear.SelectedValue as string))
            {
                MessageBox.Show(this, InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.InvalidMoneyFile), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            connectorManagerSettings.MoneyAppPath = txbMoneyAppPath.Text;
            connectorManagerSettings.MoneyAgend = (string)cmbAgenda.SelectedValue;
            connectorManagerSettings.MoneyYear = (string)cmbYear.SelectedValue;
            MoneySetuper.MoneyYear year = cmbYear.SelectedItem as MoneySetuper.MoneyYear;
            // The home currency changes only when the selected year has one; otherwise the
            // previous value stays.
            if (year != null && !string.IsNullOrEmpty(year.Currency))
                connectorManagerSettings.HomeCurrency = year.Currency;
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
