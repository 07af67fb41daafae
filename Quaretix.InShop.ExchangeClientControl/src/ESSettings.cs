/*
 * A login dialog built in code that picks a data store from the configuration and initializes
 * ExControl for it. The caller sets ExControl and calls RunForm, which lists the stores and
 * prefills the login. Its result tells whether the dialog has to be shown or whether TestDataStore
 * can be called directly. The OK button runs TestDataStore and SettingAlreadyExists and closes the
 * form only when both pass. FindStoreRoomByName and GetAutoCredentials are separate lookups, and
 * each one reads the configuration again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Dialog pro import z ekonomického systému: výběr datového skladu (Shop.DatabaseLayer.ConnectionString.N
    /// v config.xml) a přihlášení do něj. Po potvrzení je ExControl inicializován (InitCore) pro vybraný sklad.
    /// </summary>
    public class ESSettings : Form
    {
        const string DATABASE_CONFIG_SECTION = "Shop.DatabaseLayer.Config";
        /// <summary>
        /// The store number is appended to this prefix, for example
        /// "Shop.DatabaseLayer.ConnectionString.2".
        /// </summary>
        const string STOREROOM_SECTION = "Shop.DatabaseLayer.ConnectionString.";

        private ExchangeClientControl _ExControl;
        private string _ConfigPath;
        /// <summary>
        /// Store numbers kept at the same index as the cbStore items, so a combo index can be
        /// turned back into a store number.
        /// </summary>
        private List<string> _StoreRooms = new List<string>();

        private Label lblStore;
        private ComboBox cbStore;
        private Label lblUser;
        private TextBox tbUser;
        private Label lblPassword;
        private TextBox tbPassword;
        private Button btnOK;
        private Button btnCancel;

        public ESSettings()
        {
            InitializeComponent();
        }

        public ExchangeClientControl ExControl
        {
            get { return _ExControl; }
            set { _ExControl = value; }
        }

        /// <summary>
        /// Načte datové sklady z konfigurace a předvyplní sklad a přihlášení. Vrací true, pokud musí
        /// uživatel vybrat sklad nebo zadat přihlášení (více skladů nebo sklad bez uloženého přihlášení).
        /// </summary>
        public bool RunForm(string configPath)
        {
            _ConfigPath = configPath;
            ConfigManager config = LoadConfig(configPath);

            _StoreRooms.Clear();
            cbStore.Items.Clear();
            int count;
            // A missing or non-numeric CSCount leaves count at 0, which leads to the exception
            // below.
            int.TryParse(config.ReadValue(DATABASE_CONFIG_SECTION, "CSCount"), out count);
            for (int i = 0; i < count; i++)
            {
                string section = STOREROOM_SECTION + i;
                // Gaps are skipped. With CSCount 3 and only sections 0 and 2, _StoreRooms is
                // ["0","2"], so combo index 1 means store "2".
                if (!config.SectionExists(section))
                    continue;
                _StoreRooms.Add(i.ToString());
                // A store without a ShopName is listed under its number.
                cbStore.Items.Add(config.ReadValue(section, "ShopName") ?? i.ToString());
            }

            if (_StoreRooms.Count == 0)
                throw new UserMessageException("V konfiguraci " + configPath + " není nastaven žádný datový sklad.");

            // The login is prefilled from the first store only.
            cbStore.SelectedIndex = 0;
            tbUser.Text = config.ReadValue(STOREROOM_SECTION + _StoreRooms[0], "BusinessLayerUID") ?? string.Empty;
            tbPassword.Text = config.ReadValue(STOREROOM_SECTION + _StoreRooms[0], "BusinessLayerPWD") ?? string.Empty;

            // One store with a stored user returns false; two stores, or an empty user, return
            // true.
            return _StoreRooms.Count > 1 || tbUser.Text.Length == 0;
        }

        /// <summary>
        /// Inicializuje ExControl pro vybraný sklad se zadaným přihlášením; false, pokud přihlášení
        /// nebo připojení k databázi skladu selže.
        /// </summary>
        public bool TestDataStore()
        {
            // With no store selected, this returns false without calling InitCore.
            if (cbStore.SelectedIndex < 0)
                return false;
            try
            {
                // Uses the index mapping that RunForm built, so RunForm must have run first. Any
                // exception, including one from an unset ExControl, is caught below.
                _ExControl.InitCore(_ConfigPath, tbUser.Text, tbPassword.Text, _StoreRooms[cbStore.SelectedIndex]);
                return true;
            }
            catch (Exception ex)
            {
                // The failure is logged and reported only as false; btnOK_Click shows the message.
                Designer.Codebooks.ProtocolSender.Instance.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Číslo datového skladu (StoreRoom) se jménem storeName (ShopName).
        /// </summary>
        public string FindStoreRoomByName(string configPath, string storeName)
        {
            ConfigManager config = LoadConfig(configPath);
            int count;
            int.TryParse(config.ReadValue(DATABASE_CONFIG_SECTION, "CSCount"), out count);
            for (int i = 0; i < count; i++)
            {
                // Names are compared trimmed and without regard to case, and a missing ShopName
                // counts as empty. For example, " Eshop " matches "eshop". Unlike RunForm, this
                // does not check whether the section exists.
                if (string.Compare((config.ReadValue(STOREROOM_SECTION + i, "ShopName") ?? string.Empty).Trim(), storeName.Trim(), true) == 0)
                    return i.ToString();
            }
            throw new UserMessageException("Datový sklad se jménem " + storeName + " nebyl nalezen.");
        }

        /// <summary>
        /// Přihlášení uložené u datového skladu (BusinessLayerUID, BusinessLayerPWD).
        /// </summary>
        public void GetAutoCredentials(string configPath, string storeRoom, out string userName, out string password)
        {
            ConfigManager config = LoadConfig(configPath);
            userName = config.ReadValue(STOREROOM_SECTION + storeRoom, "BusinessLayerUID");
            password = config.ReadValue(STOREROOM_SECTION + storeRoom, "BusinessLayerPWD");
            // Only the user is checked; the password is returned as read, even if it is empty or
            // null.
            if (string.IsNullOrEmpty(userName))
                throw new UserMessageException("U datového skladu " + storeRoom + " není uloženo přihlášení (AutoCredentials).");
        }

        /// <summary>
        /// A new ConfigManager is made on every call, so each caller sees the file as it is now.
        /// </summary>
        private static ConfigManager LoadConfig(string configPath)
        {
            ConfigManager config = new ConfigManager();
            config.LoadConfig(configPath);
            return config;
        }

        /// <summary>
        /// btnOK has no DialogResult, so the form stays open when a check fails; only the
        /// assignment at the end closes it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!TestDataStore())
            {
                MessageBox.Show(this, "Přihlášení k vybranému datovému skladu se nezdařilo.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Runs only after InitCore has succeeded for the chosen store.
            if (!_ExControl.SettingAlreadyExists())
            {
                MessageBox.Show(this, "Ekonomický systém není nastaven. Nastavíte jej v agendě Nastavení/nastavení pro ekonomické systémy.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblStore = new Label();
            this.cbStore = new ComboBox();
            this.lblUser = new Label();
            this.tbUser = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblStore.Location = new Point(12, 15);
            this.lblStore.Size = new Size(100, 20);
            this.lblStore.Text = "Datový sklad:";
            this.cbStore.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbStore.Location = new Point(120, 12);
            this.cbStore.Size = new Size(200, 21);
            this.lblUser.Location = new Point(12, 45);
            this.lblUser.Size = new Size(100, 20);
            this.lblUser.Text = "Uživatel:";
            this.tbUser.Location = new Point(120, 42);
            this.tbUser.Size = new Size(200, 20);
            this.lblPassword.Location = new Point(12, 75);
            this.lblPassword.Size = new Size(100, 20);
            this.lblPassword.Text = "Heslo:";
            this.tbPassword.Location = new Point(120, 72);
            this.tbPassword.Size = new Size(200, 20);
            this.tbPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(164, 108);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(245, 108);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 143);
            this.Controls.AddRange(new Control[] { lblStore, cbStore, lblUser, tbUser, lblPassword, tbPassword, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import z ekonomického systému";
            this.ResumeLayout(false);
        }
    }
}
