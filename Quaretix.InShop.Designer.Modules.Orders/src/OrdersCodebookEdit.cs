/*
 * Edits one shop order inside a host master edit form, which assigns ActualItem, Infrastructure
 * and MasterEditForm and then calls UpdateGUI for localized texts and the surcharge grid rows, and
 * IndexChanged for each record shown. IndexChanged runs UpdateGUIData, which rebuilds every
 * control from the Order while the shared disableEvents flag stops the combo box and payment date
 * handlers from writing back. Control handlers copy edits into the Order and its payment or
 * delivery method and call DataChanged, which sets the shared dataChanged flag and notifies the
 * master form. UpdateObject saves the order and then the ordering account's subject, and clears
 * the flag. The ordered products are rendered to HTML in a WebBrowser, where the ShowProducts flag
 * tells a load started by this code apart from a clicked link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Quaretix.InShop.Designer.Modules.Frames;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    public class OrdersCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl
    {
        private System.Windows.Forms.TabControl tabControl1;
        private TabPage tpOrder;
        private AVLabeledEdit leOrderNumber;
        private TabPage tpProducts;
        private AVLabeledDateTimePicker dtpCreatedOn;
        private AVLabeledDateTimePicker dtpExecuted;
        private AVLabeledDateTimePicker dtpAccepted;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox cbStatus;
        /// <summary>
        /// Set by DataChanged and TextBoxTextChanged; cleared by IndexChanged and by a successful
        /// UpdateObject. IsDataChanged exposes it to the host, and UpdateObject reads it to decide
        /// whether to ask before saving.
        /// </summary>
        private bool dataChanged = false;
        private CheckBox cbAccounted;
        private CheckBox cbCancelRequested;
        private GroupBox gbParams;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox gbPrices;
        private AVLabeledEdit cePriceVAT;
        private AVLabeledEdit cePrice;
        private AVLabeledEdit ceTotalPriceVAT;
        private AVLabeledEdit ceTotalPrice;
        private GroupBox gbPayment;
        private AVLabeledEdit lePaymentVAT;
        private AVLabeledEdit lePaymentPriceVAT;
        private AVLabeledEdit lePaymentPrice;
        private AVLabeledEdit lePayment;
        private AVLabeledDateTimePicker dtpPaymentIssued;
        private AVLabeledDateTimePicker dtpPaymentAccepted;
        private AVLabeledEdit leVarSymbol;
        private ComboBox cbPaymentState;
        private Label lblPaymentState;
        private GroupBox gbPostage;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel4;
        private UnderlineLabel ulPostage;
        private AVLabeledEdit leDeliveryMethod;
        private AVLabeledEdit lePostageVAT;
        private AVLabeledEdit lePostagePriceVAT;
        private AVLabeledEdit lePostagePrice;
        private Panel panel5;
        private UnderlineLabel ulPacking;
        private AVLabeledEdit lePackingVAT;
        private AVLabeledEdit lePackingPriceVAT;
        private AVLabeledEdit leDeliveryMethodPrice;
        private AVLabeledEdit leDeliveryMethodPriceVAT;
        private AVLabeledEdit lePackingPrice;
        private ComboBox cbDeliveryMethodStatus;
        private Label lblDeliveryMethodStatus;
        /// <summary>
        /// True while controls are being filled from the order. The state combo box handlers and
        /// the payment date handlers return at once while it is set, and DataChanged skips the
        /// master form notice. UpdateGUIData and the three address loaders each set it and clear it
        /// again.
        /// </summary>
        private bool disableEvents = false;
        private WebBrowser wbOrderedProducts;
        /// <summary>
        /// True only for the duration of ShowOrderedProducts. wbOrderedProducts_Navigating reads it
        /// to let the HTML assigned by this code load instead of treating the load as a clicked
        /// link.
        /// </summary>
        private bool ShowProducts = false;
        private CheckBox cbPreorder;
        private TabPage tpOptionalFields;
        private Button btnResetOrderState;
        private Button btnResetDelivery;
        private Button btnResetPayment;
        /// <summary>
        /// Supplies the 16x16 icons for the three owner-drawn state combo boxes; the item value,
        /// cast to int, picks the image.
        /// </summary>
        private StatusImagesProvider statusImagesProvider;
        private DesignerInfrastructure infrastructure;
        private InterModuleMethodInvoker invoker;
        /// <summary>
        /// Created on the first ShowOrderOptionalFields call and reused; null until an order has
        /// been shown.
        /// </summary>
        private OptionalFields optionalFields;
        private TabPage tpComment;
        private TextBox tbComment;
        private AVLabeledEdit lShippingCode;
        /// <summary>
        /// Built in the constructor with this control; it adds the extra editor tabs and is
        /// localized again at the end of UpdateGUI.
        /// </summary>
        private ModulesIntegrator integrator;
        private TabPage tbExtraPay;
        private DataGridView dgwExtraPay;
        private DataGridViewTextBoxColumn colText;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colValueWithVat;
        private Panel panel6;
        private Panel panel3;
        private Panel panel7;
        private ToolStrip stripExtraPay;
        private ToolStripLabel toolStripExtraPayLabel;
        private OrderAddressEditControl oaecDeliveryAddress;
        private GroupBox gbDeliveryAddress;
        private GroupBox gbInvoiceAddress;
        private OrderAddressEditControl oaecInvoiceAddress;
        private GroupBox gbContactAddress;
        private OrderAddressEditControl oaecContactAddress;
        private LinkLabel lbGoToAccount;
        private PictureBox pbAuctionProvider;
        private LinkLabel lbAuctionTransaction;
        private AVLabeledEdit leDeliveryPoint;

        protected override void Dispose( bool disposing )
        {
            // The designer container is released only on an explicit Dispose call, not from a
            // finalizer; base.Dispose then releases the child controls in either case.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpOrder = new System.Windows.Forms.TabPage();
            this.gbContactAddress = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.oaecContactAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
            this.lbGoToAccount = new System.Windows.Forms.LinkLabel();
            this.gbDeliveryAddress = new System.Windows.Forms.GroupBox();
            this.oaecDeliveryAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
            this.gbInvoiceAddress = new System.Windows.Forms.GroupBox();
            this.oaecInvoiceAddress = new Quaretix.InShop.Designer.Modules.Orders.OrderAddressEditControl();
            this.gbPostage = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.leDeliveryPoint = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lShippingCode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnResetDelivery = new System.Windows.Forms.Button();
            this.cbDeliveryMethodStatus = new System.Windows.Forms.ComboBox();
            this.lblDeliveryMethodStatus = new System.Windows.Forms.Label();
            this.ulPostage = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.leDeliveryMethod = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostageVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostagePriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostagePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ulPacking = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lePackingVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePackingPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDeliveryMethodPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDeliveryMethodPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePackingPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbPayment = new System.Windows.Forms.GroupBox();
            this.btnResetPayment = new System.Windows.Forms.Button();
            this.cbPaymentState = new System.Windows.Forms.ComboBox();
            this.leVarSymbol = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.dtpPaymentAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
            this.dtpPaymentIssued = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
            this.lePaymentVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblPaymentState = new System.Windows.Forms.Label();
            this.gbPrices = new System.Windows.Forms.GroupBox();
            this.ceTotalPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ceTotalPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cePriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.pbAuctionProvider = new System.Windows.Forms.PictureBox();
            this.lbAuctionTransaction = new System.Windows.Forms.LinkLabel();
            this.btnResetOrderState = new System.Windows.Forms.Button();
            this.cbPreorder = new System.Windows.Forms.CheckBox();
            this.leOrderNumber = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbAccounted = new System.Windows.Forms.CheckBox();
            this.cbCancelRequested = new System.Windows.Forms.CheckBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.dtpCreatedOn = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
            this.lblStatus = new System.Windows.Forms.Label();
            this.dtpAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
            this.dtpExecuted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
            this.tpProducts = new System.Windows.Forms.TabPage();
            this.wbOrderedProducts = new System.Windows.Forms.WebBrowser();
            this.tpComment = new System.Windows.Forms.TabPage();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.tbExtraPay = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.dgwExtraPay = new System.Windows.Forms.DataGridView();
            this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValueWithVat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stripExtraPay = new System.Windows.Forms.ToolStrip();
            this.toolStripExtraPayLabel = new System.Windows.Forms.ToolStripLabel();
            this.tpOptionalFields = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.tpOrder.SuspendLayout();
            this.gbContactAddress.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbDeliveryAddress.SuspendLayout();
            this.gbInvoiceAddress.SuspendLayout();
            this.gbPostage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.gbPayment.SuspendLayout();
            this.gbPrices.SuspendLayout();
            this.gbParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).BeginInit();
            this.tpProducts.SuspendLayout();
            this.tpComment.SuspendLayout();
            this.tbExtraPay.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwExtraPay)).BeginInit();
            this.stripExtraPay.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl1.Controls.Add(this.tpOrder);
            this.tabControl1.Controls.Add(this.tpProducts);
            this.tabControl1.Controls.Add(this.tpComment);
            this.tabControl1.Controls.Add(this.tbExtraPay);
            this.tabControl1.Controls.Add(this.tpOptionalFields);
            this.tabControl1.Location = new System.Drawing.Point(18, 14);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1110, 708);
            this.tabControl1.TabIndex = 0;
            // 
            // tpOrder
            // 
            this.tpOrder.AutoScroll = true;
            this.tpOrder.Controls.Add(this.gbContactAddress);
            this.tpOrder.Controls.Add(this.gbDeliveryAddress);
            this.tpOrder.Controls.Add(this.gbInvoiceAddress);
            this.tpOrder.Controls.Add(this.gbPostage);
            this.tpOrder.Controls.Add(this.gbPayment);
            this.tpOrder.Controls.Add(this.gbPrices);
            this.tpOrder.Controls.Add(this.gbParams);
            this.tpOrder.Location = new System.Drawing.Point(4, 22);
            this.tpOrder.Name = "tpOrder";
            this.tpOrder.Padding = new System.Windows.Forms.Padding(3);
            this.tpOrder.Size = new System.Drawing.Size(1102, 682);
            this.tpOrder.TabIndex = 0;
            this.tpOrder.Text = "tpBacis";
            this.tpOrder.UseVisualStyleBackColor = true;
            // 
            // gbContactAddress
            // 
            this.gbContactAddress.Controls.Add(this.tableLayoutPanel1);
            this.gbContactAddress.Location = new System.Drawing.Point(769, 6);
            this.gbContactAddress.Name = "gbContactAddress";
            this.gbContactAddress.Size = new System.Drawing.Size(260, 368);
            this.gbContactAddress.TabIndex = 137;
            this.gbContactAddress.TabStop = false;
            this.gbContactAddress.Text = "Kontaktni adresa";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.oaecContactAddress, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbGoToAccount, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(254, 348);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // oaecContactAddress
            // 
            this.oaecContactAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oaecContactAddress.Enabled = false;
            this.oaecContactAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.oaecContactAddress.Location = new System.Drawing.Point(3, 3);
            this.oaecContactAddress.Name = "oaecContactAddress";
            this.oaecContactAddress.Size = new System.Drawing.Size(248, 322);
            this.oaecContactAddress.TabIndex = 0;
            // 
            // lbGoToAccount
            // 
            this.lbGoToAccount.AutoSize = true;
            this.lbGoToAccount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbGoToAccount.Location = new System.Drawing.Point(3, 328);
            this.lbGoToAccount.Name = "lbGoToAccount";
            this.lbGoToAccount.Size = new System.Drawing.Size(53, 13);
            this.lbGoToAccount.TabIndex = 1;
            this.lbGoToAccount.TabStop = true;
            this.lbGoToAccount.Text = "linkLabel1";
            this.lbGoToAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbGoToAccount_LinkClicked);
            // 
            // gbDeliveryAddress
            // 
            this.gbDeliveryAddress.Controls.Add(this.oaecDeliveryAddress);
            this.gbDeliveryAddress.Location = new System.Drawing.Point(503, 6);
            this.gbDeliveryAddress.Name = "gbDeliveryAddress";
            this.gbDeliveryAddress.Size = new System.Drawing.Size(260, 368);
            this.gbDeliveryAddress.TabIndex = 1;
            this.gbDeliveryAddress.TabStop = false;
            this.gbDeliveryAddress.Text = "Dorucovaci adresa";
            // 
            // oaecDeliveryAddress
            // 
            this.oaecDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oaecDeliveryAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.oaecDeliveryAddress.Location = new System.Drawing.Point(3, 17);
            this.oaecDeliveryAddress.Name = "oaecDeliveryAddress";
            this.oaecDeliveryAddress.Size = new System.Drawing.Size(254, 348);
            this.oaecDeliveryAddress.TabIndex = 117;
            this.oaecDeliveryAddress.DataChanged += new System.EventHandler<System.EventArgs>(this.oaecDeliveryAddress_DataChanged);
            // 
            // gbInvoiceAddress
            // 
            this.gbInvoiceAddress.Controls.Add(this.oaecInvoiceAddress);
            this.gbInvoiceAddress.Location = new System.Drawing.Point(237, 6);
            this.gbInvoiceAddress.Name = "gbInvoiceAddress";
            this.gbInvoiceAddress.Size = new System.Drawing.Size(260, 368);
            this.gbInvoiceAddress.TabIndex = 136;
            this.gbInvoiceAddress.TabStop = false;
            this.gbInvoiceAddress.Text = "Fakturacni adresa";
            // 
            // oaecInvoiceAddress
            // 
            this.oaecInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oaecInvoiceAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.oaecInvoiceAddress.Location = new System.Drawing.Point(3, 17);
            this.oaecInvoiceAddress.Name = "oaecInvoiceAddress";
            this.oaecInvoiceAddress.Size = new System.Drawing.Size(254, 348);
            this.oaecInvoiceAddress.TabIndex = 0;
            this.oaecInvoiceAddress.DataChanged += new System.EventHandler<System.EventArgs>(this.oaecInvoiceAddress_DataChanged);
            // 
            // gbPostage
            // 
            this.gbPostage.Controls.Add(this.tableLayoutPanel2);
            this.gbPostage.Location = new System.Drawing.Point(294, 455);
            this.gbPostage.Name = "gbPostage";
            this.gbPostage.Size = new System.Drawing.Size(474, 221);
            this.gbPostage.TabIndex = 16;
            this.gbPostage.TabStop = false;
            this.gbPostage.Text = "Dorucovaci metoda";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel5, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(468, 201);
            this.tableLayoutPanel2.TabIndex = 16;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.leDeliveryPoint);
            this.panel4.Controls.Add(this.lShippingCode);
            this.panel4.Controls.Add(this.btnResetDelivery);
            this.panel4.Controls.Add(this.cbDeliveryMethodStatus);
            this.panel4.Controls.Add(this.lblDeliveryMethodStatus);
            this.panel4.Controls.Add(this.ulPostage);
            this.panel4.Controls.Add(this.leDeliveryMethod);
            this.panel4.Controls.Add(this.lePostageVAT);
            this.panel4.Controls.Add(this.lePostagePriceVAT);
            this.panel4.Controls.Add(this.lePostagePrice);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.panel4.Size = new System.Drawing.Size(257, 201);
            this.panel4.TabIndex = 0;
            // 
            // lShippingCode
            // 
            this.lShippingCode.AcceptsReturn = true;
            this.lShippingCode.AcceptsTab = true;
            this.lShippingCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lShippingCode.BackColor = System.Drawing.SystemColors.Window;
            this.lShippingCode.EmptyText = "";
            this.lShippingCode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lShippingCode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lShippingCode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lShippingCode.LabelSpacing = 8;
            this.lShippingCode.LabelText = "Expediční kód";
            this.lShippingCode.Location = new System.Drawing.Point(93, 78);
            this.lShippingCode.Name = "lShippingCode";
            this.lShippingCode.Size = new System.Drawing.Size(157, 21);
            this.lShippingCode.TabIndex = 110;
            this.lShippingCode.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.lShippingCode.Leave += new System.EventHandler(this.lShippingCode_Leave);
            // 
            // btnResetDelivery
            // 
            this.btnResetDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetDelivery.Location = new System.Drawing.Point(231, 50);
            this.btnResetDelivery.Name = "btnResetDelivery";
            this.btnResetDelivery.Size = new System.Drawing.Size(20, 22);
            this.btnResetDelivery.TabIndex = 104;
            this.btnResetDelivery.Text = "٭";
            this.btnResetDelivery.UseVisualStyleBackColor = true;
            this.btnResetDelivery.Click += new System.EventHandler(this.btnResetDelivery_Click);
            // 
            // cbDeliveryMethodStatus
            // 
            this.cbDeliveryMethodStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDeliveryMethodStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbDeliveryMethodStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeliveryMethodStatus.FormattingEnabled = true;
            this.cbDeliveryMethodStatus.Location = new System.Drawing.Point(93, 50);
            this.cbDeliveryMethodStatus.Name = "cbDeliveryMethodStatus";
            this.cbDeliveryMethodStatus.Size = new System.Drawing.Size(132, 22);
            this.cbDeliveryMethodStatus.TabIndex = 99;
            this.cbDeliveryMethodStatus.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbDeliveryMethodStatus_DrawItem);
            this.cbDeliveryMethodStatus.SelectedIndexChanged += new System.EventHandler(this.cbDeliveryMethodStatus_SelectedIndexChanged);
            // 
            // lblDeliveryMethodStatus
            // 
            this.lblDeliveryMethodStatus.Location = new System.Drawing.Point(6, 53);
            this.lblDeliveryMethodStatus.Name = "lblDeliveryMethodStatus";
            this.lblDeliveryMethodStatus.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblDeliveryMethodStatus.Size = new System.Drawing.Size(87, 13);
            this.lblDeliveryMethodStatus.TabIndex = 98;
            this.lblDeliveryMethodStatus.Text = "Stav platby";
            this.lblDeliveryMethodStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ulPostage
            // 
            this.ulPostage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPostage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPostage.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPostage.GradientHeight = 1;
            this.ulPostage.GradientLength = 80;
            this.ulPostage.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPostage.LineStartLeft = 0;
            this.ulPostage.LineStartTop = 14;
            this.ulPostage.Location = new System.Drawing.Point(3, 102);
            this.ulPostage.Name = "ulPostage";
            this.ulPostage.Size = new System.Drawing.Size(242, 15);
            this.ulPostage.TabIndex = 93;
            this.ulPostage.Text = "Postovne";
            // 
            // leDeliveryMethod
            // 
            this.leDeliveryMethod.AcceptsReturn = true;
            this.leDeliveryMethod.AcceptsTab = true;
            this.leDeliveryMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leDeliveryMethod.BackColor = System.Drawing.SystemColors.Control;
            this.leDeliveryMethod.EmptyText = "";
            this.leDeliveryMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethod.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethod.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethod.LabelSpacing = 8;
            this.leDeliveryMethod.LabelText = "Zpusob dopravy";
            this.leDeliveryMethod.Location = new System.Drawing.Point(94, 3);
            this.leDeliveryMethod.Name = "leDeliveryMethod";
            this.leDeliveryMethod.ReadOnly = true;
            this.leDeliveryMethod.Size = new System.Drawing.Size(157, 21);
            this.leDeliveryMethod.TabIndex = 85;
            this.leDeliveryMethod.Text = "Dobirka";
            // 
            // lePostageVAT
            // 
            this.lePostageVAT.AcceptsReturn = true;
            this.lePostageVAT.AcceptsTab = true;
            this.lePostageVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePostageVAT.EmptyText = "";
            this.lePostageVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostageVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostageVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostageVAT.LabelSpacing = 8;
            this.lePostageVAT.LabelText = "Sazba DPH";
            this.lePostageVAT.Location = new System.Drawing.Point(171, 174);
            this.lePostageVAT.Name = "lePostageVAT";
            this.lePostageVAT.ReadOnly = true;
            this.lePostageVAT.Size = new System.Drawing.Size(79, 21);
            this.lePostageVAT.TabIndex = 92;
            this.lePostageVAT.Text = "0%";
            this.lePostageVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePostagePriceVAT
            // 
            this.lePostagePriceVAT.AcceptsReturn = true;
            this.lePostagePriceVAT.AcceptsTab = true;
            this.lePostagePriceVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePostagePriceVAT.EmptyText = "";
            this.lePostagePriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostagePriceVAT.LabelSpacing = 8;
            this.lePostagePriceVAT.LabelText = "Postovne s DPH";
            this.lePostagePriceVAT.Location = new System.Drawing.Point(171, 147);
            this.lePostagePriceVAT.Name = "lePostagePriceVAT";
            this.lePostagePriceVAT.ReadOnly = true;
            this.lePostagePriceVAT.Size = new System.Drawing.Size(79, 21);
            this.lePostagePriceVAT.TabIndex = 91;
            this.lePostagePriceVAT.Text = "0 kc";
            this.lePostagePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePostagePrice
            // 
            this.lePostagePrice.AcceptsReturn = true;
            this.lePostagePrice.AcceptsTab = true;
            this.lePostagePrice.BackColor = System.Drawing.SystemColors.Control;
            this.lePostagePrice.EmptyText = "";
            this.lePostagePrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostagePrice.LabelSpacing = 8;
            this.lePostagePrice.LabelText = "Postovne";
            this.lePostagePrice.Location = new System.Drawing.Point(171, 120);
            this.lePostagePrice.Name = "lePostagePrice";
            this.lePostagePrice.ReadOnly = true;
            this.lePostagePrice.Size = new System.Drawing.Size(79, 21);
            this.lePostagePrice.TabIndex = 90;
            this.lePostagePrice.Text = "9999 kc";
            this.lePostagePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ulPacking);
            this.panel5.Controls.Add(this.lePackingVAT);
            this.panel5.Controls.Add(this.lePackingPriceVAT);
            this.panel5.Controls.Add(this.leDeliveryMethodPrice);
            this.panel5.Controls.Add(this.leDeliveryMethodPriceVAT);
            this.panel5.Controls.Add(this.lePackingPrice);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(257, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panel5.Size = new System.Drawing.Size(211, 201);
            this.panel5.TabIndex = 1;
            // 
            // ulPacking
            // 
            this.ulPacking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPacking.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPacking.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPacking.GradientHeight = 1;
            this.ulPacking.GradientLength = 80;
            this.ulPacking.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPacking.LineStartLeft = 0;
            this.ulPacking.LineStartTop = 14;
            this.ulPacking.Location = new System.Drawing.Point(12, 102);
            this.ulPacking.Name = "ulPacking";
            this.ulPacking.Size = new System.Drawing.Size(196, 15);
            this.ulPacking.TabIndex = 96;
            this.ulPacking.Text = "Balne";
            // 
            // lePackingVAT
            // 
            this.lePackingVAT.AcceptsReturn = true;
            this.lePackingVAT.AcceptsTab = true;
            this.lePackingVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePackingVAT.EmptyText = "";
            this.lePackingVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingVAT.LabelSpacing = 8;
            this.lePackingVAT.LabelText = "Sazba DPH";
            this.lePackingVAT.Location = new System.Drawing.Point(123, 174);
            this.lePackingVAT.Name = "lePackingVAT";
            this.lePackingVAT.ReadOnly = true;
            this.lePackingVAT.Size = new System.Drawing.Size(83, 21);
            this.lePackingVAT.TabIndex = 95;
            this.lePackingVAT.Text = "0%";
            this.lePackingVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePackingPriceVAT
            // 
            this.lePackingPriceVAT.AcceptsReturn = true;
            this.lePackingPriceVAT.AcceptsTab = true;
            this.lePackingPriceVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePackingPriceVAT.EmptyText = "";
            this.lePackingPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingPriceVAT.LabelSpacing = 8;
            this.lePackingPriceVAT.LabelText = "Balne s DPH";
            this.lePackingPriceVAT.Location = new System.Drawing.Point(123, 147);
            this.lePackingPriceVAT.Name = "lePackingPriceVAT";
            this.lePackingPriceVAT.ReadOnly = true;
            this.lePackingPriceVAT.Size = new System.Drawing.Size(83, 21);
            this.lePackingPriceVAT.TabIndex = 94;
            this.lePackingPriceVAT.Text = "0 kc";
            this.lePackingPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leDeliveryMethodPrice
            // 
            this.leDeliveryMethodPrice.AcceptsReturn = true;
            this.leDeliveryMethodPrice.AcceptsTab = true;
            this.leDeliveryMethodPrice.BackColor = System.Drawing.SystemColors.Control;
            this.leDeliveryMethodPrice.EmptyText = "";
            this.leDeliveryMethodPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethodPrice.LabelSpacing = 8;
            this.leDeliveryMethodPrice.LabelText = "Celkova cena";
            this.leDeliveryMethodPrice.Location = new System.Drawing.Point(123, 3);
            this.leDeliveryMethodPrice.Name = "leDeliveryMethodPrice";
            this.leDeliveryMethodPrice.ReadOnly = true;
            this.leDeliveryMethodPrice.Size = new System.Drawing.Size(83, 21);
            this.leDeliveryMethodPrice.TabIndex = 86;
            this.leDeliveryMethodPrice.Text = "0 kc";
            this.leDeliveryMethodPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leDeliveryMethodPriceVAT
            // 
            this.leDeliveryMethodPriceVAT.AcceptsReturn = true;
            this.leDeliveryMethodPriceVAT.AcceptsTab = true;
            this.leDeliveryMethodPriceVAT.BackColor = System.Drawing.SystemColors.Control;
            this.leDeliveryMethodPriceVAT.EmptyText = "";
            this.leDeliveryMethodPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethodPriceVAT.LabelSpacing = 8;
            this.leDeliveryMethodPriceVAT.LabelText = "Celkova cena s DPH";
            this.leDeliveryMethodPriceVAT.Location = new System.Drawing.Point(123, 30);
            this.leDeliveryMethodPriceVAT.Name = "leDeliveryMethodPriceVAT";
            this.leDeliveryMethodPriceVAT.ReadOnly = true;
            this.leDeliveryMethodPriceVAT.Size = new System.Drawing.Size(83, 21);
            this.leDeliveryMethodPriceVAT.TabIndex = 87;
            this.leDeliveryMethodPriceVAT.Text = "0 kc";
            this.leDeliveryMethodPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePackingPrice
            // 
            this.lePackingPrice.AcceptsReturn = true;
            this.lePackingPrice.AcceptsTab = true;
            this.lePackingPrice.BackColor = System.Drawing.SystemColors.Control;
            this.lePackingPrice.EmptyText = "";
            this.lePackingPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingPrice.LabelSpacing = 8;
            this.lePackingPrice.LabelText = "Balne";
            this.lePackingPrice.Location = new System.Drawing.Point(123, 120);
            this.lePackingPrice.Name = "lePackingPrice";
            this.lePackingPrice.ReadOnly = true;
            this.lePackingPrice.Size = new System.Drawing.Size(83, 21);
            this.lePackingPrice.TabIndex = 93;
            this.lePackingPrice.Text = "0 kc";
            this.lePackingPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbPayment
            // 
            this.gbPayment.Controls.Add(this.btnResetPayment);
            this.gbPayment.Controls.Add(this.cbPaymentState);
            this.gbPayment.Controls.Add(this.leVarSymbol);
            this.gbPayment.Controls.Add(this.dtpPaymentAccepted);
            this.gbPayment.Controls.Add(this.dtpPaymentIssued);
            this.gbPayment.Controls.Add(this.lePaymentVAT);
            this.gbPayment.Controls.Add(this.lePaymentPriceVAT);
            this.gbPayment.Controls.Add(this.lePaymentPrice);
            this.gbPayment.Controls.Add(this.lePayment);
            this.gbPayment.Controls.Add(this.lblPaymentState);
            this.gbPayment.Location = new System.Drawing.Point(3, 380);
            this.gbPayment.Name = "gbPayment";
            this.gbPayment.Size = new System.Drawing.Size(282, 296);
            this.gbPayment.TabIndex = 15;
            this.gbPayment.TabStop = false;
            this.gbPayment.Text = "Platba";
            // 
            // btnResetPayment
            // 
            this.btnResetPayment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetPayment.Location = new System.Drawing.Point(253, 126);
            this.btnResetPayment.Name = "btnResetPayment";
            this.btnResetPayment.Size = new System.Drawing.Size(20, 22);
            this.btnResetPayment.TabIndex = 72;
            this.btnResetPayment.Text = "٭";
            this.btnResetPayment.UseVisualStyleBackColor = true;
            this.btnResetPayment.Click += new System.EventHandler(this.btnResetPayment_Click);
            // 
            // cbPaymentState
            // 
            this.cbPaymentState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPaymentState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPaymentState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaymentState.FormattingEnabled = true;
            this.cbPaymentState.Location = new System.Drawing.Point(115, 126);
            this.cbPaymentState.Name = "cbPaymentState";
            this.cbPaymentState.Size = new System.Drawing.Size(132, 22);
            this.cbPaymentState.TabIndex = 64;
            this.cbPaymentState.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPaymentState_DrawItem);
            this.cbPaymentState.SelectedIndexChanged += new System.EventHandler(this.cbPaymentState_SelectedIndexChanged);
            // 
            // leVarSymbol
            // 
            this.leVarSymbol.AcceptsReturn = true;
            this.leVarSymbol.AcceptsTab = true;
            this.leVarSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leVarSymbol.BackColor = System.Drawing.SystemColors.Window;
            this.leVarSymbol.EmptyText = "";
            this.leVarSymbol.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVarSymbol.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVarSymbol.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leVarSymbol.LabelSpacing = 8;
            this.leVarSymbol.LabelText = "var symb";
            this.leVarSymbol.Location = new System.Drawing.Point(115, 153);
            this.leVarSymbol.Name = "leVarSymbol";
            this.leVarSymbol.ReadOnly = true;
            this.leVarSymbol.Size = new System.Drawing.Size(158, 21);
            this.leVarSymbol.TabIndex = 62;
            this.leVarSymbol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leVarSymbol.Leave += new System.EventHandler(this.leVarSymbol_Leave);
            // 
            // dtpPaymentAccepted
            // 
            this.dtpPaymentAccepted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpPaymentAccepted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPaymentAccepted.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dtpPaymentAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.dtpPaymentAccepted.LabelSpacing = 8;
            this.dtpPaymentAccepted.LabelText = "Prijata dne";
            this.dtpPaymentAccepted.Location = new System.Drawing.Point(115, 207);
            this.dtpPaymentAccepted.Name = "dtpPaymentAccepted";
            this.dtpPaymentAccepted.Size = new System.Drawing.Size(158, 21);
            this.dtpPaymentAccepted.TabIndex = 60;
            this.dtpPaymentAccepted.Value = new System.DateTime(2007, 7, 30, 10, 44, 58, 541);
            this.dtpPaymentAccepted.ValueChanged += new System.EventHandler(this.dtpPaymentAccepted_ValueChanged);
            // 
            // dtpPaymentIssued
            // 
            this.dtpPaymentIssued.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpPaymentIssued.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPaymentIssued.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dtpPaymentIssued.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.dtpPaymentIssued.LabelSpacing = 8;
            this.dtpPaymentIssued.LabelText = "Zadana dne";
            this.dtpPaymentIssued.Location = new System.Drawing.Point(115, 180);
            this.dtpPaymentIssued.Name = "dtpPaymentIssued";
            this.dtpPaymentIssued.Size = new System.Drawing.Size(158, 21);
            this.dtpPaymentIssued.TabIndex = 58;
            this.dtpPaymentIssued.Value = new System.DateTime(2007, 7, 30, 10, 44, 58, 557);
            this.dtpPaymentIssued.ValueChanged += new System.EventHandler(this.dtpPaymentIssued_ValueChanged);
            // 
            // lePaymentVAT
            // 
            this.lePaymentVAT.AcceptsReturn = true;
            this.lePaymentVAT.AcceptsTab = true;
            this.lePaymentVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePaymentVAT.EmptyText = "";
            this.lePaymentVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentVAT.LabelSpacing = 8;
            this.lePaymentVAT.LabelText = "Sazba DPH";
            this.lePaymentVAT.Location = new System.Drawing.Point(115, 99);
            this.lePaymentVAT.Name = "lePaymentVAT";
            this.lePaymentVAT.ReadOnly = true;
            this.lePaymentVAT.Size = new System.Drawing.Size(61, 21);
            this.lePaymentVAT.TabIndex = 56;
            this.lePaymentVAT.Text = "0 kc";
            this.lePaymentVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePaymentPriceVAT
            // 
            this.lePaymentPriceVAT.AcceptsReturn = true;
            this.lePaymentPriceVAT.AcceptsTab = true;
            this.lePaymentPriceVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentPriceVAT.BackColor = System.Drawing.SystemColors.Control;
            this.lePaymentPriceVAT.EmptyText = "";
            this.lePaymentPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentPriceVAT.LabelSpacing = 8;
            this.lePaymentPriceVAT.LabelText = "Poplatek s DPH";
            this.lePaymentPriceVAT.Location = new System.Drawing.Point(115, 72);
            this.lePaymentPriceVAT.Name = "lePaymentPriceVAT";
            this.lePaymentPriceVAT.ReadOnly = true;
            this.lePaymentPriceVAT.Size = new System.Drawing.Size(61, 21);
            this.lePaymentPriceVAT.TabIndex = 55;
            this.lePaymentPriceVAT.Text = "0 kc";
            this.lePaymentPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePaymentPrice
            // 
            this.lePaymentPrice.AcceptsReturn = true;
            this.lePaymentPrice.AcceptsTab = true;
            this.lePaymentPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentPrice.BackColor = System.Drawing.SystemColors.Control;
            this.lePaymentPrice.EmptyText = "";
            this.lePaymentPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentPrice.LabelSpacing = 8;
            this.lePaymentPrice.LabelText = "Poplatek";
            this.lePaymentPrice.Location = new System.Drawing.Point(115, 45);
            this.lePaymentPrice.Name = "lePaymentPrice";
            this.lePaymentPrice.ReadOnly = true;
            this.lePaymentPrice.Size = new System.Drawing.Size(61, 21);
            this.lePaymentPrice.TabIndex = 54;
            this.lePaymentPrice.Text = "1000 kc";
            this.lePaymentPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePayment
            // 
            this.lePayment.AcceptsReturn = true;
            this.lePayment.AcceptsTab = true;
            this.lePayment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lePayment.BackColor = System.Drawing.SystemColors.Control;
            this.lePayment.EmptyText = "";
            this.lePayment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePayment.LabelSpacing = 8;
            this.lePayment.LabelText = "Zpusob platby";
            this.lePayment.Location = new System.Drawing.Point(115, 18);
            this.lePayment.Name = "lePayment";
            this.lePayment.ReadOnly = true;
            this.lePayment.Size = new System.Drawing.Size(156, 21);
            this.lePayment.TabIndex = 53;
            this.lePayment.Text = "Posta";
            // 
            // lblPaymentState
            // 
            this.lblPaymentState.Location = new System.Drawing.Point(6, 131);
            this.lblPaymentState.Name = "lblPaymentState";
            this.lblPaymentState.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblPaymentState.Size = new System.Drawing.Size(102, 13);
            this.lblPaymentState.TabIndex = 63;
            this.lblPaymentState.Text = "Stav platby";
            this.lblPaymentState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbPrices
            // 
            this.gbPrices.Controls.Add(this.ceTotalPriceVAT);
            this.gbPrices.Controls.Add(this.ceTotalPrice);
            this.gbPrices.Controls.Add(this.cePriceVAT);
            this.gbPrices.Controls.Add(this.cePrice);
            this.gbPrices.Location = new System.Drawing.Point(294, 380);
            this.gbPrices.Name = "gbPrices";
            this.gbPrices.Size = new System.Drawing.Size(474, 69);
            this.gbPrices.TabIndex = 14;
            this.gbPrices.TabStop = false;
            this.gbPrices.Text = "Ceny";
            // 
            // ceTotalPriceVAT
            // 
            this.ceTotalPriceVAT.AcceptsReturn = true;
            this.ceTotalPriceVAT.AcceptsTab = true;
            this.ceTotalPriceVAT.EmptyText = "";
            this.ceTotalPriceVAT.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceTotalPriceVAT.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceTotalPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceTotalPriceVAT.LabelSpacing = 8;
            this.ceTotalPriceVAT.LabelText = "Celkova cena s DPH";
            this.ceTotalPriceVAT.Location = new System.Drawing.Point(379, 39);
            this.ceTotalPriceVAT.MaxLength = 20;
            this.ceTotalPriceVAT.Name = "ceTotalPriceVAT";
            this.ceTotalPriceVAT.ReadOnly = true;
            this.ceTotalPriceVAT.Size = new System.Drawing.Size(87, 21);
            this.ceTotalPriceVAT.TabIndex = 7;
            this.ceTotalPriceVAT.Text = "(nezadáno)   ";
            this.ceTotalPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ceTotalPrice
            // 
            this.ceTotalPrice.AcceptsReturn = true;
            this.ceTotalPrice.AcceptsTab = true;
            this.ceTotalPrice.EmptyText = "";
            this.ceTotalPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceTotalPrice.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceTotalPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceTotalPrice.LabelSpacing = 8;
            this.ceTotalPrice.LabelText = "Celkova cena";
            this.ceTotalPrice.Location = new System.Drawing.Point(379, 15);
            this.ceTotalPrice.MaxLength = 20;
            this.ceTotalPrice.Name = "ceTotalPrice";
            this.ceTotalPrice.ReadOnly = true;
            this.ceTotalPrice.Size = new System.Drawing.Size(87, 21);
            this.ceTotalPrice.TabIndex = 6;
            this.ceTotalPrice.Text = "(nezadáno)   ";
            this.ceTotalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cePriceVAT
            // 
            this.cePriceVAT.AcceptsReturn = true;
            this.cePriceVAT.AcceptsTab = true;
            this.cePriceVAT.EmptyText = "";
            this.cePriceVAT.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePriceVAT.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.cePriceVAT.LabelSpacing = 8;
            this.cePriceVAT.LabelText = "Cena obsahu objednavky s DPH";
            this.cePriceVAT.Location = new System.Drawing.Point(174, 39);
            this.cePriceVAT.MaxLength = 20;
            this.cePriceVAT.Name = "cePriceVAT";
            this.cePriceVAT.ReadOnly = true;
            this.cePriceVAT.Size = new System.Drawing.Size(81, 21);
            this.cePriceVAT.TabIndex = 3;
            this.cePriceVAT.Text = "(nezadáno)   ";
            this.cePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cePrice
            // 
            this.cePrice.AcceptsReturn = true;
            this.cePrice.AcceptsTab = true;
            this.cePrice.EmptyText = "";
            this.cePrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePrice.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.cePrice.LabelSpacing = 8;
            this.cePrice.LabelText = "Cena obsahu objednavky";
            this.cePrice.Location = new System.Drawing.Point(174, 15);
            this.cePrice.MaxLength = 20;
            this.cePrice.Name = "cePrice";
            this.cePrice.ReadOnly = true;
            this.cePrice.Size = new System.Drawing.Size(81, 21);
            this.cePrice.TabIndex = 0;
            this.cePrice.Text = "(nezadáno)   ";
            this.cePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbParams
            // 
            this.gbParams.Controls.Add(this.pbAuctionProvider);
            this.gbParams.Controls.Add(this.lbAuctionTransaction);
            this.gbParams.Controls.Add(this.btnResetOrderState);
            this.gbParams.Controls.Add(this.cbPreorder);
            this.gbParams.Controls.Add(this.leOrderNumber);
            this.gbParams.Controls.Add(this.cbAccounted);
            this.gbParams.Controls.Add(this.cbCancelRequested);
            this.gbParams.Controls.Add(this.cbStatus);
            this.gbParams.Controls.Add(this.dtpCreatedOn);
            this.gbParams.Controls.Add(this.lblStatus);
            this.gbParams.Controls.Add(this.dtpAccepted);
            this.gbParams.Controls.Add(this.dtpExecuted);
            this.gbParams.Location = new System.Drawing.Point(6, 6);
            this.gbParams.Name = "gbParams";
            this.gbParams.Size = new System.Drawing.Size(225, 368);
            this.gbParams.TabIndex = 12;
            this.gbParams.TabStop = false;
            this.gbParams.Text = "Zakladni parametry";
            // 
            // pbAuctionProvider
            // 
            this.pbAuctionProvider.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.aukro32x32;
            this.pbAuctionProvider.Location = new System.Drawing.Point(6, 279);
            this.pbAuctionProvider.Name = "pbAuctionProvider";
            this.pbAuctionProvider.Size = new System.Drawing.Size(32, 32);
            this.pbAuctionProvider.TabIndex = 27;
            this.pbAuctionProvider.TabStop = false;
            // 
            // lbAuctionTransaction
            // 
            this.lbAuctionTransaction.AutoSize = true;
            this.lbAuctionTransaction.Location = new System.Drawing.Point(44, 288);
            this.lbAuctionTransaction.Name = "lbAuctionTransaction";
            this.lbAuctionTransaction.Size = new System.Drawing.Size(53, 13);
            this.lbAuctionTransaction.TabIndex = 26;
            this.lbAuctionTransaction.TabStop = true;
            this.lbAuctionTransaction.Text = "linkLabel1";
            // 
            // btnResetOrderState
            // 
            this.btnResetOrderState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetOrderState.Location = new System.Drawing.Point(199, 192);
            this.btnResetOrderState.Name = "btnResetOrderState";
            this.btnResetOrderState.Size = new System.Drawing.Size(20, 22);
            this.btnResetOrderState.TabIndex = 20;
            this.btnResetOrderState.Text = "٭";
            this.btnResetOrderState.UseVisualStyleBackColor = true;
            this.btnResetOrderState.Click += new System.EventHandler(this.btnResetOrderState_Click);
            // 
            // cbPreorder
            // 
            this.cbPreorder.AutoSize = true;
            this.cbPreorder.Location = new System.Drawing.Point(6, 256);
            this.cbPreorder.Name = "cbPreorder";
            this.cbPreorder.Size = new System.Drawing.Size(66, 17);
            this.cbPreorder.TabIndex = 15;
            this.cbPreorder.Text = "Preorder";
            this.cbPreorder.UseVisualStyleBackColor = true;
            this.cbPreorder.CheckedChanged += new System.EventHandler(this.cbPreorder_CheckedChanged);
            // 
            // leOrderNumber
            // 
            this.leOrderNumber.AcceptsReturn = true;
            this.leOrderNumber.AcceptsTab = true;
            this.leOrderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leOrderNumber.EmptyText = "";
            this.leOrderNumber.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leOrderNumber.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
            this.leOrderNumber.LabelSpacing = 0;
            this.leOrderNumber.LabelText = "Cislo objednavky";
            this.leOrderNumber.Location = new System.Drawing.Point(6, 33);
            this.leOrderNumber.Name = "leOrderNumber";
            this.leOrderNumber.ReadOnly = true;
            this.leOrderNumber.Size = new System.Drawing.Size(213, 21);
            this.leOrderNumber.TabIndex = 0;
            // 
            // cbAccounted
            // 
            this.cbAccounted.AutoSize = true;
            this.cbAccounted.Location = new System.Drawing.Point(6, 238);
            this.cbAccounted.Name = "cbAccounted";
            this.cbAccounted.Size = new System.Drawing.Size(78, 17);
            this.cbAccounted.TabIndex = 11;
            this.cbAccounted.Text = "Zuctovano";
            this.cbAccounted.UseVisualStyleBackColor = true;
            this.cbAccounted.CheckedChanged += new System.EventHandler(this.cbAccounted_CheckedChanged);
            // 
            // cbCancelRequested
            // 
            this.cbCancelRequested.AutoSize = true;
            this.cbCancelRequested.Location = new System.Drawing.Point(6, 220);
            this.cbCancelRequested.Name = "cbCancelRequested";
            this.cbCancelRequested.Size = new System.Drawing.Size(100, 17);
            this.cbCancelRequested.TabIndex = 10;
            this.cbCancelRequested.Text = "Zadost o storno";
            this.cbCancelRequested.UseVisualStyleBackColor = true;
            this.cbCancelRequested.CheckedChanged += new System.EventHandler(this.cbCancelRequested_CheckedChanged);
            // 
            // cbStatus
            // 
            this.cbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            this.cbStatus.ItemHeight = 16;
            this.cbStatus.Location = new System.Drawing.Point(6, 192);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(187, 22);
            this.cbStatus.TabIndex = 9;
            this.cbStatus.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbStatus_DrawItem);
            this.cbStatus.SelectedIndexChanged += new System.EventHandler(this.cbStatus_SelectedIndexChanged);
            // 
            // dtpCreatedOn
            // 
            this.dtpCreatedOn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpCreatedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCreatedOn.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dtpCreatedOn.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
            this.dtpCreatedOn.LabelSpacing = 0;
            this.dtpCreatedOn.LabelText = "Vytvorena dne";
            this.dtpCreatedOn.Location = new System.Drawing.Point(6, 72);
            this.dtpCreatedOn.Name = "dtpCreatedOn";
            this.dtpCreatedOn.Size = new System.Drawing.Size(213, 21);
            this.dtpCreatedOn.TabIndex = 2;
            this.dtpCreatedOn.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 260);
            this.dtpCreatedOn.ValueChanged += new System.EventHandler(this.dtpCreatedOn_ValueChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(15, 177);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(88, 13);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.Text = "Stav objednavky";
            // 
            // dtpAccepted
            // 
            this.dtpAccepted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpAccepted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAccepted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dtpAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
            this.dtpAccepted.LabelSpacing = 0;
            this.dtpAccepted.LabelText = "Prijata dne";
            this.dtpAccepted.Location = new System.Drawing.Point(6, 111);
            this.dtpAccepted.Name = "dtpAccepted";
            this.dtpAccepted.Size = new System.Drawing.Size(213, 21);
            this.dtpAccepted.TabIndex = 5;
            this.dtpAccepted.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 275);
            this.dtpAccepted.ValueChanged += new System.EventHandler(this.dtpAccepted_ValueChanged);
            // 
            // dtpExecuted
            // 
            this.dtpExecuted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpExecuted.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExecuted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dtpExecuted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Right;
            this.dtpExecuted.LabelSpacing = 0;
            this.dtpExecuted.LabelText = "Vyrizena dne";
            this.dtpExecuted.Location = new System.Drawing.Point(6, 150);
            this.dtpExecuted.Name = "dtpExecuted";
            this.dtpExecuted.Size = new System.Drawing.Size(213, 21);
            this.dtpExecuted.TabIndex = 7;
            this.dtpExecuted.Value = new System.DateTime(2007, 7, 30, 10, 44, 59, 291);
            this.dtpExecuted.ValueChanged += new System.EventHandler(this.dtpExecuted_ValueChanged);
            // 
            // tpProducts
            // 
            this.tpProducts.AutoScroll = true;
            this.tpProducts.Controls.Add(this.wbOrderedProducts);
            this.tpProducts.Location = new System.Drawing.Point(4, 22);
            this.tpProducts.Name = "tpProducts";
            this.tpProducts.Padding = new System.Windows.Forms.Padding(3);
            this.tpProducts.Size = new System.Drawing.Size(1102, 666);
            this.tpProducts.TabIndex = 1;
            this.tpProducts.Text = "tabPage2";
            this.tpProducts.UseVisualStyleBackColor = true;
            // 
            // wbOrderedProducts
            // 
            this.wbOrderedProducts.AllowWebBrowserDrop = false;
            this.wbOrderedProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbOrderedProducts.IsWebBrowserContextMenuEnabled = false;
            this.wbOrderedProducts.Location = new System.Drawing.Point(3, 3);
            this.wbOrderedProducts.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbOrderedProducts.Name = "wbOrderedProducts";
            this.wbOrderedProducts.Size = new System.Drawing.Size(1096, 660);
            this.wbOrderedProducts.TabIndex = 15;
            this.wbOrderedProducts.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbOrderedProducts_Navigating);
            this.wbOrderedProducts.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.wbOrderedProducts_PreviewKeyDown);
            // 
            // tpComment
            // 
            this.tpComment.AutoScroll = true;
            this.tpComment.Controls.Add(this.tbComment);
            this.tpComment.Location = new System.Drawing.Point(4, 22);
            this.tpComment.Name = "tpComment";
            this.tpComment.Padding = new System.Windows.Forms.Padding(3);
            this.tpComment.Size = new System.Drawing.Size(1102, 666);
            this.tpComment.TabIndex = 3;
            this.tpComment.Text = "poznamka";
            this.tpComment.UseVisualStyleBackColor = true;
            // 
            // tbComment
            // 
            this.tbComment.BackColor = System.Drawing.SystemColors.Window;
            this.tbComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbComment.Location = new System.Drawing.Point(3, 3);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbComment.Size = new System.Drawing.Size(1096, 660);
            this.tbComment.TabIndex = 17;
            this.tbComment.TextChanged += new System.EventHandler(this.tbComment_TextChanged);
            this.tbComment.Leave += new System.EventHandler(this.tbComment_Leave);
            // 
            // tbExtraPay
            // 
            this.tbExtraPay.Controls.Add(this.panel6);
            this.tbExtraPay.Location = new System.Drawing.Point(4, 22);
            this.tbExtraPay.Margin = new System.Windows.Forms.Padding(6);
            this.tbExtraPay.Name = "tbExtraPay";
            this.tbExtraPay.Padding = new System.Windows.Forms.Padding(3);
            this.tbExtraPay.Size = new System.Drawing.Size(1102, 666);
            this.tbExtraPay.TabIndex = 4;
            this.tbExtraPay.Text = "Příplatky";
            this.tbExtraPay.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1096, 660);
            this.panel6.TabIndex = 16;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Controls.Add(this.stripExtraPay);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1096, 660);
            this.panel3.TabIndex = 16;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.dgwExtraPay);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1096, 635);
            this.panel7.TabIndex = 2;
            // 
            // dgwExtraPay
            // 
            this.dgwExtraPay.AllowUserToAddRows = false;
            this.dgwExtraPay.AllowUserToDeleteRows = false;
            this.dgwExtraPay.AllowUserToResizeColumns = false;
            this.dgwExtraPay.AllowUserToResizeRows = false;
            this.dgwExtraPay.BackgroundColor = System.Drawing.Color.White;
            this.dgwExtraPay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgwExtraPay.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgwExtraPay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwExtraPay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colText,
            this.colValue,
            this.colValueWithVat});
            this.dgwExtraPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgwExtraPay.Location = new System.Drawing.Point(0, 0);
            this.dgwExtraPay.MultiSelect = false;
            this.dgwExtraPay.Name = "dgwExtraPay";
            this.dgwExtraPay.ReadOnly = true;
            this.dgwExtraPay.RowHeadersVisible = false;
            this.dgwExtraPay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgwExtraPay.Size = new System.Drawing.Size(1096, 635);
            this.dgwExtraPay.TabIndex = 0;
            this.dgwExtraPay.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgwExtraPay_CellPainting);
            // 
            // colText
            // 
            this.colText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colText.DefaultCellStyle = dataGridViewCellStyle1;
            this.colText.HeaderText = "colExtraPayLabel";
            this.colText.Name = "colText";
            this.colText.ReadOnly = true;
            // 
            // colValue
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValue.DefaultCellStyle = dataGridViewCellStyle2;
            this.colValue.HeaderText = "bez DPH";
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            // 
            // colValueWithVat
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colValueWithVat.DefaultCellStyle = dataGridViewCellStyle3;
            this.colValueWithVat.HeaderText = "s DPH";
            this.colValueWithVat.Name = "colValueWithVat";
            this.colValueWithVat.ReadOnly = true;
            // 
            // stripExtraPay
            // 
            this.stripExtraPay.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.stripExtraPay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripExtraPayLabel});
            this.stripExtraPay.Location = new System.Drawing.Point(0, 0);
            this.stripExtraPay.Name = "stripExtraPay";
            this.stripExtraPay.Size = new System.Drawing.Size(1096, 25);
            this.stripExtraPay.TabIndex = 1;
            this.stripExtraPay.Text = "toolStrip1";
            // 
            // toolStripExtraPayLabel
            // 
            this.toolStripExtraPayLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripExtraPayLabel.Name = "toolStripExtraPayLabel";
            this.toolStripExtraPayLabel.Size = new System.Drawing.Size(185, 22);
            this.toolStripExtraPayLabel.Text = "Zvláštní příplatky v objednávce";
            // 
            // tpOptionalFields
            // 
            this.tpOptionalFields.AutoScroll = true;
            this.tpOptionalFields.Location = new System.Drawing.Point(4, 22);
            this.tpOptionalFields.Name = "tpOptionalFields";
            this.tpOptionalFields.Padding = new System.Windows.Forms.Padding(3);
            this.tpOptionalFields.Size = new System.Drawing.Size(1102, 666);
            this.tpOptionalFields.TabIndex = 2;
            this.tpOptionalFields.Text = "Optional fields";
            this.tpOptionalFields.UseVisualStyleBackColor = true;
            // 
            // leDeliveryPoint
            // 
            this.leDeliveryPoint.AcceptsReturn = true;
            this.leDeliveryPoint.AcceptsTab = true;
            this.leDeliveryPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leDeliveryPoint.BackColor = System.Drawing.SystemColors.Control;
            this.leDeliveryPoint.EmptyText = "";
            this.leDeliveryPoint.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryPoint.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryPoint.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryPoint.LabelSpacing = 8;
            this.leDeliveryPoint.LabelText = "Výdejní místo";
            this.leDeliveryPoint.Location = new System.Drawing.Point(95, 25);
            this.leDeliveryPoint.Name = "leDeliveryPoint";
            this.leDeliveryPoint.ReadOnly = true;
            this.leDeliveryPoint.Size = new System.Drawing.Size(157, 21);
            this.leDeliveryPoint.TabIndex = 117;
            this.leDeliveryPoint.Text = "Dobirka";
            this.leDeliveryPoint.Visible = false;
            // 
            // OrdersCodebookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "OrdersCodebookEdit";
            this.Size = new System.Drawing.Size(1146, 722);
            this.tabControl1.ResumeLayout(false);
            this.tpOrder.ResumeLayout(false);
            this.gbContactAddress.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbDeliveryAddress.ResumeLayout(false);
            this.gbInvoiceAddress.ResumeLayout(false);
            this.gbPostage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.gbPayment.ResumeLayout(false);
            this.gbPayment.PerformLayout();
            this.gbPrices.ResumeLayout(false);
            this.gbPrices.PerformLayout();
            this.gbParams.ResumeLayout(false);
            this.gbParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).EndInit();
            this.tpProducts.ResumeLayout(false);
            this.tpComment.ResumeLayout(false);
            this.tpComment.PerformLayout();
            this.tbExtraPay.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgwExtraPay)).EndInit();
            this.stripExtraPay.ResumeLayout(false);
            this.stripExtraPay.PerformLayout();
            this.ResumeLayout(false);

        }	
        #endregion

        #region features IAcceptIntegratedModuleEditor
        /// <summary>
        /// Raised by IndexChanged after every refresh of a non-null item, with EventArgs.Empty; the
        /// null check skips it when nobody subscribed.
        /// </summary>
        public event EventHandler OnItemChanged;
        /// <summary>
        /// Set by the host before use. UpdateGUI, UpdateGUIData, UpdateObject, CreateNewItem and
        /// most handlers dereference this field, so they throw if it is still null.
        /// </summary>
        public DesignerInfrastructure Infrastructure 
        {
            get
            {
                return this.infrastructure;
            }
            set
            {
                this.infrastructure = value;
            }
        }

        /// <summary>
        /// Stored for the host. The account link below calls InstanceInfo.Invoker, not this field.
        /// </summary>
        public InterModuleMethodInvoker Invoker
        {
            get
            {
                return this.invoker;
            }
            set
            {
                this.invoker = value;
            }
        }

        /// <summary>
        /// Called when the master form moves to another item. The refresh runs with events off, and
        /// dataChanged is cleared afterwards because loading a record is not an edit.
        /// </summary>
        public void IndexChanged()
        {
            // No item means nothing to show, and OnItemChanged is not raised either.
            if (this.actualItem == null)
                return;
            disableEvents = true;
            this.UpdateGUIData();
            // UpdateGUIData clears the flag itself on exit, so this line leaves it cleared on both
            // paths.
            disableEvents = false;
            this.dataChanged = false;
            // Raised after dataChanged is reset, so a listener reading IsDataChanged sees false.
            if (this.OnItemChanged != null) this.OnItemChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the fixed rows of the surcharge grid: row 0 holds the total, followed by one row
        /// for each discount type whose ID is above 100. UpdateGuidDataExtraPayGrid fills values by
        /// row position, so the order of the discount types decides which value goes into which
        /// row.
        /// </summary>
        private void UpdateGuiExtraPay()
        {
            // Clearing first lets UpdateGUI run more than once without the rows being appended
            // again.
            dgwExtraPay.Rows.Clear();

            // These headers use the global InstanceInfo infrastructure, while the discount types
            // below come from this control's Infrastructure field; both must be available.
            colText.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(2512);
            colValue.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(2509);
            colValueWithVat.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(2510);

            tbExtraPay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2507);
            toolStripExtraPayLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2508);

            // Row 0 is the total row; dgwExtraPay_CellPainting draws it in bold and
            // UpdateGuidDataExtraPayGrid writes the total values into it.
            int idx = dgwExtraPay.Rows.Add();
            dgwExtraPay[0, idx].Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2511);

            // Example: discount types with IDs 50, 101 and 102 in that order give three rows: the
            // total, the description of 101 and the description of 102. Row 1 then shows the
            // settling values and row 2 the author values, whatever the descriptions say.
            DiscountTypeCollection discounts = this.infrastructure.BusinessCore.PriceModule.DiscountTypes;
            for(int i = 0; i < discounts.Count; i++)
            {
                // Only discount type IDs above 100 are listed as surcharges; IDs of 100 and below
                // are left out.
                if(discounts[i].IDDiscountType > 100)
                {
                    idx = dgwExtraPay.Rows.Add();
                    // The three leading spaces indent the discount rows under the total row in the
                    // first column.
                    dgwExtraPay[0, idx].Value = "   " + discounts[i].Description;
                }
            }
        }

        /// <summary>
        /// Writes the values into at most six grid rows by position: total, settling, author, then
        /// user surcharges 1 to 3. Each write is guarded by the row count, so a grid with fewer
        /// rows is filled only as far as it goes, and rows beyond six get no values.
        /// </summary>
        private void UpdateGuidDataExtraPayGrid()
        {
            // Values are formatted through the order's currency, so nothing can be written without
            // one.
            if (this.ActualItemObject.Currency != null)
            {
                if (dgwExtraPay.Rows.Count > 0)
                {
                    // Column 0 holds the label set by UpdateGuiExtraPay, column 1 the value
                    // without VAT and column 2 the value with VAT.
                    dgwExtraPay[1, 0].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.TotalExtraPay);
                    dgwExtraPay[2, 0].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.TotalExtraPayWithVat);
                }
                if (dgwExtraPay.Rows.Count > 1)
                {
                    dgwExtraPay[1, 1].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.SettlingExtraPay);
                    dgwExtraPay[2, 1].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.SettlingExtraPayWithVat);
                }
                if (dgwExtraPay.Rows.Count > 2)
                {
                    dgwExtraPay[1, 2].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.AuthorExtraPay);
                    dgwExtraPay[2, 2].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.AuthorExtraPayWithVat);
                }
                if (dgwExtraPay.Rows.Count > 3)
                {
                    // Example: with only the total row and two discount rows, Rows.Count is 3, so
                    // rows 0 to 2 are filled and the three user surcharges are not written
                    // anywhere.
                    dgwExtraPay[1, 3].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPay1);
                    dgwExtraPay[2, 3].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPayWithVat1);
                }
                if (dgwExtraPay.Rows.Count > 4)
                {
                    dgwExtraPay[1, 4].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPay2);
                    dgwExtraPay[2, 4].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPayWithVat2);
                }
                if (dgwExtraPay.Rows.Count > 5)
                {
                    dgwExtraPay[1, 5].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPay3);
                    dgwExtraPay[2, 5].Value = ActualItemObject.Currency.FormatPrice(ActualItemObject.UserExtraPayWithVat3);
                }
            }
            else
            {
                // A new item with no currency is given the default currency, but the grid is not
                // filled on this pass. The values appear on the next refresh.
                if(this.ActualItemObject.Currency == null && this.editorMode == EditorModes.Add)
                {
                    // The currency is set on the order object itself, so it is saved with the
                    // order.
                    ActualItemObject.Currency = this.infrastructure.BusinessCore.PriceModule.DefaultCurrency;
                }
            }
        }

        /// <summary>
        /// Rebuilds every control from the current order. It runs with disableEvents set, so the
        /// SelectedIndexChanged and ValueChanged handlers it fires do not write back into the
        /// order. disableEvents is cleared again at the end, so a caller that needs the flag kept
        /// set must set it again afterwards.
        /// </summary>
        private void UpdateGUIData()
        {
            if (this.actualItem == null)
                return;
            // Note that the address loaders called further down set and clear this same flag, so
            // after UpdateGuiAddressData it is already false again.
            this.disableEvents = true;

            // BeginUpdate and EndUpdate in try/finally keep the list from repainting on every Add,
            // and always end the update even if building the list throws.
            this.cbStatus.BeginUpdate();
            try
            {
                // The list is rebuilt on every refresh because the states that can be chosen
                // depend on the order's current state.
                this.cbStatus.Items.Clear();

                // The states offered come from the order itself, based on its current state.
                EnumOrderState[] states = this.ActualItemObject.AvalaibleOrderStates();
                EnumOrderState state;
                for (int i = 0; i < states.Length; i++)
                {
                    state = states[i];
                    // The items are enum values, which the owner-draw handler casts to int for the
                    // icon and to the enum for the text.
                    this.cbStatus.Items.Add(state);
                }

                // If the order's stored state is not among the states the order can take now, it
                // is still added, so the current value stays visible and selectable instead of
                // leaving the combo box empty.
                if (this.cbStatus.Items.IndexOf((EnumOrderState)this.ActualItemObject.OrderState) == -1)
                    //chosen status is not in avalaible collection => add it
                    this.cbStatus.Items.Add((EnumOrderState)this.ActualItemObject.OrderState);
            }
            finally
            {
                this.cbStatus.EndUpdate();
            }

            this.cbPaymentState.BeginUpdate();
            try
            {
                // Cleared before the null check, so an order with no payment method shows an
                // empty, disabled list rather than the previous order's states.
                this.cbPaymentState.Items.Clear();
                //disable the payment state where there is no payment SelectedPaymentMethod
                if (this.ActualItemObject.SelectedPaymentMethod != null)
                {
                    EnumPaymentState state;
                    // Both the combo box and its reset button are enabled together, so the reset
                    // handler only runs when a payment method exists.
                    this.cbPaymentState.Enabled = this.btnResetPayment.Enabled = true;
                    // The allowed states are asked of the payment method itself, based on its
                    // current payment state.
                    EnumPaymentState[] states = this.ActualItemObject.SelectedPaymentMethod.AvalaiblePaymentStates();
                    for (int i = 0; i < states.Length; i++)
                    {
                        state = states[i];
                        this.cbPaymentState.Items.Add(state);
                    }
                    // Same rule as for the order state: the stored payment state is always present
                    // in the list, so setting SelectedItem below always finds a match.
                    if (this.cbPaymentState.Items.IndexOf((EnumPaymentState)this.ActualItemObject.SelectedPaymentMethod.PaymentState) == -1)
                    //chosen state is not in avalaible collection => add it
                        this.cbPaymentState.Items.Add((EnumPaymentState)this.ActualItemObject.SelectedPaymentMethod.PaymentState);
                    //select selected value
                    this.cbPaymentState.SelectedItem = (EnumPaymentState)this.ActualItemObject.SelectedPaymentMethod.PaymentState;
                }
                else
                {
                    this.cbPaymentState.Enabled = this.btnResetPayment.Enabled = false;
                }
            }
            finally
            {
                this.cbPaymentState.EndUpdate();
            }

            this.cbDeliveryMethodStatus.BeginUpdate();
            try
            {
                this.cbDeliveryMethodStatus.Items.Clear();
                // Without a delivery method the combo box stays empty and disabled, and so does the
                // reset button. The reset and change handlers for delivery use SelectedDeliveryMethod
                // without a null check, so they rely on this.
                if (this.ActualItemObject.SelectedDeliveryMethod != null)
                {
                    // Enabled together so that btnResetDelivery_Click only runs with a delivery
                    // method present.
                    this.cbDeliveryMethodStatus.Enabled = this.btnResetDelivery.Enabled = true;
                    EnumDeliveryState[] states = this.ActualItemObject.SelectedDeliveryMethod.AvalaibleDeliveryStates();
                    EnumDeliveryState state;
                    for (int i = 0; i < states.Length; i++)
                    {
                        state = states[i];
                        this.cbDeliveryMethodStatus.Items.Add(state);
                    }
                    if (this.cbDeliveryMethodStatus.Items.IndexOf((EnumDeliveryState)this.ActualItemObject.SelectedDeliveryMethod.DeliveryState) == -1)
                        //chosen state is not in avalaible collection => add it
                        this.cbDeliveryMethodStatus.Items.Add((EnumDeliveryState)this.ActualItemObject.SelectedDeliveryMethod.DeliveryState);
                    //select selected value
                    this.cbDeliveryMethodStatus.SelectedItem = (EnumDeliveryState)this.ActualItemObject.SelectedDeliveryMethod.DeliveryState;
                }
                else
                {
                    this.cbDeliveryMethodStatus.Enabled = this.btnResetDelivery.Enabled = false;
                }
            }
            finally
            {
                this.cbDeliveryMethodStatus.EndUpdate();
            }

            // cbPreorder_CheckedChanged has no disableEvents check, so when the value changes here
            // it writes PreOrder back and sets dataChanged.
            this.cbPreorder.Checked = this.ActualItemObject.PreOrder;

            // The order state is selected only after all three lists are filled, and still under
            // disableEvents, so cbStatus_SelectedIndexChanged does not write the state back or
            // start a nested refresh.
            this.cbStatus.SelectedItem = (EnumOrderState)this.ActualItemObject.OrderState;

            // A missing acceptance date (MinValue) is replaced by the current time on the order
            // itself, not only on screen, so opening an order that was never accepted gives it a
            // date that is saved with the next save.
            if (this.ActualItemObject.AcceptedOn == DateTime.MinValue)
                this.ActualItemObject.AcceptedOn = DateTime.Now;

            //basic params
            this.leOrderNumber.Text = this.ActualItemObject.DocumentNumber;
            // Setting a picker value fires its ValueChanged handler only when the value differs;
            // for the created, accepted and executed pickers that handler writes the same value
            // back to the order.
            this.dtpCreatedOn.Value = this.ActualItemObject.CreatedOn;
            // AcceptedOn was replaced just above when it was MinValue, so this picker always gets
            // a real date.
            this.dtpAccepted.Value = this.ActualItemObject.AcceptedOn;
            // MinValue means "not yet executed"; the picker is hidden instead of showing a
            // placeholder date.
            if (this.ActualItemObject.ExecutedOn == DateTime.MinValue)
            {
                // The hidden picker keeps the previous order's value; no ValueChanged fires, so
                // ExecutedOn stays MinValue on the order.
                this.dtpExecuted.Visible = false;
            }
            else
            {
                // Visible is set after Value, so the picker appears already showing this order's
                // date.
                this.dtpExecuted.Value = this.ActualItemObject.ExecutedOn;
                this.dtpExecuted.Visible = true;
            }

            //payment
            this.dtpPaymentIssued.Value = this.ActualItemObject.CreatedOn;
            this.dtpPaymentAccepted.Value = this.ActualItemObject.CreatedOn;
            // Payment dates are shown only when a payment method exists and its state is not None.
            if (this.ActualItemObject.SelectedPaymentMethod == null || this.ActualItemObject.SelectedPaymentMethod.PaymentState == (short)EnumPaymentState.NOTISSUEDYET)
            {
                this.dtpPaymentIssued.Visible = false;
                this.dtpPaymentAccepted.Visible = false;
                // Cleared so a variable symbol from the previous order is not left on screen.
                this.leVarSymbol.Text = string.Empty;
            }
            else
            {
                // When the issue date is MinValue, only the order gets the current time, and the
                // picker keeps the creation date seeded above. The two can therefore differ until
                // the next refresh.
                if (this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn == DateTime.MinValue)
                    this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn = DateTime.Now;
                else
                    this.dtpPaymentIssued.Value = this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn;
                this.dtpPaymentIssued.Visible = true;
                // The variable symbol is shown whenever a payment exists and is past the first
                // state; leVarSymbol_Leave writes it back.
                this.leVarSymbol.Text = this.ActualItemObject.SelectedPaymentMethod.VarSymbol;
                // The accepted date is shown only in the Accepted state; a missing date is filled
                // with now on the order before it is displayed.
                if (this.ActualItemObject.SelectedPaymentMethod.PaymentState == (short)EnumPaymentState.ACCEPTED)
                {
                    if (this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn == DateTime.MinValue)
                        this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn = DateTime.Now;
                    this.dtpPaymentAccepted.Visible = true;
                    // Set after the picker is made visible; the handler is guarded by
                    // disableEvents, but only while that flag is still set at this point.
                    this.dtpPaymentAccepted.Value = this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn;
                }
                else
                    this.dtpPaymentAccepted.Visible = false;
            }
            this.cbCancelRequested.Checked = this.ActualItemObject.CancelRequested;
            this.cbAccounted.Checked = this.ActualItemObject.Accounted;

            // Each address loader clears disableEvents on success, so the remaining assignments
            // run with the flag false; for example the comment text set below reaches DataChanged
            // with the master form notice enabled.
            this.UpdateGuiAddressData();

            // With no ordering account the group box keeps the text UpdateGUI gave it.
            if (this.ActualItemObject.OrderingAccount != null)
            {
                // The guest account is told apart only by its UniqueID string. The same literal is
                // compared in the address loaders and for lbGoToAccount, so all of them must
                // change together.
                if (this.ActualItemObject.OrderingAccount.UniqueID == "ACCOUNT_GUEST")
                    gbContactAddress.Text = infrastructure.LanguageManager.GetString(3588);
                else 
                    gbContactAddress.Text = infrastructure.LanguageManager.GetString(3639);
            }

            if (this.ActualItemObject.SelectedPaymentMethod != null)
            {
                this.lePayment.Text = this.ActualItemObject.SelectedPaymentMethod.NameForMerch;
                // Fees are formatted through the order's currency, like every other price on this
                // tab.
                this.lePaymentPrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedPaymentMethod.Fee);
                this.lePaymentPriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedPaymentMethod.FeeWithVAT);
                // int.MinValue marks a VAT rate that is not set, and it is shown as 0%. Example: a
                // VATRate of 21 gives "21%"; int.MinValue gives "0%".
                this.lePaymentVAT.Text = (this.ActualItemObject.SelectedPaymentMethod.VATRate == int.MinValue ? "0" : this.ActualItemObject.SelectedPaymentMethod.VATRate.ToString()) + "%";
            }
            else
            {
                this.lePayment.Text = infrastructure.LanguageManager.GetString(3516);
                // A dash in each price field marks that there is no payment method, and the method
                // name shows the localized "none" text.
                this.lePaymentVAT.Text = this.lePaymentPriceVAT.Text = this.lePaymentPrice.Text = "-";
            }

            if (this.ActualItemObject.SelectedDeliveryMethod != null)
            {
                this.lShippingCode.Text = this.ActualItemObject.SelectedDeliveryMethod.ShippingCode;
                this.leDeliveryMethod.Text = this.ActualItemObject.SelectedDeliveryMethod.NameForMerch;
                // The background is copied from a price field so that it resets after an order
                // without a delivery method, which sets it to Salmon below.
                this.leDeliveryMethod.BackColor = this.leDeliveryMethodPrice.BackColor;
                this.leDeliveryPoint.Text = this.ActualItemObject.SelectedDeliveryMethod.DeliveryPointName;
                // The pickup point is shown only when the method has a pickup point ID; the name
                // alone does not make it visible.
                if (!string.IsNullOrEmpty(ActualItemObject.SelectedDeliveryMethod.IDDeliveryPoint))
                {
                    leDeliveryPoint.Visible = true;
                }
                else
                    leDeliveryPoint.Visible = false;
                // Example: PostageVATRate 15 shows "15%", and int.MinValue shows "0%" through the
                // conditional in the format call.
                this.leDeliveryMethodPrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.SumPrice);
                this.leDeliveryMethodPriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.SumPriceWithVAT);
                this.lePostagePrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.PostagePrice);
                this.lePostagePriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.PostagePriceWithVAT);
                this.lePostageVAT.Text = string.Format("{0}%", this.ActualItemObject.SelectedDeliveryMethod.PostageVATRate == int.MinValue ? 0 : this.ActualItemObject.SelectedDeliveryMethod.PostageVATRate);
                this.lePackingPrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.PackingPrice);
                this.lePackingPriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.SelectedDeliveryMethod.PackingPriceWithVAT);
                this.lePackingVAT.Text = string.Format("{0}%", this.ActualItemObject.SelectedDeliveryMethod.PackingVATRate == int.MinValue ? 0 : this.ActualItemObject.SelectedDeliveryMethod.PackingVATRate);
            }
            else
            {
                // Uses the same localized "none" text as the payment block.
                this.leDeliveryMethod.Text = infrastructure.LanguageManager.GetString(3516);
                this.leDeliveryMethodPrice.Text = this.leDeliveryMethodPriceVAT.Text = "-";
                this.leDeliveryPoint.Text = "-";
                leDeliveryPoint.Visible = false;
                this.lePostagePrice.Text = this.lePostagePriceVAT.Text = this.lePostageVAT.Text = "-";
                // The shipping code is also set to "-" here; lShippingCode_Leave checks for a null
                // delivery method, so this "-" is not stored.
                this.lShippingCode.Text = this.lePackingVAT.Text = this.lePackingPriceVAT.Text = this.lePackingPrice.Text = "-";
                // Salmon flags a missing delivery method; the other branch restores the normal
                // background from a price field.
                this.leDeliveryMethod.BackColor = System.Drawing.Color.Salmon;
            }

            // Without a currency the four summary prices keep whatever text they already had.
            if (this.ActualItemObject.Currency != null)
            {
                this.cePrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.MerchantPrice);
                this.cePriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.MerchantPriceWithVAT);
                this.ceTotalPrice.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.MerchantPriceAndPayment);
                this.ceTotalPriceVAT.Text = this.ActualItemObject.Currency.FormatPrice(this.ActualItemObject.MerchantPriceAndPaymentWithVAT);
            }

            // tbComment_TextChanged fires here and calls DataChanged, so loading a record also
            // sets dataChanged; IndexChanged clears it afterwards.
            this.tbComment.Text = this.ActualItemObject.Comment;
            // Rendering the products and optional fields comes after the simple fields. A failure
            // while building the HTML is only logged inside ShowOrderedProducts, so it does not
            // stop the rest of the refresh.
            this.ShowOrderedProducts(this.ActualItemObject);
            this.ShowOrderOptionalFields();

            // Fills in the values of the surcharge grid. The rows come from UpdateGuiExtraPay,
            // which runs from UpdateGUI, so the grid stays empty until UpdateGUI has run.
            UpdateGuidDataExtraPayGrid();

            // The account link works only for a real account; the guest account and a missing
            // account disable it.
            lbGoToAccount.Enabled = this.ActualItemObject.OrderingAccount != null && this.ActualItemObject.OrderingAccount.UniqueID != "ACCOUNT_GUEST";

            // The switch is on the provider UID string. Only the two known UIDs show the icon and
            // link; every other value, null included, hides both.
            switch (this.ActualItemObject.AuctionProviderUID)
            {
                case "AUKRO_CZ_PROVIDER":
                    this.pbAuctionProvider.Visible = true;
                    this.pbAuctionProvider.Image = Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.aukro32x32;
                    this.lbAuctionTransaction.Visible = true;
                    // Example: an IDAuctionTransaction of 4711 gives the link text "ID: 4711".
                    lbAuctionTransaction.Text = string.Format("ID: {0}", ActualItemObject.IDAuctionTransaction);
                    break;
                case "HEUREKA_CZ_PROVIDER":
                    this.pbAuctionProvider.Visible = true;
                    this.pbAuctionProvider.Image = Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.heureka;
                    this.lbAuctionTransaction.Visible = true;
                    // The text is cleared and then replaced at once by the localized string, so
                    // only the second assignment is seen.
                    lbAuctionTransaction.Text = string.Empty;
                    this.lbAuctionTransaction.Text = infrastructure.LanguageManager.GetString(4495);
                    break;
                default:
                    this.pbAuctionProvider.Visible = false;
                    this.lbAuctionTransaction.Visible = false;
                    break;
            }

            // Theming runs at the end of every refresh, after colours such as the Salmon
            // background have been set.
            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
            disableEvents = false;
        }

        /// <summary>
        /// Each loader refreshes its address from the database before showing it, so on-screen
        /// edits not yet saved to those addresses are overwritten.
        /// </summary>
        private void UpdateGuiAddressData()
        {
            // Invoice, delivery, then contact. Each loader sets disableEvents while it fills its
            // editor and clears it again on success.
            if (ActualItemObject != null)
                LoadInvoiceAddress(this.ActualItemObject);
            if (ActualItemObject != null)
                LoadDeliverytAddress(this.ActualItemObject);
            if (ActualItemObject != null)
                LoadContactAddress(this.ActualItemObject.OrderingAccount);
        }

        /// <summary>
        /// The optional-fields control is created once, on first use, and reused for later orders;
        /// only its Order is replaced.
        /// </summary>
        private void ShowOrderOptionalFields()
        {
            if (optionalFields == null)
            {
                // The control is built with the global infrastructure, so it does not depend on
                // the Infrastructure property being set yet.
                this.optionalFields = new OptionalFields(InstanceInfo.Infrastructure);
                this.tpOptionalFields.Controls.Add(optionalFields);
                this.optionalFields.Dock = DockStyle.Fill;
                // Edits in the optional fields reach this editor only through this subscription,
                // which is added once together with the control.
                optionalFields.OnChanged += new EventHandler(this.optionalFields_OnChanged);
            }

            // Assigning Order is the only step repeated for each order shown.
            this.optionalFields.Order = this.ActualItemObject;
        }

        /// <summary>
        /// Changes in the optional fields mark this editor as changed and notify the master form
        /// unless events are disabled.
        /// </summary>
        private void optionalFields_OnChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        /// <summary>
        /// Assigning an item does not refresh the controls; the host calls IndexChanged for that.
        /// </summary>
        public BaseBusinessObject ActualItem
        {
            get
            {
                return this.actualItem;
            }
            set
            {
                this.actualItem = value;
            }
        }

        /// <summary>
        /// Saves the order and then the ordering account's subject, because the contact address
        /// shown comes from the subject. Answering No to the confirmation returns true without
        /// saving, so the caller sees it as handled.
        /// </summary>
        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // The confirmation is asked only when showMessage is set and there are unsaved
            // changes; otherwise the save runs at once.
            if ((showMessage) && (dataChanged))
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(69), infrastructure.LanguageManager.GetString(68), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No )
                    return true;
            try
            {
                // The order is saved before the subject; if the order save throws, the subject is
                // not saved.
                this.actualItem.Save(checkVersion);
                // The subject is saved only when the account and its subject both exist; a missing
                // one is skipped without an error.
                if (this.ActualItemObject.OrderingAccount != null && this.ActualItemObject.OrderingAccount.Subject != null)
                {
                    this.ActualItemObject.OrderingAccount.Subject.Save(checkVersion);
                }
                // Reached only after both saves succeed. Exceptions other than EObjectOldVersion
                // leave the flag set and propagate to the caller.
                dataChanged = false;
                return true;
            }
            catch (EObjectOldVersion)
            {
                // On a version conflict the user may overwrite. That retries once with
                // checkVersion false, so it cannot end up in this branch again. Refusing reloads
                // the item and returns false.
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(204), infrastructure.LanguageManager.GetString(205), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The retry passes showMessage on and dataChanged is still set, so the save
                    // confirmation is asked again before the forced save.
                    return UpdateObject(showMessage, false);
                }
                else
                {
                    // The master form reloads the item, which drops the edits that could not be
                    // saved.
                    this.masterEditForm.RefreshActualItem();
                    return false;
                }
            }
        }

        /// <summary>
        /// Read-only view of the flag set by DataChanged and cleared by IndexChanged and
        /// UpdateObject.
        /// </summary>
        public bool IsDataChanged
        {
            get { return this.dataChanged; }
        }

        public UserControl ClientUserControl
        {
            // The control itself is the editor surface the host places in its form.
            get { return (UserControl)this; }
        }

        public EditorModes EditorMode
        {
            // Compared with EditorModes.Add when choosing the window title and when giving a new
            // order the default currency.
            get
            {
                return this.editorMode;
            }
            set
            {
                this.editorMode = value;
            }
        }

        /// <summary>
        /// DataChanged, CurrentWindowText, UpdateGUI and UpdateObject all call into this form, so
        /// it must be set before any of them or any edit handler runs.
        /// </summary>
        public IMasterEditForm MasterEditForm
        {
            get
            {
                return this.masterEditForm;
            }
            set
            {
                this.masterEditForm = value;
            }
        }

        /// <summary>
        /// New orders are created through the business core and prefilled before the editor shows
        /// them.
        /// </summary>
        public BaseBusinessObject CreateNewItem()
        {
            // The business core creates the order, and PrefillValues fills its starting values
            // before the host shows it.
            Order retVal = infrastructure.BusinessCore.CreateNewOrder();
            retVal.PrefillValues();
            return retVal;
        }

        /// <summary>
        /// Left empty, so no control receives focus from this call.
        /// </summary>
        public void FocusDefaultControl()
        {
        }

        /// <summary>
        /// Always returns false for any index and collection.
        /// </summary>
        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }

        #endregion

        private EditorModes editorMode;
        private IMasterEditForm masterEditForm;

        /// <summary>
        /// Held as the base type; ActualItemObject casts it to Order for every use in this control.
        /// </summary>
        private BaseBusinessObject actualItem;

        /// <summary>
        /// Created on the first ShowOrderedProducts call and kept, so its product search link is
        /// set up once.
        /// </summary>
        private OrderedProductsHTMLRenderer renderer;

        /// <summary>
        /// The module integrator adds extra tabs registered for Order to the same tab control,
        /// after the designer's tabs.
        /// </summary>
        public OrdersCodebookEdit()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Built before the first refresh, since the three owner-draw handlers use it for every
            // item drawn.
            this.statusImagesProvider = new StatusImagesProvider();
            // The constructor uses InstanceInfo.Infrastructure because the Infrastructure property
            // is not assigned until after construction.
            InstanceInfo.Infrastructure.SetHelpTopic(this, @"objednavky\objednavka.html");

            integrator = new ModulesIntegrator(this, InstanceInfo.Infrastructure);
            // Extra tabs registered for Order are added after the five tabs the designer creates.
            integrator.AddEditorTabs(this.tabControl1, typeof(Order), string.Empty);
        }

        #region IMasterEditControl Members

        /// <summary>
        /// Nothing is done when the master form closes.
        /// </summary>
        public void MasterFormClosing()
        {
        }

        /// <summary>
        /// Explicit interface member, so it is reached only through IMasterEditControl; it is
        /// empty.
        /// </summary>
        void Quaretix.InShop.Designer.Modules.IMasterEditControl.BeforeMasterFormClosing()
        {

        }

        #endregion

        /// <summary>
        /// Properly typed actual item
        /// </summary>
        public Order ActualItemObject
        {
            // A null item gives null, and an item that is not an Order makes the cast throw
            // InvalidCastException.
            get
            {
                return (Order)this.actualItem;
            }
        }

        #region IMasterEditControl meber

        /// <summary>
        /// The item passes through unchanged, so the host's change always goes ahead.
        /// </summary>
        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }
        /// <summary>
        /// Left empty; texts are reapplied only through UpdateGUI.
        /// </summary>
        public void ActiveLanguageChanged()
        {
        }

        /// <summary>
        /// Left empty; prices are reformatted only by the next UpdateGUIData.
        /// </summary>
        public void DefaultCurrencyChanged()
        {
        }

        public string CurrentWindowText
        {
            get
            {
                // The title is the mode text. It is formatted with the order number once the
                // number is not blank.
                string retVal = this.editorMode == EditorModes.Add ? infrastructure.LanguageManager.GetString(482) : infrastructure.LanguageManager.GetString(1410);
                // The number is read from leOrderNumber, so the title follows the last refresh.
                // Example: with a format of "{0} - {1}" and order number 1045, the title becomes
                // "1045 - " followed by the mode text.
                if (this.leOrderNumber.Text.Trim() != string.Empty)
                    retVal = (string.Format(this.masterEditForm.TaskBarTextFormat, this.leOrderNumber.Text, retVal));
                return retVal;
            }
        }


        /// <summary>
        /// Applies localized texts. It must run before the surcharge grid can show any values,
        /// because UpdateGuiExtraPay creates its rows.
        /// </summary>
        public void UpdateGUI()
        {
            // The header is the same text in both add and edit modes.
            this.masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(1410);

            // A new ToolTip is created on each call.
            ToolTip toolTip = new ToolTip();
            // The three reset buttons share one tooltip text.
            toolTip.SetToolTip(this.btnResetDelivery, infrastructure.LanguageManager.GetString(1821));
            toolTip.SetToolTip(this.btnResetOrderState, infrastructure.LanguageManager.GetString(1821));
            toolTip.SetToolTip(this.btnResetPayment, infrastructure.LanguageManager.GetString(1821));

            string dtpDefaultFormat;
            // The chained assignment gives all five date pickers the same localized custom format.
            this.dtpAccepted.CustomFormat =  this.dtpCreatedOn.CustomFormat =  this.dtpExecuted.CustomFormat =  this.dtpPaymentAccepted.CustomFormat = this.dtpPaymentIssued.CustomFormat = dtpDefaultFormat = infrastructure.LanguageManager.GetString(823);

            this.tpOptionalFields.Text = infrastructure.LanguageManager.GetString(1810);
            this.tpOrder.Text = this.infrastructure.LanguageManager.GetString(1404);
            this.tpProducts.Text = this.infrastructure.LanguageManager.GetString(1405);
            this.gbParams.Text = this.infrastructure.LanguageManager.GetString(1327);
            this.leOrderNumber.LabelText = this.infrastructure.LanguageManager.GetString(1304);
            this.dtpCreatedOn.LabelText = this.infrastructure.LanguageManager.GetString(1305);
            this.dtpAccepted.LabelText = this.infrastructure.LanguageManager.GetString(1306);
            this.dtpExecuted.LabelText = this.infrastructure.LanguageManager.GetString(1307);

            this.lblStatus.Text = this.infrastructure.LanguageManager.GetString(1331);
            this.cbCancelRequested.Text = this.infrastructure.LanguageManager.GetString(1332);
            this.cbAccounted.Text = this.infrastructure.LanguageManager.GetString(1333);

            this.lShippingCode.LabelText = infrastructure.LanguageManager.GetString(2248);
            // This text is replaced later in the same method, and UpdateGUIData replaces it again
            // based on whether the account is a guest.
            this.gbContactAddress.Text = infrastructure.LanguageManager.GetString(1379);

            this.gbPayment.Text = this.infrastructure.LanguageManager.GetString(1394);
            this.cePrice.LabelText = this.infrastructure.LanguageManager.GetString(1395);
            this.cePriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1396);
            this.ceTotalPrice.LabelText = this.infrastructure.LanguageManager.GetString(1397);
            this.ceTotalPriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1398);
            // gbPayment.Text is set twice in this method; the later assignment is the one that
            // remains.
            this.gbPayment.Text = this.infrastructure.LanguageManager.GetString(1399);
            this.lePayment.LabelText = this.infrastructure.LanguageManager.GetString(1342);
            // These two delivery price labels are set again further down, so only the later texts
            // remain.
            this.lePaymentPrice.LabelText = this.leDeliveryMethodPrice.LabelText = this.infrastructure.LanguageManager.GetString(1343);
            this.lePaymentPriceVAT.LabelText = this.leDeliveryMethodPriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1344);
            this.lePaymentVAT.LabelText = this.infrastructure.LanguageManager.GetString(1345);
            this.dtpPaymentIssued.LabelText = this.infrastructure.LanguageManager.GetString(1400);
            this.dtpPaymentAccepted.LabelText = this.infrastructure.LanguageManager.GetString(1401);
            this.leVarSymbol.LabelText = this.infrastructure.LanguageManager.GetString(1402);
            this.lblPaymentState.Text = this.infrastructure.LanguageManager.GetString(1403);

            this.gbPostage.Text = this.infrastructure.LanguageManager.GetString(1367);
            this.leDeliveryMethod.LabelText = this.infrastructure.LanguageManager.GetString(1368);
            this.lblDeliveryMethodStatus.Text = this.infrastructure.LanguageManager.GetString(1369);
            // This label is looked up by control and key instead of by a numeric text ID.
            leDeliveryPoint.LabelText = infrastructure.LanguageManager.GetString(this, "leDeliveryPoint");
            this.ulPostage.Text = this.infrastructure.LanguageManager.GetString(1372);
            this.ulPacking.Text = this.infrastructure.LanguageManager.GetString(1373);
            this.lePostagePrice.LabelText = this.infrastructure.LanguageManager.GetString(1374);
            this.lePostagePriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1375);
            // One VAT rate label serves both the postage and the packing rate fields.
            this.lePackingVAT.LabelText = this.lePostageVAT.LabelText = this.infrastructure.LanguageManager.GetString(1376);
            this.lePackingPrice.LabelText = this.infrastructure.LanguageManager.GetString(1377);
            this.lePackingPriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1378);

            this.gbInvoiceAddress.Text = this.infrastructure.LanguageManager.GetString(1334);
            this.gbDeliveryAddress.Text = this.infrastructure.LanguageManager.GetString(1335);
            this.gbContactAddress.Text = this.infrastructure.LanguageManager.GetString(2564);

            // These labels were set a few lines above together with the payment labels; the later
            // assignment is the one that remains.
            this.leDeliveryMethodPrice.LabelText = this.infrastructure.LanguageManager.GetString(1350);
            this.leDeliveryMethodPriceVAT.LabelText = this.infrastructure.LanguageManager.GetString(1351);

            this.cbPreorder.Text = this.infrastructure.LanguageManager.GetString(1927);

            this.tpComment.Text = this.infrastructure.LanguageManager.GetString(2026);

            this.lbGoToAccount.Text = this.infrastructure.LanguageManager.GetString(4059);

            // Rebuilding the grid rows here clears their values; they return with the next
            // UpdateGUIData.
            UpdateGuiExtraPay();

            // The integrator localizes the extra tabs it added in the constructor.
            integrator.UpdateGUI();
        }

        #endregion

        # region DataChanged

        /// <summary>
        /// dataChanged is always set, even while events are disabled; only the notice to the master
        /// form is suppressed. A refresh therefore leaves the flag set unless the caller clears it,
        /// as IndexChanged does.
        /// </summary>
        public void DataChanged()
        {
            dataChanged = true;
            // The master form is told only outside a refresh; during one only the local flag
            // changes.
            if (!disableEvents)
                this.masterEditForm.DataChanged();
        }

        /// <summary>
        /// Same effect as DataChanged, kept as an event handler so it can be wired directly;
        /// lShippingCode uses it, so each keystroke sets dataChanged.
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            dataChanged = true;
            if (!disableEvents)
                this.masterEditForm.DataChanged();
        }

        private void TextBoxLeave(object sender, EventArgs e)
        {
            // Only plain TextBox senders are trimmed; any other sender is left as it is.
            if (sender is TextBox)
                ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
        }

        #endregion

        #region GetStatusText
        /// <summary>
        /// Static so the owner-draw handler can call it per item; it uses the global infrastructure
        /// for the texts.
        /// </summary>
        public static string GetOrderStatusText(EnumOrderState state)
        {
            switch (state)
            {
                case EnumOrderState.ACCEPTED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1317);
                case EnumOrderState.PROCESSING:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1318);
                case EnumOrderState.FINISHED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1319);
                case EnumOrderState.ISSUED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1320);
                case EnumOrderState.CANCELLED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1321);
                case EnumOrderState.PARTIALLY_EXECUTED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1322);
                case EnumOrderState.UNEXECUTABLE:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1323);
                case EnumOrderState.REACTION:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1324);
                case EnumOrderState.SHIPPED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1958);
            }
            // Any state without a case gets the shared fallback text, which the payment and
            // delivery mappings use too.
            return InstanceInfo.Infrastructure.LanguageManager.GetString(1364);
        }

        /// <summary>
        /// Maps each payment state to its localized text for drawing the payment combo box.
        /// </summary>
        public static string GetPaymentStatusText(EnumPaymentState state)
        {
            switch (state)
            {
                case EnumPaymentState.NOTISSUEDYET:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1411);
                case EnumPaymentState.ISSUED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1358);
                case EnumPaymentState.REFUSED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1359);
                case EnumPaymentState.ACCEPTED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1360);
                case EnumPaymentState.FINISHED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1361);
                case EnumPaymentState.CANCELLED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1362);
                case EnumPaymentState.REQUEST_ACCEPTED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1363);
            }
            // Same fallback text as for order and delivery states.
            return InstanceInfo.Infrastructure.LanguageManager.GetString(1364);
        }
        #endregion 

        #region cbOrderStatus events

        private void cbStatus_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // A negative index occurs when the box has no item to draw; the background is painted
            // first so the area is still cleared.
            if (e.Index < 0)
                return;

            // The icon is 16x16 at a 2px inset, and the text starts 20px in, so the icon and text
            // do not overlap. The cast to int assumes the items are enum values.
            e.Graphics.DrawImage(this.statusImagesProvider.GetOrderStateImage((int)this.cbStatus.Items[e.Index]),
                new Rectangle(e.Bounds.X + 2, e.Bounds.Y, 16, 16));

            // The using block disposes the StringFormat after each item is drawn.
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;//doesn't show a part of line when doesn't fit

                RectangleF textRectangle = new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                // Selected items use the highlight text brush so the text stays readable on the
                // highlighted background.
                e.Graphics.DrawString(GetOrderStatusText((EnumOrderState)this.cbStatus.Items[e.Index])
                    , this.cbStatus.Font
                    , (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText
                    , textRectangle
                    , format);
            }

            // The focus rectangle is drawn last so it sits above the icon and text.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Draws payment states with the same layout as cbStatus_DrawItem: a 16x16 icon at a 2px
        /// inset and the text from 20px in.
        /// </summary>
        private void cbPaymentState_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
                return;

            // The item is cast to int to pick the payment icon and to the enum for its text.
            e.Graphics.DrawImage(this.statusImagesProvider.GetPaymentStateImage((int)this.cbPaymentState.Items[e.Index]),
                new Rectangle(e.Bounds.X + 2, e.Bounds.Y, 16, 16));

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;//doesn't show a part of line when doesn't fit

                RectangleF textRectangle = new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                e.Graphics.DrawString(GetPaymentStatusText((EnumPaymentState)this.cbPaymentState.Items[e.Index])
                    , this.cbPaymentState.Font
                    , (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText
                    , textRectangle
                    , format);
            }

            e.DrawFocusRectangle();
        }
        #endregion 

        #region changed events
        /// <summary>
        /// These checkbox and date handlers have no disableEvents guard. Setting them during a
        /// refresh writes the same value back and marks the data as changed.
        /// </summary>
        private void cbCancelRequested_CheckedChanged(object sender, EventArgs e)
        {
            // The state is copied straight to the order on every toggle.
            this.ActualItemObject.CancelRequested = this.cbCancelRequested.Checked;
            this.DataChanged();
        }

        private void cbAccounted_CheckedChanged(object sender, EventArgs e)
        {
            this.ActualItemObject.Accounted = this.cbAccounted.Checked;
            this.DataChanged();
        }

        private void dtpCreatedOn_ValueChanged(object sender, EventArgs e)
        {
            // Each picker change is copied to the order at once, not at save time.
            this.ActualItemObject.CreatedOn = dtpCreatedOn.Value;
            this.DataChanged();
        }

        private void dtpAccepted_ValueChanged(object sender, EventArgs e)
        {
            this.ActualItemObject.AcceptedOn = dtpAccepted.Value;
            this.DataChanged();
        }

        private void dtpExecuted_ValueChanged(object sender, EventArgs e)
        {
            // Only reached when the picker is visible, because UpdateGUIData does not set the
            // value of the hidden picker.
            this.ActualItemObject.ExecutedOn = dtpExecuted.Value;
            this.DataChanged();
        }

        /// <summary>
        /// Guarded by disableEvents because UpdateGUIData sets this picker even when there is no
        /// payment method, and SelectedPaymentMethod would then be null.
        /// </summary>
        private void dtpPaymentIssued_ValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                // When the user changes the date, it goes straight into the payment method's issue
                // date.
                this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn = this.dtpPaymentIssued.Value;
                this.DataChanged();
            }
        }

        private void dtpPaymentAccepted_ValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                // Only reachable while the picker is shown, which UpdateGUIData allows only in the
                // Accepted payment state.
                this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn = this.dtpPaymentAccepted.Value;
                this.DataChanged();
            }
        }

        private void leVarSymbol_Leave(object sender, EventArgs e)
        {
            // The field itself is also trimmed, so the screen shows what is stored.
            this.leVarSymbol.Text = this.leVarSymbol.Text.Trim();
            // The value is written only when a payment method exists and the trimmed text differs,
            // so leaving the field unchanged does not mark the order as changed.
            if (ActualItemObject.SelectedPaymentMethod != null && ActualItemObject.SelectedPaymentMethod.VarSymbol != this.leVarSymbol.Text)
            {
                ActualItemObject.SelectedPaymentMethod.VarSymbol = this.leVarSymbol.Text;
                this.DataChanged();
            }
        }

        private void cbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;
            // The selected item is an EnumOrderState value boxed by the combo box, converted to
            // the short the order stores.
            this.ActualItemObject.OrderState = (short)(EnumOrderState)this.cbStatus.SelectedItem;
            // The executed date is set automatically only the first time the order enters a
            // cancelled or Currying state; a date that is already set is kept.
            if (this.ActualItemObject.ExecutedOn == DateTime.MinValue)
            {
                // Example: choosing FINISHED on an order whose ExecutedOn is MinValue stamps the
                // current time, and the refresh below then shows dtpExecuted with that time;
                // choosing FINISHED again later keeps the first date.
                switch ((EnumOrderState)this.cbStatus.SelectedItem)
                {
                    case EnumOrderState.FINISHED:

                        this.ActualItemObject.ExecutedOn = DateTime.Now;
                        break;
                    case EnumOrderState.UNEXECUTABLE:
                        this.ActualItemObject.ExecutedOn = DateTime.Now;
                        break;
                    case EnumOrderState.REACTION:
                        this.ActualItemObject.ExecutedOn = DateTime.Now;
                        break;
                }
            }
            // Marks the change before the refresh, so the master form is notified even though the
            // refresh redraws the controls.
            this.DataChanged();
            // disableEvents was checked on entry and has not changed, so this refresh always runs.
            // It rebuilds the lists because the states that can be chosen depend on the new state.
            if (!disableEvents)
                this.UpdateGUIData();
        }

        private void cbPaymentState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;
            // The selected item is assumed to be an EnumPaymentState, as UpdateGUIData fills only
            // those.
            EnumPaymentState state = (EnumPaymentState)this.cbPaymentState.SelectedItem;
            // Moving to any state other than None stamps a missing issue date. Missing is compared
            // against DBEngine.DATETIME_NULL_VALUE here, while UpdateGUIData compares against
            // DateTime.MinValue.
            if (state != EnumPaymentState.NOTISSUEDYET && this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn == DBEngine.DATETIME_NULL_VALUE)
                this.ActualItemObject.SelectedPaymentMethod.PaymentIssuedOn = DateTime.Now;
            // The state is stored after the issue date check and before the accepted date check,
            // so both checks use the newly chosen state.
            this.ActualItemObject.SelectedPaymentMethod.PaymentState = (short)(EnumPaymentState)this.cbPaymentState.SelectedItem;
            // Every state except Issued stamps a missing accepted date, None included.
            if (state != EnumPaymentState.ISSUED && this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn == DBEngine.DATETIME_NULL_VALUE)
                this.ActualItemObject.SelectedPaymentMethod.PaymentAcceptedOn = DateTime.Now;
            this.DataChanged();
            // The refresh rebuilds the payment list, since the states offered depend on the new
            // state, and shows or hides the payment dates.
            this.UpdateGUIData();
        }
        #endregion

        #region ordered products as html

        /// <summary>
        /// Builds the products HTML. ShowProducts is true while the DocumentText is assigned, so
        /// wbOrderedProducts_Navigating lets that load through instead of opening it externally.
        /// Any error is logged and leaves the previous document in place.
        /// </summary>
        private void ShowOrderedProducts(Order order)
        {
            // Set before the outer try so the finally always clears it, even when rendering
            // throws.
            ShowProducts = true;
            try
            {
                try
                {
                    // The renderer and its product search link are made once. Without the shop
                    // connection section, Script stays unset.
                    if (renderer == null)
                    {
                        renderer = new OrderedProductsHTMLRenderer();

                        // Example: a WarehouseIndex of 2 gives the section name
                        // "Shop.Connection.2".
                        string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                        if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
                        {
                            renderer.Script = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
                            // The address read from config gets the scheme in front and the search
                            // path behind, ending with an empty productcataloguenumber parameter;
                            // a Navigating event for such a link is recognized by its "dosearch"
                            // text.
                            renderer.Script = "http://" + renderer.Script + "/inshop/scripts/shop.aspx?action=dosearch&productcataloguenumber=";
                        }
                    }

                    // The optional columns are worked out across all products first, so the header
                    // and every row have the same columns in the same order.
                    List<Orders.DynamicParametersEnum> dynamicParamtersToShow = GetDynamicParametersToShow(order.OrderedProducts);
                    List<string> dynamicHeaderParameters = GetDynamicHeaderParameters(order.OrderedProducts, dynamicParamtersToShow);

                    // BeginRender and EndRender bracket the header, the products, their properties
                    // and components; InnerHTML is read only after EndRender.
                    renderer.BeginRender();
                    renderer.AddHeader(
                          this.infrastructure.LanguageManager.GetString(1136) //Cislo produktu
                        , this.infrastructure.LanguageManager.GetString(1137) // = " EAN";
                        , this.infrastructure.LanguageManager.GetString(1138) // = " Cislo katalogu";
                        , this.infrastructure.LanguageManager.GetString(1139) // = " Pocet";
                        , this.infrastructure.LanguageManager.GetString(1140) // = " Cena za kus";
                        , this.infrastructure.LanguageManager.GetString(1141) // = " Cena za kus s DPH";
                        , this.infrastructure.LanguageManager.GetString(1142) // = " DPH";
                        , this.infrastructure.LanguageManager.GetString(1143) // = " Cena celkem";
                        , dynamicParamtersToShow
                        , dynamicHeaderParameters
                        );

                    // Products are rendered in collection order, each followed by its decided
                    // properties and then its component groups.
                    for (int i = 0; i < order.OrderedProducts.Count; i++)
                    {
                        OrderedProduct orderedProduct = order.OrderedProducts[i];
                        List<string> dynamicParameters = this.GetDynamicParameters(orderedProduct, dynamicParamtersToShow);
                        // Example: a VATRateValue of 21 gives "21%".
                        string vat = "%";
                        // int.MinValue means no VAT rate, and it shows as a bare "%". Components
                        // below always print their rate.
                        if (orderedProduct.VATRateValue != int.MinValue)
                            vat = string.Format("{0}%", orderedProduct.VATRateValue);
                        // The pieces text joins count and unit with a space, for example "3 pcs";
                        // every price is formatted through the order's currency.
                        renderer.AddProduct(orderedProduct.IDProduct, orderedProduct.NameForMerch, orderedProduct.CatalogueNumber,
                            string.Format("{0} {1}", orderedProduct.Pieces, orderedProduct.OrderedProductBase.MeasurementUnit),
                            order.Currency.FormatPrice(orderedProduct.PiecePrice), order.Currency.FormatPrice(orderedProduct.PiecePriceWithVAT),
                            vat, order.Currency.FormatPrice(orderedProduct.AllPiecesPrice), order.Currency.FormatPrice(orderedProduct.AllPiecesPriceWithVAT),
                            orderedProduct.BuyedForPoints, orderedProduct.PriceInPoints,
                            dynamicParamtersToShow, dynamicParameters);

                        //variations
                        for (int j = 0; j < orderedProduct.OrderedProductBase.DecidedProductProperties.Count; j++)
                        {
                            string propertyValue = string.Empty;

                            object propVal = orderedProduct.OrderedProductBase.DecidedProductProperties[j].ValueForMerch;
                            // Boolean property values are shown as localized yes or no texts;
                            // every other value uses ToString. A null value would throw here and
                            // end the whole render, which is then logged.
                            if (propVal.GetType() == typeof(bool))
                                propertyValue = (bool)propVal ? this.infrastructure.LanguageManager.GetString(1325) : this.infrastructure.LanguageManager.GetString(1326);
                            else
                                propertyValue = propVal.ToString();

                            // The merchant property name is preferred, with the customer name used
                            // when it is empty; for components only the merchant name is used.
                            string propName = string.IsNullOrEmpty(orderedProduct.OrderedProductBase.DecidedProductProperties[j].PropertyNameForMerch)  
                                ? orderedProduct.OrderedProductBase.DecidedProductProperties[j].PropertyNameForCust
                                : orderedProduct.OrderedProductBase.DecidedProductProperties[j].PropertyNameForMerch;
                            // false marks the property as belonging to a main product.
                            renderer.AddProperty(propName, propertyValue, false);
                        }

                        //components
                        if (orderedProduct.ComponentOfOrderedProducts.Count > 0)
                        {
                            //organize the components in groups of collections
                            Hashtable hashTable = new Hashtable();
                            // Groups the component indexes by component group ID, keeping their
                            // original order inside each group. The group's name is taken from its
                            // first member.
                            for (int k = 0; k < orderedProduct.ComponentOfOrderedProducts.Count; k++)
                            {
                                // The Hashtable indexer returns null for a missing key, so the
                                // cast gives null and the group is created on first sight.
                                List<int> innerCollection = (List<int>)hashTable[orderedProduct.ComponentOfOrderedProducts[k].IDComponentGroup];
                                if (innerCollection == null)
                                {
                                    innerCollection = new List<int>();
                                    hashTable.Add(orderedProduct.ComponentOfOrderedProducts[k].IDComponentGroup, innerCollection);
                                }
                                innerCollection.Add(k);
                            }

                            // Hashtable key order is not defined, so the order in which groups
                            // appear can differ from the order of the components.
                            foreach (int innerKey in hashTable.Keys)
                            {
                                // The group name is taken from the first component index stored
                                // for that group.
                                ComponentOfOrderedProduct component = orderedProduct.ComponentOfOrderedProducts[((List<int>)hashTable[innerKey])[0]];
                                renderer.AddComponentGroup(component.ComponentGroupNameForMerch);

                                List<int> innerCollection = (List<int>)hashTable[innerKey];

                                for (int l = 0; l < innerCollection.Count; l++)
                                {
                                    component = orderedProduct.ComponentOfOrderedProducts[innerCollection[l]];
                                    // The order of components within a group follows their order
                                    // in the product's component collection.
                                    renderer.AddComponent(component.IDProduct, component.OrderedProductBase.ProductNameForMerch,
                                        component.OrderedProductBase.CatalogueNumber,
                                        string.Format("{0} {1}", component.OrderedProductBase.Pieces, orderedProduct.OrderedProductBase.MeasurementUnit),
                                        order.Currency.FormatPrice(component.OrderedProductBase.PiecePrice), order.Currency.FormatPrice(component.OrderedProductBase.PiecePriceWithVAT),
                                        string.Format("{0}%", component.OrderedProductBase.VATRateValue), order.Currency.FormatPrice(component.OrderedProductBase.AllPiecesPrice),
                                        order.Currency.FormatPrice(component.OrderedProductBase.AllPiecesPriceWithVAT));

                                    //variations
                                    for (int j = 0; j < component.OrderedProductBase.DecidedProductProperties.Count; j++)
                                    {
                                        string propertyValue = string.Empty;

                                        object propVal = component.OrderedProductBase.DecidedProductProperties[j].ValueForMerch;
                                        if (propVal.GetType() == typeof(bool))
                                            propertyValue = (bool)propVal ? this.infrastructure.LanguageManager.GetString(1325) : this.infrastructure.LanguageManager.GetString(1326);
                                        else
                                            propertyValue = propVal.ToString();

                                        // true marks the property as belonging to a component.
                                        renderer.AddProperty(component.OrderedProductBase.DecidedProductProperties[j].PropertyNameForMerch, propertyValue, true);
                                    }
                                }
                            }
                        }
                    }

                    renderer.EndRender();
                    // Assigning DocumentText while ShowProducts is true is the load that the
                    // Navigating handler lets through.
                    this.wbOrderedProducts.DocumentText = renderer.InnerHTML;
                }

                catch (Exception ex)
                {
                    // Logged instead of shown; the browser keeps its previous document.
                    ProtocolSender.Instance.LogException(ex, this.infrastructure);
                }
            }
            finally
            {
                // Cleared so any later navigation counts as a clicked link.
                ShowProducts = false;
            }
        }

        /// <summary>
        /// A column is shown when at least one product has a non-empty value. The enum order of the
        /// checks fixes the column order, and Contains prevents duplicates.
        /// </summary>
        private List<Orders.DynamicParametersEnum> GetDynamicParametersToShow(OrderedProductCollection orderedProductCollection)
        {
            // Columns are added in order of first appearance. Example: if the first product has
            // only UserField1 and the second only EAN, the list is UserField1, EAN. Within one
            // product the checks run EAN, ProductNo, then UserField1 to 3.
            List<Orders.DynamicParametersEnum> dynamicParamtersToShow = new List<Orders.DynamicParametersEnum>();
            try
            {
                foreach (OrderedProduct orderedProduct in orderedProductCollection)
                {
                    if (!string.IsNullOrEmpty(orderedProduct.EAN))
                    {
                        if (!dynamicParamtersToShow.Contains(Orders.DynamicParametersEnum.EAN))
                            dynamicParamtersToShow.Add(Orders.DynamicParametersEnum.EAN);
                    }
                    if (!string.IsNullOrEmpty(orderedProduct.ProductNo))
                    {
                        if (!dynamicParamtersToShow.Contains(Orders.DynamicParametersEnum.ProductNo))
                            dynamicParamtersToShow.Add(Orders.DynamicParametersEnum.ProductNo);
                    }
                    if (!string.IsNullOrEmpty(orderedProduct.UserField1))
                    {
                        if (!dynamicParamtersToShow.Contains(Orders.DynamicParametersEnum.UserField1))
                            dynamicParamtersToShow.Add(Orders.DynamicParametersEnum.UserField1);
                    }
                    if (!string.IsNullOrEmpty(orderedProduct.UserField2))
                    {
                        if (!dynamicParamtersToShow.Contains(Orders.DynamicParametersEnum.UserField2))
                            dynamicParamtersToShow.Add(Orders.DynamicParametersEnum.UserField2);
                    }
                    if (!string.IsNullOrEmpty(orderedProduct.UserField3))
                    {
                        if (!dynamicParamtersToShow.Contains(Orders.DynamicParametersEnum.UserField3))
                            dynamicParamtersToShow.Add(Orders.DynamicParametersEnum.UserField3);
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error the columns found so far are returned, so the render continues with
                // fewer columns.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return dynamicParamtersToShow;
        }

        /// <summary>
        /// Returns one header per entry of dynamicParamtersToShow and in the same order;
        /// GetDynamicParameters depends on that to line up the values.
        /// </summary>
        private List<string> GetDynamicHeaderParameters(OrderedProductCollection orderedProductCollection, List<Orders.DynamicParametersEnum> dynamicParamtersToShow)
        {
            // Each header text is looked up by the column's enum value.
            List<string> res = new List<string>();
            try
            {
                foreach (Orders.DynamicParametersEnum param in dynamicParamtersToShow)
                {
                    switch (param)
                    {
                        case Orders.DynamicParametersEnum.EAN:
                            res.Add(infrastructure.LanguageManager.GetString(3890));
                            break;
                        case Orders.DynamicParametersEnum.ProductNo:
                            res.Add(this.infrastructure.LanguageManager.GetString(3891));
                            break;
                        case Orders.DynamicParametersEnum.UserField1:
                            // The user-field header is a format string filled with the field
                            // number 1 to 3.
                            res.Add(string.Format(this.infrastructure.LanguageManager.GetString(1202), 1));
                            break;
                        case Orders.DynamicParametersEnum.UserField2:
                            res.Add(string.Format(this.infrastructure.LanguageManager.GetString(1202), 2));
                            break;
                        case Orders.DynamicParametersEnum.UserField3:
                            res.Add(string.Format(this.infrastructure.LanguageManager.GetString(1202), 3));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return res;
        }

        /// <summary>
        /// Returns the values in the same order as the headers. A product without a value adds null
        /// or empty, so the cells stay aligned.
        /// </summary>
        private List<string> GetDynamicParameters(OrderedProduct orderedProduct,
            List<Orders.DynamicParametersEnum> dynamicParamtersToShow)
        {
            // Reads the matching property of this one product for each chosen column.
            List<string> res = new List<string>();
            try
            {
                foreach (Orders.DynamicParametersEnum param in dynamicParamtersToShow)
                {
                    switch (param)
                    {
                        case Orders.DynamicParametersEnum.EAN:
                            res.Add(orderedProduct.EAN);
                            break;
                        case Orders.DynamicParametersEnum.ProductNo:
                            res.Add(orderedProduct.ProductNo);
                            break;
                        case Orders.DynamicParametersEnum.UserField1:
                            res.Add(orderedProduct.UserField1);
                            break;
                        case Orders.DynamicParametersEnum.UserField2:
                            res.Add(orderedProduct.UserField2);
                            break;
                        case Orders.DynamicParametersEnum.UserField3:
                            res.Add(orderedProduct.UserField3);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an error the values gathered so far are returned.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return res;
        }

        #endregion

        private void cbPreorder_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox to the order and marks a change; there is no disableEvents check
            // here.
            ActualItemObject.PreOrder = cbPreorder.Checked;
            DataChanged();
        }

        /// <summary>
        /// Forces the order state to New even if New is not in the current list; the refresh then
        /// adds it as the stored state.
        /// </summary>
        private void btnResetOrderState_Click(object sender, EventArgs e)
        {
            // The stored value is ISSUED; the guarded refresh then rebuilds the state list and
            // selects it.
            ActualItemObject.OrderState = (short)EnumOrderState.ISSUED;
            this.DataChanged();
            // Refreshing after the change shows the new state and the list of states that now
            // applies.
            if (!disableEvents)
                this.UpdateGUIData();
        }

        private void btnResetPayment_Click(object sender, EventArgs e)
        {
            // Assumes a payment method exists; the button is disabled without one.
            ActualItemObject.SelectedPaymentMethod.PaymentState = (short)EnumPaymentState.NOTISSUEDYET;
            // The payment state goes back to NOTISSUEDYET, so the refresh hides both payment dates
            // and clears the variable symbol.
            this.DataChanged();
            if (!disableEvents)
                this.UpdateGUIData();
        }

        private void btnResetDelivery_Click(object sender, EventArgs e)
        {
            // Assumes a delivery method exists; the delivery combo box and this button are
            // disabled without one.
            ActualItemObject.SelectedDeliveryMethod.DeliveryState = (short)EnumDeliveryState.NoTDEFINED;
            // Sets the delivery state back to NoTDEFINED; the refresh then reloads the delivery
            // state list for it.
            this.DataChanged();
            if (!disableEvents)
                this.UpdateGUIData();
        }

        /// <summary>
        /// Trims the comment, copies it into the order and marks a change on every leave, even
        /// without an edit.
        /// </summary>
        private void tbComment_Leave(object sender, EventArgs e)
        {
            try
            {
                // Trimming the box text fires tbComment_TextChanged when it changes, which also
                // calls DataChanged.
                this.tbComment.Text = this.tbComment.Text.Trim();
                this.ActualItemObject.Comment = this.tbComment.Text;
                this.DataChanged();
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the comment may then not reach the order.
                ProtocolSender.Instance.LogException(ex,infrastructure);
            }
        }

        /// <summary>
        /// Only trimmed text is stored, and nothing is stored when there is no delivery method.
        /// This handler does not call DataChanged; TextBoxTextChanged already marks the change
        /// while typing.
        /// </summary>
        private void lShippingCode_Leave(object sender, EventArgs e)
        {
            try
            {
                if (ActualItemObject.SelectedDeliveryMethod != null)
                {
                    // Only the stored value is trimmed; the text box keeps what the user typed.
                    ActualItemObject.SelectedDeliveryMethod.ShippingCode = lShippingCode.Text.Trim();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// While ShowProducts is false, an http or https link containing "dosearch" is opened in
        /// the system's default handler and in-browser navigation is cancelled. Other links
        /// navigate normally.
        /// </summary>
        private void wbOrderedProducts_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The wait cursor is restored in the finally block on every path.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!ShowProducts)
                    if (e.Url.AbsoluteUri.Contains("dosearch") && (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps))
                    {
                        // Process.Start with a URL as the file name hands it to the shell, which
                        // opens the default handler for the scheme.
                        Process process = new Process();
                        process.StartInfo.FileName = e.Url.AbsoluteUri;
                        process.Start();
                        // Cancelling keeps the embedded browser on the product list.
                        e.Cancel = true;
                    }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A Win32Exception from Start ends up here, and the dialog shows the URL in a
                // read-only box so the user can copy it.
                MSMultiChoice mc = new MSMultiChoice(this.infrastructure, this.infrastructure.LanguageManager.GetString(3763));
                TextBox tb = new TextBox();
                tb.Text = e.Url.AbsoluteUri;
                tb.Dock = DockStyle.Fill;
                tb.ReadOnly = true;

                mc.DoTheSameForAllVisibility = false;

                mc.Text = infrastructure.LanguageManager.GetString(0);
                mc.AddControl(tb);
                // The current size becomes the minimum so the dialog cannot shrink below its
                // content.
                mc.MinimumSize = mc.Size;

                // Shown non-modal with the parent form as owner, so the handler returns without
                // waiting.
                mc.Show(this.ParentForm);
            }
            catch (Exception ex)
            {
                // The log message includes whichever of URL and frame name is present.
                if (e != null && e.Url != null && e.TargetFrameName != null)
                    ProtocolSender.Instance.LogException(ex, this.infrastructure, "e.TargetFrameName: " + e.TargetFrameName + "e.Url: " + e.Url.ToString());
                else if (e != null && e.Url != null)
                    ProtocolSender.Instance.LogException(ex, this.infrastructure, "e.Url: " + e.Url.ToString());
                else if (e != null && e.TargetFrameName != null)
                    ProtocolSender.Instance.LogException(ex, this.infrastructure, "e.TargetFrameName: " + e.TargetFrameName);
                else
                    ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
            finally
            {
                // Runs on every path, including after the dialog and after logging.
                Cursor.Current = Cursors.Default;
            }
        }

        private void dgwExtraPay_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Row 0 is the total row created by UpdateGuiExtraPay and is drawn in bold.
                if (e.RowIndex == 0)
                {
                    // The style change applies to this paint only; e.Handled stays false, so the
                    // grid then paints the cell with the bold font.
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex,this.infrastructure);
            }
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tbComment_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke marks a change, while the text reaches the order only in
            // tbComment_Leave.
            DataChanged();
        }

        private void wbOrderedProducts_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Browser shortcuts are switched on only for Ctrl+C, so copying works while other
                // browser keys stay disabled.
                if (e.Control && e.KeyCode == Keys.C)
                {
                    // The flag is set per key press, so browser shortcuts stay on only for the
                    // Ctrl+C press itself.
                    this.wbOrderedProducts.WebBrowserShortcutsEnabled = true;
                }
                else
                    this.wbOrderedProducts.WebBrowserShortcutsEnabled = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
        }

        private void TextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A sender that is not a TextBox makes the cast give null, and the resulting
                // exception is caught and logged.
                if (!string.IsNullOrEmpty((sender as TextBox).Text))
                    Clipboard.SetText((sender as TextBox).Text);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
        }

        private void lbGoToAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the account in another module through the invoker, then reloads the addresses,
            // since they may have been edited there.
            InstanceInfo.Invoker.InvokeModuleMethod(new System.Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"), "ShowAccount", new object[] { this.ActualItemObject.OrderingAccount });
            // Reloading the addresses reads them again from the database.
            UpdateGuiAddressData();
        }

        /// <summary>
        /// Address to show: the order's own delivery address first. If there is none and the
        /// account is a guest, the guest subject's address is shown with the editor disabled.
        /// Otherwise a new empty address is attached to the order, so the editor always has an
        /// object.
        /// </summary>
        private void LoadDeliverytAddress(Order ActualItemObject)
        {
            try
            {
                // Set for the whole load so the address editor's change events do not reach the
                // master form while it is filled.
                disableEvents = true;
                Address ad = null;
                if (ActualItemObject.DeliveryAddress != null)
                {
                    // int.MinValue as the primary key means the address has not been stored yet,
                    // so there is nothing to refresh.
                    if (ActualItemObject.DeliveryAddress.PrimaryKey != int.MinValue)
                        ActualItemObject.DeliveryAddress.Refresh();
                    ad = ActualItemObject.DeliveryAddress;
                }

                if (ad == null && ActualItemObject.OrderingAccount != null && ActualItemObject.OrderingAccount.UniqueID == "ACCOUNT_GUEST" && ActualItemObject.OrderingAccount.Subject != null && ActualItemObject.OrderingAccount.Subject.DeliveryAddress != null)
                {
                    // The editor is disabled here and is not enabled again anywhere in the code
                    // shown, so it stays disabled for orders loaded later.
                    oaecDeliveryAddress.Enabled = false;
                    if (ActualItemObject.OrderingAccount.Subject.DeliveryAddress.PrimaryKey != int.MinValue)
                        ActualItemObject.OrderingAccount.Subject.DeliveryAddress.Refresh();
                    ad = ActualItemObject.OrderingAccount.Subject.DeliveryAddress;
                }

                if (ad == null)
                {
                    // The new address is attached to the order, so it can be saved with the order
                    // later.
                    ActualItemObject.DeliveryAddress = new Address(InstanceInfo.Infrastructure.BusinessCore);
                    ad = ActualItemObject.DeliveryAddress;
                }
                // The editor receives the chosen address object, so its edits change that object
                // directly.
                oaecDeliveryAddress.SetAddress(ad);

                // If an exception is thrown, disableEvents stays true, because it is reset only on
                // the success path.
                disableEvents = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
        }

        private void oaecDeliveryAddress_DataChanged(object sender, EventArgs e)
        {
            // Edits in the delivery editor mark the order as changed; during a load only the local
            // flag is set.
            this.DataChanged();
        }
        /// <summary>
        /// Draws delivery states with the same icon and text layout as the other two state combo
        /// boxes.
        /// </summary>
        private void cbDeliveryMethodStatus_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
                return;

            // The item is cast to int to pick the delivery icon.
            e.Graphics.DrawImage(this.statusImagesProvider.GetDeliveryStateImage((int)this.cbDeliveryMethodStatus.Items[e.Index]),
                new Rectangle(e.Bounds.X + 2, e.Bounds.Y, 16, 16));

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;//doesn't show a part of line when doesn't fit

                RectangleF textRectangle = new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                e.Graphics.DrawString(GetDeliveryStatusText((EnumDeliveryState)this.cbDeliveryMethodStatus.Items[e.Index])
                    , this.cbDeliveryMethodStatus.Font
                    , (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText
                    , textRectangle
                    , format);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Maps each delivery state to its localized text for the delivery combo box.
        /// </summary>
        public static string GetDeliveryStatusText(EnumDeliveryState state)
        {
            switch (state)
            {
                case EnumDeliveryState.NoTDEFINED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1412);
                case EnumDeliveryState.WAITINGFOREXPEDITION:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1406);
                case EnumDeliveryState.EXPEDITED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1407);
                case EnumDeliveryState.ONTHEROAD:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1408);
                case EnumDeliveryState.DELIVERED:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1409);
            }
            // Same fallback text as for order and payment states.
            return InstanceInfo.Infrastructure.LanguageManager.GetString(1364);
        }

        private void cbDeliveryMethodStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;
            // Assumes a delivery method exists; without one UpdateGUIData leaves this combo box
            // empty and disabled.
            this.ActualItemObject.SelectedDeliveryMethod.DeliveryState = (short)(EnumDeliveryState)this.cbDeliveryMethodStatus.SelectedItem;
            this.DataChanged();
            // The refresh rebuilds the delivery list, since the states offered depend on the new
            // state.
            this.UpdateGUIData();
        }

        /// <summary>
        /// Picks the invoice address by the same steps as the delivery loader: the order's own
        /// address, then a guest subject's address, then a new empty address attached to the order.
        /// </summary>
        private void LoadInvoiceAddress(Order ActualItemObject)
        {
            try
            {
                // Set for the whole load so the invoice editor's change events do not notify the
                // master form.
                disableEvents = true;
                Address ad = null;
                if (ActualItemObject.InvoiceAddress != null)
                {
                    if (ActualItemObject.InvoiceAddress.PrimaryKey != int.MinValue)
                        ActualItemObject.InvoiceAddress.Refresh();
                    ad = ActualItemObject.InvoiceAddress;
                }

                // Same fallback order and rules as for the delivery address.
                if (ad == null && ActualItemObject.OrderingAccount != null && ActualItemObject.OrderingAccount.UniqueID == "ACCOUNT_GUEST" && ActualItemObject.OrderingAccount.Subject != null && ActualItemObject.OrderingAccount.Subject.InvoiceAddress != null)
                {
                    oaecInvoiceAddress.Enabled = false;
                    if (ActualItemObject.OrderingAccount.Subject.InvoiceAddress.PrimaryKey != int.MinValue)
                        ActualItemObject.OrderingAccount.Subject.InvoiceAddress.Refresh();
                    ad = ActualItemObject.OrderingAccount.Subject.InvoiceAddress;
                }

                if (ad == null)
                {
                    ActualItemObject.InvoiceAddress = new Address(InstanceInfo.Infrastructure.BusinessCore);
                    ad = ActualItemObject.InvoiceAddress;
                }

                // The editor edits this address object directly.
                oaecInvoiceAddress.SetAddress(ad);

                disableEvents = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
        }

        private void oaecInvoiceAddress_DataChanged(object sender, EventArgs e)
        {
            // Edits in the invoice editor mark the order as changed.
            this.DataChanged();
        }

        private void LoadContactAddress(Account account)
        {
            try
            {
                // Set while the contact editor is filled, as in the other two loaders.
                disableEvents = true;

                // The contact address is always refreshed, without the primary key check the other
                // loaders use. Empty firm fields are filled from the subject's firm, and those
                // values are then saved with the subject in UpdateObject.
                if (account != null && account.Subject != null && account.Subject.ContactAddress != null)
                {
                    account.Subject.ContactAddress.Refresh();
                    if (account.Subject.Firm != null)
                    {
                        // Example: an empty FirmName with a subject firm whose CompanyName is
                        // "Alpha Ltd" gives the contact address "Alpha Ltd"; a non-empty value is
                        // kept.
                        if (string.IsNullOrEmpty(account.Subject.ContactAddress.FirmName))
                            account.Subject.ContactAddress.FirmName = account.Subject.Firm.CompanyName;
                        if (string.IsNullOrEmpty(account.Subject.ContactAddress.CompanyID))
                            account.Subject.ContactAddress.CompanyID = account.Subject.Firm.CompanyID;
                        if (string.IsNullOrEmpty(account.Subject.ContactAddress.TaxID))
                            account.Subject.ContactAddress.TaxID = account.Subject.Firm.TaxID;
                    }
                    // The editor shows the subject's contact address; it is disabled in the
                    // designer, so it is for display only.
                    oaecContactAddress.SetAddress(account.Subject.ContactAddress);
                }
                else
                {
                    // With no account, subject or contact address, the editor is given null to
                    // clear it.
                    oaecContactAddress.SetAddress(null);
                }
              
                disableEvents = false;
            }
            catch (Exception ex)
            {
                // On an error the flag stays set and the contact editor keeps what it showed
                // before.
                ProtocolSender.Instance.LogException(ex, this.infrastructure);
            }
        }
    }
}
