/*
 * Modal list of the given warehouses from which the user chooses one. The constructor fills the
 * list, reads from the Shop.BusinessLayer.Login config section whether the dialog is to show next
 * time and which warehouse was chosen last, and selects that warehouse. The caller reads
 * SelectedWarehouse and ShowDialogNextTime after the dialog closes; nothing is written to the
 * config here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Warehouses {
    /// <summary>
    /// Vyber datoveho skladu (Shop.DatabaseLayer.ConnectionString.N) pri prihlaseni nebo zmene skladu.
    /// </summary>
    public class WarehouseSelection : Form {
        Modules.DesignerInfrastructure infrastructure;
        List<FullWarehouseInfo> warehouses;
        bool dataChanged = false;

        private Label lblWarehouses;
        private ListBox lbWarehouses;
        private CheckBox chbShowDialogNextTime;
        private Button btnOK;
        private Button btnCancel;

        public WarehouseSelection(Modules.DesignerInfrastructure infrastructure, List<FullWarehouseInfo> warehouses) {
            this.infrastructure = infrastructure;
            this.warehouses = warehouses;

            InitializeComponent();

            this.Text = infrastructure.LanguageManager.GetString(1970);
            lblWarehouses.Text = infrastructure.LanguageManager.GetString(1970);
            btnOK.Text = infrastructure.LanguageManager.GetString(10);
            btnCancel.Text = infrastructure.LanguageManager.GetString(13);

            foreach (FullWarehouseInfo info in warehouses)
                lbWarehouses.Items.Add(info);

            // Any stored value other than "0" leaves the box checked.
            chbShowDialogNextTime.Checked = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime") != "0";

            // naposledy vybrany sklad, jinak prave pouzivany
            int selected;
            // A value that is not a number falls back to the warehouse in use. An index outside
            // the list falls back to the first entry; for example, 5 with three warehouses selects
            // index 0.
            if (!int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"), out selected))
                selected = infrastructure.WarehouseIndex;
            if (selected >= 0 && selected < lbWarehouses.Items.Count)
                lbWarehouses.SelectedIndex = selected;
            else if (lbWarehouses.Items.Count > 0)
                lbWarehouses.SelectedIndex = 0;
        }

        private void InitializeComponent() {
            this.lblWarehouses = new Label();
            this.lbWarehouses = new ListBox();
            this.chbShowDialogNextTime = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblWarehouses
            // 
            this.lblWarehouses.Location = new Point(12, 9);
            this.lblWarehouses.Name = "lblWarehouses";
            this.lblWarehouses.Size = new Size(360, 18);
            // 
            // lbWarehouses
            // 
            this.lbWarehouses.FormattingEnabled = true;
            this.lbWarehouses.Location = new Point(12, 30);
            this.lbWarehouses.Name = "lbWarehouses";
            this.lbWarehouses.Size = new Size(360, 160);
            this.lbWarehouses.TabIndex = 0;
            this.lbWarehouses.Format += new ListControlConvertEventHandler(this.lbWarehouses_Format);
            this.lbWarehouses.DoubleClick += new EventHandler(this.lbWarehouses_DoubleClick);
            // 
            // chbShowDialogNextTime
            // 
            this.chbShowDialogNextTime.Location = new Point(12, 198);
            this.chbShowDialogNextTime.Name = "chbShowDialogNextTime";
            this.chbShowDialogNextTime.Size = new Size(360, 18);
            this.chbShowDialogNextTime.TabIndex = 1;
            this.chbShowDialogNextTime.Text = "Zobrazit výběr datového skladu při příštím spuštění";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 226);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            // 
            // WarehouseSelection
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 261);
            this.Controls.Add(this.lblWarehouses);
            this.Controls.Add(this.lbWarehouses);
            this.Controls.Add(this.chbShowDialogNextTime);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WarehouseSelection";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Vybrany sklad (FullWarehouseInfo, Tag = jeho index N)
        /// </summary>
        public object SelectedWarehouse {
            get { return lbWarehouses.SelectedItem; }
        }

        /// <summary>
        /// Seznam skladu byl zmenen a je treba jej ulozit
        /// </summary>
        public bool DataChanged {
            get { return dataChanged; }
        }

        public bool ShowDialogNextTime {
            get { return chbShowDialogNextTime.Checked; }
        }

        /// <summary>
        /// Smi uzivatel vypnout zobrazeni dialogu pri pristim spusteni
        /// </summary>
        public bool ShowDialogCheckBoxEnabled {
            get { return chbShowDialogNextTime.Enabled; }
            set { chbShowDialogNextTime.Enabled = value; }
        }

        void lbWarehouses_Format(object sender, ListControlConvertEventArgs e) {
            FullWarehouseInfo info = (FullWarehouseInfo)e.ListItem;
            // The list shows each item through this handler: the warehouse name, then the server
            // and database in parentheses, joined by a backslash.
            e.Value = string.Format("{0} ({1}\\{2})", info.WarehouseName, info.ServerName, info.DatabaseName);
        }

        void lbWarehouses_DoubleClick(object sender, EventArgs e) {
            // Double-click goes through the OK button's click, so the same check runs and the
            // button's DialogResult closes the form.
            if (lbWarehouses.SelectedItem != null)
                btnOK.PerformClick();
        }

        void btnOK_Click(object sender, EventArgs e) {
            // Every warehouse, not only the selected one, gets its Tag set on each OK, replacing
            // any earlier values.
            if (lbWarehouses.SelectedItem == null) {
                // Resetting DialogResult to None cancels the OK that the button's DialogResult
                // would apply, so the form stays open while nothing is selected.
                DialogResult = DialogResult.None;
                return;
            }

            // index skladu v seznamu = N jeho sekce Shop.DatabaseLayer.ConnectionString.N
            for (int i = 0; i < warehouses.Count; i++)
                warehouses[i].Tag = i;
        }
    }
}
