/*
 * Builds the editor for the shop-wide Heureka settings and moves them between the Heureka tag and
 * the controls. The constructor creates a LayoutModule, loads the cart codebook, fills the combo
 * columns from it, then calls LoadSettings. LoadSettings reads the tag into a
 * DefaultHeurekaConversion and a DefaultHeurekaCart and fills check boxes, key edits and three
 * grids, each grid row keeping its binding object in Tag. Change events set the data-changed flag
 * unless _loading is set, and SaveSettings copies the controls back into those same binding
 * objects before writing and saving the tag group. HeurekaModule.DisposingInstance reads
 * DataChanged and may call SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// The shop-wide Heureka settings: conversion measuring (DefaultHeurekaConversion) and the Heureka cart
    /// (DefaultHeurekaCart) with its bindings of the shop's deliveries, payments and order states to the
    /// Heureka codebooks. Texts come from the language's "Heureka" table.
    /// </summary>
    [Localisation(TableName = "Heureka")]
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Same table as the Localisation attribute; GetText prefixes every key with
        /// "ModuleControl.".
        /// </summary>
        private const string TEXTTABLE = "Heureka";

        /// <summary>
        /// Created once in the constructor and reused by every LoadSettings to fetch the Heureka
        /// tag group.
        /// </summary>
        private global::Quaretix.InShop.LayoutModule.LayoutModule _layoutModule;
        /// <summary>
        /// Null, or with a null DefaultHeurekaSetting, when the shop lacks the Heureka group or
        /// tag; LoadSettings then disables the tabs and SaveSettings returns false.
        /// </summary>
        private HeurekaInfrastructure _heurekaInfrastructure;
        private HeurekaCartCodeBook _codebook;
        private DefaultHeurekaConversion _conversion;
        /// <summary>
        /// Replaced by each LoadSettings; grid rows hold references to its bindings, which
        /// SaveSettings edits in place.
        /// </summary>
        private DefaultHeurekaCart _cart;
        /// <summary>
        /// Used only to look up payment and delivery names by UniqueID while the grids are filled.
        /// </summary>
        private PaymentMethodCollection _payments;
        private DeliveryMethodCollection _deliveries;
        /// <summary>
        /// Read by HeurekaModule.DisposingInstance through DataChanged to decide whether to ask
        /// about saving.
        /// </summary>
        private bool _dataChanged = false;
        /// <summary>
        /// True while LoadSettings fills the controls, so their change events do not mark the data
        /// changed.
        /// </summary>
        private bool _loading = false;

        /// <summary>A value and its text for the combo columns and the PayU payment choice</summary>
        private class Item
        {
            public object Value { get; set; }
            public string Text { get; set; }
            public Item(object value, string text) { Value = value; Text = text; }
            /// <summary>
            /// The PayU combo has no DisplayMember, so it shows this text; the grid columns use
            /// Value and Text through ValueMember and DisplayMember.
            /// </summary>
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// The codebook must be loaded and prepareColumns run before LoadSettings, because the grid
        /// rows' cell values must match the Value of an item already in the combo columns.
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();

            DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
            infrastructure.LanguageManager.LocalizeControl(this);
            lblTitle.Text = infrastructure.LanguageManager.GetString(3805);
            lblSubtitle.Text = infrastructure.LanguageManager.GetString("HeurekaModuleControl.HeaderSubtitle");
            btnSaveChanges.Text = infrastructure.LanguageManager.GetString(163);
            // the HTML labels hide Label.Text, which LocalizeControl cannot tell apart
            infoHeurekaConversions.Text = GetText("infoHeurekaConversions");
            infoHeurekaCart.Text = GetText("infoHeurekaCart");

            _layoutModule = new global::Quaretix.InShop.LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
            _codebook = HeurekaCartCodeBook.Load();
            prepareColumns();
            LoadSettings();
        }

        public bool DataChanged
        {
            get { return _dataChanged; }
        }

        /// <summary>
        /// For example GetText("msgSaveChanges") looks up "ModuleControl.msgSaveChanges" in the
        /// "Heureka" table.
        /// </summary>
        internal string GetText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(TEXTTABLE, "ModuleControl." + key);
        }

        #region Load and save

        /// <summary>
        /// Can be called again to discard edits; every call builds new settings objects and refills
        /// all controls.
        /// </summary>
        public void LoadSettings()
        {
            // The finally block clears _loading on every exit, including the early return, but
            // that return skips setDataChanged below.
            _loading = true;
            try
            {
                _heurekaInfrastructure = HeurekaInfrastructure.LoadHeurekaInfrastructure(_layoutModule);
                // Without the Heureka tag both the tabs and the save button stay disabled, and
                // setDataChanged keeps the button disabled afterwards.
                tcHeureka.Enabled = btnSaveChanges.Enabled = _heurekaInfrastructure != null && _heurekaInfrastructure.DefaultHeurekaSetting != null;
                if (!tcHeureka.Enabled)
                    return;

                _conversion = new DefaultHeurekaConversion();
                // Both objects read the same tag with language ID 0.
                _conversion.Load(_heurekaInfrastructure, 0);
                _cart = new DefaultHeurekaCart();
                _cart.Load(_heurekaInfrastructure, 0);

                BusinessCore core = InstanceInfo.Infrastructure.BusinessCore;
                _payments = core.GetPayments(false);
                _deliveries = core.GetDeliveryMethods(false);
                // Runs before any grid is filled, so the rows show the bindings as ValidateData
                // leaves them.
                _cart.ValidateData(_codebook, _payments, _deliveries);

                chbConversionEnabled.Checked = _conversion.Enabled;
                txConversionKey.Text = _conversion.Key;
                chbHeurekaCartEnabled.Checked = _cart.CartEnabled;
                txHeurekaCartKey.Text = _cart.Key;

                dgvDelivery.Rows.Clear();
                foreach (DeliveryBinding db in _cart.DeliveryBindings)
                {
                    ISObjectBase method = _deliveries.FindByUniqueID(db.UniqueID);
                    // A null Heureka type is shown as an empty string, which matches the empty
                    // item that prepareColumns puts first in the combo column.
                    int row = dgvDelivery.Rows.Add(db.Enabled, ((DeliveryMethod)method).Name, db.HeurekaType ?? string.Empty);
                    // The Tag lets SaveSettings write the row's values back into this same
                    // binding.
                    dgvDelivery.Rows[row].Tag = db;
                }

                dgvPayments.Rows.Clear();
                comboPaymentForPayU.Items.Clear();
                // Index 0 is the "no default payment" choice; saving it stores an empty string in
                // DefaultPayment.
                comboPaymentForPayU.Items.Add(new Item(string.Empty, string.Empty));
                foreach (PaymentBinding pb in _cart.PaymentBindings)
                {
                    PaymentMethod method = (PaymentMethod)_payments.FindByUniqueID(pb.UniqueID);
                    int row = dgvPayments.Rows.Add(pb.Enabled, method.Name, pb.HeurekaType ?? string.Empty);
                    dgvPayments.Rows[row].Tag = pb;
                    // Each payment is also offered in the PayU combo, and the one whose UniqueID
                    // equals DefaultPayment becomes selected.
                    int index = comboPaymentForPayU.Items.Add(new Item(pb.UniqueID, method.Name));
                    if (pb.UniqueID == _cart.DefaultPayment)
                        comboPaymentForPayU.SelectedIndex = index;
                }
                // No payment matched DefaultPayment, so the empty choice is selected and
                // SelectedItem is never null when saving.
                if (comboPaymentForPayU.SelectedIndex == -1)
                    comboPaymentForPayU.SelectedIndex = 0;

                dgvStates.Rows.Clear();
                foreach (OrderStateBinding ob in _cart.OrderstateBindings)
                {
                    // CodeList.GetName shows the codebook name, or the raw code if the codebook
                    // lacks it; OrderState and DeliveryHeurekaType go in as ints, matching the int
                    // values in the combo items.
                    int row = dgvStates.Rows.Add(_codebook.order_state.GetName(ob.HeurekaState), ob.Enabled, ob.OrderState, ob.DeliveryHeurekaType);
                    dgvStates.Rows[row].Tag = ob;
                }
                updateGui();
            }
            finally
            {
                _loading = false;
            }
            // Loading counts as unchanged: the flag is cleared and the save button disabled.
            setDataChanged(false);
        }

        /// <summary>
        /// Writes the controls into the settings and saves them; false (with a message) when the
        /// enabled cart's bindings are incomplete, and nothing is saved then.
        /// </summary>
        public bool SaveSettings()
        {
            // Returns false without a message, so DisposingInstance keeps the module open.
            if (_heurekaInfrastructure == null || _heurekaInfrastructure.DefaultHeurekaSetting == null)
                return false;
            // Commits any cell still in edit mode so the loops below read its final value.
            dgvDelivery.EndEdit();
            dgvPayments.EndEdit();
            dgvStates.EndEdit();

            _conversion.Enabled = chbConversionEnabled.Checked;
            _conversion.Key = txConversionKey.Text;
            _cart.CartEnabled = chbHeurekaCartEnabled.Checked;
            _cart.Key = txHeurekaCartKey.Text;
            // The empty first item yields string.Empty rather than null.
            _cart.DefaultPayment = (string)((Item)comboPaymentForPayU.SelectedItem).Value;
            foreach (DataGridViewRow row in dgvDelivery.Rows)
            {
                DeliveryBinding db = (DeliveryBinding)row.Tag;
                db.Enabled = (bool)row.Cells[colDeliveryEnabled.Index].Value;
                // emptyToNull turns the empty combo choice back into null, the reverse of the ??
                // string.Empty used when loading.
                db.HeurekaType = emptyToNull(row.Cells[colDeliveryHeurekaType.Index].Value);
            }
            foreach (DataGridViewRow row in dgvPayments.Rows)
            {
                PaymentBinding pb = (PaymentBinding)row.Tag;
                pb.Enabled = (bool)row.Cells[colPaymentEnabled.Index].Value;
                pb.HeurekaType = emptyToNull(row.Cells[colPaymentHeurekaType.Index].Value);
            }
            foreach (DataGridViewRow row in dgvStates.Rows)
            {
                OrderStateBinding ob = (OrderStateBinding)row.Tag;
                ob.Enabled = (bool)row.Cells[colStateEnabled.Index].Value;
                ob.OrderState = (int)row.Cells[colOrderState.Index].Value;
                ob.DeliveryHeurekaType = (int)row.Cells[colStateDeliveryType.Index].Value;
            }

            // The bindings already hold the edits at this point, so a failed check leaves them
            // changed in memory but unsaved, and DataChanged stays true.
            if (_cart.CartEnabled)
            {
                string error = checkCartMappings();
                if (error != null)
                {
                    // The error is a text key, for example
                    // "errHeurekaCartMappings_DeliveryUnassigned", looked up as
                    // "ModuleControl.errHeurekaCartMappings_DeliveryUnassigned".
                    StandardHTMLDialog.Show(GetText("captionSaveChanges"), GetText(error), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            Language language = InstanceInfo.Infrastructure.DefaultLanguage;
            // Both objects write their values into the tag under the default language before one
            // Save stores the group with its tag.
            _conversion.UpdateInfrastructure(_heurekaInfrastructure, language);
            _cart.UpdateInfrastructure(_heurekaInfrastructure, language);
            _heurekaInfrastructure.Save();
            setDataChanged(false);
            return true;
        }

        /// <summary>
        /// An enabled cart needs an enabled delivery and payment, a Heureka type on each enabled one and
        /// at least one enabled order state; the key of the first missing piece's message, else null.
        /// </summary>
        private string checkCartMappings()
        {
            // Deliveries are checked before payments, so one enabled delivery without a Heureka
            // type is reported even when payments are also incomplete. Example: all deliveries
            // disabled, one enabled payment with a type gives DelPayMissing, and order states are
            // only checked after that passes.
            bool delivery = false, payment = false, state = false;
            foreach (DeliveryBinding db in _cart.DeliveryBindings)
            {
                if (!db.Enabled) continue;
                if (string.IsNullOrEmpty(db.HeurekaType))
                    return "errHeurekaCartMappings_DeliveryUnassigned";
                delivery = true;
            }
            foreach (PaymentBinding pb in _cart.PaymentBindings)
            {
                if (!pb.Enabled) continue;
                if (string.IsNullOrEmpty(pb.HeurekaType))
                    return "errHeurekaCartMappings_PaymentUnassigned";
                payment = true;
            }
            if (!delivery || !payment)
                return "errHeurekaCartMappings_DelPayMissing";
            foreach (OrderStateBinding ob in _cart.OrderstateBindings)
                if (ob.Enabled) state = true;
            if (!state)
                return "errHeurekaCartMappings_StatesMissing";
            return null;
        }

        /// <summary>
        /// Anything that is not a non-empty string becomes null: null, "" and a non-string value
        /// all give null, while "x" gives "x".
        /// </summary>
        private static string emptyToNull(object value)
        {
            string s = value as string;
            return string.IsNullOrEmpty(s) ? null : s;
        }

        #endregion

        /// <summary>
        /// The delivery and payment columns start with an empty item so a binding without a Heureka
        /// type has a matching cell value; order states start with item 0 and the delivery-type
        /// column has no empty item.
        /// </summary>
        private void prepareColumns()
        {
            colDeliveryHeurekaType.Items.Add(new Item(string.Empty, string.Empty));
            foreach (Code code in _codebook.delivery.codes)
                colDeliveryHeurekaType.Items.Add(new Item(code.code, code.name));
            colPaymentHeurekaType.Items.Add(new Item(string.Empty, string.Empty));
            foreach (Code code in _codebook.payment.codes)
                colPaymentHeurekaType.Items.Add(new Item(code.code, code.name));

            colOrderState.Items.Add(new Item(0, string.Empty));
            foreach (EnumOrderState state in Enum.GetValues(typeof(EnumOrderState)))
                colOrderState.Items.Add(new Item((int)state, state.ToString()));
            foreach (EnumDeliveryType type in Enum.GetValues(typeof(EnumDeliveryType)))
                colStateDeliveryType.Items.Add(new Item((int)type, type.ToString()));

            foreach (DataGridViewComboBoxColumn column in new DataGridViewComboBoxColumn[] { colDeliveryHeurekaType, colPaymentHeurekaType, colOrderState, colStateDeliveryType })
            {
                // Cells then store the Item's Value (string code or int) and show its Text.
                column.ValueMember = "Value";
                column.DisplayMember = "Text";
            }
        }

        /// <summary>
        /// Runs on every control change, even during loading, so the enabled state always follows
        /// the check boxes.
        /// </summary>
        private void updateGui()
        {
            txConversionKey.Enabled = chbConversionEnabled.Checked;
            pnlCart.Enabled = chbHeurekaCartEnabled.Checked;
        }

        /// <summary>
        /// While the tabs are disabled the save button is left alone, so it stays disabled when
        /// there is no Heureka tag.
        /// </summary>
        private void setDataChanged(bool changed)
        {
            _dataChanged = changed;
            if (tcHeureka.Enabled)
                btnSaveChanges.Enabled = changed;
        }

        /// <summary>
        /// Handles the two check boxes, the two key edits and the PayU combo.
        /// </summary>
        private void control_Changed(object sender, EventArgs e)
        {
            updateGui();
            if (!_loading)
                setDataChanged(true);
        }

        /// <summary>
        /// The _loading guard keeps row filling in LoadSettings from counting as a change.
        /// </summary>
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!_loading)
                setDataChanged(true);
        }

        private void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // a check box or combo change is committed at once, not when the cell is left
            DataGridView grid = (DataGridView)sender;
            // CommitEdit raises CellValueChanged at once, so grid_CellValueChanged marks the data
            // changed without the user leaving the cell.
            if (grid.IsCurrentCellDirty)
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The grid raises no exception for a value it cannot show, such as a cell value
            // missing from its combo column's items.
            e.ThrowException = false;
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            // The result is not used; SaveSettings shows its own warning when the cart check
            // fails.
            SaveSettings();
        }
    }

    #region Designer
    partial class ModuleControl
    {
        private System.ComponentModel.IContainer components = null;
        private Panel pnlHeader;
        private Label lblTitle;
        private Label lblSubtitle;
        private ToolStrip tsStrip;
        private ToolStripButton btnSaveChanges;
        private TabControl tcHeureka;
        private TabPage tbConversion;
        private TabPage tbCart;
        private AVHTMLLabel infoHeurekaConversions;
        private CheckBox chbConversionEnabled;
        private AVLabeledEdit txConversionKey;
        private Label lblGetFromHeureka2;
        private AVHTMLLabel infoHeurekaCart;
        private CheckBox chbHeurekaCartEnabled;
        private Panel pnlCart;
        private AVLabeledEdit txHeurekaCartKey;
        private Label lblGetFromHeureka3;
        private Label lblMapping;
        private TabControl tcMapping;
        private TabPage tpDeliveryBinding;
        private TabPage tpPayments;
        private DataGridView dgvDelivery;
        private DataGridViewCheckBoxColumn colDeliveryEnabled;
        private DataGridViewTextBoxColumn colDeliveryName;
        private DataGridViewComboBoxColumn colDeliveryHeurekaType;
        private DataGridView dgvPayments;
        private DataGridViewCheckBoxColumn colPaymentEnabled;
        private DataGridViewTextBoxColumn colPaymentName;
        private DataGridViewComboBoxColumn colPaymentHeurekaType;
        private Panel pnlPayU;
        private Label lblPaymentForPayU;
        private ComboBox comboPaymentForPayU;
        private GroupBox pnlHeurekaStateBinding;
        private DataGridView dgvStates;
        private DataGridViewTextBoxColumn colHeurekaState;
        private DataGridViewCheckBoxColumn colStateEnabled;
        private DataGridViewComboBoxColumn colOrderState;
        private DataGridViewComboBoxColumn colStateDeliveryType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared setup for the three grids, including the handlers for value changes, dirty cells
        /// and data errors.
        /// </summary>
        private DataGridView newGrid(string name)
        {
            DataGridView grid = new DataGridView();
            grid.Name = name;
            grid.Dock = DockStyle.Fill;
            // Rows come only from bindings, so there is no new-row placeholder whose null Tag
            // SaveSettings would try to cast.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = SystemColors.Window;
            grid.CellValueChanged += new DataGridViewCellEventHandler(this.grid_CellValueChanged);
            grid.CurrentCellDirtyStateChanged += new EventHandler(this.grid_CurrentCellDirtyStateChanged);
            grid.DataError += new DataGridViewDataErrorEventHandler(this.grid_DataError);
            return grid;
        }

        /// <summary>
        /// The combo columns get no items here; prepareColumns adds them after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.tsStrip = new ToolStrip();
            this.btnSaveChanges = new ToolStripButton();
            this.tcHeureka = new TabControl();
            this.tbConversion = new TabPage();
            this.tbCart = new TabPage();
            this.infoHeurekaConversions = new AVHTMLLabel();
            this.chbConversionEnabled = new CheckBox();
            this.txConversionKey = new AVLabeledEdit();
            this.lblGetFromHeureka2 = new Label();
            this.infoHeurekaCart = new AVHTMLLabel();
            this.chbHeurekaCartEnabled = new CheckBox();
            this.pnlCart = new Panel();
            this.txHeurekaCartKey = new AVLabeledEdit();
            this.lblGetFromHeureka3 = new Label();
            this.lblMapping = new Label();
            this.tcMapping = new TabControl();
            this.tpDeliveryBinding = new TabPage();
            this.tpPayments = new TabPage();
            this.dgvDelivery = newGrid("dgvDelivery");
            this.colDeliveryEnabled = new DataGridViewCheckBoxColumn();
            this.colDeliveryName = new DataGridViewTextBoxColumn();
            this.colDeliveryHeurekaType = new DataGridViewComboBoxColumn();
            this.dgvPayments = newGrid("dgvPayments");
            this.colPaymentEnabled = new DataGridViewCheckBoxColumn();
            this.colPaymentName = new DataGridViewTextBoxColumn();
            this.colPaymentHeurekaType = new DataGridViewComboBoxColumn();
            this.pnlPayU = new Panel();
            this.lblPaymentForPayU = new Label();
            this.comboPaymentForPayU = new ComboBox();
            this.pnlHeurekaStateBinding = new GroupBox();
            this.dgvStates = newGrid("dgvStates");
            this.colHeurekaState = new DataGridViewTextBoxColumn();
            this.colStateEnabled = new DataGridViewCheckBoxColumn();
            this.colOrderState = new DataGridViewComboBoxColumn();
            this.colStateDeliveryType = new DataGridViewComboBoxColumn();
            this.pnlHeader.SuspendLayout();
            this.tsStrip.SuspendLayout();
            this.tcHeureka.SuspendLayout();
            this.tbConversion.SuspendLayout();
            this.tbCart.SuspendLayout();
            this.pnlCart.SuspendLayout();
            this.tcMapping.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblSubtitle);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(700, 44);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(8, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.Location = new Point(10, 26);
            this.lblSubtitle.Name = "lblSubtitle";
            // 
            // tsStrip
            // 
            this.tsStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.tsStrip.Items.AddRange(new ToolStripItem[] { this.btnSaveChanges });
            this.tsStrip.Name = "tsStrip";
            this.btnSaveChanges.Image = Properties.Resources.heureka_strom;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Click += new EventHandler(this.btnSaveChanges_Click);
            // 
            // tcHeureka
            // 
            this.tcHeureka.Controls.Add(this.tbConversion);
            this.tcHeureka.Controls.Add(this.tbCart);
            this.tcHeureka.Dock = DockStyle.Fill;
            this.tcHeureka.Name = "tcHeureka";
            // 
            // tbConversion
            // 
            this.tbConversion.Controls.Add(this.lblGetFromHeureka2);
            this.tbConversion.Controls.Add(this.txConversionKey);
            this.tbConversion.Controls.Add(this.chbConversionEnabled);
            this.tbConversion.Controls.Add(this.infoHeurekaConversions);
            this.tbConversion.Name = "tbConversion";
            this.tbConversion.Text = "Měření konverzí";
            this.tbConversion.UseVisualStyleBackColor = true;
            this.infoHeurekaConversions.Dock = DockStyle.Top;
            this.infoHeurekaConversions.Name = "infoHeurekaConversions";
            this.infoHeurekaConversions.Size = new Size(690, 60);
            this.chbConversionEnabled.AutoSize = true;
            this.chbConversionEnabled.Location = new Point(12, 58);
            this.chbConversionEnabled.Name = "chbConversionEnabled";
            this.chbConversionEnabled.CheckedChanged += new EventHandler(this.control_Changed);
            this.txConversionKey.LabelPosition = LabelPosition.Left;
            this.txConversionKey.Location = new Point(150, 86);
            this.txConversionKey.Name = "txConversionKey";
            this.txConversionKey.Size = new Size(260, 20);
            this.txConversionKey.TextChanged += new EventHandler(this.control_Changed);
            this.lblGetFromHeureka2.AutoSize = true;
            this.lblGetFromHeureka2.Location = new Point(416, 89);
            this.lblGetFromHeureka2.Name = "lblGetFromHeureka2";
            // 
            // tbCart
            // 
            this.tbCart.Controls.Add(this.pnlCart);
            this.tbCart.Controls.Add(this.chbHeurekaCartEnabled);
            this.tbCart.Controls.Add(this.infoHeurekaCart);
            this.tbCart.Name = "tbCart";
            this.tbCart.Text = "Heureka košík";
            this.tbCart.UseVisualStyleBackColor = true;
            this.infoHeurekaCart.Dock = DockStyle.Top;
            this.infoHeurekaCart.Name = "infoHeurekaCart";
            this.infoHeurekaCart.Size = new Size(690, 110);
            this.chbHeurekaCartEnabled.Dock = DockStyle.Top;
            this.chbHeurekaCartEnabled.Name = "chbHeurekaCartEnabled";
            this.chbHeurekaCartEnabled.Padding = new Padding(8, 0, 0, 0);
            this.chbHeurekaCartEnabled.Size = new Size(690, 24);
            this.chbHeurekaCartEnabled.CheckedChanged += new EventHandler(this.control_Changed);
            // 
            // pnlCart
            // 
            this.pnlCart.Controls.Add(this.tcMapping);
            this.pnlCart.Controls.Add(this.pnlHeurekaStateBinding);
            this.pnlCart.Controls.Add(this.lblMapping);
            this.pnlCart.Controls.Add(this.lblGetFromHeureka3);
            this.pnlCart.Controls.Add(this.txHeurekaCartKey);
            this.pnlCart.Dock = DockStyle.Fill;
            this.pnlCart.Name = "pnlCart";
            this.txHeurekaCartKey.LabelPosition = LabelPosition.Left;
            this.txHeurekaCartKey.Location = new Point(150, 6);
            this.txHeurekaCartKey.Name = "txHeurekaCartKey";
            this.txHeurekaCartKey.Size = new Size(260, 20);
            this.txHeurekaCartKey.TextChanged += new EventHandler(this.control_Changed);
            this.lblGetFromHeureka3.AutoSize = true;
            this.lblGetFromHeureka3.Location = new Point(416, 9);
            this.lblGetFromHeureka3.Name = "lblGetFromHeureka3";
            this.lblMapping.Location = new Point(12, 34);
            this.lblMapping.Name = "lblMapping";
            this.lblMapping.Size = new Size(670, 18);
            // 
            // tcMapping
            // 
            this.tcMapping.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tcMapping.Controls.Add(this.tpDeliveryBinding);
            this.tcMapping.Controls.Add(this.tpPayments);
            this.tcMapping.Location = new Point(8, 54);
            this.tcMapping.Name = "tcMapping";
            this.tcMapping.Size = new Size(676, 190);
            this.tpDeliveryBinding.Controls.Add(this.dgvDelivery);
            this.tpDeliveryBinding.Name = "tpDeliveryBinding";
            this.tpPayments.Controls.Add(this.dgvPayments);
            this.tpPayments.Controls.Add(this.pnlPayU);
            this.tpPayments.Name = "tpPayments";
            this.dgvDelivery.Columns.AddRange(new DataGridViewColumn[] { this.colDeliveryEnabled, this.colDeliveryName, this.colDeliveryHeurekaType });
            this.colDeliveryEnabled.HeaderText = "Povoleno";
            this.colDeliveryEnabled.Name = "colDeliveryEnabled";
            this.colDeliveryEnabled.FillWeight = 20;
            this.colDeliveryName.HeaderText = "Doprava";
            this.colDeliveryName.Name = "colDeliveryName";
            this.colDeliveryName.ReadOnly = true;
            this.colDeliveryHeurekaType.HeaderText = "Doprava Heureky";
            this.colDeliveryHeurekaType.Name = "colDeliveryHeurekaType";
            this.dgvPayments.Columns.AddRange(new DataGridViewColumn[] { this.colPaymentEnabled, this.colPaymentName, this.colPaymentHeurekaType });
            this.colPaymentEnabled.HeaderText = "Povoleno";
            this.colPaymentEnabled.Name = "colPaymentEnabled";
            this.colPaymentEnabled.FillWeight = 20;
            this.colPaymentName.HeaderText = "Platba";
            this.colPaymentName.Name = "colPaymentName";
            this.colPaymentName.ReadOnly = true;
            this.colPaymentHeurekaType.HeaderText = "Platba Heureky";
            this.colPaymentHeurekaType.Name = "colPaymentHeurekaType";
            // 
            // pnlPayU
            // 
            this.pnlPayU.Controls.Add(this.comboPaymentForPayU);
            this.pnlPayU.Controls.Add(this.lblPaymentForPayU);
            this.pnlPayU.Dock = DockStyle.Bottom;
            this.pnlPayU.Name = "pnlPayU";
            this.pnlPayU.Size = new Size(668, 30);
            this.lblPaymentForPayU.AutoSize = true;
            this.lblPaymentForPayU.Location = new Point(4, 8);
            this.lblPaymentForPayU.Name = "lblPaymentForPayU";
            this.comboPaymentForPayU.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboPaymentForPayU.Location = new Point(230, 4);
            this.comboPaymentForPayU.Name = "comboPaymentForPayU";
            this.comboPaymentForPayU.Size = new Size(220, 21);
            this.comboPaymentForPayU.SelectedIndexChanged += new EventHandler(this.control_Changed);
            // 
            // pnlHeurekaStateBinding
            // 
            this.pnlHeurekaStateBinding.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHeurekaStateBinding.Controls.Add(this.dgvStates);
            this.pnlHeurekaStateBinding.Location = new Point(8, 250);
            this.pnlHeurekaStateBinding.Name = "pnlHeurekaStateBinding";
            this.pnlHeurekaStateBinding.Size = new Size(676, 200);
            this.dgvStates.Columns.AddRange(new DataGridViewColumn[] { this.colHeurekaState, this.colStateEnabled, this.colOrderState, this.colStateDeliveryType });
            this.colHeurekaState.HeaderText = "Stav Heureky";
            this.colHeurekaState.Name = "colHeurekaState";
            this.colHeurekaState.ReadOnly = true;
            this.colStateEnabled.HeaderText = "Povoleno";
            this.colStateEnabled.Name = "colStateEnabled";
            this.colStateEnabled.FillWeight = 20;
            this.colOrderState.HeaderText = "Stav objednávky";
            this.colOrderState.Name = "colOrderState";
            this.colStateDeliveryType.HeaderText = "Typ dopravy";
            this.colStateDeliveryType.Name = "colStateDeliveryType";
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tcHeureka);
            this.Controls.Add(this.tsStrip);
            this.Controls.Add(this.pnlHeader);
            this.Name = "ModuleControl";
            this.Size = new Size(700, 600);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.tsStrip.ResumeLayout(false);
            this.tsStrip.PerformLayout();
            this.tcHeureka.ResumeLayout(false);
            this.tbConversion.ResumeLayout(false);
            this.tbConversion.PerformLayout();
            this.tbCart.ResumeLayout(false);
            this.pnlCart.ResumeLayout(false);
            this.pnlCart.PerformLayout();
            this.tcMapping.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    #endregion
}
