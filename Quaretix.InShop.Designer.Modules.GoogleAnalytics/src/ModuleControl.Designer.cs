using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing;
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
	[Localisation(ControlName="GoogleAnalyticsModuleControl")]
	public class ModuleControl : System.Windows.Forms.UserControl
	{
		
		private const string GOOGLEANALYTICS_TAGGROUP = "GoogleAnalytics";
		private const string GOOGLEANALYTICS_TAG = "GoogleAnalytics";
		private const string GOOGLEANALYTICS_TEXTGROUP = "GoogleAnalytics";
		private const string CURRENCYFORLANGUAGE = "DefaultCurrencyForLangEnabled";
		private const string DEFAULTCURRENCY = "DefaultCurrency";
		private const string GA_CODE = "GoogleAnalytics_Code";
		private const string CZECH = "CS";
		private const string SLOVAK = "SK";
		private const string ENGLISH = "EN";
		private const string DEUTCH = "DE";

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private GUI.Components.DoubleBufferedPanel pnlClientArea;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSaveChanges;
		private GUI.Components.AVThickPanel tpMain;
		private System.Windows.Forms.Panel pnlGA;
		private System.Windows.Forms.CheckBox chbGAEnabled;
		private System.Windows.Forms.CheckBox chbGAOrdersEnabled;
		private GUI.Components.AVLabeledEdit txGACode;
		private System.Windows.Forms.Panel pGASettings;
		private System.Windows.Forms.ToolStripButton tsGAHome;
		private System.Windows.Forms.DataGridView dgvOtherLanguages;
		private System.Windows.Forms.Label lblOtherLanguages;
		private System.Windows.Forms.RadioButton rbOnlyCurrency;
		private System.Windows.Forms.RadioButton rbLanguageCurrency;
		private System.Windows.Forms.ComboBox cbCurrencies;
		private System.Windows.Forms.Panel pnlMainSettingGA;
		private System.Windows.Forms.PictureBox pictureBox1;
		private GUI.Components.InfoPanel infoPanel1;
		private GUI.Components.DoubleBufferedPanel doubleBufferedPanel1;
		private System.Windows.Forms.Panel pnlDescription;
		private System.Windows.Forms.Label lblTabDesc;
		private System.Windows.Forms.PictureBox pbImage;
		private GUI.Components.MKToolTip mkToolTip1;
		private LayoutModule.UserText userText;
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
		    this.panel1 = new System.Windows.Forms.Panel();
		    this.panel2 = new System.Windows.Forms.Panel();
		    this.pnlClientArea = new GUI.Components.DoubleBufferedPanel();
		    this.pnlGA = new System.Windows.Forms.Panel();
		    this.pGASettings = new System.Windows.Forms.Panel();
		    this.pictureBox1 = new System.Windows.Forms.PictureBox();
		    this.pnlMainSettingGA = new System.Windows.Forms.Panel();
		    this.txGACode = new GUI.Components.AVLabeledEdit();
		    this.chbGAOrdersEnabled = new System.Windows.Forms.CheckBox();
		    this.cbCurrencies = new System.Windows.Forms.ComboBox();
		    this.rbLanguageCurrency = new System.Windows.Forms.RadioButton();
		    this.rbOnlyCurrency = new System.Windows.Forms.RadioButton();
		    this.lblOtherLanguages = new System.Windows.Forms.Label();
		    this.dgvOtherLanguages = new System.Windows.Forms.DataGridView();
		    this.chbGAEnabled = new System.Windows.Forms.CheckBox();
		    this.infoPanel1 = new GUI.Components.InfoPanel();
		    this.tpMain = new GUI.Components.AVThickPanel();
		    this.doubleBufferedPanel1 = new GUI.Components.DoubleBufferedPanel();
		    this.pnlDescription = new System.Windows.Forms.Panel();
		    this.lblTabDesc = new System.Windows.Forms.Label();
		    this.pbImage = new System.Windows.Forms.PictureBox();
		    this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		    this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
		    this.tsGAHome = new System.Windows.Forms.ToolStripButton();
		    this.mkToolTip1 = new GUI.Components.MKToolTip();
		    this.panel1.SuspendLayout();
		    this.panel2.SuspendLayout();
		    this.pnlClientArea.SuspendLayout();
		    this.pnlGA.SuspendLayout();
		    this.pGASettings.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		    this.pnlMainSettingGA.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.dgvOtherLanguages)).BeginInit();
		    this.doubleBufferedPanel1.SuspendLayout();
		    this.pnlDescription.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
		    this.toolStrip1.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // panel1
		    // 
		    this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
		    this.panel1.Controls.Add(this.panel2);
		    this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.panel1.Location = new System.Drawing.Point(0, 0);
		    this.panel1.Name = "panel1";
		    this.panel1.Padding = new System.Windows.Forms.Padding(1);
		    this.panel1.Size = new System.Drawing.Size(833, 557);
		    this.panel1.TabIndex = 1;
		    // 
		    // panel2
		    // 
		    this.panel2.BackColor = System.Drawing.SystemColors.Control;
		    this.panel2.Controls.Add(this.pnlClientArea);
		    this.panel2.Controls.Add(this.doubleBufferedPanel1);
		    this.panel2.Controls.Add(this.infoPanel1);
		    this.panel2.Controls.Add(this.toolStrip1);
		    this.panel2.Controls.Add(this.tpMain);
		    this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.panel2.Location = new System.Drawing.Point(1, 1);
		    this.panel2.Name = "panel2";
		    this.panel2.Size = new System.Drawing.Size(831, 555);
		    this.panel2.TabIndex = 0;
		    // 
		    // pnlClientArea
		    // 
		    this.pnlClientArea.BackColor = System.Drawing.SystemColors.Window;
		    this.pnlClientArea.Controls.Add(this.pnlGA);
		    this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.pnlClientArea.Location = new System.Drawing.Point(0, 169);
		    this.pnlClientArea.Name = "pnlClientArea";
		    this.pnlClientArea.Padding = new System.Windows.Forms.Padding(10);
		    this.pnlClientArea.Size = new System.Drawing.Size(831, 386);
		    this.pnlClientArea.TabIndex = 2;
		    // 
		    // pnlGA
		    // 
		    this.pnlGA.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
		            | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.pnlGA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.pnlGA.Controls.Add(this.pGASettings);
		    this.pnlGA.Controls.Add(this.chbGAEnabled);
		    this.pnlGA.Location = new System.Drawing.Point(3, 13);
		    this.pnlGA.Name = "pnlGA";
		    this.pnlGA.Size = new System.Drawing.Size(823, 368);
		    this.pnlGA.TabIndex = 10;
		    // 
		    // pGASettings
		    // 
		    this.pGASettings.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
		            | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.pGASettings.AutoScroll = true;
		    this.pGASettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.pGASettings.Controls.Add(this.pictureBox1);
		    this.pGASettings.Controls.Add(this.pnlMainSettingGA);
		    this.pGASettings.Controls.Add(this.lblOtherLanguages);
		    this.pGASettings.Controls.Add(this.dgvOtherLanguages);
		    this.pGASettings.Location = new System.Drawing.Point(3, 37);
		    this.pGASettings.Name = "pGASettings";
		    this.pGASettings.Size = new System.Drawing.Size(815, 326);
		    this.pGASettings.TabIndex = 11;
		    // 
		    // pictureBox1
		    // 
		    this.pictureBox1.Location = new System.Drawing.Point(3, 273);
		    this.pictureBox1.Name = "pictureBox1";
		    this.pictureBox1.Size = new System.Drawing.Size(1, 1);
		    this.pictureBox1.TabIndex = 17;
		    this.pictureBox1.TabStop = false;
		    // 
		    // pnlMainSettingGA
		    // 
		    this.pnlMainSettingGA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		    this.pnlMainSettingGA.Controls.Add(this.txGACode);
		    this.pnlMainSettingGA.Controls.Add(this.chbGAOrdersEnabled);
		    this.pnlMainSettingGA.Controls.Add(this.cbCurrencies);
		    this.pnlMainSettingGA.Controls.Add(this.rbLanguageCurrency);
		    this.pnlMainSettingGA.Controls.Add(this.rbOnlyCurrency);
		    this.pnlMainSettingGA.Location = new System.Drawing.Point(3, 3);
		    this.pnlMainSettingGA.Name = "pnlMainSettingGA";
		    this.pnlMainSettingGA.Size = new System.Drawing.Size(807, 84);
		    this.pnlMainSettingGA.TabIndex = 16;
		    // 
		    // txGACode
		    // 
		    this.txGACode.AcceptsReturn = true;
		    this.txGACode.AcceptsTab = true;
		    this.txGACode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
		    this.txGACode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
		    this.txGACode.LabelSpacing = 8;
		    this.txGACode.LabelText = "Hlavni kod:";
		    this.txGACode.Location = new System.Drawing.Point(238, 5);
		    this.txGACode.Name = "txGACode";
		    this.txGACode.Size = new System.Drawing.Size(202, 20);
		    this.txGACode.TabIndex = 7;
		    this.txGACode.TextChanged += new System.EventHandler(this.txGACode_TextChanged);
		    // 
		    // chbGAOrdersEnabled
		    // 
		    this.chbGAOrdersEnabled.AutoSize = true;
		    this.chbGAOrdersEnabled.Location = new System.Drawing.Point(5, 33);
		    this.chbGAOrdersEnabled.Name = "chbGAOrdersEnabled";
		    this.chbGAOrdersEnabled.Size = new System.Drawing.Size(335, 17);
		    this.chbGAOrdersEnabled.TabIndex = 9;
		    this.chbGAOrdersEnabled.Text = "Povolit sledování objednávek prostřednictvím Google E-komerce";
		    this.chbGAOrdersEnabled.UseVisualStyleBackColor = true;
		    this.chbGAOrdersEnabled.CheckedChanged += new System.EventHandler(this.chbGAOrdersEnabled_CheckedChanged);
		    // 
		    // cbCurrencies
		    // 
		    this.cbCurrencies.Enabled = false;
		    this.cbCurrencies.FormattingEnabled = true;
		    this.cbCurrencies.Location = new System.Drawing.Point(488, 56);
		    this.cbCurrencies.Name = "cbCurrencies";
		    this.cbCurrencies.Size = new System.Drawing.Size(255, 21);
		    this.cbCurrencies.TabIndex = 14;
		    this.cbCurrencies.SelectedIndexChanged += new System.EventHandler(this.cbCurrencies_SelectedIndexChanged);
		    // 
		    // rbLanguageCurrency
		    // 
		    this.rbLanguageCurrency.AutoSize = true;
		    this.rbLanguageCurrency.Checked = true;
		    this.rbLanguageCurrency.Location = new System.Drawing.Point(470, 6);
		    this.rbLanguageCurrency.Name = "rbLanguageCurrency";
		    this.rbLanguageCurrency.Size = new System.Drawing.Size(117, 17);
		    this.rbLanguageCurrency.TabIndex = 12;
		    this.rbLanguageCurrency.TabStop = true;
		    this.rbLanguageCurrency.Text = "Mena podle jazyka.";
		    this.rbLanguageCurrency.UseVisualStyleBackColor = true;
		    this.rbLanguageCurrency.CheckedChanged += new System.EventHandler(this.rbLanguageCurrency_CheckedChanged);
		    // 
		    // rbOnlyCurrency
		    // 
		    this.rbOnlyCurrency.AutoSize = true;
		    this.rbOnlyCurrency.Location = new System.Drawing.Point(470, 33);
		    this.rbOnlyCurrency.Name = "rbOnlyCurrency";
		    this.rbOnlyCurrency.Size = new System.Drawing.Size(160, 17);
		    this.rbOnlyCurrency.TabIndex = 13;
		    this.rbOnlyCurrency.Text = "Pro vsechny jednotná mena:";
		    this.rbOnlyCurrency.UseVisualStyleBackColor = true;
		    this.rbOnlyCurrency.CheckedChanged += new System.EventHandler(this.rbOnlyCurrency_CheckedChanged);
		    // 
		    // lblOtherLanguages
		    // 
		    this.lblOtherLanguages.AutoSize = true;
		    this.lblOtherLanguages.Location = new System.Drawing.Point(5, 94);
		    this.lblOtherLanguages.Name = "lblOtherLanguages";
		    this.lblOtherLanguages.Size = new System.Drawing.Size(189, 13);
		    this.lblOtherLanguages.TabIndex = 11;
		    this.lblOtherLanguages.Text = "Zadané kody se pouziji misto hlavniho:";
		    // 
		    // dgvOtherLanguages
		    // 
		    this.dgvOtherLanguages.AllowUserToAddRows = false;
		    this.dgvOtherLanguages.AllowUserToDeleteRows = false;
		    this.dgvOtherLanguages.AllowUserToOrderColumns = true;
		    this.dgvOtherLanguages.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
		            | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right))));
		    this.dgvOtherLanguages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		    this.dgvOtherLanguages.Location = new System.Drawing.Point(3, 115);
		    this.dgvOtherLanguages.MinimumSize = new System.Drawing.Size(0, 100);
		    this.dgvOtherLanguages.Name = "dgvOtherLanguages";
		    this.dgvOtherLanguages.Size = new System.Drawing.Size(807, 206);
		    this.dgvOtherLanguages.TabIndex = 10;
		    this.dgvOtherLanguages.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvOtherLanguages_CellEndEdit);
		    // 
		    // chbGAEnabled
		    // 
		    this.chbGAEnabled.AutoSize = true;
		    this.chbGAEnabled.Checked = true;
		    this.chbGAEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.chbGAEnabled.Location = new System.Drawing.Point(7, 14);
		    this.chbGAEnabled.Name = "chbGAEnabled";
		    this.chbGAEnabled.Size = new System.Drawing.Size(199, 17);
		    this.chbGAEnabled.TabIndex = 6;
		    this.chbGAEnabled.Text = "Povolit sledování Google E-komerce";
		    this.chbGAEnabled.UseVisualStyleBackColor = true;
		    this.chbGAEnabled.CheckedChanged += new System.EventHandler(this.chbGAEnabled_CheckedChanged);
		    // 
		    // infoPanel1
		    // 
		    this.infoPanel1.AutoHide = false;
		    this.infoPanel1.BackgroundImageEnabled = false;
		    this.infoPanel1.DefaultParagraphBottomMargin = 10F;
		    this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
		    this.infoPanel1.HelpTopic = null;
		    this.infoPanel1.LanguageManager = null;
		    this.infoPanel1.Location = new System.Drawing.Point(0, 50);
		    this.infoPanel1.Name = "infoPanel1";
		    this.infoPanel1.Owner = null;
		    this.infoPanel1.ResourceManager = null;
		    this.infoPanel1.ShowButtonContainer = this.tpMain;
		    this.infoPanel1.Size = new System.Drawing.Size(831, 80);
		    this.infoPanel1.TabIndex = 11;
		    // 
		    // tpMain
		    // 
		    this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
		    this.tpMain.BackgroundImageEnabled = false;
		    this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
		    this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
		    this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
		    this.tpMain.DoubleBufferedEnabled = true;
		    this.tpMain.DrawBottomLine = true;
		    this.tpMain.DrawGradient = false;
		    this.tpMain.DrawLeftLine = false;
		    this.tpMain.DrawRightLine = false;
		    this.tpMain.DrawTopLine = false;
		    this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
		    this.tpMain.ForeColor = System.Drawing.Color.White;
		    this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
		    this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
		    this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
		    this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
		    this.tpMain.GradientAngle = 90F;
		    this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
		    this.tpMain.Image = null;
		    this.tpMain.ImageXPos = 4;
		    this.tpMain.ImageYPos = 3;
		    this.tpMain.Location = new System.Drawing.Point(0, 0);
		    this.tpMain.Name = "tpMain";
		    this.tpMain.Size = new System.Drawing.Size(831, 25);
		    this.tpMain.TabIndex = 0;
		    this.tpMain.Text = "avThickPanel1";
		    this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
		    // 
		    // doubleBufferedPanel1
		    // 
		    this.doubleBufferedPanel1.Controls.Add(this.pnlDescription);
		    this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Top;
		    this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 130);
		    this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
		    this.doubleBufferedPanel1.Size = new System.Drawing.Size(831, 39);
		    this.doubleBufferedPanel1.TabIndex = 12;
		    // 
		    // pnlDescription
		    // 
		    this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
		    this.pnlDescription.Controls.Add(this.lblTabDesc);
		    this.pnlDescription.Controls.Add(this.pbImage);
		    this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
		    this.pnlDescription.Location = new System.Drawing.Point(0, 0);
		    this.pnlDescription.Name = "pnlDescription";
		    this.pnlDescription.Size = new System.Drawing.Size(831, 32);
		    this.pnlDescription.TabIndex = 5;
		    // 
		    // lblTabDesc
		    // 
		    this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
		    this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    this.lblTabDesc.Location = new System.Drawing.Point(48, 0);
		    this.lblTabDesc.Name = "lblTabDesc";
		    this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
		    this.lblTabDesc.Size = new System.Drawing.Size(783, 32);
		    this.lblTabDesc.TabIndex = 3;
		    this.lblTabDesc.Text = "lblTabDesc";
		    this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    // 
		    // pbImage
		    // 
		    this.pbImage.BackColor = System.Drawing.Color.Transparent;
		    this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
		    this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.GoogleAnalytics.Properties.Resources.google_nadpis;
		    this.pbImage.Location = new System.Drawing.Point(0, 0);
		    this.pbImage.Name = "pbImage";
		    this.pbImage.Size = new System.Drawing.Size(48, 32);
		    this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		    this.pbImage.TabIndex = 2;
		    this.pbImage.TabStop = false;
		    // 
		    // toolStrip1
		    // 
		    this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		    this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
		            this.btnSaveChanges,
		            this.tsGAHome});
		    this.toolStrip1.Location = new System.Drawing.Point(0, 25);
		    this.toolStrip1.Name = "toolStrip1";
		    this.toolStrip1.Size = new System.Drawing.Size(831, 25);
		    this.toolStrip1.TabIndex = 1;
		    this.toolStrip1.Text = "toolStrip1";
		    // 
		    // btnSaveChanges
		    // 
		    this.btnSaveChanges.Enabled = false;
		    this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
		    this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
		    this.btnSaveChanges.Name = "btnSaveChanges";
		    this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
		    this.btnSaveChanges.Text = "&Save";
		    this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
		    // 
		    // tsGAHome
		    // 
		    this.tsGAHome.Image = global::Quaretix.InShop.Designer.Modules.GoogleAnalytics.Properties.Resources.google_strom;
		    this.tsGAHome.ImageTransparentColor = System.Drawing.Color.Magenta;
		    this.tsGAHome.Name = "tsGAHome";
		    this.tsGAHome.Size = new System.Drawing.Size(114, 22);
		    this.tsGAHome.Text = "toolStripButton1";
		    this.tsGAHome.Click += new System.EventHandler(this.tsGAHome_Click);
		    // 
		    // mkToolTip1
		    // 
		    this.mkToolTip1.Image = null;
		    this.mkToolTip1.OwnerDraw = true;
		    // 
		    // ModuleControl
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.BackColor = System.Drawing.SystemColors.Window;
		    this.Controls.Add(this.panel1);
		    this.Name = "ModuleControl";
		    this.Size = new System.Drawing.Size(833, 557);
		    this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
		    this.panel1.ResumeLayout(false);
		    this.panel2.ResumeLayout(false);
		    this.panel2.PerformLayout();
		    this.pnlClientArea.ResumeLayout(false);
		    this.pnlGA.ResumeLayout(false);
		    this.pnlGA.PerformLayout();
		    this.pGASettings.ResumeLayout(false);
		    this.pGASettings.PerformLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		    this.pnlMainSettingGA.ResumeLayout(false);
		    this.pnlMainSettingGA.PerformLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.dgvOtherLanguages)).EndInit();
		    this.doubleBufferedPanel1.ResumeLayout(false);
		    this.pnlDescription.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
		    this.toolStrip1.ResumeLayout(false);
		    this.toolStrip1.PerformLayout();
		    this.ResumeLayout(false);

		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private LayoutModule.LayoutModule layoutModule = null;
		private LayoutModule.TagGroups tagGroups = null;
		private LayoutModule.Tag tag = null;

		private bool eventsEnabled = false;

		private string selectedUniqueId = string.Empty;

		public ModuleControl()
		{
			try
			{
				eventsEnabled = false;
				InitializeComponent();
				layoutModule = new LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
				//toolstrip na synchronizaci a jeji inicializace
				GUI.Components.DataExchangeStrip synchStrip = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
				this.toolStrip1.Items.Insert(1, synchStrip);
				GUI.Components.DataExchangeStrip.SyncStructure ss = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure();
				synchStrip.BeforeAction += new EventHandler(this.BeforeAction);
				ss.DownloadAll = true;
				ss.SyncType = "LAYOUT";
				ss.UploadAll = true;
				ss.UploadChanges = true;
				ss.DownloadChanges = false;
				ss.SyncEnabled = false;
				synchStrip.Infrastructure = InstanceInfo.Infrastructure;
				synchStrip.LoadStrips(ss);

				//Status webserveru nastaveni a inicializace
				string ConfigKey = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
				string WWWAddress = string.Empty;
				string ServerUser = string.Empty;
				string ServerPassword = string.Empty;

				if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(ConfigKey) && InstanceInfo.Infrastructure.ConfigManager.ValueExists(ConfigKey, "WWWAddress"))
				{
					WWWAddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(ConfigKey, "WWWAddress");
				}

				if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(ConfigKey) && InstanceInfo.Infrastructure.ConfigManager.ValueExists(ConfigKey, "ServerUser") && InstanceInfo.Infrastructure.ConfigManager.ValueExists(ConfigKey, "ServerPassword"))
				{
					ServerUser = InstanceInfo.Infrastructure.ConfigManager.ReadValue(ConfigKey, "ServerUser");
					ServerPassword = InstanceInfo.Infrastructure.ConfigManager.ReadValue(ConfigKey, "ServerPassword");
				}

				MSServiceStatusPanel msp = new MSServiceStatusPanel(WWWAddress, "GoogleAnalytics", InstanceInfo.Infrastructure);
				msp.ServerUser = ServerUser;
				msp.ServerPassword = ServerPassword;
				msp.Top = this.infoPanel1.Top + this.infoPanel1.Height;
				msp.Width = this.Width;
				this.panel2.Controls.Add(msp);
				msp.BringToFront();
				msp.Dock = DockStyle.Top;
				this.pnlClientArea.BringToFront();
				this.UpdateGui();
				this.Enabled = LoadSettings();
				this.LoadLanguages();
				this.LoadCurrencies();
				this.tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3120);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				eventsEnabled = true;
			}
		}

		private void LoadLanguages()
		{
			try
			{
				BusinessLayer.LanguageCollection lc = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
				LayoutModule.ProfileLanguageCollection plc = ((LayoutModule.Profile)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).ProfileLanguages;

				dgvOtherLanguages.Columns.Clear();
				dgvOtherLanguages.Columns.Add("UniqueId", InstanceInfo.Infrastructure.LanguageManager.GetString(3655));
				dgvOtherLanguages.Columns.Add("Language", InstanceInfo.Infrastructure.LanguageManager.GetString(2098));
				dgvOtherLanguages.Columns.Add("GoogleCode", InstanceInfo.Infrastructure.LanguageManager.GetString(3654));

				dgvOtherLanguages.Columns[0].Visible = false;
				dgvOtherLanguages.Columns[1].Width = 200;
				dgvOtherLanguages.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				dgvOtherLanguages.Columns[2].MinimumWidth = 200;

				if (userText == null)
					LoadUserTexts();
				foreach (BusinessLayer.Language l in lc)
				{
					int row = -1;
					switch (l.UniqueID)
					{
						case CZECH:
							if (string.IsNullOrEmpty(userText.DefaultTextCS))
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")");
							}
							else
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", userText.DefaultTextCS);
							}

							if(plc.FindBylanguage(l.IDLanguage) == null)
								dgvOtherLanguages.Rows[row].DefaultCellStyle.BackColor = Color.LightSalmon;

							break;
						case SLOVAK:
							if (string.IsNullOrEmpty(userText.DefaultTextSK))
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")");
							}
							else
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", userText.DefaultTextSK);
							}

							if (plc.FindBylanguage(l.IDLanguage) == null)
								dgvOtherLanguages.Rows[row].DefaultCellStyle.BackColor = Color.LightSalmon;

							break;
						case ENGLISH:
							if (string.IsNullOrEmpty(userText.DefaultTextEN))
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")");
							}
							else
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", userText.DefaultTextEN);
							}

							if (plc.FindBylanguage(l.IDLanguage) == null)
								dgvOtherLanguages.Rows[row].DefaultCellStyle.BackColor = Color.LightSalmon;

							break;
						case DEUTCH:
							if (string.IsNullOrEmpty(userText.DefaultTextDE))
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")");
							}
							else
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", userText.DefaultTextDE);
							}

							if (plc.FindBylanguage(l.IDLanguage) == null)
								dgvOtherLanguages.Rows[row].DefaultCellStyle.BackColor = Color.LightSalmon;

							break;

						default:
							LayoutModule.UserLanguageText ult = userText.AllUserLanguageTexts.GetByProfileAndLang((LayoutModule.Profile)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile, l);
							if (ult == null || string.IsNullOrEmpty(ult.Text))
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")");
							}
							else
							{
								row = dgvOtherLanguages.Rows.Add(l.UniqueID, l.Name + " (" + l.UniqueID + ")", ult.Text);
							}

							if (plc.FindBylanguage(l.IDLanguage) == null)
								dgvOtherLanguages.Rows[row].DefaultCellStyle.BackColor = Color.LightSalmon;

							break;
					}
				}
				this.dgvOtherLanguages.Columns[0].ReadOnly = true;
				this.dgvOtherLanguages.Columns[1].ReadOnly = true;
				if (this.dgvOtherLanguages.Columns[0].CellTemplate.Style.Font == null)
					this.dgvOtherLanguages.Columns[0].CellTemplate.Style.Font = new System.Drawing.Font(this.dgvOtherLanguages.Font, FontStyle.Bold);
				else
					this.dgvOtherLanguages.Columns[0].CellTemplate.Style.Font = new System.Drawing.Font(this.dgvOtherLanguages.Columns[0].CellTemplate.Style.Font, FontStyle.Bold);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void LoadCurrencies()
		{
			try
			{
				BusinessLayer.CurrencyCollection currencies = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
				cbCurrencies.Items.Clear();
				CurrencyItem ci = null;
				foreach (BusinessLayer.Currency c in currencies)
				{
					ci = new CurrencyItem(c.UniqueID, c.Name);
					cbCurrencies.Items.Add(ci);
					if (c.UniqueID == selectedUniqueId)
					{
						cbCurrencies.SelectedItem = ci;
					}

				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Ulozi neulozene nastaveni pred synchronizaci.
		/// </summary>
		private void BeforeAction(object sender, EventArgs e)
		{
			try
			{
				if (sender != null && sender is ToolStripButton && btnSaveChanges.Enabled &&
					((sender as ToolStripButton).Name == "tsSync" || (sender as ToolStripButton).Name == "tsUploadAll" || (sender as ToolStripButton).Name == "tsUploadChanges"))
				{
					this.SaveSettings();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		public bool SaveSettings()
		{
			try
			{
				if (!CheckData())
				{
					GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3120), InstanceInfo.Infrastructure.LanguageManager.GetString(3121), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					this.txGACode.Focus();
					return false;
				}
				tagGroups.Save(true);
				userText.Save(true);
				return true;
			}
			catch(Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			return false;
		}

		private bool CheckData()
		{
			if (chbGAEnabled.Checked && String.IsNullOrEmpty(this.txGACode.Text.Trim()))
				return false;

			return true;
		}

		public bool LoadSettings()
		{
			try
			{
				try
				{
					tagGroups = layoutModule.GetTagGroups(ModuleControl.GOOGLEANALYTICS_TAGGROUP);
				}
				catch { }
				if (tagGroups == null)
				{
					tagGroups = this.layoutModule.CreateTagGroup();
					tagGroups.ISObject.ExternalID = ModuleControl.GOOGLEANALYTICS_TAGGROUP;
					tagGroups.Name = ModuleControl.GOOGLEANALYTICS_TAGGROUP;
					tagGroups.Description = "Google E-komerce";
				}

				try
				{
					tag = tagGroups.Tags.FindTag(ModuleControl.GOOGLEANALYTICS_TAG);
				}
				catch { }
				if (tag == null)
				{
					tag = new LayoutModule.Tag(InstanceInfo.Infrastructure.BusinessCore);
					tag.TagGroups = this.tagGroups;

					tag.Name = ModuleControl.GOOGLEANALYTICS_TAG;
					tag.Description = "Google E-komerce";

					tag.TagGroups.Tags.Add(tag);

					LayoutModule.TagProperties tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.Name = "Enabled";
					tp.TagItem = tag;
					tp.strType = "System.Boolean";
					tp.TextID = "Enabled";
					tp.Description = "Povolit sledování";
					tag.TagProperties.Add(tp);

					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.TagItem = tag;
					tp.Name = "OrdersEnabled";
					tp.strType = "System.Boolean";
					tp.TextID = "OrdersEnabled";
					tp.Description = "Povolit sledování objednávek";
					tag.TagProperties.Add(tp);

					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.TagItem = tag;
					tp.Name = "Code";
					tp.strType = "System.String";
					tp.TextID = "Code";
					tp.Description = "Kód webu";
					tag.TagProperties.Add(tp);

					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.TagItem = this.tag;
					tp.Name = CURRENCYFORLANGUAGE;
					tp.strType = "System.Boolean";
					tp.TextID = CURRENCYFORLANGUAGE;
					tp.Description = "Výchozí měna pro objednávky.";
					tp.StrDefaultValue = "true";
					tag.TagProperties.Add(tp);

					tp = new LayoutModule.TagProperties(InstanceInfo.Infrastructure.BusinessCore);
					tp.TagItem = this.tag;
					tp.Name = DEFAULTCURRENCY;
					tp.strType = "System.String";
					tp.TextID = DEFAULTCURRENCY;
					tp.Description = "Vybraná měna";
					tag.TagProperties.Add(tp);

					this.tagGroups.Save();
				}

				object tpValue = tag.GetTagValue("Enabled");
				if (tpValue != null && tpValue is bool)
					chbGAEnabled.Checked = (bool)tpValue;
				else
					chbGAEnabled.Checked = false; //Default is disabled

				tpValue = tag.GetTagValue("OrdersEnabled");
				if (tpValue != null && tpValue is bool)
					chbGAOrdersEnabled.Checked = (bool)tpValue;
				else
					chbGAOrdersEnabled.Checked = false; //Default is disabled

				tpValue = tag.GetTagValue("Code");
				if (tpValue != null && tpValue is string)
					this.txGACode.Text = (string)tpValue;
				else
					this.txGACode.Text = string.Empty; //Default is empty

				tpValue = tag.GetTagValue(CURRENCYFORLANGUAGE);
				if (tpValue != null && tpValue is bool)
				{
					rbLanguageCurrency.Checked = (bool)tpValue;
					rbOnlyCurrency.Checked = ((bool)tpValue == false);
				}
				else
				{
					rbLanguageCurrency.Checked = true; //Default je jazyk;
					rbOnlyCurrency.Checked = false;
				}

				tpValue = tag.GetTagValue(DEFAULTCURRENCY);
				if (tpValue != null && tpValue is string)
					this.selectedUniqueId = (string)tpValue;
				else
					this.selectedUniqueId = string.Empty;

				LoadUserTexts();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			return true;
		}

		private void LoadUserTexts()
		{
			try
			{
				try
				{
					userText = layoutModule.GetUserText(GA_CODE);
				}
				catch { }
				if (userText == null)
				{
					userText = layoutModule.CreateUserText();
					userText.ISObject.ExternalID = GA_CODE;
					userText.UserTextIdentifier = GA_CODE;

					userText.DefaultTextCS = string.Empty;
					userText.DefaultTextEN = string.Empty;
					userText.DefaultTextSK = string.Empty;
					userText.DefaultTextDE = string.Empty;

					userText.ISObject.AssignAsBultIn();

					userText.Save();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}

		}

		private void UpdateGui()
		{
			try
			{
				txGACode.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3123);
				chbGAEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3122);
				chbGAOrdersEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3124);
				lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3120);
				btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125);
				tsGAHome.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				tsGAHome.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3126);
				lblOtherLanguages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3653);

				rbLanguageCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3689);
				rbOnlyCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3690);

				infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
				infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("GoogleAnalyticsModuleControl.InfoText");

				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private string UpdateText(string defaultText, string newValue)
		{
			try
			{
				if (defaultText == newValue)
					return defaultText;

				if (string.IsNullOrEmpty(newValue))
				{
					this.btnSaveChanges.Enabled = true;
				}
				else
				{
					this.btnSaveChanges.Enabled = true;
				}

				return newValue;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "defaultText: " + defaultText + ", newValue:" + newValue);
				return string.Empty;
			}

		}

		private void chbGAEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				this.pGASettings.Enabled = chbGAEnabled.Checked;
				if (this.eventsEnabled)
				{
					//Ulozit do konfigurace...
					this.tag.SetTagValue("Enabled", this.chbGAEnabled.Checked);
					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void txGACode_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.eventsEnabled)
				{
					//Ulozit do konfigurace...
					this.tag.SetTagValue("Code", this.txGACode.Text.Trim());
					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void chbGAOrdersEnabled_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.eventsEnabled)
				{
					//Ulozit do konfigurace...
					this.tag.SetTagValue("OrdersEnabled", this.chbGAOrdersEnabled.Checked);

					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			try
			{
				if (SaveSettings())
					this.btnSaveChanges.Enabled = false;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}
		private void tsGAHome_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process pr = new System.Diagnostics.Process();
				pr.StartInfo.FileName = "http://www.google.cz/analytics/";
				pr.Start();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void ModuleControl_VisibleChanged(object sender, EventArgs e)
		{
			try
			{
				if ((sender as ModuleControl).Visible)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					this.eventsEnabled = false;
					this.LoadSettings(); //Vzdy nanovo nacist ulozeny profil.
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				this.eventsEnabled = true;
			}
		}

		private void rbOnlyCurrency_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				cbCurrencies.Enabled = rbOnlyCurrency.Checked;

				if (this.eventsEnabled)
				{
					this.tag.SetTagValue(CURRENCYFORLANGUAGE, rbLanguageCurrency.Checked);
					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void rbLanguageCurrency_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				cbCurrencies.Enabled = rbOnlyCurrency.Checked;

				if (this.eventsEnabled)
				{
					this.tag.SetTagValue(CURRENCYFORLANGUAGE, rbLanguageCurrency.Checked);
					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void cbCurrencies_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.eventsEnabled)
				{
					CurrencyItem ciNew = (CurrencyItem)cbCurrencies.SelectedItem;
					this.tag.SetTagValue(DEFAULTCURRENCY, ciNew.UniqueId);
					this.btnSaveChanges.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void dgvOtherLanguages_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (eventsEnabled)
				{
					string text = dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null ? string.Empty : dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Trim();
					string defaultValue = "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")";

					if (string.Compare(text, defaultValue, true) == 0)
						text = string.Empty;
					string uniqueId = dgvOtherLanguages.Rows[e.RowIndex].Cells[0].Value.ToString();
					if (userText == null)
						LoadUserTexts();

					BusinessLayer.LanguageCollection lc = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
					foreach (BusinessLayer.Language l in lc)
					{
						if (l.UniqueID == uniqueId)
						{
							LayoutModule.UserLanguageText ult = userText.AddLanguageText(l, (LayoutModule.Profile)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile);
							if (ult != null)
							{
								ult.Text = UpdateText(ult.GetText(), text);
								ult.UseUserText = true;

								if (string.IsNullOrEmpty(text))
									dgvOtherLanguages.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "(" + InstanceInfo.Infrastructure.LanguageManager.GetString(3656) + ")";
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "ColumnIndex: " + e.ColumnIndex + ", RowIndex: " + e.RowIndex);
			}

		}
	}
}
