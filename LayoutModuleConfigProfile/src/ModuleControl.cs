/*
 * Edits one shop profile in the Designer: its shop name, default price list, category, payment,
 * delivery and language, the merchant's mail addresses and its welcome page. The constructor
 * builds the controls, creates the layout module, fills the profile combo and attaches the
 * data-exchange strip, so InstanceInfo must already hold the infrastructure before the control is
 * created. LoadSettings then selects the active profile, and the combo's SelectedIndexChanged
 * loads that profile's defaults and the welcome-page editor. The pickers change the in-memory
 * profile, and the Save button's enabled state marks pending edits. btnSave_Click validates the
 * fields, then saves the profile, the shop-name text and the mail tag group, and finally the
 * welcome-page editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.LayoutModule;
using System.Text.RegularExpressions;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// The control does not touch the database directly. Reads and writes go through layoutModule,
    /// the profile objects in profiles, shopText and urlControl, with InstanceInfo supplying the
    /// infrastructure, language strings and invoker.
    /// </summary>
    public class ModuleControl : UserControl
    {
        /// <summary>
        /// The local part must start with an ASCII letter, followed by word characters, dots or
        /// hyphens. After the @ the domain starts with a letter or digit. The text after the last
        /// dot must be at least two characters, begin and end with a letter and hold only letters
        /// and dots, so a one-letter top-level part such as "c" fails while "cz" passes. Because \w
        /// in .NET also matches Unicode letters, digits and underscores, those pass in the middle
        /// parts.
        /// </summary>
        private const string EmailPattern = @"^[a-zA-Z][\w\.-]*@[a-zA-Z0-9][\w\.-]*\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

        private System.Windows.Forms.ToolStrip tsStrip;
        private System.Windows.Forms.ToolStripButton btnSave;
        private AVThickPanel tpHeader;
        private System.Windows.Forms.ToolStripLabel tsLabelProfile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpConfig;
        private System.Windows.Forms.TabPage tbWelcomePage;
        private System.Windows.Forms.ToolStripComboBox cbProfiles;
        private System.Windows.Forms.Button button1;
        private AVLabeledEdit leDefaultLanguage;
        private System.Windows.Forms.Button btnSelectDefaultCategory;
        private AVLabeledEdit leDefaultCategory;
        private System.Windows.Forms.Button btnSelectDefaultPriceList;
        private AVLabeledEdit leDefaultPriceList;
        private AVThinPanel avThinPanelBasicParameters;
        private AVLabeledEdit txShopName;
        private AVLabeledEdit txMerchantReceiver;
        private AVLabeledEdit txMerchantSender;
        private AVThinPanel avThinPanelEmailForBusinessman;
        private System.Windows.Forms.Button button3;
        private AVLabeledEdit leDefaultPayment;
        private System.Windows.Forms.Button button2;
        private AVLabeledEdit leDefaultDelivery;
        private System.Windows.Forms.Label lblBasicInfo;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// InitializeComponent never assigns a container, so this stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filled by LoadProfiles and replaced on each call. Every handler reads the current
        /// profile as profiles[cbProfiles.SelectedIndex], so a selected item is needed before any
        /// picker or save runs.
        /// </summary>
        private ProfileCollection profiles = null;
        /// <summary>
        /// Set while fields are being filled from stored data, so that the TextChanged handlers do
        /// not mark those programmatic writes as unsaved user edits.
        /// </summary>
        private bool eventsDisabled = false;
        /// <summary>
        /// Created on the first LoadTexts call. UpdateObject writes through it, so LoadTexts
        /// (normally through LoadSettings) must run before a save.
        /// </summary>
        private UserText shopText = null;
        /// <summary>
        /// Created by CreateComponentsEx in the constructor. It supplies the profile list and the
        /// mail tags, and it is handed to each welcome-page editor.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// Null until the first profile is loaded. LoadMainPage replaces it each time it rebuilds
        /// the welcome page.
        /// </summary>
        private UrlReferenceControl urlControl = null;

        public ModuleControl()
        {
            InitializeComponent();
            // The layout module must exist before UpdateGui, because UpdateGui loads the profiles
            // through it.
            CreateComponentsEx();
            UpdateGui();

            // připojíme synchronizační panel
            DataExchangeStrip syncStrip = new DataExchangeStrip();
            // Items.Add appends, so the sync strip appears after the Save button, the profile
            // label and the combo.
            tsStrip.Items.Add(syncStrip);
            DataExchangeStrip.SyncStructure ss = new DataExchangeStrip.SyncStructure();
            // The handler is attached before the strips are built, so every sync action goes
            // through BeforeAction.
            syncStrip.BeforeAction += new EventHandler(BeforeAction);
            // Full download, full upload and upload of changes are offered for the LAYOUT sync
            // type, while download of changes and sync are switched off.
            ss.DownloadAll = true;
            ss.SyncType = "LAYOUT";
            ss.UploadAll = true;
            ss.UploadChanges = true;
            ss.DownloadChanges = false;
            ss.SyncEnabled = false;
            syncStrip.Infrastructure = InstanceInfo.Infrastructure;
            syncStrip.LoadStrips(ss);
            // Texty uživatelks
            avThinPanelBasicParameters.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3570);
            // UpdateGui has already set the email panel and tpConfig to these same numbers. The
            // basic-parameters panel and the heading label get their text only here.
            avThinPanelEmailForBusinessman.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2622);
            lblBasicInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614);
            tpConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614);
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by base.Dispose through the Controls collection, so only
            // the designer container needs handling here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top-level controls are added in the order panel1, tsStrip, tpHeader, and WinForms
        /// docks them in reverse order. The header therefore sits at the top, the toolbar below it,
        /// and panel1 fills the rest. The header, toolbar, tabs, panels and several field labels
        /// are later given text from the language manager. The price-list, category and language
        /// labels keep the text set here. btnSave starts disabled, which is the "no pending edits"
        /// state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.tsStrip = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.tsLabelProfile = new System.Windows.Forms.ToolStripLabel();
            this.cbProfiles = new System.Windows.Forms.ToolStripComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpConfig = new System.Windows.Forms.TabPage();
            this.lblBasicInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.leDefaultPayment = new AVLabeledEdit();
            this.button2 = new System.Windows.Forms.Button();
            this.leDefaultDelivery = new AVLabeledEdit();
            this.txMerchantReceiver = new AVLabeledEdit();
            this.txMerchantSender = new AVLabeledEdit();
            this.avThinPanelEmailForBusinessman = new AVThinPanel();
            this.txShopName = new AVLabeledEdit();
            this.avThinPanelBasicParameters = new AVThinPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.leDefaultLanguage = new AVLabeledEdit();
            this.btnSelectDefaultCategory = new System.Windows.Forms.Button();
            this.leDefaultCategory = new AVLabeledEdit();
            this.btnSelectDefaultPriceList = new System.Windows.Forms.Button();
            this.leDefaultPriceList = new AVLabeledEdit();
            this.tbWelcomePage = new System.Windows.Forms.TabPage();
            this.tpHeader = new AVThickPanel();
            this.tsStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tsStrip
            // 
            this.tsStrip.AutoSize = false;
            this.tsStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.tsLabelProfile,
            this.cbProfiles});
            this.tsStrip.Location = new System.Drawing.Point(0, 24);
            this.tsStrip.Name = "tsStrip";
            this.tsStrip.Size = new System.Drawing.Size(496, 25);
            this.tsStrip.TabIndex = 10;
            this.tsStrip.Text = "toolStrip2";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(133, 22);
            this.btnSave.Text = "Uložit změny profilu";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tsLabelProfile
            // 
            this.tsLabelProfile.Name = "tsLabelProfile";
            this.tsLabelProfile.Size = new System.Drawing.Size(85, 22);
            this.tsLabelProfile.Text = "Profil prodejny";
            // 
            // cbProfiles
            // 
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.Size = new System.Drawing.Size(121, 25);
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            this.cbProfiles.Click += new System.EventHandler(this.cbProfiles_Click);
            this.cbProfiles.Paint += new System.Windows.Forms.PaintEventHandler(this.cbProfiles_Paint);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 20, 3, 3);
            this.panel1.Size = new System.Drawing.Size(496, 450);
            this.panel1.TabIndex = 11;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpConfig);
            this.tabControl1.Controls.Add(this.tbWelcomePage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(10, 20);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(483, 427);
            this.tabControl1.TabIndex = 0;
            // 
            // tpConfig
            // 
            this.tpConfig.Controls.Add(this.lblBasicInfo);
            this.tpConfig.Controls.Add(this.pictureBox1);
            this.tpConfig.Controls.Add(this.button3);
            this.tpConfig.Controls.Add(this.leDefaultPayment);
            this.tpConfig.Controls.Add(this.button2);
            this.tpConfig.Controls.Add(this.leDefaultDelivery);
            this.tpConfig.Controls.Add(this.txMerchantReceiver);
            this.tpConfig.Controls.Add(this.txMerchantSender);
            this.tpConfig.Controls.Add(this.avThinPanelEmailForBusinessman);
            this.tpConfig.Controls.Add(this.txShopName);
            this.tpConfig.Controls.Add(this.avThinPanelBasicParameters);
            this.tpConfig.Controls.Add(this.button1);
            this.tpConfig.Controls.Add(this.leDefaultLanguage);
            this.tpConfig.Controls.Add(this.btnSelectDefaultCategory);
            this.tpConfig.Controls.Add(this.leDefaultCategory);
            this.tpConfig.Controls.Add(this.btnSelectDefaultPriceList);
            this.tpConfig.Controls.Add(this.leDefaultPriceList);
            this.tpConfig.Location = new System.Drawing.Point(4, 22);
            this.tpConfig.Name = "tpConfig";
            this.tpConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfig.Size = new System.Drawing.Size(475, 401);
            this.tpConfig.TabIndex = 0;
            this.tpConfig.Text = "Základní konfigurace";
            this.tpConfig.UseVisualStyleBackColor = true;
            this.tpConfig.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // lblBasicInfo
            // 
            this.lblBasicInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBasicInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblBasicInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblBasicInfo.Location = new System.Drawing.Point(46, 0);
            this.lblBasicInfo.Name = "lblBasicInfo";
            this.lblBasicInfo.Size = new System.Drawing.Size(423, 40);
            this.lblBasicInfo.TabIndex = 76;
            this.lblBasicInfo.Text = "zakladni konfigurace";
            this.lblBasicInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 77;
            this.pictureBox1.TabStop = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(345, 262);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(24, 21);
            this.button3.TabIndex = 66;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // leDefaultPayment
            // 
            this.leDefaultPayment.AcceptsReturn = true;
            this.leDefaultPayment.AcceptsTab = true;
            this.leDefaultPayment.EmptyText = "";
            this.leDefaultPayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPayment.LabelPosition = LabelPosition.Left;
            this.leDefaultPayment.LabelSpacing = 8;
            this.leDefaultPayment.LabelText = "Předvybraná platba";
            this.leDefaultPayment.Location = new System.Drawing.Point(131, 262);
            this.leDefaultPayment.Name = "leDefaultPayment";
            this.leDefaultPayment.ReadOnly = true;
            this.leDefaultPayment.Size = new System.Drawing.Size(208, 20);
            this.leDefaultPayment.TabIndex = 67;
            this.leDefaultPayment.TabStop = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(345, 229);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 21);
            this.button2.TabIndex = 63;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // leDefaultDelivery
            // 
            this.leDefaultDelivery.AcceptsReturn = true;
            this.leDefaultDelivery.AcceptsTab = true;
            this.leDefaultDelivery.EmptyText = "";
            this.leDefaultDelivery.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultDelivery.LabelPosition = LabelPosition.Left;
            this.leDefaultDelivery.LabelSpacing = 8;
            this.leDefaultDelivery.LabelText = "Předvybraná doprava";
            this.leDefaultDelivery.Location = new System.Drawing.Point(131, 229);
            this.leDefaultDelivery.Name = "leDefaultDelivery";
            this.leDefaultDelivery.ReadOnly = true;
            this.leDefaultDelivery.Size = new System.Drawing.Size(208, 20);
            this.leDefaultDelivery.TabIndex = 64;
            this.leDefaultDelivery.TabStop = false;
            // 
            // txMerchantReceiver
            // 
            this.txMerchantReceiver.AcceptsReturn = true;
            this.txMerchantReceiver.AcceptsTab = true;
            this.txMerchantReceiver.EmptyText = "";
            this.txMerchantReceiver.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantReceiver.LabelPosition = LabelPosition.Left;
            this.txMerchantReceiver.LabelSpacing = 8;
            this.txMerchantReceiver.LabelText = "Adresa příjemce";
            this.txMerchantReceiver.Location = new System.Drawing.Point(131, 331);
            this.txMerchantReceiver.Name = "txMerchantReceiver";
            this.txMerchantReceiver.Size = new System.Drawing.Size(238, 20);
            this.txMerchantReceiver.TabIndex = 5;
            this.txMerchantReceiver.TextChanged += new System.EventHandler(this.txMerchantReceiver_TextChanged);
            // 
            // txMerchantSender
            // 
            this.txMerchantSender.AcceptsReturn = true;
            this.txMerchantSender.AcceptsTab = true;
            this.txMerchantSender.EmptyText = "";
            this.txMerchantSender.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txMerchantSender.LabelPosition = LabelPosition.Left;
            this.txMerchantSender.LabelSpacing = 8;
            this.txMerchantSender.LabelText = "Adresa odesílatele";
            this.txMerchantSender.Location = new System.Drawing.Point(131, 373);
            this.txMerchantSender.Name = "txMerchantSender";
            this.txMerchantSender.Size = new System.Drawing.Size(238, 20);
            this.txMerchantSender.TabIndex = 6;
            this.txMerchantSender.TextChanged += new System.EventHandler(this.txMerchantSender_TextChanged);
            // 
            // avThinPanelEmailForBusinessman
            // 
            this.avThinPanelEmailForBusinessman.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanelEmailForBusinessman.BackgroundImageEnabled = false;
            this.avThinPanelEmailForBusinessman.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelEmailForBusinessman.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelEmailForBusinessman.DoubleBufferedEnabled = true;
            this.avThinPanelEmailForBusinessman.DrawBottomLine = false;
            this.avThinPanelEmailForBusinessman.DrawGradient = true;
            this.avThinPanelEmailForBusinessman.DrawLeftLine = false;
            this.avThinPanelEmailForBusinessman.DrawRightLine = false;
            this.avThinPanelEmailForBusinessman.DrawTopLine = false;
            this.avThinPanelEmailForBusinessman.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanelEmailForBusinessman.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelEmailForBusinessman.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanelEmailForBusinessman.GradientAngle = 90F;
            this.avThinPanelEmailForBusinessman.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelEmailForBusinessman.Image = null;
            this.avThinPanelEmailForBusinessman.ImageXPos = 4;
            this.avThinPanelEmailForBusinessman.ImageYPos = 3;
            this.avThinPanelEmailForBusinessman.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelEmailForBusinessman.Location = new System.Drawing.Point(3, 295);
            this.avThinPanelEmailForBusinessman.Name = "avThinPanelEmailForBusinessman";
            this.avThinPanelEmailForBusinessman.Size = new System.Drawing.Size(469, 19);
            this.avThinPanelEmailForBusinessman.TabIndex = 57;
            this.avThinPanelEmailForBusinessman.Text = "Emailové adresy obchodníka pro příjem a odesílání zpráv z prodejny";
            this.avThinPanelEmailForBusinessman.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelEmailForBusinessman.ThemesEnabled = true;
            this.avThinPanelEmailForBusinessman.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // txShopName
            // 
            this.txShopName.AcceptsReturn = true;
            this.txShopName.AcceptsTab = true;
            this.txShopName.EmptyText = "";
            this.txShopName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txShopName.LabelPosition = LabelPosition.Left;
            this.txShopName.LabelSpacing = 8;
            this.txShopName.LabelText = "Název prodejny";
            this.txShopName.Location = new System.Drawing.Point(131, 78);
            this.txShopName.Name = "txShopName";
            this.txShopName.Size = new System.Drawing.Size(238, 20);
            this.txShopName.TabIndex = 1;
            this.txShopName.TextChanged += new System.EventHandler(this.txShopName_TextChanged);
            // 
            // avThinPanelBasicParameters
            // 
            this.avThinPanelBasicParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanelBasicParameters.BackgroundImageEnabled = false;
            this.avThinPanelBasicParameters.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelBasicParameters.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelBasicParameters.DoubleBufferedEnabled = true;
            this.avThinPanelBasicParameters.DrawBottomLine = false;
            this.avThinPanelBasicParameters.DrawGradient = true;
            this.avThinPanelBasicParameters.DrawLeftLine = false;
            this.avThinPanelBasicParameters.DrawRightLine = false;
            this.avThinPanelBasicParameters.DrawTopLine = false;
            this.avThinPanelBasicParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanelBasicParameters.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelBasicParameters.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanelBasicParameters.GradientAngle = 90F;
            this.avThinPanelBasicParameters.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelBasicParameters.Image = null;
            this.avThinPanelBasicParameters.ImageXPos = 4;
            this.avThinPanelBasicParameters.ImageYPos = 3;
            this.avThinPanelBasicParameters.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelBasicParameters.Location = new System.Drawing.Point(3, 42);
            this.avThinPanelBasicParameters.Name = "avThinPanelBasicParameters";
            this.avThinPanelBasicParameters.Size = new System.Drawing.Size(469, 19);
            this.avThinPanelBasicParameters.TabIndex = 50;
            this.avThinPanelBasicParameters.Text = " Základní parametry stránky";
            this.avThinPanelBasicParameters.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelBasicParameters.ThemesEnabled = true;
            this.avThinPanelBasicParameters.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(345, 197);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 21);
            this.button1.TabIndex = 4;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // leDefaultLanguage
            // 
            this.leDefaultLanguage.AcceptsReturn = true;
            this.leDefaultLanguage.AcceptsTab = true;
            this.leDefaultLanguage.EmptyText = "";
            this.leDefaultLanguage.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultLanguage.LabelPosition = LabelPosition.Left;
            this.leDefaultLanguage.LabelSpacing = 8;
            this.leDefaultLanguage.LabelText = "Vstupní jazyk";
            this.leDefaultLanguage.Location = new System.Drawing.Point(131, 197);
            this.leDefaultLanguage.Name = "leDefaultLanguage";
            this.leDefaultLanguage.ReadOnly = true;
            this.leDefaultLanguage.Size = new System.Drawing.Size(208, 20);
            this.leDefaultLanguage.TabIndex = 42;
            this.leDefaultLanguage.TabStop = false;
            // 
            // btnSelectDefaultCategory
            // 
            this.btnSelectDefaultCategory.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultCategory.Location = new System.Drawing.Point(345, 156);
            this.btnSelectDefaultCategory.Name = "btnSelectDefaultCategory";
            this.btnSelectDefaultCategory.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultCategory.TabIndex = 3;
            this.btnSelectDefaultCategory.Text = "…";
            this.btnSelectDefaultCategory.UseVisualStyleBackColor = false;
            this.btnSelectDefaultCategory.Click += new System.EventHandler(this.btnSelectDefaultCategory_Click);
            // 
            // leDefaultCategory
            // 
            this.leDefaultCategory.AcceptsReturn = true;
            this.leDefaultCategory.AcceptsTab = true;
            this.leDefaultCategory.EmptyText = "";
            this.leDefaultCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultCategory.LabelPosition = LabelPosition.Left;
            this.leDefaultCategory.LabelSpacing = 8;
            this.leDefaultCategory.LabelText = "Výchozí kategorie";
            this.leDefaultCategory.Location = new System.Drawing.Point(131, 157);
            this.leDefaultCategory.Name = "leDefaultCategory";
            this.leDefaultCategory.ReadOnly = true;
            this.leDefaultCategory.Size = new System.Drawing.Size(208, 20);
            this.leDefaultCategory.TabIndex = 40;
            this.leDefaultCategory.TabStop = false;
            // 
            // btnSelectDefaultPriceList
            // 
            this.btnSelectDefaultPriceList.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultPriceList.Location = new System.Drawing.Point(345, 117);
            this.btnSelectDefaultPriceList.Name = "btnSelectDefaultPriceList";
            this.btnSelectDefaultPriceList.Size = new System.Drawing.Size(24, 21);
            this.btnSelectDefaultPriceList.TabIndex = 2;
            this.btnSelectDefaultPriceList.Text = "…";
            this.btnSelectDefaultPriceList.UseVisualStyleBackColor = false;
            this.btnSelectDefaultPriceList.Click += new System.EventHandler(this.btnSelectDefaultPriceList_Click);
            // 
            // leDefaultPriceList
            // 
            this.leDefaultPriceList.AcceptsReturn = true;
            this.leDefaultPriceList.AcceptsTab = true;
            this.leDefaultPriceList.EmptyText = "";
            this.leDefaultPriceList.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultPriceList.LabelPosition = LabelPosition.Left;
            this.leDefaultPriceList.LabelSpacing = 8;
            this.leDefaultPriceList.LabelText = "Hlavní ceník";
            this.leDefaultPriceList.Location = new System.Drawing.Point(131, 117);
            this.leDefaultPriceList.Name = "leDefaultPriceList";
            this.leDefaultPriceList.ReadOnly = true;
            this.leDefaultPriceList.Size = new System.Drawing.Size(208, 20);
            this.leDefaultPriceList.TabIndex = 38;
            this.leDefaultPriceList.TabStop = false;
            this.leDefaultPriceList.TextChanged += new System.EventHandler(this.leDefaultPriceList_TextChanged);
            // 
            // tbWelcomePage
            // 
            this.tbWelcomePage.Location = new System.Drawing.Point(4, 22);
            this.tbWelcomePage.Name = "tbWelcomePage";
            this.tbWelcomePage.Padding = new System.Windows.Forms.Padding(3);
            this.tbWelcomePage.Size = new System.Drawing.Size(475, 401);
            this.tbWelcomePage.TabIndex = 1;
            this.tbWelcomePage.Text = "Úvodní stránka";
            this.tbWelcomePage.UseVisualStyleBackColor = true;
            this.tbWelcomePage.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.BackgroundImageEnabled = false;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(496, 24);
            this.tpHeader.TabIndex = 9;
            this.tpHeader.Text = "Profil prodejny";
            this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeader.ThemesEnabled = true;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsStrip);
            this.Controls.Add(this.tpHeader);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(496, 499);
            this.tsStrip.ResumeLayout(false);
            this.tsStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpConfig.ResumeLayout(false);
            this.tpConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Nactení nastavení
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                // Every write below fires TextChanged. The flag keeps those writes from enabling
                // Save, and the finally block clears it even if loading throws.
                eventsDisabled = true;
                // Selecting a profile fires SelectedIndexChanged, which loads that profile's
                // defaults and may rebuild the welcome-page editor.
                SelectProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile);

                // text obchodu
                LoadTexts();

                // adresy odesílatele a příjemce zpráv z odkazu na konkrétní prodejnu
                txMerchantReceiver.Text = layoutModule.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
                txMerchantSender.Text = layoutModule.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();

                // Uživatel nemá žádné neuložené změny.
                btnSave.Enabled = false;
            }
            finally
            {
                eventsDisabled = false;
            }
        }

        /// <summary>
        /// Záložka podnikatel... Nejsou to texty z profilu...
        /// </summary>
        public void LoadTexts()
        {
            // The shop-name text is created once and reused, so UpdateObject saves into the same
            // object.
            if (shopText == null)
                shopText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ShopName");

            // The text is looked up for the active profile and active language. If none exists yet
            // the field is left empty.
            UserLanguageText ult = shopText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Quaretix.InShop.LayoutModule.Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
            if (ult != null)
                txShopName.Text = ult.Text;
            else
                txShopName.Text = String.Empty;
        }

        /// <summary>
        /// Aktualizuje uživatelské rozhraní
        /// </summary>
        private void UpdateGui()
        {
            // UpdateGui runs only from the constructor, so these captions follow the language that
            // is active when the control is created.
            this.tpHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2612);
            btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2613);
            tpConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2614);
            tbWelcomePage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2615);
            tsLabelProfile.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2616);
            avThinPanelEmailForBusinessman.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2622);
            txMerchantReceiver.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2623);
            txMerchantSender.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2624);
            txShopName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2625);
            leDefaultPayment.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2937);
            leDefaultDelivery.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2936);

            // Clearing and refilling the combo leaves no item selected, so no profile defaults are
            // shown until SelectProfile or the user picks one.
            LoadProfiles();
            // Building the combo counts as a fresh state, not as an edit.
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Nastaví aktuální profil obchodu
        /// </summary>
        private void SelectProfile(Quaretix.InShop.LayoutModule.Profile profile)
        {
            for (int i = 0; i < cbProfiles.Items.Count; i++)
            {
                // Combo items are added in the same order as the profiles collection, so a combo
                // index is also an index into profiles. Any change to LoadProfiles must keep these
                // two in step. If nothing matches, the selection stays as it was.
                if ((profiles[i] as Quaretix.InShop.LayoutModule.Profile).PrimaryKey == profile.PrimaryKey)
                {
                    // Setting the index raises cbProfiles_SelectedIndexChanged, which fills the
                    // default fields and may rebuild the welcome-page editor.
                    cbProfiles.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Načte profily obchodu do tlačítka
        /// </summary>
        public void LoadProfiles()
        {
            // The list is fetched again on each call, and the combo is rebuilt from it.
            profiles = this.layoutModule.GetProfiles();

            // update comboboxu
            cbProfiles.BeginUpdate();
            try
            {
                cbProfiles.Items.Clear();
                for (int i = 0; i <= profiles.Count - 1; i++)
                    cbProfiles.Items.Add((profiles[i] as Quaretix.InShop.LayoutModule.Profile).ISObject.TextID);
            }
            finally
            {
                // EndUpdate in finally keeps the combo repainting even if reading a profile's
                // TextID throws.
                cbProfiles.EndUpdate();
            }

            // The profile label and combo appear only when there are two or more profiles. With
            // fewer, the merchant cannot switch profiles here.
            tsLabelProfile.Visible = cbProfiles.Items.Count > 1;
            cbProfiles.Visible = cbProfiles.Items.Count > 1;

        }

        /// <summary>
        /// Vytvoří potomky typu třída pro komponentu
        /// </summary>
        private void CreateComponentsEx()
        {
            // There is one layout module per control, shared by profile loading, tag access and
            // every welcome-page editor this control creates.
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
        }

        /// <summary>
        /// Question uložení nastavení
        /// </summary>
        public void SaveSettings()
        {
            if (btnSave.Enabled)
            {
                // The merchant is asked only when there are unsaved changes. Answering No leaves
                // them pending and Save stays enabled.
                if (StandardHTMLDialog.Show(
                    InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2618),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // This path runs only UpdateObject. Unlike btnSave_Click, it does not call the
                    // welcome-page editor's SaveData.
                    UpdateObject();
                }
            }

        }

        /// <summary>
        /// Podle cbProfiles načte profil.
        /// </summary>
        public void LoadProfileParams()
        {
            // With no selection there is nothing to load. The private overload expects a profile
            // that is not null.
            if (cbProfiles.SelectedIndex > -1)
                LoadProfileParams(profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
        }

        /// <summary>
        /// Načte parametry profilu
        /// </summary>
        private void LoadProfileParams(Quaretix.InShop.LayoutModule.Profile profile)
        {
            // Each unset default shows the same placeholder text from the language manager.
            if (profile.DefaultLevel != null)
                leDefaultCategory.Text = profile.DefaultLevel.Name;
            else
                leDefaultCategory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            if (profile.DefaultPriceList != null)
                leDefaultPriceList.Text = profile.DefaultPriceList.TextID;
            else
                leDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            if (profile.DefaultPayment != null)
                leDefaultPayment.Text = profile.DefaultPayment.Name;
            else
                leDefaultPayment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            if (profile.DefaultDelivery != null)
                leDefaultDelivery.Text = profile.DefaultDelivery.Name;
            else
                leDefaultDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            // A profile without a default language shows the same text as the other unset
            // defaults.
            ProfileLanguage defLang = profile.ProfileLanguages.FindDefaultInProfile();
            if (defLang != null)
                leDefaultLanguage.Text = defLang.Language.Name;
            else
                leDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1719);
            // The welcome-page editor is rebuilt only when none exists yet, or when it shows
            // another profile or another active language. Editing defaults for the same profile
            // therefore keeps any unsaved welcome-page edits in the existing editor.
            if (urlControl == null || urlControl.ISObjectBase.IDISObject != profile.IDISObject ||
                urlControl.ActiveLanguage.IDLanguage != InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage)
            {
                LoadMainPage(profile);
            }
            
        }

        /// <summary>
        /// Naplní stránku s úvodní stránkou.
        /// </summary>
        public void LoadMainPage()
        {
            (profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile).ISObject.UrlReferences.Refresh();

            // Calls Refresh on the selected profile's URL references and then always rebuilds the
            // editor. LoadProfileParams rebuilds it only on a change of profile or language. There
            // is no check for SelectedIndex -1 here, so a profile must be selected.
            LoadMainPage(profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
        }

        public void LoadMainPage(Quaretix.InShop.LayoutModule.Profile profile)
        {
            // Any previous editor is removed from the page before a new one is added, so the page
            // holds only one.
            tbWelcomePage.Controls.Clear();

            urlControl = new UrlReferenceControl(InstanceInfo.Infrastructure, null);
            urlControl.LayoutModule = this.layoutModule;
            urlControl.Dock = DockStyle.Fill;
            urlControl.ActiveLanguage = InstanceInfo.Infrastructure.ActiveLanguage;
            tbWelcomePage.Controls.Add(urlControl);
            urlControl.DataChanged += new EventHandler(urlControl_DataChanged);

            // The profile is assigned last, after language, layout module and the DataChanged
            // handler are set. Changes raised while the editor loads the profile therefore already
            // reach the dirty flag.
            urlControl.ISObjectBase = profile;
        }

        public bool Changed
        {
            // The Save button's enabled state serves as the one dirty flag for this panel. Every
            // edit path sets it, and a successful save or a fresh load clears it.
            get { return btnSave.Enabled; }
        }

        /// <summary>
        /// aktualizuje informace o obchodě v interní databázi
        /// </summary>
        public void UpdateObject()
        {
            // If any check fails, nothing is written and Save stays enabled. The checks stop at
            // the first failure, so only one error dialog is shown.
            if (CheckInputs())
            {
                (this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile).Save(false);
                // The saved profile becomes the active one, so a later LoadSettings selects it
                // again.
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile;

                // text obchodu
                shopText.TextValue = txShopName.Text;
                // The name is saved right after the profile. If the later tag save throws, the
                // profile and the name are already written while Save stays enabled.
                shopText.Save();

                // The addresses are written to the MailBasic tag in the EmailCommunication group,
                // and the whole group is saved at once.
                TagGroups tags = layoutModule.GetTagGroups().FindTagGroup("EmailCommunication");
                Tag mailBasic = tags.Tags.FindTag("MailBasic");
                // The addresses are stored trimmed, matching the trimmed text that ValidEmail
                // checked.
                mailBasic.SetTagValue("RecipientAddress", txMerchantReceiver.Text.Trim());
                mailBasic.SetTagValue("SenderAddress", txMerchantSender.Text.Trim());

                tags.Save();

                // Cleared only after all three saves return. An exception in any of them leaves
                // the panel marked as changed.
                btnSave.Enabled = false;
            }
        }

        private bool CheckInputs()
        {
            // Checked in order: shop name, then receiver, then sender. Focus moves to the first
            // field that fails.
            return CheckInput(txShopName) && ValidEmail(txMerchantReceiver) && ValidEmail(txMerchantSender);
        }

        /// <summary>
        /// Ověření validity vyplněného emailu
        /// </summary>
        /// <param name="edit"></param>
        /// <returns></returns>
        private bool ValidEmail(AVLabeledEdit edit)
        {
            // An empty field is reported by CheckInput. A field holding only spaces passes that
            // check, but after trimming it fails the pattern.
            if (CheckInput(edit))
            {
                if (!Regex.IsMatch(edit.Text.Trim(), EmailPattern))
                {
                    // Empty and invalid addresses get the same message number, formatted with the
                    // field's label, so the merchant sees which field failed.
                    StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                        String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    edit.Focus();
                    // The whole text is selected so the merchant can type over the rejected
                    // address.
                    edit.SelectAll();
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Ověření vyplnění povinného vstupu
        /// </summary>
        /// <param name="edit"></param>
        /// <returns></returns>
        private bool CheckInput(AVLabeledEdit edit)
        {
            // Only null or empty text fails. Text made of spaces counts as filled.
            if (String.IsNullOrEmpty(edit.Text))
            {
                // The message is formatted with the field's label text, so one string number
                // serves every required field.
                StandardHTMLDialog.Show(
                    InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                    String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                edit.Focus();
                return false;
            }
            else
                return true;
        }


        /// <summary>
        /// Provede uložení dat
        /// </summary>
        public void Save()
        {
            // Runs the same path as the toolbar button, so callers outside the panel get the same
            // checks and the same welcome-page save.
            btnSave_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Výber default price listu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectDefaultPriceList_Click(object sender, EventArgs e)
        {
            // An empty array is passed as the codebook parameters, so the price-list codebook is
            // shown with no extra parameters.
            List<BaseBusinessObject> objects = CodebookHelper.ShowCodebookForSelection(
                false,
                new PriceListsCodebook(),
                InstanceInfo.Infrastructure,
                InstanceInfo.Invoker,
                new CodebookParameter[0]);
            // A selection is applied only when exactly one item comes back. A cancelled dialog or
            // an empty result leaves the profile as it was.
            if (objects.Count == 1)
            {
                // The wait cursor is restored in finally, even if preparing or reloading the
                // profile throws.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Quaretix.InShop.LayoutModule.Profile profile = (this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
                    // The profile is prepared before its default is changed. The change stays in
                    // memory until Save writes it.
                    profile.PrepareForUpdate();
                    // The "as" cast yields null if the codebook returns an object of another type,
                    // and the field then shows the unset-default text.
                    profile.DefaultPriceList = objects[0] as PriceList;
                    // The fields are reloaded from the profile, so the screen shows the stored
                    // name, or the placeholder text if the default is empty.
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void BeforeAction(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (sender is ToolStripButton)
                {
                    // Before sync, full upload or change upload, pending edits are saved first, so
                    // the transfer carries what is on screen. The buttons are matched by these
                    // exact names from the sync strip.
                    if((sender as ToolStripButton).Name == "tsSync" || (sender as ToolStripButton).Name == "tsUploadAll" || (sender as ToolStripButton).Name == "tsUploadChanges")
                    {
                        // The full save path is used, so welcome-page edits are written before the
                        // transfer as well as the profile fields.
                        if(btnSave.Enabled)
                            btnSave_Click(btnSave, EventArgs.Empty);
                    }
                }
            }
        }

        private void btnSelectDefaultCategory_Click(object sender, EventArgs e)
        {
            // The dialog returns the chosen category level.
            Level currentLevel = CategorySelectorHelper.ShowDialog();
            // A null result means the category dialog was cancelled, and then nothing changes.
            if (currentLevel != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // This follows the same steps as the price-list picker: prepare the profile,
                    // set the default, reload the fields and mark the panel as changed.
                    Quaretix.InShop.LayoutModule.Profile profile = (this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
                    profile.PrepareForUpdate();
                    profile.DefaultLevel = currentLevel;
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// vstupní jazyk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // The using block disposes the language dialog as soon as it closes.
            using (ProfileSupportedLanguages psl = new ProfileSupportedLanguages())
            {
                // The dialog gets the profile object itself, not a copy made here, so its edits
                // are already in profiles when LoadProfileParams reads them.
                psl.Profile = this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile;
                psl.ShowDialog();
            }
            // The language dialog edits the profile directly and gives no result. The fields are
            // reloaded and Save is enabled on every close, whether or not anything changed.
            LoadProfileParams(this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// uložení
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Profile, name and addresses are saved first. The welcome-page editor saves
            // afterwards, even when the checks fail.
            UpdateObject();
            // urlControl exists only after a profile has been loaded through LoadProfileParams or
            // LoadMainPage, so this needs a selected profile.
            urlControl.SaveData();
        }

        private void cbProfiles_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the combo is being cleared or refilled the index can be -1. Returning here
            // avoids indexing profiles with it.
            if (cbProfiles.SelectedIndex < 0)
                return;

            Quaretix.InShop.LayoutModule.Profile profile = profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile;

            // Switching profiles here reloads only the defaults and the welcome page. The shop
            // name and the mail addresses stay as LoadSettings read them for the active profile.
            LoadProfileParams(profile);
        }

        /// <summary>
        /// All three editable text fields follow the same rule. Typing by the merchant marks the
        /// panel as changed, while writes made by LoadSettings under eventsDisabled do not.
        /// </summary>
        private void txMerchantReceiver_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                btnSave.Enabled = true;
        }

        private void txMerchantSender_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                btnSave.Enabled = true;
        }

        private void txShopName_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                btnSave.Enabled = true;
            }
        }

        private void leDefaultPriceList_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Defaultí dopravní metoda
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            DeliveryMethodsCodebook basicCat = new DeliveryMethodsCodebook();
            // The delivery codebook is shown the same way as the price-list one. A selection
            // counts only when exactly one object comes back.
            List<BaseBusinessObject> objs = CodebookHelper.ShowCodebookForSelection(false, basicCat, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0]);
            if (objs.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Quaretix.InShop.LayoutModule.Profile profile = (this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
                    profile.PrepareForUpdate();
                    // The "as" cast gives null for an object that is not a DeliveryMethod, and the
                    // field then shows the unset-default text.
                    profile.DefaultDelivery = objs[0] as DeliveryMethod;
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Defaultní platba
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            PaymentsCodebook basicCat = new PaymentsCodebook();
            // The payment codebook is shown the same way as the delivery and price-list codebooks.
            List<BaseBusinessObject> objs = CodebookHelper.ShowCodebookForSelection(false, basicCat, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0]);
            if (objs.Count == 1)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Quaretix.InShop.LayoutModule.Profile profile = (this.profiles[cbProfiles.SelectedIndex] as Quaretix.InShop.LayoutModule.Profile);
                    profile.PrepareForUpdate();
                    // The change stays on the in-memory profile until UpdateObject saves it.
                    profile.DefaultPayment = objs[0] as PaymentMethod;
                    LoadProfileParams(profile);
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Protaha na záložku uvodní stránka
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabPage2_Click(object sender, EventArgs e)
        {

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        private void cbProfiles_Click(object sender, EventArgs e)
        {

        }

        private void urlControl_DataChanged(object sender, EventArgs e)
        {
            // Edits in the welcome-page editor count as unsaved changes for the whole panel.
            btnSave.Enabled = true;
        }
    }
}
