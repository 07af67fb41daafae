/*
 * Dialog that collects what to import from an inShop3 Designer: its directory, one of its shops,
 * the kinds of data and the import mode. Setting DesignerPath refills the shop list from the
 * directory's DescriptionIni. Both that refill and setting ShopKey end in SelectShop, which
 * selects the shop whose key matches the remembered _ShopKey, or else the first shop. OK closes
 * the dialog only when the directory holds a Designer and at least one kind of data is checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Výběr zdroje importu z inShop3: adresář Designeru inShop3, obchod (pracovní adresář Designeru),
    /// importovaná data a mód importu (1 = kompletní, 2 = rozdílový).
    /// </summary>
    public class frmSelectInShop3Dir : Form
    {
        private Label lblDesignerPath;
        private TextBox tbDesignerPath;
        private Button btnBrowse;
        private Label lblShop;
        private ComboBox cbShop;
        private CheckBox cbImportCatalogue;
        private CheckBox cbImportCustomers;
        private CheckBox cbImportOrders;
        private RadioButton rbComplete;
        private RadioButton rbDifferential;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Keeps the requested key even when no shop is listed yet, so ShopKey can be set before
        /// DesignerPath and still be selected once the list loads; the getter falls back to it
        /// while nothing is selected.
        /// </summary>
        private string _ShopKey;

        public frmSelectInShop3Dir()
        {
            InitializeComponent();
        }

        public string DesignerPath
        {
            get { return tbDesignerPath.Text.Trim(); }
            set
            {
                // Bez uložené cesty se Designer hledá v instalaci.
                tbDesignerPath.Text = String.IsNullOrEmpty(value) ? DesignerPathResolver.GetDesignerPath() : value;
                // The list is reloaded at once. LoadShops also runs when the text box loses focus,
                // so a path typed by hand is picked up too.
                LoadShops();
            }
        }

        public string ShopKey
        {
            get
            {
                ShopInfo shop = cbShop.SelectedItem as ShopInfo;
                return shop != null ? shop.ShopKey : _ShopKey;
            }
            set
            {
                _ShopKey = value;
                SelectShop();
            }
        }

        public bool ImportCatalogue
        {
            get { return cbImportCatalogue.Checked; }
            set { cbImportCatalogue.Checked = value; }
        }

        public bool ImportCustomers
        {
            get { return cbImportCustomers.Checked; }
            set { cbImportCustomers.Checked = value; }
        }

        public bool ImportOrders
        {
            get { return cbImportOrders.Checked; }
            set { cbImportOrders.Checked = value; }
        }

        public int ImportMode
        {
            // 1 means a complete import; any other value reads back as 2. For example, setting 0
            // or 3 checks the differential button.
            get { return rbComplete.Checked ? 1 : 2; }
            set
            {
                rbComplete.Checked = value == 1;
                rbDifferential.Checked = value != 1;
            }
        }

        public bool IgnoreDesignerVersionCheck;

        private void LoadShops()
        {
            cbShop.Items.Clear();
            // Shops are read only from a directory that IsInshopFolder accepts; otherwise the list
            // stays empty and nothing gets selected.
            if (DesignerPathResolver.IsInshopFolder(DesignerPath))
            {
                try
                {
                    foreach (ShopInfo shop in new DescriptionIni(DesignerPath).GetShopsInfo())
                        cbShop.Items.Add(shop);
                }
                catch (Exception)
                {
                    // Designer bez seznamu obchodů: zůstane prázdný výběr.
                }
            }
            SelectShop();
        }

        private void SelectShop()
        {
            foreach (ShopInfo shop in cbShop.Items)
                if (shop.ShopKey == _ShopKey)
                {
                    cbShop.SelectedItem = shop;
                    return;
                }
            // With no key match, the first shop is chosen, so a key left over from another
            // Designer directory gives way to that directory's first shop; an empty list leaves no
            // selection and ShopKey returns _ShopKey.
            if (cbShop.Items.Count > 0)
                cbShop.SelectedIndex = 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = DesignerPath;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    DesignerPath = dlg.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!DesignerPathResolver.IsInshopFolder(DesignerPath))
            {
                MessageBox.Show(this, "V adresáři " + DesignerPath + " není inShop3 Designer (inshop.exe).", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ImportCatalogue && !ImportCustomers && !ImportOrders)
            {
                MessageBox.Show(this, "Vyberte data k importu.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only setting DialogResult closes the modal form; the early returns above keep it
            // open so the user can correct the input.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblDesignerPath = new Label();
            this.tbDesignerPath = new TextBox();
            this.btnBrowse = new Button();
            this.lblShop = new Label();
            this.cbShop = new ComboBox();
            this.cbImportCatalogue = new CheckBox();
            this.cbImportCustomers = new CheckBox();
            this.cbImportOrders = new CheckBox();
            this.rbComplete = new RadioButton();
            this.rbDifferential = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblDesignerPath.Location = new Point(12, 15);
            this.lblDesignerPath.Size = new Size(110, 20);
            this.lblDesignerPath.Text = "inShop3 Designer:";
            this.tbDesignerPath.Location = new Point(128, 12);
            this.tbDesignerPath.Size = new Size(230, 20);
            this.tbDesignerPath.Leave += delegate { LoadShops(); };
            this.btnBrowse.Location = new Point(364, 10);
            this.btnBrowse.Size = new Size(28, 23);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblShop.Location = new Point(12, 45);
            this.lblShop.Size = new Size(110, 20);
            this.lblShop.Text = "Obchod:";
            this.cbShop.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbShop.Location = new Point(128, 42);
            this.cbShop.Size = new Size(264, 21);
            this.cbImportCatalogue.Location = new Point(128, 75);
            this.cbImportCatalogue.Size = new Size(264, 20);
            this.cbImportCatalogue.Text = "Katalog";
            this.cbImportCustomers.Location = new Point(128, 97);
            this.cbImportCustomers.Size = new Size(264, 20);
            this.cbImportCustomers.Text = "Zákazníci";
            this.cbImportOrders.Location = new Point(128, 119);
            this.cbImportOrders.Size = new Size(264, 20);
            this.cbImportOrders.Text = "Objednávky";
            this.rbComplete.Location = new Point(128, 149);
            this.rbComplete.Size = new Size(264, 20);
            this.rbComplete.Text = "Kompletní import";
            this.rbDifferential.Location = new Point(128, 171);
            this.rbDifferential.Size = new Size(264, 20);
            this.rbDifferential.Text = "Rozdílový import";
            this.rbDifferential.Checked = true;
            this.btnOK.Location = new Point(236, 205);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(317, 205);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(404, 240);
            this.Controls.AddRange(new Control[] { lblDesignerPath, tbDesignerPath, btnBrowse, lblShop, cbShop,
                cbImportCatalogue, cbImportCustomers, cbImportOrders, rbComplete, rbDifferential, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import dat z inShop3";
            this.ResumeLayout(false);
        }
    }
}
