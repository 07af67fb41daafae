using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	partial class ModuleControl
	{
		/// <summary>
		/// Uvolneni pouzitych prostredku.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.infoPanel1 = new InfoPanel();
			this.avGradientPanel1 = new AVGradientPanel();
			this.tcLeft = new TabControl();
			this.tpStructure = new TabPage();
			this.lbSkins = new ListBox();
			this.toolStrip2 = new ToolStrip();
			this.tsbSetDefaultSkin = new ToolStripButton();
			this.tsCloneSkin = new ToolStripButton();
			this.tsDeleteSkin = new ToolStripButton();
			this.tpSlimSkins = new AVGradientPanel();
			this.pnlProfiles = new Panel();
			this.cbProfiles = new ComboBox();
			this.tpSlimStructure = new AVGradientPanel();
			this.toolStrip1 = new ToolStrip();
			this.btnSave = new ToolStripButton();
			this.btnImportCss = new ToolStripButton();
			this.btnExportCss = new ToolStripButton();
			this.splLeft = new Splitter();
			this.pnlRightMain = new Panel();
			this.tcMain = new TabControl();
			this.tabPage1 = new TabPage();
			this.leDefaultCategory = new AVLabeledEdit();
			this.leDefaultPriceList = new AVLabeledEdit();
			this.btnProfLanguages = new Button();
			this.tpColors = new TabPage();
			this.cssSplitContainer = new SplitContainer();
			this.tvLevels = new TreeView();
			this.pnlCssTreeTop = new Panel();
			this.btnSelectParent = new Button();
			this.cbSelCss = new ComboBox();
			this.tpTemplateStruct = new AVGradientPanel();
			this.avThickPanel1 = new AVThickPanel();
			this.tpCssSettingsTitle = new AVGradientPanel();
			this.pnlCssRight = new Panel();
			this.avGradientPanel6 = new AVGradientPanel();
			this.pnlElementSettingsClientArea = new Panel();
			this.lvElements = new ListView();
			this.pnlElementSettings = new Panel();
			this.warningPanel = new WarningPanel();
			this.btnSetDefaultCss = new Button();
			this.pnlElementSettingsName = new Panel();
			this.lblElementSettingsName = new Label();
			this.pictureBox2 = new PictureBox();
			this.tpElementSettings = new AVGradientPanel();
			this.splPreview = new Splitter();
			this.pnlPreview = new Panel();
			this.wbPreviewBrowser = new WebBrowser();
			this.tpPreview = new AVGradientPanel();
			this.btnPreviewRight = new Button();
			this.btnPreviewBottom = new Button();
			this.tpImages = new TabPage();
			this.lbImages = new ListBox();
			this.spImageSplitter = new Splitter();
			this.pnlImage = new Panel();
			this.pnlImageContainer = new Panel();
			this.pbImage = new PictureBox();
			this.pnlImageWarning = new Panel();
			this.lblImageWarning = new Label();
			this.spHorizontalSplitter = new Splitter();
			this.leImagePath = new AVLabeledEdit();
			this.leImageSize = new AVLabeledEdit();
			this.leImageType = new AVLabeledEdit();
			this.leImageName = new AVLabeledEdit();
			this.toolStripImage = new ToolStrip();
			this.btnChangeImage = new ToolStripButton();
			this.btnRemoveImage = new ToolStripButton();
			this.lblImageWidth = new ToolStripLabel();
			this.tbImageWidth = new ToolStripTextBox();
			this.lblImageHeight = new ToolStripLabel();
			this.tbImageHeight = new ToolStripTextBox();
			this.btnSetDefaultSize = new ToolStripButton();
			this.tpImageName = new AVGradientPanel();
			this.toolStrip3 = new ToolStrip();
			this.tsShowPictsLabel = new ToolStripLabel();
			this.btnMerchantImgs = new ToolStripButton();
			this.btnNavigateImgs = new ToolStripButton();
			this.btnMarksImgs = new ToolStripButton();
			this.btnOtherImgs = new ToolStripButton();
			this.btnSliderImgs = new ToolStripButton();
			this.btnCustomImgs = new ToolStripButton();
			this.btnAllImgs = new ToolStripButton();
			this.tsSelCssLabel = new ToolStripLabel();
			this.tsSelCssCombo = new ToolStripComboBox();
			this.tpSkinUsageCondition = new TabPage();
			this.pnlLayoutMain = new Panel();
			this.avGradientPanel7 = new AVGradientPanel();
			this.panel21 = new Panel();
			this.panelSchemaMain = new Panel();
			this.tsDeleteSchema = new Button();
			this.tsCloneSchema = new Button();
			this.cbSchemata = new ImageComboBox();
			this.tpScheme = new AVGradientPanel();
			this.cbTemplateSets = new ImageComboBox();
			this.tpTemplatesSet = new AVGradientPanel();
			this.avSchemaPanel = new AVGradientPanel();
			this.panel17 = new Panel();
			this.panel16 = new Panel();
			this.btnPosLayout = new Button();
			this.cbPosLayout = new ComboBox();
			this.btnCompressLayout = new PKHoverButton();
			this.ulLayout = new UnderlineLabel();
			this.avLayout = new AVGradientPanel();
			this.ilImages = new ImageList(this.components);
			this.ilImages2 = new ImageList(this.components);
			this.ilLayouts = new ImageList(this.components);
			this.toolTip1 = new ToolTip(this.components);
			this.timer1 = new Timer(this.components);
			this.SuspendLayout();
			//
			// image lists
			//
			this.ilImages.ColorDepth = ColorDepth.Depth32Bit;
			this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 6; i++)
				this.ilImages.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka);
			this.ilImages2.ColorDepth = ColorDepth.Depth32Bit;
			this.ilImages2.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 24; i++)
				this.ilImages2.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka);
			this.ilLayouts.ColorDepth = ColorDepth.Depth32Bit;
			this.ilLayouts.ImageSize = new System.Drawing.Size(48, 48);
			for (int i = 0; i < 6; i++)
				this.ilLayouts.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka);
			//
			// infoPanel1
			//
			this.infoPanel1.Dock = DockStyle.Top;
			this.infoPanel1.Name = "infoPanel1";
			this.infoPanel1.Size = new System.Drawing.Size(900, 40);
			this.infoPanel1.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
			//
			// toolStrip1: ulozeni a CSS
			//
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnSave, this.btnImportCss, this.btnExportCss });
			this.btnSave.Name = "btnSave";
			this.btnSave.Text = "Uložit";
			this.btnSave.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.kostka;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnImportCss.Name = "btnImportCss";
			this.btnImportCss.Text = "Import CSS";
			this.btnImportCss.Click += new System.EventHandler(this.btnImportCss_Click);
			this.btnExportCss.Name = "btnExportCss";
			this.btnExportCss.Text = "Export CSS";
			this.btnExportCss.Click += new System.EventHandler(this.btnExportCss_Click);
			//
			// toolStrip2: skiny
			//
			this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.tsbSetDefaultSkin, this.tsCloneSkin, this.tsDeleteSkin });
			this.tsbSetDefaultSkin.Name = "tsbSetDefaultSkin";
			this.tsbSetDefaultSkin.Text = "Výchozí";
			this.tsbSetDefaultSkin.Click += new System.EventHandler(this.tsbSetDefaultSkin_Click);
			this.tsCloneSkin.Name = "tsCloneSkin";
			this.tsCloneSkin.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsCloneSkin.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.kostka;
			this.tsCloneSkin.Text = "Klonovat";
			this.tsCloneSkin.Click += new System.EventHandler(this.tsCloneSkin_Click);
			this.tsDeleteSkin.Name = "tsDeleteSkin";
			this.tsDeleteSkin.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsDeleteSkin.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
			this.tsDeleteSkin.Text = "Smazat";
			this.tsDeleteSkin.Click += new System.EventHandler(this.tsDeleteSkin_Click);
			//
			// lbSkins
			//
			this.lbSkins.Dock = DockStyle.Fill;
			this.lbSkins.DrawMode = DrawMode.OwnerDrawFixed;
			this.lbSkins.FormattingEnabled = true;
			this.lbSkins.ItemHeight = 20;
			this.lbSkins.Name = "lbSkins";
			this.lbSkins.Size = new System.Drawing.Size(226, 480);
			this.lbSkins.Format += new ListControlConvertEventHandler(this.lbSkins_Format);
			this.lbSkins.DrawItem += new DrawItemEventHandler(this.lbSkins_DrawItem);
			this.lbSkins.SelectedIndexChanged += new System.EventHandler(this.lbSkins_SelectedIndexChanged);
			//
			// tpSlimSkins, cbProfiles, tpSlimStructure
			//
			this.tpSlimSkins.Dock = DockStyle.Top;
			this.tpSlimSkins.Height = 22;
			this.tpSlimSkins.Name = "tpSlimSkins";
			this.tpSlimSkins.Text = " Skiny";
			this.cbProfiles.Dock = DockStyle.Top;
			this.cbProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbProfiles.Name = "cbProfiles";
			this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
			this.pnlProfiles.Controls.Add(this.cbProfiles);
			this.pnlProfiles.Dock = DockStyle.Top;
			this.pnlProfiles.Height = 28;
			this.pnlProfiles.Name = "pnlProfiles";
			this.pnlProfiles.Padding = new Padding(3);
			this.tpSlimStructure.Dock = DockStyle.Top;
			this.tpSlimStructure.Height = 22;
			this.tpSlimStructure.Name = "tpSlimStructure";
			this.tpSlimStructure.Text = " Profil";
			//
			// tpStructure
			//
			this.tpStructure.Controls.Add(this.lbSkins);
			this.tpStructure.Controls.Add(this.toolStrip2);
			this.tpStructure.Controls.Add(this.tpSlimSkins);
			this.tpStructure.Controls.Add(this.pnlProfiles);
			this.tpStructure.Controls.Add(this.tpSlimStructure);
			this.tpStructure.Name = "tpStructure";
			this.tpStructure.Size = new System.Drawing.Size(232, 609);
			this.tpStructure.Text = "Struktura";
			this.tcLeft.Controls.Add(this.tpStructure);
			this.tcLeft.Dock = DockStyle.Fill;
			this.tcLeft.Name = "tcLeft";
			this.tcLeft.Size = new System.Drawing.Size(240, 635);
			//
			// avGradientPanel1
			//
			this.avGradientPanel1.Controls.Add(this.tcLeft);
			this.avGradientPanel1.Controls.Add(this.toolStrip1);
			this.avGradientPanel1.Dock = DockStyle.Left;
			this.avGradientPanel1.Name = "avGradientPanel1";
			this.avGradientPanel1.Size = new System.Drawing.Size(240, 660);
			this.splLeft.Dock = DockStyle.Left;
			this.splLeft.Name = "splLeft";
			this.splLeft.Width = 3;
			//
			// panel17: volba layoutu
			//
			this.ulLayout.Dock = DockStyle.Top;
			this.ulLayout.Name = "ulLayout";
			this.ulLayout.Height = 18;
			this.ulLayout.Text = "Rozvržení";
			this.btnPosLayout.Dock = DockStyle.Fill;
			this.btnPosLayout.FlatStyle = FlatStyle.Flat;
			this.btnPosLayout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPosLayout.Name = "btnPosLayout";
			this.btnPosLayout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbPosLayout.Dock = DockStyle.Top;
			this.cbPosLayout.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbPosLayout.FormattingEnabled = true;
			this.cbPosLayout.Name = "cbPosLayout";
			this.cbPosLayout.Visible = false;
			this.cbPosLayout.Format += new ListControlConvertEventHandler(this.cbPosLayout_Format);
			this.cbPosLayout.SelectedIndexChanged += new System.EventHandler(this.cbPosLayout_SelectedIndexChanged);
			this.btnCompressLayout.BackgroundImage = Quaretix.InShop.Designer.Modules.Properties.Resources.min_nobg;
			this.btnCompressLayout.BackgroundImageLayout = ImageLayout.Center;
			this.btnCompressLayout.Dock = DockStyle.Right;
			this.btnCompressLayout.Name = "btnCompressLayout";
			this.btnCompressLayout.Width = 20;
			this.btnCompressLayout.Click += new System.EventHandler(this.pkHoverButton1_Click);
			this.panel16.Controls.Add(this.btnPosLayout);
			this.panel16.Controls.Add(this.btnCompressLayout);
			this.panel16.Controls.Add(this.cbPosLayout);
			this.panel16.Dock = DockStyle.Fill;
			this.panel16.Name = "panel16";
			this.avLayout.Dock = DockStyle.Top;
			this.avLayout.Height = 22;
			this.avLayout.Name = "avLayout";
			this.avLayout.Text = "Layout";
			this.panel17.Controls.Add(this.panel16);
			this.panel17.Controls.Add(this.ulLayout);
			this.panel17.Dock = DockStyle.Top;
			this.panel17.Height = 58;
			this.panel17.Name = "panel17";
			//
			// panel21: sada sablon a schema
			//
			this.tpTemplatesSet.Dock = DockStyle.Top;
			this.tpTemplatesSet.Height = 16;
			this.tpTemplatesSet.Name = "tpTemplatesSet";
			this.tpTemplatesSet.Text = " Sada šablon";
			this.cbTemplateSets.Dock = DockStyle.Top;
			this.cbTemplateSets.DrawMode = DrawMode.OwnerDrawFixed;
			this.cbTemplateSets.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbTemplateSets.FormattingEnabled = true;
			this.cbTemplateSets.Name = "cbTemplateSets";
			this.cbTemplateSets.NeedBitmap += new ImageComboBox.OnNeedBitmap(this.cbTemplateSets_NeedBitmap);
			this.cbTemplateSets.Format += new ListControlConvertEventHandler(this.cbTemplateSets_Format);
			this.cbTemplateSets.SelectedIndexChanged += new System.EventHandler(this.cbTemplateSets_SelectedIndexChanged);
			this.tpScheme.Dock = DockStyle.Top;
			this.tpScheme.Height = 16;
			this.tpScheme.Name = "tpScheme";
			this.tpScheme.Text = " Schéma";
			this.cbSchemata.Dock = DockStyle.Fill;
			this.cbSchemata.DrawMode = DrawMode.OwnerDrawFixed;
			this.cbSchemata.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSchemata.FormattingEnabled = true;
			this.cbSchemata.Name = "cbSchemata";
			this.cbSchemata.NeedBitmap += new ImageComboBox.OnNeedBitmap(this.cbSchemata_NeedBitmap);
			this.cbSchemata.Format += new ListControlConvertEventHandler(this.cbSchemata_Format);
			this.cbSchemata.SelectedIndexChanged += new System.EventHandler(this.cbSchemata_SelectedIndexChanged);
			this.tsCloneSchema.Dock = DockStyle.Right;
			this.tsCloneSchema.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.kostka;
			this.tsCloneSchema.Name = "tsCloneSchema";
			this.tsCloneSchema.Width = 24;
			this.tsCloneSchema.Click += new System.EventHandler(this.tsCloneSchema_Click);
			this.tsDeleteSchema.Dock = DockStyle.Right;
			this.tsDeleteSchema.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
			this.tsDeleteSchema.Name = "tsDeleteSchema";
			this.tsDeleteSchema.Width = 24;
			this.tsDeleteSchema.Click += new System.EventHandler(this.tsDeleteSchema_Click);
			this.panelSchemaMain.Controls.Add(this.cbSchemata);
			this.panelSchemaMain.Controls.Add(this.tsCloneSchema);
			this.panelSchemaMain.Controls.Add(this.tsDeleteSchema);
			this.panelSchemaMain.Dock = DockStyle.Top;
			this.panelSchemaMain.Height = 24;
			this.panelSchemaMain.Name = "panelSchemaMain";
			this.avSchemaPanel.Dock = DockStyle.Top;
			this.avSchemaPanel.Height = 22;
			this.avSchemaPanel.Name = "avSchemaPanel";
			this.avSchemaPanel.Text = "Schéma";
			this.avSchemaPanel.Visible = false;
			this.panel21.Controls.Add(this.panelSchemaMain);
			this.panel21.Controls.Add(this.tpScheme);
			this.panel21.Controls.Add(this.cbTemplateSets);
			this.panel21.Controls.Add(this.tpTemplatesSet);
			this.panel21.Controls.Add(this.avSchemaPanel);
			this.panel21.Dock = DockStyle.Fill;
			this.panel21.Name = "panel21";
			this.avGradientPanel7.Controls.Add(this.panel21);
			this.avGradientPanel7.Controls.Add(this.panel17);
			this.avGradientPanel7.Controls.Add(this.avLayout);
			this.avGradientPanel7.Dock = DockStyle.Fill;
			this.avGradientPanel7.Name = "avGradientPanel7";
			this.pnlLayoutMain.Controls.Add(this.avGradientPanel7);
			this.pnlLayoutMain.Dock = DockStyle.Top;
			this.pnlLayoutMain.Height = 167;
			this.pnlLayoutMain.Name = "pnlLayoutMain";
			this.pnlLayoutMain.Padding = new Padding(3);
			//
			// tabPage1: vlastnosti profilu
			//
			this.leDefaultPriceList.Dock = DockStyle.Top;
			this.leDefaultPriceList.Name = "leDefaultPriceList";
			this.leDefaultPriceList.ReadOnly = true;
			this.leDefaultCategory.Dock = DockStyle.Top;
			this.leDefaultCategory.Name = "leDefaultCategory";
			this.leDefaultCategory.ReadOnly = true;
			this.btnProfLanguages.Dock = DockStyle.Top;
			this.btnProfLanguages.Name = "btnProfLanguages";
			this.btnProfLanguages.Visible = false;
			this.tabPage1.Controls.Add(this.btnProfLanguages);
			this.tabPage1.Controls.Add(this.leDefaultCategory);
			this.tabPage1.Controls.Add(this.leDefaultPriceList);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(737, 455);
			this.tabPage1.Padding = new Padding(6);
			this.tabPage1.Text = "Profil";
			//
			// tpColors: CSS editor
			//
			this.tpTemplateStruct.Dock = DockStyle.Top;
			this.tpTemplateStruct.Height = 20;
			this.tpTemplateStruct.Name = "tpTemplateStruct";
			this.tpTemplateStruct.Text = " Struktura";
			this.cbSelCss.Dock = DockStyle.Fill;
			this.cbSelCss.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSelCss.Items.AddRange(new object[] { "Vše", "Základní" });
			this.cbSelCss.Name = "cbSelCss";
			this.cbSelCss.Enter += new System.EventHandler(this.cbSelCss_Enter);
			this.btnSelectParent.BackgroundImage = Quaretix.InShop.Designer.Modules.Properties.Resources.folder_up_24x24;
			this.btnSelectParent.BackgroundImageLayout = ImageLayout.Center;
			this.btnSelectParent.Dock = DockStyle.Right;
			this.btnSelectParent.Name = "btnSelectParent";
			this.btnSelectParent.Width = 28;
			this.btnSelectParent.Click += new System.EventHandler(this.btnSelectParent_Click);
			this.btnSelectParent.EnabledChanged += new System.EventHandler(this.btnSelectParent_EnabledChanged);
			this.pnlCssTreeTop.Controls.Add(this.cbSelCss);
			this.pnlCssTreeTop.Controls.Add(this.btnSelectParent);
			this.pnlCssTreeTop.Dock = DockStyle.Top;
			this.pnlCssTreeTop.Height = 28;
			this.pnlCssTreeTop.Name = "pnlCssTreeTop";
			this.tvLevels.Dock = DockStyle.Fill;
			this.tvLevels.HideSelection = false;
			this.tvLevels.ImageList = this.ilImages2;
			this.tvLevels.Name = "tvLevels";
			this.tvLevels.AfterSelect += new TreeViewEventHandler(this.tvLevels_AfterSelect);
			this.tvLevels.KeyPress += new KeyPressEventHandler(this.tvLevels_KeyPress);
			this.tvLevels.KeyDown += new KeyEventHandler(this.tvLevels_KeyDown);
			this.tvLevels.Enter += new System.EventHandler(this.tvLevels_Enter);
			this.avThickPanel1.Dock = DockStyle.Bottom;
			this.avThickPanel1.Height = 22;
			this.avThickPanel1.Name = "avThickPanel1";
			this.cssSplitContainer.Dock = DockStyle.Fill;
			this.cssSplitContainer.Name = "cssSplitContainer";
			this.cssSplitContainer.Panel1.Controls.Add(this.tvLevels);
			this.cssSplitContainer.Panel1.Controls.Add(this.pnlCssTreeTop);
			this.cssSplitContainer.Panel1.Controls.Add(this.tpTemplateStruct);
			this.cssSplitContainer.Panel1.Controls.Add(this.avThickPanel1);
			this.cssSplitContainer.Panel2.Controls.Add(this.pnlCssRight);
			this.cssSplitContainer.Panel2.Controls.Add(this.tpCssSettingsTitle);
			this.cssSplitContainer.SplitterDistance = 220;
			this.cssSplitContainer.SplitterMoved += new SplitterEventHandler(this.cssSplitContainer_SplitterMoved);
			this.tpCssSettingsTitle.Dock = DockStyle.Top;
			this.tpCssSettingsTitle.Height = 20;
			this.tpCssSettingsTitle.Name = "tpCssSettingsTitle";
			this.tpCssSettingsTitle.Text = " Styly CSS";
			//
			// nastaveni elementu
			//
			this.lblElementSettingsName.Dock = DockStyle.Fill;
			this.lblElementSettingsName.Name = "lblElementSettingsName";
			this.lblElementSettingsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.pictureBox2.Dock = DockStyle.Left;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
			this.pictureBox2.Width = 24;
			this.pnlElementSettingsName.Controls.Add(this.lblElementSettingsName);
			this.pnlElementSettingsName.Controls.Add(this.pictureBox2);
			this.pnlElementSettingsName.Dock = DockStyle.Top;
			this.pnlElementSettingsName.Height = 28;
			this.pnlElementSettingsName.Name = "pnlElementSettingsName";
			this.tpElementSettings.Dock = DockStyle.Top;
			this.tpElementSettings.Height = 20;
			this.tpElementSettings.Name = "tpElementSettings";
			this.tpElementSettings.Text = " Nastavení elementů";
			this.lvElements.Dock = DockStyle.Fill;
			this.lvElements.LargeImageList = this.ilImages2;
			this.lvElements.SmallImageList = this.ilImages2;
			this.lvElements.MultiSelect = false;
			this.lvElements.Name = "lvElements";
			this.lvElements.ShowItemToolTips = true;
			this.lvElements.View = View.List;
			this.lvElements.Visible = false;
			this.lvElements.Click += new System.EventHandler(this.lvElements_Click);
			this.lvElements.KeyDown += new KeyEventHandler(this.lvElements_KeyDown);
			this.pnlElementSettingsClientArea.AutoScroll = true;
			this.pnlElementSettingsClientArea.Dock = DockStyle.Fill;
			this.pnlElementSettingsClientArea.Name = "pnlElementSettingsClientArea";
			this.warningPanel.Dock = DockStyle.Top;
			this.warningPanel.Name = "warningPanel";
			this.warningPanel.OnActionButtonClick += new System.EventHandler<WarningButtonEventArgs>(this.warningPanel_OnActionButtonClick);
			this.warningPanel.OnLinkClick += new LinkClickedEventHandler(this.warningPanel_OnLinkClick);
			this.btnSetDefaultCss.Dock = DockStyle.Bottom;
			this.btnSetDefaultCss.Name = "btnSetDefaultCss";
			this.btnSetDefaultCss.Height = 26;
			this.btnSetDefaultCss.Click += new System.EventHandler(this.btnSetDefaultCss_Click);
			this.pnlElementSettings.Controls.Add(this.pnlElementSettingsClientArea);
			this.pnlElementSettings.Controls.Add(this.lvElements);
			this.pnlElementSettings.Controls.Add(this.warningPanel);
			this.pnlElementSettings.Controls.Add(this.btnSetDefaultCss);
			this.pnlElementSettings.Dock = DockStyle.Fill;
			this.pnlElementSettings.Name = "pnlElementSettings";
			this.pnlElementSettings.Paint += new PaintEventHandler(this.pnlElementSettings_Paint);
			this.avGradientPanel6.Controls.Add(this.pnlElementSettings);
			this.avGradientPanel6.Controls.Add(this.pnlElementSettingsName);
			this.avGradientPanel6.Controls.Add(this.tpElementSettings);
			this.avGradientPanel6.Dock = DockStyle.Fill;
			this.avGradientPanel6.Name = "avGradientPanel6";
			this.avGradientPanel6.Resize += new System.EventHandler(this.avGradientPanel2_Resize);
			//
			// nahled
			//
			this.btnPreviewRight.Dock = DockStyle.Right;
			this.btnPreviewRight.Name = "btnPreviewRight";
			this.btnPreviewRight.Text = ">";
			this.btnPreviewRight.Width = 22;
			this.btnPreviewRight.Click += new System.EventHandler(this.btnPreviewRight_Click);
			this.btnPreviewBottom.Dock = DockStyle.Right;
			this.btnPreviewBottom.Name = "btnPreviewBottom";
			this.btnPreviewBottom.Text = "v";
			this.btnPreviewBottom.Width = 22;
			this.btnPreviewBottom.Click += new System.EventHandler(this.btnPreviewBottom_Click);
			this.tpPreview.Controls.Add(this.btnPreviewRight);
			this.tpPreview.Controls.Add(this.btnPreviewBottom);
			this.tpPreview.Dock = DockStyle.Top;
			this.tpPreview.Height = 22;
			this.tpPreview.Name = "tpPreview";
			this.tpPreview.Text = " Náhled";
			this.wbPreviewBrowser.Dock = DockStyle.Fill;
			this.wbPreviewBrowser.Name = "wbPreviewBrowser";
			this.pnlPreview.Controls.Add(this.wbPreviewBrowser);
			this.pnlPreview.Controls.Add(this.tpPreview);
			this.pnlPreview.Dock = DockStyle.Bottom;
			this.pnlPreview.Height = 120;
			this.pnlPreview.Name = "pnlPreview";
			this.splPreview.Dock = DockStyle.Bottom;
			this.splPreview.Name = "splPreview";
			this.splPreview.SplitterMoved += new SplitterEventHandler(this.splPreview_SplitterMoved);
			this.pnlCssRight.Controls.Add(this.avGradientPanel6);
			this.pnlCssRight.Controls.Add(this.splPreview);
			this.pnlCssRight.Controls.Add(this.pnlPreview);
			this.pnlCssRight.Dock = DockStyle.Fill;
			this.pnlCssRight.Name = "pnlCssRight";
			this.tpColors.Controls.Add(this.cssSplitContainer);
			this.tpColors.Name = "tpColors";
			this.tpColors.Size = new System.Drawing.Size(737, 455);
			this.tpColors.Padding = new Padding(3);
			this.tpColors.Text = "Barvy";
			//
			// tpImages
			//
			this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Items.AddRange(new ToolStripItem[] { this.tsShowPictsLabel, this.btnMerchantImgs, this.btnNavigateImgs, this.btnMarksImgs,
				this.btnOtherImgs, this.btnSliderImgs, this.btnCustomImgs, this.btnAllImgs, this.tsSelCssLabel, this.tsSelCssCombo });
			this.tsShowPictsLabel.Name = "tsShowPictsLabel";
			ToolStripButton[] groupButtons = new ToolStripButton[] { this.btnMerchantImgs, this.btnNavigateImgs, this.btnMarksImgs, this.btnOtherImgs, this.btnSliderImgs, this.btnCustomImgs, this.btnAllImgs };
			string[] groupNames = new string[] { "btnMerchantImgs", "btnNavigateImgs", "btnMarksImgs", "btnOtherImgs", "btnSliderImgs", "btnCustomImgs", "btnAllImgs" };
			for (int i = 0; i < groupButtons.Length; i++)
			{
				groupButtons[i].Name = groupNames[i];
				groupButtons[i].DisplayStyle = ToolStripItemDisplayStyle.Text;
				groupButtons[i].Click += new System.EventHandler(this.btnMerchantImgs_Click);
				groupButtons[i].CheckedChanged += new System.EventHandler(this.btnMerchantImgs_CheckedChanged);
				groupButtons[i].Paint += new PaintEventHandler(this.btnMerchantImgs_Paint);
			}
			this.tsSelCssLabel.Name = "tsSelCssLabel";
			this.tsSelCssLabel.Visible = false;
			this.tsSelCssCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.tsSelCssCombo.Name = "tsSelCssCombo";
			this.tsSelCssCombo.Visible = false;
			this.lbImages.Dock = DockStyle.Fill;
			this.lbImages.DrawMode = DrawMode.OwnerDrawFixed;
			this.lbImages.Name = "lbImages";
			this.lbImages.Size = new System.Drawing.Size(400, 460);
			this.lbImages.DrawItem += new DrawItemEventHandler(this.lbImages_DrawItem);
			this.lbImages.SelectedIndexChanged += new System.EventHandler(this.lbImages_SelectedIndexChanged);
			this.lbImages.DoubleClick += new System.EventHandler(this.lbImages_DoubleClick);
			this.spImageSplitter.Dock = DockStyle.Right;
			this.spImageSplitter.Name = "spImageSplitter";
			this.spImageSplitter.Paint += new PaintEventHandler(this.spImageSplitter_Paint);
			this.spImageSplitter.SplitterMoved += new SplitterEventHandler(this.splitter2_SplitterMoved);
			this.tpImageName.Dock = DockStyle.Top;
			this.tpImageName.Height = 20;
			this.tpImageName.Name = "tpImageName";
			this.toolStripImage.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStripImage.Dock = DockStyle.Top;
			this.toolStripImage.Name = "toolStripImage";
			this.toolStripImage.Items.AddRange(new ToolStripItem[] { this.btnChangeImage, this.btnRemoveImage, this.lblImageWidth, this.tbImageWidth,
				this.lblImageHeight, this.tbImageHeight, this.btnSetDefaultSize });
			this.btnChangeImage.Name = "btnChangeImage";
			this.btnChangeImage.Click += new System.EventHandler(this.btnChangeImage_Click);
			this.btnRemoveImage.Name = "btnRemoveImage";
			this.btnRemoveImage.Click += new System.EventHandler(this.btnRemoveImage_Click);
			this.lblImageWidth.Name = "lblImageWidth";
			this.tbImageWidth.Name = "tbImageWidth";
			this.tbImageWidth.Width = 60;
			this.tbImageWidth.Enter += new System.EventHandler(this.tbImageWidth_Enter);
			this.tbImageWidth.Leave += new System.EventHandler(this.tbImageWidth_Leave);
			this.lblImageHeight.Name = "lblImageHeight";
			this.tbImageHeight.Name = "tbImageHeight";
			this.tbImageHeight.Width = 60;
			this.tbImageHeight.Enter += new System.EventHandler(this.tbImageHeight_Enter);
			this.tbImageHeight.Leave += new System.EventHandler(this.tbImageHeight_Leave);
			this.btnSetDefaultSize.Name = "btnSetDefaultSize";
			this.btnSetDefaultSize.Click += new System.EventHandler(this.btnSetDefaultSize_Click);
			this.pbImage.Location = new System.Drawing.Point(10, 10);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(THUMBNAIL_WIDTH, THUMBNAIL_HEIGHT);
			this.pbImage.SizeMode = PictureBoxSizeMode.Zoom;
			this.pnlImageContainer.AutoScroll = true;
			this.pnlImageContainer.Controls.Add(this.pbImage);
			this.pnlImageContainer.Dock = DockStyle.Fill;
			this.pnlImageContainer.Name = "pnlImageContainer";
			this.pnlImageContainer.Paint += new PaintEventHandler(this.pnlImageContainer_Paint);
			this.lblImageWarning.Dock = DockStyle.Fill;
			this.lblImageWarning.BackColor = System.Drawing.Color.Transparent;
			this.lblImageWarning.Name = "lblImageWarning";
			this.pnlImageWarning.Controls.Add(this.lblImageWarning);
			this.pnlImageWarning.Dock = DockStyle.Top;
			this.pnlImageWarning.Height = 36;
			this.pnlImageWarning.Name = "pnlImageWarning";
			this.pnlImageWarning.Visible = false;
			this.pnlImageWarning.Paint += new PaintEventHandler(this.pnlImageWarning_Paint);
			this.spHorizontalSplitter.Dock = DockStyle.Bottom;
			this.spHorizontalSplitter.Name = "spHorizontalSplitter";
			this.leImageName.Dock = DockStyle.Bottom;
			this.leImageName.Name = "leImageName";
			this.leImageName.ReadOnly = true;
			this.leImageType.Dock = DockStyle.Bottom;
			this.leImageType.Name = "leImageType";
			this.leImageType.ReadOnly = true;
			this.leImageSize.Dock = DockStyle.Bottom;
			this.leImageSize.Name = "leImageSize";
			this.leImageSize.ReadOnly = true;
			this.leImagePath.Dock = DockStyle.Bottom;
			this.leImagePath.Name = "leImagePath";
			this.leImagePath.ReadOnly = true;
			this.pnlImage.Controls.Add(this.pnlImageContainer);
			this.pnlImage.Controls.Add(this.pnlImageWarning);
			this.pnlImage.Controls.Add(this.toolStripImage);
			this.pnlImage.Controls.Add(this.tpImageName);
			this.pnlImage.Controls.Add(this.spHorizontalSplitter);
			this.pnlImage.Controls.Add(this.leImageName);
			this.pnlImage.Controls.Add(this.leImageType);
			this.pnlImage.Controls.Add(this.leImageSize);
			this.pnlImage.Controls.Add(this.leImagePath);
			this.pnlImage.Dock = DockStyle.Right;
			this.pnlImage.Name = "pnlImage";
			this.pnlImage.Width = 320;
			this.tpImages.Controls.Add(this.lbImages);
			this.tpImages.Controls.Add(this.spImageSplitter);
			this.tpImages.Controls.Add(this.pnlImage);
			this.tpImages.Controls.Add(this.toolStrip3);
			this.tpImages.Name = "tpImages";
			this.tpImages.Size = new System.Drawing.Size(737, 455);
			this.tpImages.Text = "Obrázky";
			//
			// tpSkinUsageCondition
			//
			this.tpSkinUsageCondition.Name = "tpSkinUsageCondition";
			this.tpSkinUsageCondition.Size = new System.Drawing.Size(737, 455);
			this.tpSkinUsageCondition.Text = "Podmínky použití";
			//
			// tcMain
			//
			this.tcMain.Controls.Add(this.tpColors);
			this.tcMain.Controls.Add(this.tpImages);
			this.tcMain.Controls.Add(this.tpSkinUsageCondition);
			this.tcMain.Controls.Add(this.tabPage1);
			this.tcMain.Dock = DockStyle.Fill;
			this.tcMain.Name = "tcMain";
			this.tcMain.Size = new System.Drawing.Size(745, 481);
			//
			// pnlRightMain
			//
			this.pnlRightMain.Controls.Add(this.tcMain);
			this.pnlRightMain.Controls.Add(this.pnlLayoutMain);
			this.pnlRightMain.Dock = DockStyle.Fill;
			this.pnlRightMain.Location = new System.Drawing.Point(243, 40);
			this.pnlRightMain.Name = "pnlRightMain";
			this.pnlRightMain.Size = new System.Drawing.Size(757, 660);
			this.pnlRightMain.Padding = new Padding(6);
			this.pnlRightMain.Resize += new System.EventHandler(this.pnlRightMain_Resize);
			//
			// timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// ModuleControl
			//
			this.Controls.Add(this.pnlRightMain);
			this.Controls.Add(this.splLeft);
			this.Controls.Add(this.avGradientPanel1);
			this.Controls.Add(this.infoPanel1);
			this.Name = "ModuleControl";
			this.Size = new System.Drawing.Size(1000, 700);
			this.ResumeLayout(false);
		}

		#endregion

		private InfoPanel infoPanel1;
		private AVGradientPanel avGradientPanel1;
		private TabControl tcLeft;
		private TabPage tpStructure;
		private ListBox lbSkins;
		private ToolStrip toolStrip2;
		private ToolStripButton tsbSetDefaultSkin;
		private ToolStripButton tsCloneSkin;
		private ToolStripButton tsDeleteSkin;
		private AVGradientPanel tpSlimSkins;
		private Panel pnlProfiles;
		private ComboBox cbProfiles;
		private AVGradientPanel tpSlimStructure;
		private ToolStrip toolStrip1;
		private ToolStripButton btnSave;
		private ToolStripButton btnImportCss;
		private ToolStripButton btnExportCss;
		private Splitter splLeft;
		private Panel pnlRightMain;
		private TabControl tcMain;
		private TabPage tabPage1;
		private AVLabeledEdit leDefaultCategory;
		private AVLabeledEdit leDefaultPriceList;
		private Button btnProfLanguages;
		private TabPage tpColors;
		private SplitContainer cssSplitContainer;
		private TreeView tvLevels;
		private Panel pnlCssTreeTop;
		private Button btnSelectParent;
		private ComboBox cbSelCss;
		private AVGradientPanel tpTemplateStruct;
		private AVThickPanel avThickPanel1;
		private AVGradientPanel tpCssSettingsTitle;
		private Panel pnlCssRight;
		private AVGradientPanel avGradientPanel6;
		private Panel pnlElementSettingsClientArea;
		private ListView lvElements;
		private Panel pnlElementSettings;
		private WarningPanel warningPanel;
		private Button btnSetDefaultCss;
		private Panel pnlElementSettingsName;
		private Label lblElementSettingsName;
		private PictureBox pictureBox2;
		private AVGradientPanel tpElementSettings;
		private Splitter splPreview;
		private Panel pnlPreview;
		private WebBrowser wbPreviewBrowser;
		private AVGradientPanel tpPreview;
		private Button btnPreviewRight;
		private Button btnPreviewBottom;
		private TabPage tpImages;
		private ListBox lbImages;
		private Splitter spImageSplitter;
		private Panel pnlImage;
		private Panel pnlImageContainer;
		private PictureBox pbImage;
		private Panel pnlImageWarning;
		private Label lblImageWarning;
		private Splitter spHorizontalSplitter;
		private AVLabeledEdit leImagePath;
		private AVLabeledEdit leImageSize;
		private AVLabeledEdit leImageType;
		private AVLabeledEdit leImageName;
		private ToolStrip toolStripImage;
		private ToolStripButton btnChangeImage;
		private ToolStripButton btnRemoveImage;
		private ToolStripLabel lblImageWidth;
		private ToolStripTextBox tbImageWidth;
		private ToolStripLabel lblImageHeight;
		private ToolStripTextBox tbImageHeight;
		private ToolStripButton btnSetDefaultSize;
		private AVGradientPanel tpImageName;
		private ToolStrip toolStrip3;
		private ToolStripLabel tsShowPictsLabel;
		private ToolStripButton btnMerchantImgs;
		private ToolStripButton btnNavigateImgs;
		private ToolStripButton btnMarksImgs;
		private ToolStripButton btnOtherImgs;
		private ToolStripButton btnSliderImgs;
		private ToolStripButton btnCustomImgs;
		private ToolStripButton btnAllImgs;
		private ToolStripLabel tsSelCssLabel;
		private ToolStripComboBox tsSelCssCombo;
		private TabPage tpSkinUsageCondition;
		private Panel pnlLayoutMain;
		private AVGradientPanel avGradientPanel7;
		private Panel panel21;
		private Panel panelSchemaMain;
		private Button tsDeleteSchema;
		private Button tsCloneSchema;
		private ImageComboBox cbSchemata;
		private AVGradientPanel tpScheme;
		private ImageComboBox cbTemplateSets;
		private AVGradientPanel tpTemplatesSet;
		private AVGradientPanel avSchemaPanel;
		private Panel panel17;
		private Panel panel16;
		private Button btnPosLayout;
		private ComboBox cbPosLayout;
		private PKHoverButton btnCompressLayout;
		private UnderlineLabel ulLayout;
		private AVGradientPanel avLayout;
		private ImageList ilImages;
		private ImageList ilImages2;
		private ImageList ilLayouts;
		private ToolTip toolTip1;
		private Timer timer1;
	}
}
