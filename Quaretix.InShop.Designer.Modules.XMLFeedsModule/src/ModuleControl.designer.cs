namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
    partial class ModuleControl
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tcXMLFeeds = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.pnGeneral = new System.Windows.Forms.Panel();
            this.gbSelectToPresnt = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblSelectToPresent = new System.Windows.Forms.Label();
            this.chbNullPrice = new System.Windows.Forms.CheckBox();
            this.chbPreparing = new System.Windows.Forms.CheckBox();
            this.chbSaleForbidden = new System.Windows.Forms.CheckBox();
            this.chbHidden = new System.Windows.Forms.CheckBox();
            this.gpSelectToPresentTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpSelectToPresnt = new System.Windows.Forms.PictureBox();
            this.gbName = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.gpNameTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpName = new System.Windows.Forms.PictureBox();
            this.lblName = new System.Windows.Forms.Label();
            this.cbName2userTextNum = new System.Windows.Forms.ComboBox();
            this.rbName2Caption = new System.Windows.Forms.RadioButton();
            this.rbName2UserText = new System.Windows.Forms.RadioButton();
            this.rbName2Name = new System.Windows.Forms.RadioButton();
            this.gbCategorySettings = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.gpCategorySettingsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpCategory = new System.Windows.Forms.PictureBox();
            this.lblUseAsCategoryName = new System.Windows.Forms.Label();
            this.cbCategory2userTextNum = new System.Windows.Forms.ComboBox();
            this.comboIncludeCategorization = new System.Windows.Forms.ComboBox();
            this.rbCategory2UserText = new System.Windows.Forms.RadioButton();
            this.chbIncludeCategorization = new System.Windows.Forms.CheckBox();
            this.rbCategory2MetaTitle = new System.Windows.Forms.RadioButton();
            this.comboIncludeDepartment = new System.Windows.Forms.ComboBox();
            this.rbCategory2Name = new System.Windows.Forms.RadioButton();
            this.chbIncludeDepartment = new System.Windows.Forms.CheckBox();
            this.lblIncludeInPath = new System.Windows.Forms.Label();
            this.chbIncludeRootCategory = new System.Windows.Forms.CheckBox();
            this.gbDescription = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.gpDescriptionTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpDescription = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chbDescriptionTrim512 = new System.Windows.Forms.CheckBox();
            this.cbDescription2userTextNum = new System.Windows.Forms.ComboBox();
            this.rbDescription2UserText = new System.Windows.Forms.RadioButton();
            this.rbDescription2MetaDesc = new System.Windows.Forms.RadioButton();
            this.rbDescription2EnhancedDesc = new System.Windows.Forms.RadioButton();
            this.rbDescription2Description = new System.Windows.Forms.RadioButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tbZBOZICZ = new System.Windows.Forms.TabPage();
            this.pnZboziCZ = new System.Windows.Forms.Panel();
            this.hlpSeznamCzParamsGenerate = new System.Windows.Forms.PictureBox();
            this.chbSeznamCzParamsGenerate = new System.Windows.Forms.CheckBox();
            this.gbSeznamCzShowFirmy = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lbSeznamCzShowFirmy = new System.Windows.Forms.Label();
            this.gpSeznamCzShowFirmyTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpSeznamCzShowFirmy = new System.Windows.Forms.PictureBox();
            this.chbSeznamCzShowFirmySign3 = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmySign2 = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmyNew = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmyOnStore = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmySale = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmyPreparing = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmyTip = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmyAction = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzShowFirmySign1 = new System.Windows.Forms.CheckBox();
            this.gbSeznamCzPayClick = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.rbSeznamCzPayClickByFlag = new System.Windows.Forms.RadioButton();
            this.rbSeznamCzPayClickAll = new System.Windows.Forms.RadioButton();
            this.pnFlagsForSeznamCzPayClick = new System.Windows.Forms.Panel();
            this.chbSeznamCzPayClickSign1 = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickAction = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickSign3 = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickTip = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickSign2 = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickPreparing = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickSale = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickNew = new System.Windows.Forms.CheckBox();
            this.chbSeznamCzPayClickOnStore = new System.Windows.Forms.CheckBox();
            this.gpSeznamCzPayClickTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpSeznamCzPayClick = new System.Windows.Forms.PictureBox();
            this.hlpSeznamCzPayClickValue = new System.Windows.Forms.PictureBox();
            this.cbSeznamCzMaxPayValue = new System.Windows.Forms.ComboBox();
            this.lbSeznamCzMaxPayValue = new System.Windows.Forms.Label();
            this.infoPanel2 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tbHEUREKA = new System.Windows.Forms.TabPage();
            this.cbHeurekaCzVideoURL = new System.Windows.Forms.ComboBox();
            this.chbHeurekaCzParamsGenerate = new System.Windows.Forms.CheckBox();
            this.lbMaxClickValue = new System.Windows.Forms.Label();
            this.lbVideoURL = new System.Windows.Forms.Label();
            this.cbHeurekaCzMaxPayValue = new System.Windows.Forms.ComboBox();
            this.hlpHeurekaCzVideoURL = new System.Windows.Forms.PictureBox();
            this.hlpHeurekaCzPayClickValue = new System.Windows.Forms.PictureBox();
            this.hlpHeurekaCzParamsGenerate = new System.Windows.Forms.PictureBox();
            this.infoPanel3 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tbGOOGLE = new System.Windows.Forms.TabPage();
            this.infoPanel4 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpAdwordsEnabled = new System.Windows.Forms.PictureBox();
            this.hlpAdwordsLabels = new System.Windows.Forms.PictureBox();
            this.cbAddWordsLabels = new System.Windows.Forms.ComboBox();
            this.lAdwordsLabels = new System.Windows.Forms.Label();
            this.rbAdwordsFlags = new System.Windows.Forms.RadioButton();
            this.rbAdwordsAll = new System.Windows.Forms.RadioButton();
            this.pnAdwordsEnabledPanel = new System.Windows.Forms.Panel();
            this.chbAdwordsEnabledSign1 = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledAction = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledSign3 = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledTip = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledSign2 = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledPreparing = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledSale = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledNew = new System.Windows.Forms.CheckBox();
            this.chbAdwordsEnabledOnStore = new System.Windows.Forms.CheckBox();
            this.gpGoogleAdwordsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpGoogleAdwords = new System.Windows.Forms.PictureBox();
            this.hlpAdwordsGroup = new System.Windows.Forms.PictureBox();
            this.cbAdwordsGrouping = new System.Windows.Forms.ComboBox();
            this.lAdwordsGrouping = new System.Windows.Forms.Label();
            this.pnTopSeparator = new System.Windows.Forms.Panel();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tcXMLFeeds.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.pnGeneral.SuspendLayout();
            this.gbSelectToPresnt.SuspendLayout();
            this.gpSelectToPresentTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSelectToPresnt)).BeginInit();
            this.gbName.SuspendLayout();
            this.gpNameTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).BeginInit();
            this.gbCategorySettings.SuspendLayout();
            this.gpCategorySettingsTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCategory)).BeginInit();
            this.gbDescription.SuspendLayout();
            this.gpDescriptionTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpDescription)).BeginInit();
            this.tbZBOZICZ.SuspendLayout();
            this.pnZboziCZ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzParamsGenerate)).BeginInit();
            this.gbSeznamCzShowFirmy.SuspendLayout();
            this.gpSeznamCzShowFirmyTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzShowFirmy)).BeginInit();
            this.gbSeznamCzPayClick.SuspendLayout();
            this.pnFlagsForSeznamCzPayClick.SuspendLayout();
            this.gpSeznamCzPayClickTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzPayClick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzPayClickValue)).BeginInit();
            this.tbHEUREKA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzVideoURL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzPayClickValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzParamsGenerate)).BeginInit();
            this.tbGOOGLE.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsLabels)).BeginInit();
            this.pnAdwordsEnabledPanel.SuspendLayout();
            this.gpGoogleAdwordsTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpGoogleAdwords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsGroup)).BeginInit();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlDescription);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.tpMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(905, 584);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.tcXMLFeeds);
            this.panel2.Controls.Add(this.pnTopSeparator);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 95);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(903, 488);
            this.panel2.TabIndex = 0;
            // 
            // tcXMLFeeds
            // 
            this.tcXMLFeeds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tcXMLFeeds.Controls.Add(this.tpGeneral);
            this.tcXMLFeeds.Controls.Add(this.tbZBOZICZ);
            this.tcXMLFeeds.Controls.Add(this.tbHEUREKA);
            this.tcXMLFeeds.Controls.Add(this.tbGOOGLE);
            this.tcXMLFeeds.Cursor = System.Windows.Forms.Cursors.Default;
            this.tcXMLFeeds.Location = new System.Drawing.Point(12, 21);
            this.tcXMLFeeds.Name = "tcXMLFeeds";
            this.tcXMLFeeds.SelectedIndex = 0;
            this.tcXMLFeeds.Size = new System.Drawing.Size(876, 454);
            this.tcXMLFeeds.TabIndex = 5;
            this.tcXMLFeeds.SelectedIndexChanged += new System.EventHandler(this.tcXMLFeeds_SelectedIndexChanged);
            this.tcXMLFeeds.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // tpGeneral
            // 
            this.tpGeneral.AutoScroll = true;
            this.tpGeneral.Controls.Add(this.pnGeneral);
            this.tpGeneral.Controls.Add(this.splitter1);
            this.tpGeneral.Controls.Add(this.infoPanel1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(868, 428);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "Obecné nastavení";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // pnGeneral
            // 
            this.pnGeneral.AutoScroll = true;
            this.pnGeneral.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnGeneral.Controls.Add(this.gbSelectToPresnt);
            this.pnGeneral.Controls.Add(this.gbName);
            this.pnGeneral.Controls.Add(this.gbCategorySettings);
            this.pnGeneral.Controls.Add(this.gbDescription);
            this.pnGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnGeneral.Location = new System.Drawing.Point(3, 3);
            this.pnGeneral.Name = "pnGeneral";
            this.pnGeneral.Size = new System.Drawing.Size(632, 422);
            this.pnGeneral.TabIndex = 14;
            // 
            // gbSelectToPresnt
            // 
            this.gbSelectToPresnt.BackgroundImageEnabled = false;
            this.gbSelectToPresnt.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbSelectToPresnt.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbSelectToPresnt.Controls.Add(this.lblSelectToPresent);
            this.gbSelectToPresnt.Controls.Add(this.chbNullPrice);
            this.gbSelectToPresnt.Controls.Add(this.chbPreparing);
            this.gbSelectToPresnt.Controls.Add(this.chbSaleForbidden);
            this.gbSelectToPresnt.Controls.Add(this.chbHidden);
            this.gbSelectToPresnt.Controls.Add(this.gpSelectToPresentTitle);
            this.gbSelectToPresnt.DoubleBufferedEnabled = true;
            this.gbSelectToPresnt.DrawBottomLine = true;
            this.gbSelectToPresnt.DrawGradient = false;
            this.gbSelectToPresnt.DrawLeftLine = true;
            this.gbSelectToPresnt.DrawRightLine = true;
            this.gbSelectToPresnt.DrawTopLine = false;
            this.gbSelectToPresnt.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbSelectToPresnt.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbSelectToPresnt.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbSelectToPresnt.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbSelectToPresnt.GradientAngle = 90F;
            this.gbSelectToPresnt.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbSelectToPresnt.Image = null;
            this.gbSelectToPresnt.ImageXPos = 4;
            this.gbSelectToPresnt.ImageYPos = 3;
            this.gbSelectToPresnt.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbSelectToPresnt.Location = new System.Drawing.Point(18, 27);
            this.gbSelectToPresnt.Margin = new System.Windows.Forms.Padding(0);
            this.gbSelectToPresnt.Name = "gbSelectToPresnt";
            this.gbSelectToPresnt.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbSelectToPresnt.Size = new System.Drawing.Size(582, 97);
            this.gbSelectToPresnt.TabIndex = 5;
            this.gbSelectToPresnt.Text = " ";
            this.gbSelectToPresnt.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbSelectToPresnt.ThemesEnabled = false;
            this.gbSelectToPresnt.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSelectToPresent
            // 
            this.lblSelectToPresent.AutoSize = true;
            this.lblSelectToPresent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectToPresent.Location = new System.Drawing.Point(15, 29);
            this.lblSelectToPresent.Name = "lblSelectToPresent";
            this.lblSelectToPresent.Size = new System.Drawing.Size(208, 13);
            this.lblSelectToPresent.TabIndex = 14;
            this.lblSelectToPresent.Text = "Do XML feedu zahrnovat také zboží:";
            // 
            // chbNullPrice
            // 
            this.chbNullPrice.AutoSize = true;
            this.chbNullPrice.Location = new System.Drawing.Point(321, 72);
            this.chbNullPrice.Name = "chbNullPrice";
            this.chbNullPrice.Size = new System.Drawing.Size(104, 17);
            this.chbNullPrice.TabIndex = 4;
            this.chbNullPrice.Tag = "v";
            this.chbNullPrice.Text = "s nulovou cenou";
            this.chbNullPrice.UseVisualStyleBackColor = true;
            this.chbNullPrice.CheckedChanged += new System.EventHandler(this.chbNullPrice_CheckedChanged);
            // 
            // chbPreparing
            // 
            this.chbPreparing.AutoSize = true;
            this.chbPreparing.Location = new System.Drawing.Point(321, 51);
            this.chbPreparing.Name = "chbPreparing";
            this.chbPreparing.Size = new System.Drawing.Size(148, 17);
            this.chbPreparing.TabIndex = 3;
            this.chbPreparing.Text = "s příznakem Připravujeme";
            this.chbPreparing.UseVisualStyleBackColor = true;
            this.chbPreparing.CheckedChanged += new System.EventHandler(this.chbPreparing_CheckedChanged);
            // 
            // chbSaleForbidden
            // 
            this.chbSaleForbidden.AutoSize = true;
            this.chbSaleForbidden.Location = new System.Drawing.Point(18, 72);
            this.chbSaleForbidden.Name = "chbSaleForbidden";
            this.chbSaleForbidden.Size = new System.Drawing.Size(158, 17);
            this.chbSaleForbidden.TabIndex = 2;
            this.chbSaleForbidden.Text = "s příznakem Prodej zakazan";
            this.chbSaleForbidden.UseVisualStyleBackColor = true;
            this.chbSaleForbidden.CheckedChanged += new System.EventHandler(this.chbSaleForbinden_CheckedChanged);
            // 
            // chbHidden
            // 
            this.chbHidden.AutoSize = true;
            this.chbHidden.Location = new System.Drawing.Point(18, 51);
            this.chbHidden.Name = "chbHidden";
            this.chbHidden.Size = new System.Drawing.Size(116, 17);
            this.chbHidden.TabIndex = 1;
            this.chbHidden.Text = "s příznakem Skryto";
            this.chbHidden.UseVisualStyleBackColor = true;
            this.chbHidden.CheckedChanged += new System.EventHandler(this.chbHidden_CheckedChanged);
            // 
            // gpSelectToPresentTitle
            // 
            this.gpSelectToPresentTitle.BackgroundImageEnabled = false;
            this.gpSelectToPresentTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpSelectToPresentTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpSelectToPresentTitle.Controls.Add(this.hlpSelectToPresnt);
            this.gpSelectToPresentTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpSelectToPresentTitle.DoubleBufferedEnabled = true;
            this.gpSelectToPresentTitle.DrawBottomLine = true;
            this.gpSelectToPresentTitle.DrawGradient = true;
            this.gpSelectToPresentTitle.DrawLeftLine = true;
            this.gpSelectToPresentTitle.DrawRightLine = false;
            this.gpSelectToPresentTitle.DrawTopLine = false;
            this.gpSelectToPresentTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpSelectToPresentTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpSelectToPresentTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpSelectToPresentTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpSelectToPresentTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpSelectToPresentTitle.GradientAngle = 0F;
            this.gpSelectToPresentTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpSelectToPresentTitle.Image = null;
            this.gpSelectToPresentTitle.ImageXPos = 1;
            this.gpSelectToPresentTitle.ImageYPos = 0;
            this.gpSelectToPresentTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpSelectToPresentTitle.Location = new System.Drawing.Point(0, 1);
            this.gpSelectToPresentTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpSelectToPresentTitle.Name = "gpSelectToPresentTitle";
            this.gpSelectToPresentTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpSelectToPresentTitle.Size = new System.Drawing.Size(582, 16);
            this.gpSelectToPresentTitle.TabIndex = 15;
            this.gpSelectToPresentTitle.Text = "Výběr ke zveřejnění";
            this.gpSelectToPresentTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpSelectToPresentTitle.ThemesEnabled = false;
            this.gpSelectToPresentTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpSelectToPresnt
            // 
            this.hlpSelectToPresnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpSelectToPresnt.Image = ((System.Drawing.Image)(resources.GetObject("hlpSelectToPresnt.Image")));
            this.hlpSelectToPresnt.Location = new System.Drawing.Point(567, 1);
            this.hlpSelectToPresnt.Margin = new System.Windows.Forms.Padding(0);
            this.hlpSelectToPresnt.Name = "hlpSelectToPresnt";
            this.hlpSelectToPresnt.Size = new System.Drawing.Size(14, 14);
            this.hlpSelectToPresnt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSelectToPresnt.TabIndex = 13;
            this.hlpSelectToPresnt.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpSelectToPresnt, "tady bude nejaky tip");
            this.hlpSelectToPresnt.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSelectToPresnt.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpSelectToPresnt.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // gbName
            // 
            this.gbName.BackgroundImageEnabled = false;
            this.gbName.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbName.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbName.Controls.Add(this.gpNameTitle);
            this.gbName.Controls.Add(this.lblName);
            this.gbName.Controls.Add(this.cbName2userTextNum);
            this.gbName.Controls.Add(this.rbName2Caption);
            this.gbName.Controls.Add(this.rbName2UserText);
            this.gbName.Controls.Add(this.rbName2Name);
            this.gbName.DoubleBufferedEnabled = true;
            this.gbName.DrawBottomLine = true;
            this.gbName.DrawGradient = false;
            this.gbName.DrawLeftLine = true;
            this.gbName.DrawRightLine = true;
            this.gbName.DrawTopLine = false;
            this.gbName.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbName.GradientAngle = 90F;
            this.gbName.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbName.Image = null;
            this.gbName.ImageXPos = 4;
            this.gbName.ImageYPos = 3;
            this.gbName.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbName.Location = new System.Drawing.Point(18, 144);
            this.gbName.Margin = new System.Windows.Forms.Padding(0);
            this.gbName.Name = "gbName";
            this.gbName.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbName.Size = new System.Drawing.Size(277, 140);
            this.gbName.TabIndex = 6;
            this.gbName.Text = " ";
            this.gbName.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbName.ThemesEnabled = false;
            this.gbName.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // gpNameTitle
            // 
            this.gpNameTitle.BackgroundImageEnabled = false;
            this.gpNameTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpNameTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpNameTitle.Controls.Add(this.hlpName);
            this.gpNameTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpNameTitle.DoubleBufferedEnabled = true;
            this.gpNameTitle.DrawBottomLine = true;
            this.gpNameTitle.DrawGradient = true;
            this.gpNameTitle.DrawLeftLine = true;
            this.gpNameTitle.DrawRightLine = false;
            this.gpNameTitle.DrawTopLine = false;
            this.gpNameTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpNameTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpNameTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpNameTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpNameTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpNameTitle.GradientAngle = 0F;
            this.gpNameTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpNameTitle.Image = null;
            this.gpNameTitle.ImageXPos = 4;
            this.gpNameTitle.ImageYPos = 3;
            this.gpNameTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpNameTitle.Location = new System.Drawing.Point(0, 1);
            this.gpNameTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpNameTitle.Name = "gpNameTitle";
            this.gpNameTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpNameTitle.Size = new System.Drawing.Size(277, 16);
            this.gpNameTitle.TabIndex = 16;
            this.gpNameTitle.Text = "Název";
            this.gpNameTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpNameTitle.ThemesEnabled = false;
            this.gpNameTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpName
            // 
            this.hlpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpName.Image = ((System.Drawing.Image)(resources.GetObject("hlpName.Image")));
            this.hlpName.Location = new System.Drawing.Point(262, 1);
            this.hlpName.Margin = new System.Windows.Forms.Padding(0);
            this.hlpName.Name = "hlpName";
            this.hlpName.Size = new System.Drawing.Size(14, 14);
            this.hlpName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpName.TabIndex = 13;
            this.hlpName.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpName, "tady bude nejaky tip");
            this.hlpName.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpName.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpName.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblName.Location = new System.Drawing.Point(15, 29);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(234, 13);
            this.lblName.TabIndex = 15;
            this.lblName.Text = "Jako název výrobku do feedu zapisovat:";
            // 
            // cbName2userTextNum
            // 
            this.cbName2userTextNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName2userTextNum.FormattingEnabled = true;
            this.cbName2userTextNum.Items.AddRange(new object[] {
            "Text 1",
            "Text 2",
            "Text 3",
            "Text 4",
            "Text 5"});
            this.cbName2userTextNum.Location = new System.Drawing.Point(130, 88);
            this.cbName2userTextNum.Name = "cbName2userTextNum";
            this.cbName2userTextNum.Size = new System.Drawing.Size(121, 21);
            this.cbName2userTextNum.TabIndex = 5;
            this.cbName2userTextNum.SelectedIndexChanged += new System.EventHandler(this.cbName2userTextNum_SelectedIndexChanged);
            // 
            // rbName2Caption
            // 
            this.rbName2Caption.AutoSize = true;
            this.rbName2Caption.Location = new System.Drawing.Point(18, 70);
            this.rbName2Caption.Name = "rbName2Caption";
            this.rbName2Caption.Size = new System.Drawing.Size(98, 17);
            this.rbName2Caption.TabIndex = 1;
            this.rbName2Caption.TabStop = true;
            this.rbName2Caption.Text = "Titulek výrobku";
            this.rbName2Caption.UseVisualStyleBackColor = true;
            this.rbName2Caption.CheckedChanged += new System.EventHandler(this.rbName2Caption_CheckedChanged);
            // 
            // rbName2UserText
            // 
            this.rbName2UserText.AutoSize = true;
            this.rbName2UserText.Location = new System.Drawing.Point(18, 90);
            this.rbName2UserText.Name = "rbName2UserText";
            this.rbName2UserText.Size = new System.Drawing.Size(79, 17);
            this.rbName2UserText.TabIndex = 2;
            this.rbName2UserText.TabStop = true;
            this.rbName2UserText.Text = "Vlastní text";
            this.rbName2UserText.UseVisualStyleBackColor = true;
            this.rbName2UserText.CheckedChanged += new System.EventHandler(this.rbName2UserText_CheckedChanged);
            // 
            // rbName2Name
            // 
            this.rbName2Name.AutoSize = true;
            this.rbName2Name.Location = new System.Drawing.Point(18, 50);
            this.rbName2Name.Name = "rbName2Name";
            this.rbName2Name.Size = new System.Drawing.Size(97, 17);
            this.rbName2Name.TabIndex = 0;
            this.rbName2Name.TabStop = true;
            this.rbName2Name.Text = "Název výrobku";
            this.rbName2Name.UseVisualStyleBackColor = true;
            this.rbName2Name.CheckedChanged += new System.EventHandler(this.rbName2Name_CheckedChanged);
            // 
            // gbCategorySettings
            // 
            this.gbCategorySettings.BackgroundImageEnabled = false;
            this.gbCategorySettings.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbCategorySettings.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbCategorySettings.Controls.Add(this.gpCategorySettingsTitle);
            this.gbCategorySettings.Controls.Add(this.lblUseAsCategoryName);
            this.gbCategorySettings.Controls.Add(this.cbCategory2userTextNum);
            this.gbCategorySettings.Controls.Add(this.comboIncludeCategorization);
            this.gbCategorySettings.Controls.Add(this.rbCategory2UserText);
            this.gbCategorySettings.Controls.Add(this.chbIncludeCategorization);
            this.gbCategorySettings.Controls.Add(this.rbCategory2MetaTitle);
            this.gbCategorySettings.Controls.Add(this.comboIncludeDepartment);
            this.gbCategorySettings.Controls.Add(this.rbCategory2Name);
            this.gbCategorySettings.Controls.Add(this.chbIncludeDepartment);
            this.gbCategorySettings.Controls.Add(this.lblIncludeInPath);
            this.gbCategorySettings.Controls.Add(this.chbIncludeRootCategory);
            this.gbCategorySettings.DoubleBufferedEnabled = true;
            this.gbCategorySettings.DrawBottomLine = true;
            this.gbCategorySettings.DrawGradient = false;
            this.gbCategorySettings.DrawLeftLine = true;
            this.gbCategorySettings.DrawRightLine = true;
            this.gbCategorySettings.DrawTopLine = false;
            this.gbCategorySettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbCategorySettings.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbCategorySettings.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbCategorySettings.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbCategorySettings.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbCategorySettings.GradientAngle = 90F;
            this.gbCategorySettings.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbCategorySettings.Image = null;
            this.gbCategorySettings.ImageXPos = 4;
            this.gbCategorySettings.ImageYPos = 3;
            this.gbCategorySettings.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbCategorySettings.Location = new System.Drawing.Point(18, 304);
            this.gbCategorySettings.Margin = new System.Windows.Forms.Padding(0);
            this.gbCategorySettings.Name = "gbCategorySettings";
            this.gbCategorySettings.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbCategorySettings.Size = new System.Drawing.Size(582, 124);
            this.gbCategorySettings.TabIndex = 11;
            this.gbCategorySettings.Text = " ";
            this.gbCategorySettings.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbCategorySettings.ThemesEnabled = false;
            this.gbCategorySettings.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // gpCategorySettingsTitle
            // 
            this.gpCategorySettingsTitle.BackgroundImageEnabled = false;
            this.gpCategorySettingsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpCategorySettingsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpCategorySettingsTitle.Controls.Add(this.hlpCategory);
            this.gpCategorySettingsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpCategorySettingsTitle.DoubleBufferedEnabled = true;
            this.gpCategorySettingsTitle.DrawBottomLine = true;
            this.gpCategorySettingsTitle.DrawGradient = true;
            this.gpCategorySettingsTitle.DrawLeftLine = true;
            this.gpCategorySettingsTitle.DrawRightLine = false;
            this.gpCategorySettingsTitle.DrawTopLine = false;
            this.gpCategorySettingsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpCategorySettingsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpCategorySettingsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpCategorySettingsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpCategorySettingsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpCategorySettingsTitle.GradientAngle = 0F;
            this.gpCategorySettingsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpCategorySettingsTitle.Image = null;
            this.gpCategorySettingsTitle.ImageXPos = 4;
            this.gpCategorySettingsTitle.ImageYPos = 3;
            this.gpCategorySettingsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpCategorySettingsTitle.Location = new System.Drawing.Point(0, 1);
            this.gpCategorySettingsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpCategorySettingsTitle.Name = "gpCategorySettingsTitle";
            this.gpCategorySettingsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpCategorySettingsTitle.Size = new System.Drawing.Size(582, 16);
            this.gpCategorySettingsTitle.TabIndex = 22;
            this.gpCategorySettingsTitle.Text = "Cesta kategorií";
            this.gpCategorySettingsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpCategorySettingsTitle.ThemesEnabled = false;
            this.gpCategorySettingsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpCategory
            // 
            this.hlpCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpCategory.Image = ((System.Drawing.Image)(resources.GetObject("hlpCategory.Image")));
            this.hlpCategory.Location = new System.Drawing.Point(567, 1);
            this.hlpCategory.Margin = new System.Windows.Forms.Padding(0);
            this.hlpCategory.Name = "hlpCategory";
            this.hlpCategory.Size = new System.Drawing.Size(14, 14);
            this.hlpCategory.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpCategory.TabIndex = 13;
            this.hlpCategory.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpCategory, "tady bude nejaky tip");
            this.hlpCategory.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpCategory.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpCategory.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // lblUseAsCategoryName
            // 
            this.lblUseAsCategoryName.AutoSize = true;
            this.lblUseAsCategoryName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUseAsCategoryName.Location = new System.Drawing.Point(318, 28);
            this.lblUseAsCategoryName.Name = "lblUseAsCategoryName";
            this.lblUseAsCategoryName.Size = new System.Drawing.Size(170, 13);
            this.lblUseAsCategoryName.TabIndex = 21;
            this.lblUseAsCategoryName.Text = "Jako název kategorie použít:";
            // 
            // cbCategory2userTextNum
            // 
            this.cbCategory2userTextNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCategory2userTextNum.FormattingEnabled = true;
            this.cbCategory2userTextNum.Items.AddRange(new object[] {
            "Text1",
            "Text2",
            "Text3",
            "Text4",
            "Text5"});
            this.cbCategory2userTextNum.Location = new System.Drawing.Point(448, 91);
            this.cbCategory2userTextNum.Name = "cbCategory2userTextNum";
            this.cbCategory2userTextNum.Size = new System.Drawing.Size(121, 21);
            this.cbCategory2userTextNum.TabIndex = 5;
            this.cbCategory2userTextNum.SelectedIndexChanged += new System.EventHandler(this.cbCategory2userTextNum_SelectedIndexChanged);
            // 
            // comboIncludeCategorization
            // 
            this.comboIncludeCategorization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncludeCategorization.FormattingEnabled = true;
            this.comboIncludeCategorization.Items.AddRange(new object[] {
            "always",
            "onlyifmore"});
            this.comboIncludeCategorization.Location = new System.Drawing.Point(130, 91);
            this.comboIncludeCategorization.Name = "comboIncludeCategorization";
            this.comboIncludeCategorization.Size = new System.Drawing.Size(147, 21);
            this.comboIncludeCategorization.TabIndex = 20;
            this.comboIncludeCategorization.SelectedIndexChanged += new System.EventHandler(this.comboIncludeCategorization_SelectedIndexChanged);
            // 
            // rbCategory2UserText
            // 
            this.rbCategory2UserText.AutoSize = true;
            this.rbCategory2UserText.Location = new System.Drawing.Point(321, 91);
            this.rbCategory2UserText.Name = "rbCategory2UserText";
            this.rbCategory2UserText.Size = new System.Drawing.Size(79, 17);
            this.rbCategory2UserText.TabIndex = 3;
            this.rbCategory2UserText.TabStop = true;
            this.rbCategory2UserText.Text = "Vlastní text";
            this.rbCategory2UserText.UseVisualStyleBackColor = true;
            this.rbCategory2UserText.CheckedChanged += new System.EventHandler(this.rbCategory2UserText_CheckedChanged);
            // 
            // chbIncludeCategorization
            // 
            this.chbIncludeCategorization.AutoSize = true;
            this.chbIncludeCategorization.Location = new System.Drawing.Point(18, 94);
            this.chbIncludeCategorization.Name = "chbIncludeCategorization";
            this.chbIncludeCategorization.Size = new System.Drawing.Size(95, 17);
            this.chbIncludeCategorization.TabIndex = 19;
            this.chbIncludeCategorization.Text = "název členění:";
            this.chbIncludeCategorization.UseVisualStyleBackColor = true;
            this.chbIncludeCategorization.CheckedChanged += new System.EventHandler(this.chbIncludeCategorization_CheckedChanged);
            // 
            // rbCategory2MetaTitle
            // 
            this.rbCategory2MetaTitle.AutoSize = true;
            this.rbCategory2MetaTitle.Location = new System.Drawing.Point(321, 71);
            this.rbCategory2MetaTitle.Name = "rbCategory2MetaTitle";
            this.rbCategory2MetaTitle.Size = new System.Drawing.Size(95, 17);
            this.rbCategory2MetaTitle.TabIndex = 1;
            this.rbCategory2MetaTitle.TabStop = true;
            this.rbCategory2MetaTitle.Text = "Titulek stránky";
            this.rbCategory2MetaTitle.UseVisualStyleBackColor = true;
            this.rbCategory2MetaTitle.CheckedChanged += new System.EventHandler(this.rbCategory2MetaTitle_CheckedChanged);
            // 
            // comboIncludeDepartment
            // 
            this.comboIncludeDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboIncludeDepartment.FormattingEnabled = true;
            this.comboIncludeDepartment.Items.AddRange(new object[] {
            "always",
            "onlyifmore"});
            this.comboIncludeDepartment.Location = new System.Drawing.Point(130, 68);
            this.comboIncludeDepartment.Name = "comboIncludeDepartment";
            this.comboIncludeDepartment.Size = new System.Drawing.Size(147, 21);
            this.comboIncludeDepartment.TabIndex = 18;
            this.comboIncludeDepartment.SelectedIndexChanged += new System.EventHandler(this.comboIncludeDepartment_SelectedIndexChanged);
            // 
            // rbCategory2Name
            // 
            this.rbCategory2Name.AutoSize = true;
            this.rbCategory2Name.Cursor = System.Windows.Forms.Cursors.Default;
            this.rbCategory2Name.Location = new System.Drawing.Point(321, 51);
            this.rbCategory2Name.Name = "rbCategory2Name";
            this.rbCategory2Name.Size = new System.Drawing.Size(103, 17);
            this.rbCategory2Name.TabIndex = 0;
            this.rbCategory2Name.TabStop = true;
            this.rbCategory2Name.Text = "Název kategorie";
            this.rbCategory2Name.UseVisualStyleBackColor = true;
            this.rbCategory2Name.CheckedChanged += new System.EventHandler(this.rbCategory2Name_CheckedChanged);
            // 
            // chbIncludeDepartment
            // 
            this.chbIncludeDepartment.AutoSize = true;
            this.chbIncludeDepartment.Location = new System.Drawing.Point(18, 73);
            this.chbIncludeDepartment.Name = "chbIncludeDepartment";
            this.chbIncludeDepartment.Size = new System.Drawing.Size(102, 17);
            this.chbIncludeDepartment.TabIndex = 17;
            this.chbIncludeDepartment.Text = "název oddělení:";
            this.chbIncludeDepartment.UseVisualStyleBackColor = true;
            this.chbIncludeDepartment.CheckedChanged += new System.EventHandler(this.chbIncludeDepartment_CheckedChanged);
            // 
            // lblIncludeInPath
            // 
            this.lblIncludeInPath.AutoSize = true;
            this.lblIncludeInPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblIncludeInPath.Location = new System.Drawing.Point(11, 28);
            this.lblIncludeInPath.Name = "lblIncludeInPath";
            this.lblIncludeInPath.Size = new System.Drawing.Size(163, 13);
            this.lblIncludeInPath.TabIndex = 16;
            this.lblIncludeInPath.Text = "Do cesty kategorie vkládat:";
            // 
            // chbIncludeRootCategory
            // 
            this.chbIncludeRootCategory.AutoSize = true;
            this.chbIncludeRootCategory.Location = new System.Drawing.Point(18, 51);
            this.chbIncludeRootCategory.Name = "chbIncludeRootCategory";
            this.chbIncludeRootCategory.Size = new System.Drawing.Size(162, 17);
            this.chbIncludeRootCategory.TabIndex = 0;
            this.chbIncludeRootCategory.Text = "název úrovně Všechno zboží";
            this.chbIncludeRootCategory.UseVisualStyleBackColor = true;
            this.chbIncludeRootCategory.CheckedChanged += new System.EventHandler(this.chbIncludeRootCategory_CheckedChanged);
            // 
            // gbDescription
            // 
            this.gbDescription.BackgroundImageEnabled = false;
            this.gbDescription.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbDescription.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbDescription.Controls.Add(this.gpDescriptionTitle);
            this.gbDescription.Controls.Add(this.label2);
            this.gbDescription.Controls.Add(this.chbDescriptionTrim512);
            this.gbDescription.Controls.Add(this.cbDescription2userTextNum);
            this.gbDescription.Controls.Add(this.rbDescription2UserText);
            this.gbDescription.Controls.Add(this.rbDescription2MetaDesc);
            this.gbDescription.Controls.Add(this.rbDescription2EnhancedDesc);
            this.gbDescription.Controls.Add(this.rbDescription2Description);
            this.gbDescription.DoubleBufferedEnabled = true;
            this.gbDescription.DrawBottomLine = true;
            this.gbDescription.DrawGradient = false;
            this.gbDescription.DrawLeftLine = true;
            this.gbDescription.DrawRightLine = true;
            this.gbDescription.DrawTopLine = false;
            this.gbDescription.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbDescription.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbDescription.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbDescription.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbDescription.GradientAngle = 90F;
            this.gbDescription.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbDescription.Image = null;
            this.gbDescription.ImageXPos = 4;
            this.gbDescription.ImageYPos = 3;
            this.gbDescription.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbDescription.Location = new System.Drawing.Point(322, 144);
            this.gbDescription.Margin = new System.Windows.Forms.Padding(0);
            this.gbDescription.Name = "gbDescription";
            this.gbDescription.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbDescription.Size = new System.Drawing.Size(278, 140);
            this.gbDescription.TabIndex = 7;
            this.gbDescription.Text = " ";
            this.gbDescription.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbDescription.ThemesEnabled = false;
            this.gbDescription.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // gpDescriptionTitle
            // 
            this.gpDescriptionTitle.BackgroundImageEnabled = false;
            this.gpDescriptionTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpDescriptionTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDescriptionTitle.Controls.Add(this.hlpDescription);
            this.gpDescriptionTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDescriptionTitle.DoubleBufferedEnabled = true;
            this.gpDescriptionTitle.DrawBottomLine = true;
            this.gpDescriptionTitle.DrawGradient = true;
            this.gpDescriptionTitle.DrawLeftLine = true;
            this.gpDescriptionTitle.DrawRightLine = false;
            this.gpDescriptionTitle.DrawTopLine = false;
            this.gpDescriptionTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDescriptionTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpDescriptionTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpDescriptionTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDescriptionTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDescriptionTitle.GradientAngle = 0F;
            this.gpDescriptionTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDescriptionTitle.Image = null;
            this.gpDescriptionTitle.ImageXPos = 4;
            this.gpDescriptionTitle.ImageYPos = 3;
            this.gpDescriptionTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpDescriptionTitle.Location = new System.Drawing.Point(0, 1);
            this.gpDescriptionTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpDescriptionTitle.Name = "gpDescriptionTitle";
            this.gpDescriptionTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpDescriptionTitle.Size = new System.Drawing.Size(278, 16);
            this.gpDescriptionTitle.TabIndex = 17;
            this.gpDescriptionTitle.Text = "Popis";
            this.gpDescriptionTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpDescriptionTitle.ThemesEnabled = false;
            this.gpDescriptionTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpDescription
            // 
            this.hlpDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpDescription.Image = ((System.Drawing.Image)(resources.GetObject("hlpDescription.Image")));
            this.hlpDescription.Location = new System.Drawing.Point(263, 1);
            this.hlpDescription.Margin = new System.Windows.Forms.Padding(0);
            this.hlpDescription.Name = "hlpDescription";
            this.hlpDescription.Size = new System.Drawing.Size(14, 14);
            this.hlpDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpDescription.TabIndex = 12;
            this.hlpDescription.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpDescription, "tady bude nejaky tip");
            this.hlpDescription.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpDescription.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpDescription.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(15, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(230, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Jako popis výrobku do feedu zapisovat:";
            // 
            // chbDescriptionTrim512
            // 
            this.chbDescriptionTrim512.AutoSize = true;
            this.chbDescriptionTrim512.Location = new System.Drawing.Point(144, 51);
            this.chbDescriptionTrim512.Name = "chbDescriptionTrim512";
            this.chbDescriptionTrim512.Size = new System.Drawing.Size(124, 17);
            this.chbDescriptionTrim512.TabIndex = 11;
            this.chbDescriptionTrim512.Text = "Zkrátit na 512 znaků";
            this.chbDescriptionTrim512.UseVisualStyleBackColor = true;
            this.chbDescriptionTrim512.CheckedChanged += new System.EventHandler(this.chbDescriptionTrim512_CheckedChanged);
            // 
            // cbDescription2userTextNum
            // 
            this.cbDescription2userTextNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDescription2userTextNum.FormattingEnabled = true;
            this.cbDescription2userTextNum.Items.AddRange(new object[] {
            "Text1",
            "Text2",
            "Text3",
            "Text4",
            "Text5"});
            this.cbDescription2userTextNum.Location = new System.Drawing.Point(144, 108);
            this.cbDescription2userTextNum.Name = "cbDescription2userTextNum";
            this.cbDescription2userTextNum.Size = new System.Drawing.Size(121, 21);
            this.cbDescription2userTextNum.TabIndex = 5;
            this.cbDescription2userTextNum.SelectedIndexChanged += new System.EventHandler(this.cbDescription2userTextNum_SelectedIndexChanged);
            // 
            // rbDescription2UserText
            // 
            this.rbDescription2UserText.AutoSize = true;
            this.rbDescription2UserText.Location = new System.Drawing.Point(18, 110);
            this.rbDescription2UserText.Name = "rbDescription2UserText";
            this.rbDescription2UserText.Size = new System.Drawing.Size(79, 17);
            this.rbDescription2UserText.TabIndex = 3;
            this.rbDescription2UserText.TabStop = true;
            this.rbDescription2UserText.Text = "Vlastní text";
            this.rbDescription2UserText.UseVisualStyleBackColor = true;
            this.rbDescription2UserText.CheckedChanged += new System.EventHandler(this.rbDescription2UserText_CheckedChanged);
            // 
            // rbDescription2MetaDesc
            // 
            this.rbDescription2MetaDesc.AutoSize = true;
            this.rbDescription2MetaDesc.Location = new System.Drawing.Point(18, 70);
            this.rbDescription2MetaDesc.Name = "rbDescription2MetaDesc";
            this.rbDescription2MetaDesc.Size = new System.Drawing.Size(77, 17);
            this.rbDescription2MetaDesc.TabIndex = 1;
            this.rbDescription2MetaDesc.TabStop = true;
            this.rbDescription2MetaDesc.Text = "Meta popis";
            this.rbDescription2MetaDesc.UseVisualStyleBackColor = true;
            this.rbDescription2MetaDesc.CheckedChanged += new System.EventHandler(this.rbDescription2MetaDesc_CheckedChanged);
            // 
            // rbDescription2EnhancedDesc
            // 
            this.rbDescription2EnhancedDesc.AutoSize = true;
            this.rbDescription2EnhancedDesc.Location = new System.Drawing.Point(18, 90);
            this.rbDescription2EnhancedDesc.Name = "rbDescription2EnhancedDesc";
            this.rbDescription2EnhancedDesc.Size = new System.Drawing.Size(100, 17);
            this.rbDescription2EnhancedDesc.TabIndex = 2;
            this.rbDescription2EnhancedDesc.TabStop = true;
            this.rbDescription2EnhancedDesc.Text = "Rozšířený popis";
            this.rbDescription2EnhancedDesc.UseVisualStyleBackColor = true;
            this.rbDescription2EnhancedDesc.CheckedChanged += new System.EventHandler(this.rbDescription2EnhancedDesc_CheckedChanged);
            // 
            // rbDescription2Description
            // 
            this.rbDescription2Description.AutoSize = true;
            this.rbDescription2Description.Location = new System.Drawing.Point(18, 50);
            this.rbDescription2Description.Name = "rbDescription2Description";
            this.rbDescription2Description.Size = new System.Drawing.Size(50, 17);
            this.rbDescription2Description.TabIndex = 0;
            this.rbDescription2Description.TabStop = true;
            this.rbDescription2Description.Text = "Popis";
            this.rbDescription2Description.UseVisualStyleBackColor = true;
            this.rbDescription2Description.CheckedChanged += new System.EventHandler(this.rbDescription2Description512_CheckedChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(635, 3);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 422);
            this.splitter1.TabIndex = 13;
            this.splitter1.TabStop = false;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = true;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(638, 3);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.pnGeneral;
            this.infoPanel1.Size = new System.Drawing.Size(227, 422);
            this.infoPanel1.TabIndex = 12;
            this.infoPanel1.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // tbZBOZICZ
            // 
            this.tbZBOZICZ.Controls.Add(this.pnZboziCZ);
            this.tbZBOZICZ.Controls.Add(this.infoPanel2);
            this.tbZBOZICZ.Location = new System.Drawing.Point(4, 22);
            this.tbZBOZICZ.Name = "tbZBOZICZ";
            this.tbZBOZICZ.Padding = new System.Windows.Forms.Padding(3);
            this.tbZBOZICZ.Size = new System.Drawing.Size(868, 428);
            this.tbZBOZICZ.TabIndex = 1;
            this.tbZBOZICZ.Text = "Zbozi.cz";
            this.tbZBOZICZ.UseVisualStyleBackColor = true;
            // 
            // pnZboziCZ
            // 
            this.pnZboziCZ.AutoScroll = true;
            this.pnZboziCZ.Controls.Add(this.hlpSeznamCzParamsGenerate);
            this.pnZboziCZ.Controls.Add(this.chbSeznamCzParamsGenerate);
            this.pnZboziCZ.Controls.Add(this.gbSeznamCzShowFirmy);
            this.pnZboziCZ.Controls.Add(this.gbSeznamCzPayClick);
            this.pnZboziCZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnZboziCZ.Location = new System.Drawing.Point(3, 3);
            this.pnZboziCZ.Name = "pnZboziCZ";
            this.pnZboziCZ.Size = new System.Drawing.Size(635, 422);
            this.pnZboziCZ.TabIndex = 3;
            // 
            // hlpSeznamCzParamsGenerate
            // 
            this.hlpSeznamCzParamsGenerate.Image = ((System.Drawing.Image)(resources.GetObject("hlpSeznamCzParamsGenerate.Image")));
            this.hlpSeznamCzParamsGenerate.Location = new System.Drawing.Point(34, 354);
            this.hlpSeznamCzParamsGenerate.Name = "hlpSeznamCzParamsGenerate";
            this.hlpSeznamCzParamsGenerate.Size = new System.Drawing.Size(14, 14);
            this.hlpSeznamCzParamsGenerate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSeznamCzParamsGenerate.TabIndex = 30;
            this.hlpSeznamCzParamsGenerate.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpSeznamCzParamsGenerate, "tady bude nejaky tip");
            this.hlpSeznamCzParamsGenerate.Visible = false;
            this.hlpSeznamCzParamsGenerate.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSeznamCzParamsGenerate.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpSeznamCzParamsGenerate.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // chbSeznamCzParamsGenerate
            // 
            this.chbSeznamCzParamsGenerate.AutoSize = true;
            this.chbSeznamCzParamsGenerate.Location = new System.Drawing.Point(53, 354);
            this.chbSeznamCzParamsGenerate.Name = "chbSeznamCzParamsGenerate";
            this.chbSeznamCzParamsGenerate.Size = new System.Drawing.Size(172, 17);
            this.chbSeznamCzParamsGenerate.TabIndex = 29;
            this.chbSeznamCzParamsGenerate.Text = "Generovat parametry výrobků";
            this.chbSeznamCzParamsGenerate.UseVisualStyleBackColor = true;
            this.chbSeznamCzParamsGenerate.Visible = false;
            this.chbSeznamCzParamsGenerate.CheckedChanged += new System.EventHandler(this.chbSeznamCzParamsGenerate_CheckedChanged);
            // 
            // gbSeznamCzShowFirmy
            // 
            this.gbSeznamCzShowFirmy.BackgroundImageEnabled = false;
            this.gbSeznamCzShowFirmy.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzShowFirmy.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbSeznamCzShowFirmy.Controls.Add(this.lbSeznamCzShowFirmy);
            this.gbSeznamCzShowFirmy.Controls.Add(this.gpSeznamCzShowFirmyTitle);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmySign3);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmySign2);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmyNew);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmyOnStore);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmySale);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmyPreparing);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmyTip);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmyAction);
            this.gbSeznamCzShowFirmy.Controls.Add(this.chbSeznamCzShowFirmySign1);
            this.gbSeznamCzShowFirmy.DoubleBufferedEnabled = true;
            this.gbSeznamCzShowFirmy.DrawBottomLine = true;
            this.gbSeznamCzShowFirmy.DrawGradient = false;
            this.gbSeznamCzShowFirmy.DrawLeftLine = true;
            this.gbSeznamCzShowFirmy.DrawRightLine = true;
            this.gbSeznamCzShowFirmy.DrawTopLine = false;
            this.gbSeznamCzShowFirmy.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzShowFirmy.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzShowFirmy.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzShowFirmy.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzShowFirmy.GradientAngle = 90F;
            this.gbSeznamCzShowFirmy.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbSeznamCzShowFirmy.Image = null;
            this.gbSeznamCzShowFirmy.ImageXPos = 4;
            this.gbSeznamCzShowFirmy.ImageYPos = 3;
            this.gbSeznamCzShowFirmy.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzShowFirmy.Location = new System.Drawing.Point(18, 215);
            this.gbSeznamCzShowFirmy.Margin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzShowFirmy.Name = "gbSeznamCzShowFirmy";
            this.gbSeznamCzShowFirmy.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbSeznamCzShowFirmy.Size = new System.Drawing.Size(396, 118);
            this.gbSeznamCzShowFirmy.TabIndex = 7;
            this.gbSeznamCzShowFirmy.Text = " ";
            this.gbSeznamCzShowFirmy.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzShowFirmy.ThemesEnabled = false;
            this.gbSeznamCzShowFirmy.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lbSeznamCzShowFirmy
            // 
            this.lbSeznamCzShowFirmy.AutoSize = true;
            this.lbSeznamCzShowFirmy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbSeznamCzShowFirmy.Location = new System.Drawing.Point(18, 31);
            this.lbSeznamCzShowFirmy.Name = "lbSeznamCzShowFirmy";
            this.lbSeznamCzShowFirmy.Size = new System.Drawing.Size(314, 13);
            this.lbSeznamCzShowFirmy.TabIndex = 36;
            this.lbSeznamCzShowFirmy.Text = "Na Firmy.cz zobrazovat jen zboží označené příznakem:";
            // 
            // gpSeznamCzShowFirmyTitle
            // 
            this.gpSeznamCzShowFirmyTitle.BackgroundImageEnabled = false;
            this.gpSeznamCzShowFirmyTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpSeznamCzShowFirmyTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzShowFirmyTitle.Controls.Add(this.hlpSeznamCzShowFirmy);
            this.gpSeznamCzShowFirmyTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpSeznamCzShowFirmyTitle.DoubleBufferedEnabled = true;
            this.gpSeznamCzShowFirmyTitle.DrawBottomLine = true;
            this.gpSeznamCzShowFirmyTitle.DrawGradient = true;
            this.gpSeznamCzShowFirmyTitle.DrawLeftLine = true;
            this.gpSeznamCzShowFirmyTitle.DrawRightLine = false;
            this.gpSeznamCzShowFirmyTitle.DrawTopLine = false;
            this.gpSeznamCzShowFirmyTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpSeznamCzShowFirmyTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzShowFirmyTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzShowFirmyTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpSeznamCzShowFirmyTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpSeznamCzShowFirmyTitle.GradientAngle = 0F;
            this.gpSeznamCzShowFirmyTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpSeznamCzShowFirmyTitle.Image = null;
            this.gpSeznamCzShowFirmyTitle.ImageXPos = 1;
            this.gpSeznamCzShowFirmyTitle.ImageYPos = 0;
            this.gpSeznamCzShowFirmyTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpSeznamCzShowFirmyTitle.Location = new System.Drawing.Point(0, 1);
            this.gpSeznamCzShowFirmyTitle.Name = "gpSeznamCzShowFirmyTitle";
            this.gpSeznamCzShowFirmyTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpSeznamCzShowFirmyTitle.Size = new System.Drawing.Size(396, 16);
            this.gpSeznamCzShowFirmyTitle.TabIndex = 35;
            this.gpSeznamCzShowFirmyTitle.Text = "Zobrazovat na Firmy.cz";
            this.gpSeznamCzShowFirmyTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpSeznamCzShowFirmyTitle.ThemesEnabled = false;
            this.gpSeznamCzShowFirmyTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpSeznamCzShowFirmy
            // 
            this.hlpSeznamCzShowFirmy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpSeznamCzShowFirmy.Image = ((System.Drawing.Image)(resources.GetObject("hlpSeznamCzShowFirmy.Image")));
            this.hlpSeznamCzShowFirmy.Location = new System.Drawing.Point(381, 1);
            this.hlpSeznamCzShowFirmy.Name = "hlpSeznamCzShowFirmy";
            this.hlpSeznamCzShowFirmy.Size = new System.Drawing.Size(14, 14);
            this.hlpSeznamCzShowFirmy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSeznamCzShowFirmy.TabIndex = 31;
            this.hlpSeznamCzShowFirmy.TabStop = false;
            this.hlpSeznamCzShowFirmy.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSeznamCzShowFirmy.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpSeznamCzShowFirmy.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // chbSeznamCzShowFirmySign3
            // 
            this.chbSeznamCzShowFirmySign3.AutoSize = true;
            this.chbSeznamCzShowFirmySign3.Location = new System.Drawing.Point(272, 57);
            this.chbSeznamCzShowFirmySign3.Name = "chbSeznamCzShowFirmySign3";
            this.chbSeznamCzShowFirmySign3.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzShowFirmySign3.TabIndex = 30;
            this.chbSeznamCzShowFirmySign3.Text = "Vlastní příznak 3";
            this.chbSeznamCzShowFirmySign3.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmySign3.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyMyBit3_CheckedChanged);
            // 
            // chbSeznamCzShowFirmySign2
            // 
            this.chbSeznamCzShowFirmySign2.AutoSize = true;
            this.chbSeznamCzShowFirmySign2.Location = new System.Drawing.Point(149, 57);
            this.chbSeznamCzShowFirmySign2.Name = "chbSeznamCzShowFirmySign2";
            this.chbSeznamCzShowFirmySign2.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzShowFirmySign2.TabIndex = 29;
            this.chbSeznamCzShowFirmySign2.Text = "Vlastní příznak 2";
            this.chbSeznamCzShowFirmySign2.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmySign2.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyMyBit2_CheckedChanged);
            // 
            // chbSeznamCzShowFirmyNew
            // 
            this.chbSeznamCzShowFirmyNew.AutoSize = true;
            this.chbSeznamCzShowFirmyNew.Location = new System.Drawing.Point(272, 91);
            this.chbSeznamCzShowFirmyNew.Name = "chbSeznamCzShowFirmyNew";
            this.chbSeznamCzShowFirmyNew.Size = new System.Drawing.Size(64, 17);
            this.chbSeznamCzShowFirmyNew.TabIndex = 28;
            this.chbSeznamCzShowFirmyNew.Text = "Novinka";
            this.chbSeznamCzShowFirmyNew.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmyNew.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyNew_CheckedChanged);
            // 
            // chbSeznamCzShowFirmyOnStore
            // 
            this.chbSeznamCzShowFirmyOnStore.AutoSize = true;
            this.chbSeznamCzShowFirmyOnStore.Location = new System.Drawing.Point(149, 91);
            this.chbSeznamCzShowFirmyOnStore.Name = "chbSeznamCzShowFirmyOnStore";
            this.chbSeznamCzShowFirmyOnStore.Size = new System.Drawing.Size(72, 17);
            this.chbSeznamCzShowFirmyOnStore.TabIndex = 27;
            this.chbSeznamCzShowFirmyOnStore.Text = "Na skladě";
            this.chbSeznamCzShowFirmyOnStore.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmyOnStore.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyOnStock_CheckedChanged);
            // 
            // chbSeznamCzShowFirmySale
            // 
            this.chbSeznamCzShowFirmySale.AutoSize = true;
            this.chbSeznamCzShowFirmySale.Location = new System.Drawing.Point(35, 91);
            this.chbSeznamCzShowFirmySale.Name = "chbSeznamCzShowFirmySale";
            this.chbSeznamCzShowFirmySale.Size = new System.Drawing.Size(69, 17);
            this.chbSeznamCzShowFirmySale.TabIndex = 26;
            this.chbSeznamCzShowFirmySale.Text = "Výprodej";
            this.chbSeznamCzShowFirmySale.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmySale.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmySale_CheckedChanged);
            // 
            // chbSeznamCzShowFirmyPreparing
            // 
            this.chbSeznamCzShowFirmyPreparing.AutoSize = true;
            this.chbSeznamCzShowFirmyPreparing.Location = new System.Drawing.Point(272, 74);
            this.chbSeznamCzShowFirmyPreparing.Name = "chbSeznamCzShowFirmyPreparing";
            this.chbSeznamCzShowFirmyPreparing.Size = new System.Drawing.Size(89, 17);
            this.chbSeznamCzShowFirmyPreparing.TabIndex = 25;
            this.chbSeznamCzShowFirmyPreparing.Text = "Připravuje se";
            this.chbSeznamCzShowFirmyPreparing.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmyPreparing.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyPreparing_CheckedChanged);
            // 
            // chbSeznamCzShowFirmyTip
            // 
            this.chbSeznamCzShowFirmyTip.AutoSize = true;
            this.chbSeznamCzShowFirmyTip.Location = new System.Drawing.Point(149, 74);
            this.chbSeznamCzShowFirmyTip.Name = "chbSeznamCzShowFirmyTip";
            this.chbSeznamCzShowFirmyTip.Size = new System.Drawing.Size(40, 17);
            this.chbSeznamCzShowFirmyTip.TabIndex = 24;
            this.chbSeznamCzShowFirmyTip.Text = "Tip";
            this.chbSeznamCzShowFirmyTip.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmyTip.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyTip_CheckedChanged);
            // 
            // chbSeznamCzShowFirmyAction
            // 
            this.chbSeznamCzShowFirmyAction.AutoSize = true;
            this.chbSeznamCzShowFirmyAction.Location = new System.Drawing.Point(35, 74);
            this.chbSeznamCzShowFirmyAction.Name = "chbSeznamCzShowFirmyAction";
            this.chbSeznamCzShowFirmyAction.Size = new System.Drawing.Size(49, 17);
            this.chbSeznamCzShowFirmyAction.TabIndex = 23;
            this.chbSeznamCzShowFirmyAction.Text = "Akce";
            this.chbSeznamCzShowFirmyAction.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmyAction.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyAction_CheckedChanged);
            // 
            // chbSeznamCzShowFirmySign1
            // 
            this.chbSeznamCzShowFirmySign1.AutoSize = true;
            this.chbSeznamCzShowFirmySign1.Location = new System.Drawing.Point(35, 57);
            this.chbSeznamCzShowFirmySign1.Name = "chbSeznamCzShowFirmySign1";
            this.chbSeznamCzShowFirmySign1.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzShowFirmySign1.TabIndex = 0;
            this.chbSeznamCzShowFirmySign1.Text = "Vlastní příznak 1";
            this.chbSeznamCzShowFirmySign1.UseVisualStyleBackColor = true;
            this.chbSeznamCzShowFirmySign1.CheckedChanged += new System.EventHandler(this.chbSeznamCzShowFirmyMyBit1_CheckedChanged);
            // 
            // gbSeznamCzPayClick
            // 
            this.gbSeznamCzPayClick.BackgroundImageEnabled = false;
            this.gbSeznamCzPayClick.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzPayClick.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbSeznamCzPayClick.Controls.Add(this.rbSeznamCzPayClickByFlag);
            this.gbSeznamCzPayClick.Controls.Add(this.rbSeznamCzPayClickAll);
            this.gbSeznamCzPayClick.Controls.Add(this.pnFlagsForSeznamCzPayClick);
            this.gbSeznamCzPayClick.Controls.Add(this.gpSeznamCzPayClickTitle);
            this.gbSeznamCzPayClick.Controls.Add(this.hlpSeznamCzPayClickValue);
            this.gbSeznamCzPayClick.Controls.Add(this.cbSeznamCzMaxPayValue);
            this.gbSeznamCzPayClick.Controls.Add(this.lbSeznamCzMaxPayValue);
            this.gbSeznamCzPayClick.DoubleBufferedEnabled = true;
            this.gbSeznamCzPayClick.DrawBottomLine = true;
            this.gbSeznamCzPayClick.DrawGradient = false;
            this.gbSeznamCzPayClick.DrawLeftLine = true;
            this.gbSeznamCzPayClick.DrawRightLine = true;
            this.gbSeznamCzPayClick.DrawTopLine = false;
            this.gbSeznamCzPayClick.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzPayClick.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzPayClick.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzPayClick.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbSeznamCzPayClick.GradientAngle = 90F;
            this.gbSeznamCzPayClick.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbSeznamCzPayClick.Image = null;
            this.gbSeznamCzPayClick.ImageXPos = 4;
            this.gbSeznamCzPayClick.ImageYPos = 3;
            this.gbSeznamCzPayClick.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzPayClick.Location = new System.Drawing.Point(18, 27);
            this.gbSeznamCzPayClick.Margin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzPayClick.Name = "gbSeznamCzPayClick";
            this.gbSeznamCzPayClick.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbSeznamCzPayClick.Size = new System.Drawing.Size(396, 168);
            this.gbSeznamCzPayClick.TabIndex = 6;
            this.gbSeznamCzPayClick.Text = " ";
            this.gbSeznamCzPayClick.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbSeznamCzPayClick.ThemesEnabled = false;
            this.gbSeznamCzPayClick.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // rbSeznamCzPayClickByFlag
            // 
            this.rbSeznamCzPayClickByFlag.AutoSize = true;
            this.rbSeznamCzPayClickByFlag.Location = new System.Drawing.Point(21, 51);
            this.rbSeznamCzPayClickByFlag.Name = "rbSeznamCzPayClickByFlag";
            this.rbSeznamCzPayClickByFlag.Size = new System.Drawing.Size(257, 17);
            this.rbSeznamCzPayClickByFlag.TabIndex = 36;
            this.rbSeznamCzPayClickByFlag.TabStop = true;
            this.rbSeznamCzPayClickByFlag.Text = "Placené prokliky jen na zboží označené příznaky:";
            this.rbSeznamCzPayClickByFlag.UseVisualStyleBackColor = true;
            this.rbSeznamCzPayClickByFlag.CheckedChanged += new System.EventHandler(this.rbSeznamCzPayClickByFlag_CheckedChanged);
            // 
            // rbSeznamCzPayClickAll
            // 
            this.rbSeznamCzPayClickAll.AutoSize = true;
            this.rbSeznamCzPayClickAll.Location = new System.Drawing.Point(20, 30);
            this.rbSeznamCzPayClickAll.Name = "rbSeznamCzPayClickAll";
            this.rbSeznamCzPayClickAll.Size = new System.Drawing.Size(186, 17);
            this.rbSeznamCzPayClickAll.TabIndex = 35;
            this.rbSeznamCzPayClickAll.TabStop = true;
            this.rbSeznamCzPayClickAll.Text = "Placené prokliky na všechno zboží";
            this.rbSeznamCzPayClickAll.UseVisualStyleBackColor = true;
            this.rbSeznamCzPayClickAll.CheckedChanged += new System.EventHandler(this.SeznamCzPayClickAll_CheckedChanged);
            // 
            // pnFlagsForSeznamCzPayClick
            // 
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickSign1);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickAction);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickSign3);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickTip);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickSign2);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickPreparing);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickSale);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickNew);
            this.pnFlagsForSeznamCzPayClick.Controls.Add(this.chbSeznamCzPayClickOnStore);
            this.pnFlagsForSeznamCzPayClick.Location = new System.Drawing.Point(35, 70);
            this.pnFlagsForSeznamCzPayClick.Name = "pnFlagsForSeznamCzPayClick";
            this.pnFlagsForSeznamCzPayClick.Size = new System.Drawing.Size(355, 62);
            this.pnFlagsForSeznamCzPayClick.TabIndex = 14;
            // 
            // chbSeznamCzPayClickSign1
            // 
            this.chbSeznamCzPayClickSign1.AutoSize = true;
            this.chbSeznamCzPayClickSign1.Location = new System.Drawing.Point(3, 3);
            this.chbSeznamCzPayClickSign1.Name = "chbSeznamCzPayClickSign1";
            this.chbSeznamCzPayClickSign1.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzPayClickSign1.TabIndex = 0;
            this.chbSeznamCzPayClickSign1.Text = "Vlastní příznak 1";
            this.chbSeznamCzPayClickSign1.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickSign1.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickMyBit1_CheckedChanged);
            // 
            // chbSeznamCzPayClickAction
            // 
            this.chbSeznamCzPayClickAction.AutoSize = true;
            this.chbSeznamCzPayClickAction.Location = new System.Drawing.Point(3, 21);
            this.chbSeznamCzPayClickAction.Name = "chbSeznamCzPayClickAction";
            this.chbSeznamCzPayClickAction.Size = new System.Drawing.Size(49, 17);
            this.chbSeznamCzPayClickAction.TabIndex = 23;
            this.chbSeznamCzPayClickAction.Text = "Akce";
            this.chbSeznamCzPayClickAction.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickAction.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickAction_CheckedChanged);
            // 
            // chbSeznamCzPayClickSign3
            // 
            this.chbSeznamCzPayClickSign3.AutoSize = true;
            this.chbSeznamCzPayClickSign3.Location = new System.Drawing.Point(240, 3);
            this.chbSeznamCzPayClickSign3.Name = "chbSeznamCzPayClickSign3";
            this.chbSeznamCzPayClickSign3.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzPayClickSign3.TabIndex = 31;
            this.chbSeznamCzPayClickSign3.Text = "Vlastní příznak 3";
            this.chbSeznamCzPayClickSign3.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickSign3.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickMyBit3_CheckedChanged);
            // 
            // chbSeznamCzPayClickTip
            // 
            this.chbSeznamCzPayClickTip.AutoSize = true;
            this.chbSeznamCzPayClickTip.Location = new System.Drawing.Point(117, 21);
            this.chbSeznamCzPayClickTip.Name = "chbSeznamCzPayClickTip";
            this.chbSeznamCzPayClickTip.Size = new System.Drawing.Size(40, 17);
            this.chbSeznamCzPayClickTip.TabIndex = 24;
            this.chbSeznamCzPayClickTip.Text = "Tip";
            this.chbSeznamCzPayClickTip.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickTip.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickTip_CheckedChanged);
            // 
            // chbSeznamCzPayClickSign2
            // 
            this.chbSeznamCzPayClickSign2.AutoSize = true;
            this.chbSeznamCzPayClickSign2.Location = new System.Drawing.Point(117, 3);
            this.chbSeznamCzPayClickSign2.Name = "chbSeznamCzPayClickSign2";
            this.chbSeznamCzPayClickSign2.Size = new System.Drawing.Size(103, 17);
            this.chbSeznamCzPayClickSign2.TabIndex = 30;
            this.chbSeznamCzPayClickSign2.Text = "Vlastní příznak 2";
            this.chbSeznamCzPayClickSign2.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickSign2.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickMyBit2_CheckedChanged);
            // 
            // chbSeznamCzPayClickPreparing
            // 
            this.chbSeznamCzPayClickPreparing.AutoSize = true;
            this.chbSeznamCzPayClickPreparing.Location = new System.Drawing.Point(240, 21);
            this.chbSeznamCzPayClickPreparing.Name = "chbSeznamCzPayClickPreparing";
            this.chbSeznamCzPayClickPreparing.Size = new System.Drawing.Size(89, 17);
            this.chbSeznamCzPayClickPreparing.TabIndex = 25;
            this.chbSeznamCzPayClickPreparing.Text = "Připravuje se";
            this.chbSeznamCzPayClickPreparing.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickPreparing.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickPreparing_CheckedChanged);
            // 
            // chbSeznamCzPayClickSale
            // 
            this.chbSeznamCzPayClickSale.AutoSize = true;
            this.chbSeznamCzPayClickSale.Location = new System.Drawing.Point(3, 39);
            this.chbSeznamCzPayClickSale.Name = "chbSeznamCzPayClickSale";
            this.chbSeznamCzPayClickSale.Size = new System.Drawing.Size(69, 17);
            this.chbSeznamCzPayClickSale.TabIndex = 26;
            this.chbSeznamCzPayClickSale.Text = "Výprodej";
            this.chbSeznamCzPayClickSale.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickSale.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickSale_CheckedChanged);
            // 
            // chbSeznamCzPayClickNew
            // 
            this.chbSeznamCzPayClickNew.AutoSize = true;
            this.chbSeznamCzPayClickNew.Location = new System.Drawing.Point(240, 39);
            this.chbSeznamCzPayClickNew.Name = "chbSeznamCzPayClickNew";
            this.chbSeznamCzPayClickNew.Size = new System.Drawing.Size(64, 17);
            this.chbSeznamCzPayClickNew.TabIndex = 28;
            this.chbSeznamCzPayClickNew.Text = "Novinka";
            this.chbSeznamCzPayClickNew.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickNew.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickNew_CheckedChanged);
            // 
            // chbSeznamCzPayClickOnStore
            // 
            this.chbSeznamCzPayClickOnStore.AutoSize = true;
            this.chbSeznamCzPayClickOnStore.Location = new System.Drawing.Point(117, 39);
            this.chbSeznamCzPayClickOnStore.Name = "chbSeznamCzPayClickOnStore";
            this.chbSeznamCzPayClickOnStore.Size = new System.Drawing.Size(72, 17);
            this.chbSeznamCzPayClickOnStore.TabIndex = 27;
            this.chbSeznamCzPayClickOnStore.Text = "Na skladě";
            this.chbSeznamCzPayClickOnStore.UseVisualStyleBackColor = true;
            this.chbSeznamCzPayClickOnStore.CheckedChanged += new System.EventHandler(this.chbSeznamCzPayClickOnStock_CheckedChanged);
            // 
            // gpSeznamCzPayClickTitle
            // 
            this.gpSeznamCzPayClickTitle.BackgroundImageEnabled = false;
            this.gpSeznamCzPayClickTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpSeznamCzPayClickTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzPayClickTitle.Controls.Add(this.hlpSeznamCzPayClick);
            this.gpSeznamCzPayClickTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpSeznamCzPayClickTitle.DoubleBufferedEnabled = true;
            this.gpSeznamCzPayClickTitle.DrawBottomLine = true;
            this.gpSeznamCzPayClickTitle.DrawGradient = true;
            this.gpSeznamCzPayClickTitle.DrawLeftLine = true;
            this.gpSeznamCzPayClickTitle.DrawRightLine = false;
            this.gpSeznamCzPayClickTitle.DrawTopLine = false;
            this.gpSeznamCzPayClickTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpSeznamCzPayClickTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzPayClickTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpSeznamCzPayClickTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpSeznamCzPayClickTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpSeznamCzPayClickTitle.GradientAngle = 0F;
            this.gpSeznamCzPayClickTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpSeznamCzPayClickTitle.Image = null;
            this.gpSeznamCzPayClickTitle.ImageXPos = 1;
            this.gpSeznamCzPayClickTitle.ImageYPos = 0;
            this.gpSeznamCzPayClickTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpSeznamCzPayClickTitle.Location = new System.Drawing.Point(0, 1);
            this.gpSeznamCzPayClickTitle.Name = "gpSeznamCzPayClickTitle";
            this.gpSeznamCzPayClickTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpSeznamCzPayClickTitle.Size = new System.Drawing.Size(396, 16);
            this.gpSeznamCzPayClickTitle.TabIndex = 34;
            this.gpSeznamCzPayClickTitle.Text = "Placený proklik";
            this.gpSeznamCzPayClickTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpSeznamCzPayClickTitle.ThemesEnabled = false;
            this.gpSeznamCzPayClickTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpSeznamCzPayClick
            // 
            this.hlpSeznamCzPayClick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpSeznamCzPayClick.Image = ((System.Drawing.Image)(resources.GetObject("hlpSeznamCzPayClick.Image")));
            this.hlpSeznamCzPayClick.Location = new System.Drawing.Point(381, 1);
            this.hlpSeznamCzPayClick.Name = "hlpSeznamCzPayClick";
            this.hlpSeznamCzPayClick.Size = new System.Drawing.Size(14, 14);
            this.hlpSeznamCzPayClick.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSeznamCzPayClick.TabIndex = 32;
            this.hlpSeznamCzPayClick.TabStop = false;
            this.hlpSeznamCzPayClick.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSeznamCzPayClick.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpSeznamCzPayClick.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpSeznamCzPayClickValue
            // 
            this.hlpSeznamCzPayClickValue.Image = ((System.Drawing.Image)(resources.GetObject("hlpSeznamCzPayClickValue.Image")));
            this.hlpSeznamCzPayClickValue.Location = new System.Drawing.Point(374, 138);
            this.hlpSeznamCzPayClickValue.Name = "hlpSeznamCzPayClickValue";
            this.hlpSeznamCzPayClickValue.Size = new System.Drawing.Size(14, 14);
            this.hlpSeznamCzPayClickValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpSeznamCzPayClickValue.TabIndex = 33;
            this.hlpSeznamCzPayClickValue.TabStop = false;
            this.hlpSeznamCzPayClickValue.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSeznamCzPayClickValue.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpSeznamCzPayClickValue.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // cbSeznamCzMaxPayValue
            // 
            this.cbSeznamCzMaxPayValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeznamCzMaxPayValue.FormattingEnabled = true;
            this.cbSeznamCzMaxPayValue.Items.AddRange(new object[] {
            "Nedefinováno",
            "Vlastní číslo 1",
            "Vlastní číslo 2",
            "Vlastní číslo 3"});
            this.cbSeznamCzMaxPayValue.Location = new System.Drawing.Point(192, 138);
            this.cbSeznamCzMaxPayValue.Name = "cbSeznamCzMaxPayValue";
            this.cbSeznamCzMaxPayValue.Size = new System.Drawing.Size(173, 21);
            this.cbSeznamCzMaxPayValue.TabIndex = 29;
            this.cbSeznamCzMaxPayValue.SelectedIndexChanged += new System.EventHandler(this.cbSeznamCzMaxPayValue_SelectedIndexChanged);
            // 
            // lbSeznamCzMaxPayValue
            // 
            this.lbSeznamCzMaxPayValue.AutoSize = true;
            this.lbSeznamCzMaxPayValue.Location = new System.Drawing.Point(17, 142);
            this.lbSeznamCzMaxPayValue.Name = "lbSeznamCzMaxPayValue";
            this.lbSeznamCzMaxPayValue.Size = new System.Drawing.Size(139, 13);
            this.lbSeznamCzMaxPayValue.TabIndex = 21;
            this.lbSeznamCzMaxPayValue.Text = "Maximální hodnota prokliku:";
            // 
            // infoPanel2
            // 
            this.infoPanel2.AutoHide = false;
            this.infoPanel2.BackgroundImageEnabled = true;
            this.infoPanel2.DefaultParagraphBottomMargin = 10F;
            this.infoPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel2.HelpTopic = null;
            this.infoPanel2.LanguageManager = null;
            this.infoPanel2.Location = new System.Drawing.Point(638, 3);
            this.infoPanel2.Name = "infoPanel2";
            this.infoPanel2.Owner = null;
            this.infoPanel2.ResourceManager = null;
            this.infoPanel2.ShowButtonContainer = this.pnZboziCZ;
            this.infoPanel2.Size = new System.Drawing.Size(227, 422);
            this.infoPanel2.TabIndex = 13;
            this.infoPanel2.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // tbHEUREKA
            // 
            this.tbHEUREKA.Controls.Add(this.cbHeurekaCzVideoURL);
            this.tbHEUREKA.Controls.Add(this.chbHeurekaCzParamsGenerate);
            this.tbHEUREKA.Controls.Add(this.lbMaxClickValue);
            this.tbHEUREKA.Controls.Add(this.lbVideoURL);
            this.tbHEUREKA.Controls.Add(this.cbHeurekaCzMaxPayValue);
            this.tbHEUREKA.Controls.Add(this.hlpHeurekaCzVideoURL);
            this.tbHEUREKA.Controls.Add(this.hlpHeurekaCzPayClickValue);
            this.tbHEUREKA.Controls.Add(this.hlpHeurekaCzParamsGenerate);
            this.tbHEUREKA.Controls.Add(this.infoPanel3);
            this.tbHEUREKA.Location = new System.Drawing.Point(4, 22);
            this.tbHEUREKA.Name = "tbHEUREKA";
            this.tbHEUREKA.Padding = new System.Windows.Forms.Padding(3);
            this.tbHEUREKA.Size = new System.Drawing.Size(868, 428);
            this.tbHEUREKA.TabIndex = 2;
            this.tbHEUREKA.Text = "Heureka.cz";
            this.tbHEUREKA.UseVisualStyleBackColor = true;
            // 
            // cbHeurekaCzVideoURL
            // 
            this.cbHeurekaCzVideoURL.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbHeurekaCzVideoURL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeurekaCzVideoURL.FormattingEnabled = true;
            this.cbHeurekaCzVideoURL.Items.AddRange(new object[] {
            "Nedefinováno",
            "Vlastní text 1",
            "Vlastní text 2",
            "Vlastní text 3",
            "Vlastní text 4",
            "Vlastní text 5"});
            this.cbHeurekaCzVideoURL.Location = new System.Drawing.Point(240, 93);
            this.cbHeurekaCzVideoURL.Name = "cbHeurekaCzVideoURL";
            this.cbHeurekaCzVideoURL.Size = new System.Drawing.Size(121, 21);
            this.cbHeurekaCzVideoURL.TabIndex = 34;
            this.cbHeurekaCzVideoURL.SelectedIndexChanged += new System.EventHandler(this.cbHeurekaCzVideoURL_SelectedIndexChanged);
            // 
            // chbHeurekaCzParamsGenerate
            // 
            this.chbHeurekaCzParamsGenerate.AutoSize = true;
            this.chbHeurekaCzParamsGenerate.Location = new System.Drawing.Point(37, 27);
            this.chbHeurekaCzParamsGenerate.Name = "chbHeurekaCzParamsGenerate";
            this.chbHeurekaCzParamsGenerate.Size = new System.Drawing.Size(172, 17);
            this.chbHeurekaCzParamsGenerate.TabIndex = 30;
            this.chbHeurekaCzParamsGenerate.Text = "Generovat parametry výrobků";
            this.chbHeurekaCzParamsGenerate.UseVisualStyleBackColor = true;
            this.chbHeurekaCzParamsGenerate.Visible = false;
            this.chbHeurekaCzParamsGenerate.CheckedChanged += new System.EventHandler(this.chbHeurekaCzParamsGenerate_CheckedChanged);
            // 
            // lbMaxClickValue
            // 
            this.lbMaxClickValue.AutoSize = true;
            this.lbMaxClickValue.Location = new System.Drawing.Point(34, 64);
            this.lbMaxClickValue.Name = "lbMaxClickValue";
            this.lbMaxClickValue.Size = new System.Drawing.Size(135, 13);
            this.lbMaxClickValue.TabIndex = 31;
            this.lbMaxClickValue.Text = "Maximální hodnota prokliku";
            // 
            // lbVideoURL
            // 
            this.lbVideoURL.AutoSize = true;
            this.lbVideoURL.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbVideoURL.Location = new System.Drawing.Point(34, 96);
            this.lbVideoURL.Name = "lbVideoURL";
            this.lbVideoURL.Size = new System.Drawing.Size(55, 13);
            this.lbVideoURL.TabIndex = 33;
            this.lbVideoURL.Text = "Video URL";
            // 
            // cbHeurekaCzMaxPayValue
            // 
            this.cbHeurekaCzMaxPayValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeurekaCzMaxPayValue.FormattingEnabled = true;
            this.cbHeurekaCzMaxPayValue.Items.AddRange(new object[] {
            "Nedefinováno",
            "Vlastní číslo 1",
            "Vlastní číslo 2",
            "Vlastní číslo 3"});
            this.cbHeurekaCzMaxPayValue.Location = new System.Drawing.Point(240, 61);
            this.cbHeurekaCzMaxPayValue.Name = "cbHeurekaCzMaxPayValue";
            this.cbHeurekaCzMaxPayValue.Size = new System.Drawing.Size(121, 21);
            this.cbHeurekaCzMaxPayValue.TabIndex = 32;
            this.cbHeurekaCzMaxPayValue.SelectedIndexChanged += new System.EventHandler(this.cbHeurekaCzMaxPayValue_SelectedIndexChanged);
            // 
            // hlpHeurekaCzVideoURL
            // 
            this.hlpHeurekaCzVideoURL.Image = ((System.Drawing.Image)(resources.GetObject("hlpHeurekaCzVideoURL.Image")));
            this.hlpHeurekaCzVideoURL.Location = new System.Drawing.Point(15, 96);
            this.hlpHeurekaCzVideoURL.Name = "hlpHeurekaCzVideoURL";
            this.hlpHeurekaCzVideoURL.Size = new System.Drawing.Size(14, 14);
            this.hlpHeurekaCzVideoURL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpHeurekaCzVideoURL.TabIndex = 37;
            this.hlpHeurekaCzVideoURL.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpHeurekaCzVideoURL, "tady bude nejaky tip");
            this.hlpHeurekaCzVideoURL.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpHeurekaCzVideoURL.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpHeurekaCzVideoURL.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpHeurekaCzPayClickValue
            // 
            this.hlpHeurekaCzPayClickValue.Image = ((System.Drawing.Image)(resources.GetObject("hlpHeurekaCzPayClickValue.Image")));
            this.hlpHeurekaCzPayClickValue.Location = new System.Drawing.Point(15, 64);
            this.hlpHeurekaCzPayClickValue.Name = "hlpHeurekaCzPayClickValue";
            this.hlpHeurekaCzPayClickValue.Size = new System.Drawing.Size(14, 14);
            this.hlpHeurekaCzPayClickValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpHeurekaCzPayClickValue.TabIndex = 36;
            this.hlpHeurekaCzPayClickValue.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpHeurekaCzPayClickValue, "tady bude nejaky tip");
            this.hlpHeurekaCzPayClickValue.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpHeurekaCzPayClickValue.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpHeurekaCzPayClickValue.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpHeurekaCzParamsGenerate
            // 
            this.hlpHeurekaCzParamsGenerate.Image = ((System.Drawing.Image)(resources.GetObject("hlpHeurekaCzParamsGenerate.Image")));
            this.hlpHeurekaCzParamsGenerate.Location = new System.Drawing.Point(15, 27);
            this.hlpHeurekaCzParamsGenerate.Name = "hlpHeurekaCzParamsGenerate";
            this.hlpHeurekaCzParamsGenerate.Size = new System.Drawing.Size(14, 14);
            this.hlpHeurekaCzParamsGenerate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpHeurekaCzParamsGenerate.TabIndex = 35;
            this.hlpHeurekaCzParamsGenerate.TabStop = false;
            this.toolTip1.SetToolTip(this.hlpHeurekaCzParamsGenerate, "tady bude nejaky tip");
            this.hlpHeurekaCzParamsGenerate.Visible = false;
            this.hlpHeurekaCzParamsGenerate.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpHeurekaCzParamsGenerate.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpHeurekaCzParamsGenerate.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // infoPanel3
            // 
            this.infoPanel3.AutoHide = false;
            this.infoPanel3.BackgroundImageEnabled = true;
            this.infoPanel3.DefaultParagraphBottomMargin = 10F;
            this.infoPanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel3.HelpTopic = null;
            this.infoPanel3.LanguageManager = null;
            this.infoPanel3.Location = new System.Drawing.Point(638, 3);
            this.infoPanel3.Name = "infoPanel3";
            this.infoPanel3.Owner = null;
            this.infoPanel3.ResourceManager = null;
            this.infoPanel3.ShowButtonContainer = this.tbHEUREKA;
            this.infoPanel3.Size = new System.Drawing.Size(227, 422);
            this.infoPanel3.TabIndex = 38;
            this.infoPanel3.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // tbGOOGLE
            // 
            this.tbGOOGLE.Controls.Add(this.infoPanel4);
            this.tbGOOGLE.Controls.Add(this.avGradientPanel1);
            this.tbGOOGLE.Location = new System.Drawing.Point(4, 22);
            this.tbGOOGLE.Name = "tbGOOGLE";
            this.tbGOOGLE.Size = new System.Drawing.Size(868, 428);
            this.tbGOOGLE.TabIndex = 3;
            this.tbGOOGLE.Text = "Google.cz - nákupy";
            this.tbGOOGLE.UseVisualStyleBackColor = true;
            // 
            // infoPanel4
            // 
            this.infoPanel4.AutoHide = false;
            this.infoPanel4.BackgroundImageEnabled = true;
            this.infoPanel4.DefaultParagraphBottomMargin = 10F;
            this.infoPanel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanel4.HelpTopic = null;
            this.infoPanel4.LanguageManager = null;
            this.infoPanel4.Location = new System.Drawing.Point(641, 0);
            this.infoPanel4.Name = "infoPanel4";
            this.infoPanel4.Owner = null;
            this.infoPanel4.ResourceManager = null;
            this.infoPanel4.ShowButtonContainer = this.tbGOOGLE;
            this.infoPanel4.Size = new System.Drawing.Size(227, 428);
            this.infoPanel4.TabIndex = 39;
            this.infoPanel4.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.hlpAdwordsEnabled);
            this.avGradientPanel1.Controls.Add(this.hlpAdwordsLabels);
            this.avGradientPanel1.Controls.Add(this.cbAddWordsLabels);
            this.avGradientPanel1.Controls.Add(this.lAdwordsLabels);
            this.avGradientPanel1.Controls.Add(this.rbAdwordsFlags);
            this.avGradientPanel1.Controls.Add(this.rbAdwordsAll);
            this.avGradientPanel1.Controls.Add(this.pnAdwordsEnabledPanel);
            this.avGradientPanel1.Controls.Add(this.gpGoogleAdwordsTitle);
            this.avGradientPanel1.Controls.Add(this.hlpAdwordsGroup);
            this.avGradientPanel1.Controls.Add(this.cbAdwordsGrouping);
            this.avGradientPanel1.Controls.Add(this.lAdwordsGrouping);
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(18, 27);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.avGradientPanel1.Size = new System.Drawing.Size(482, 199);
            this.avGradientPanel1.TabIndex = 7;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = false;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            // 
            // hlpAdwordsEnabled
            // 
            this.hlpAdwordsEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpAdwordsEnabled.Image = ((System.Drawing.Image)(resources.GetObject("hlpAdwordsEnabled.Image")));
            this.hlpAdwordsEnabled.Location = new System.Drawing.Point(400, 51);
            this.hlpAdwordsEnabled.Name = "hlpAdwordsEnabled";
            this.hlpAdwordsEnabled.Size = new System.Drawing.Size(14, 14);
            this.hlpAdwordsEnabled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpAdwordsEnabled.TabIndex = 40;
            this.hlpAdwordsEnabled.TabStop = false;
            this.hlpAdwordsEnabled.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpAdwordsEnabled.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpAdwordsEnabled.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpAdwordsLabels
            // 
            this.hlpAdwordsLabels.Image = ((System.Drawing.Image)(resources.GetObject("hlpAdwordsLabels.Image")));
            this.hlpAdwordsLabels.Location = new System.Drawing.Point(400, 165);
            this.hlpAdwordsLabels.Name = "hlpAdwordsLabels";
            this.hlpAdwordsLabels.Size = new System.Drawing.Size(14, 14);
            this.hlpAdwordsLabels.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpAdwordsLabels.TabIndex = 39;
            this.hlpAdwordsLabels.TabStop = false;
            this.hlpAdwordsLabels.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpAdwordsLabels.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpAdwordsLabels.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // cbAddWordsLabels
            // 
            this.cbAddWordsLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddWordsLabels.FormattingEnabled = true;
            this.cbAddWordsLabels.Items.AddRange(new object[] {
            "Nedefinováno",
            "Vlastní číslo 1",
            "Vlastní číslo 2",
            "Vlastní číslo 3"});
            this.cbAddWordsLabels.Location = new System.Drawing.Point(188, 165);
            this.cbAddWordsLabels.Name = "cbAddWordsLabels";
            this.cbAddWordsLabels.Size = new System.Drawing.Size(202, 21);
            this.cbAddWordsLabels.TabIndex = 38;
            this.cbAddWordsLabels.SelectedIndexChanged += new System.EventHandler(this.cbAddWordsLabels_SelectedIndexChanged);
            // 
            // lAdwordsLabels
            // 
            this.lAdwordsLabels.AutoSize = true;
            this.lAdwordsLabels.Location = new System.Drawing.Point(17, 169);
            this.lAdwordsLabels.Name = "lAdwordsLabels";
            this.lAdwordsLabels.Size = new System.Drawing.Size(83, 13);
            this.lAdwordsLabels.TabIndex = 37;
            this.lAdwordsLabels.Text = "Štítky Adwords:";
            // 
            // rbAdwordsFlags
            // 
            this.rbAdwordsFlags.AutoSize = true;
            this.rbAdwordsFlags.Location = new System.Drawing.Point(21, 51);
            this.rbAdwordsFlags.Name = "rbAdwordsFlags";
            this.rbAdwordsFlags.Size = new System.Drawing.Size(205, 17);
            this.rbAdwordsFlags.TabIndex = 36;
            this.rbAdwordsFlags.TabStop = true;
            this.rbAdwordsFlags.Text = "Zveřejnit jen zboží označené příznaky";
            this.rbAdwordsFlags.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbAdwordsFlags.UseVisualStyleBackColor = true;
            this.rbAdwordsFlags.CheckedChanged += new System.EventHandler(this.rbAdwordsAll_CheckedChanged);
            // 
            // rbAdwordsAll
            // 
            this.rbAdwordsAll.AutoSize = true;
            this.rbAdwordsAll.Location = new System.Drawing.Point(20, 30);
            this.rbAdwordsAll.Name = "rbAdwordsAll";
            this.rbAdwordsAll.Size = new System.Drawing.Size(223, 17);
            this.rbAdwordsAll.TabIndex = 35;
            this.rbAdwordsAll.TabStop = true;
            this.rbAdwordsAll.Text = "Zveřejnit všechny výrobky v síti Adwords";
            this.rbAdwordsAll.UseVisualStyleBackColor = true;
            this.rbAdwordsAll.CheckedChanged += new System.EventHandler(this.rbAdwordsAll_CheckedChanged);
            // 
            // pnAdwordsEnabledPanel
            // 
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledSign1);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledAction);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledSign3);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledTip);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledSign2);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledPreparing);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledSale);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledNew);
            this.pnAdwordsEnabledPanel.Controls.Add(this.chbAdwordsEnabledOnStore);
            this.pnAdwordsEnabledPanel.Location = new System.Drawing.Point(35, 70);
            this.pnAdwordsEnabledPanel.Name = "pnAdwordsEnabledPanel";
            this.pnAdwordsEnabledPanel.Size = new System.Drawing.Size(379, 62);
            this.pnAdwordsEnabledPanel.TabIndex = 14;
            // 
            // chbAdwordsEnabledSign1
            // 
            this.chbAdwordsEnabledSign1.AutoSize = true;
            this.chbAdwordsEnabledSign1.Location = new System.Drawing.Point(3, 3);
            this.chbAdwordsEnabledSign1.Name = "chbAdwordsEnabledSign1";
            this.chbAdwordsEnabledSign1.Size = new System.Drawing.Size(103, 17);
            this.chbAdwordsEnabledSign1.TabIndex = 0;
            this.chbAdwordsEnabledSign1.Text = "Vlastní příznak 1";
            this.chbAdwordsEnabledSign1.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledSign1.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledAction
            // 
            this.chbAdwordsEnabledAction.AutoSize = true;
            this.chbAdwordsEnabledAction.Location = new System.Drawing.Point(3, 21);
            this.chbAdwordsEnabledAction.Name = "chbAdwordsEnabledAction";
            this.chbAdwordsEnabledAction.Size = new System.Drawing.Size(49, 17);
            this.chbAdwordsEnabledAction.TabIndex = 23;
            this.chbAdwordsEnabledAction.Text = "Akce";
            this.chbAdwordsEnabledAction.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledAction.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledSign3
            // 
            this.chbAdwordsEnabledSign3.AutoSize = true;
            this.chbAdwordsEnabledSign3.Location = new System.Drawing.Point(240, 3);
            this.chbAdwordsEnabledSign3.Name = "chbAdwordsEnabledSign3";
            this.chbAdwordsEnabledSign3.Size = new System.Drawing.Size(103, 17);
            this.chbAdwordsEnabledSign3.TabIndex = 31;
            this.chbAdwordsEnabledSign3.Text = "Vlastní příznak 3";
            this.chbAdwordsEnabledSign3.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledSign3.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledTip
            // 
            this.chbAdwordsEnabledTip.AutoSize = true;
            this.chbAdwordsEnabledTip.Location = new System.Drawing.Point(117, 21);
            this.chbAdwordsEnabledTip.Name = "chbAdwordsEnabledTip";
            this.chbAdwordsEnabledTip.Size = new System.Drawing.Size(40, 17);
            this.chbAdwordsEnabledTip.TabIndex = 24;
            this.chbAdwordsEnabledTip.Text = "Tip";
            this.chbAdwordsEnabledTip.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledTip.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledSign2
            // 
            this.chbAdwordsEnabledSign2.AutoSize = true;
            this.chbAdwordsEnabledSign2.Location = new System.Drawing.Point(117, 3);
            this.chbAdwordsEnabledSign2.Name = "chbAdwordsEnabledSign2";
            this.chbAdwordsEnabledSign2.Size = new System.Drawing.Size(103, 17);
            this.chbAdwordsEnabledSign2.TabIndex = 30;
            this.chbAdwordsEnabledSign2.Text = "Vlastní příznak 2";
            this.chbAdwordsEnabledSign2.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledSign2.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledPreparing
            // 
            this.chbAdwordsEnabledPreparing.AutoSize = true;
            this.chbAdwordsEnabledPreparing.Location = new System.Drawing.Point(240, 21);
            this.chbAdwordsEnabledPreparing.Name = "chbAdwordsEnabledPreparing";
            this.chbAdwordsEnabledPreparing.Size = new System.Drawing.Size(89, 17);
            this.chbAdwordsEnabledPreparing.TabIndex = 25;
            this.chbAdwordsEnabledPreparing.Text = "Připravuje se";
            this.chbAdwordsEnabledPreparing.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledPreparing.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledSale
            // 
            this.chbAdwordsEnabledSale.AutoSize = true;
            this.chbAdwordsEnabledSale.Location = new System.Drawing.Point(3, 39);
            this.chbAdwordsEnabledSale.Name = "chbAdwordsEnabledSale";
            this.chbAdwordsEnabledSale.Size = new System.Drawing.Size(69, 17);
            this.chbAdwordsEnabledSale.TabIndex = 26;
            this.chbAdwordsEnabledSale.Text = "Výprodej";
            this.chbAdwordsEnabledSale.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledSale.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledNew
            // 
            this.chbAdwordsEnabledNew.AutoSize = true;
            this.chbAdwordsEnabledNew.Location = new System.Drawing.Point(240, 39);
            this.chbAdwordsEnabledNew.Name = "chbAdwordsEnabledNew";
            this.chbAdwordsEnabledNew.Size = new System.Drawing.Size(64, 17);
            this.chbAdwordsEnabledNew.TabIndex = 28;
            this.chbAdwordsEnabledNew.Text = "Novinka";
            this.chbAdwordsEnabledNew.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledNew.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // chbAdwordsEnabledOnStore
            // 
            this.chbAdwordsEnabledOnStore.AutoSize = true;
            this.chbAdwordsEnabledOnStore.Location = new System.Drawing.Point(117, 39);
            this.chbAdwordsEnabledOnStore.Name = "chbAdwordsEnabledOnStore";
            this.chbAdwordsEnabledOnStore.Size = new System.Drawing.Size(72, 17);
            this.chbAdwordsEnabledOnStore.TabIndex = 27;
            this.chbAdwordsEnabledOnStore.Text = "Na skladě";
            this.chbAdwordsEnabledOnStore.UseVisualStyleBackColor = true;
            this.chbAdwordsEnabledOnStore.CheckedChanged += new System.EventHandler(this.chbAdwordsEnabledSign1_CheckedChanged);
            // 
            // gpGoogleAdwordsTitle
            // 
            this.gpGoogleAdwordsTitle.BackgroundImageEnabled = false;
            this.gpGoogleAdwordsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpGoogleAdwordsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpGoogleAdwordsTitle.Controls.Add(this.hlpGoogleAdwords);
            this.gpGoogleAdwordsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpGoogleAdwordsTitle.DoubleBufferedEnabled = true;
            this.gpGoogleAdwordsTitle.DrawBottomLine = true;
            this.gpGoogleAdwordsTitle.DrawGradient = true;
            this.gpGoogleAdwordsTitle.DrawLeftLine = true;
            this.gpGoogleAdwordsTitle.DrawRightLine = false;
            this.gpGoogleAdwordsTitle.DrawTopLine = false;
            this.gpGoogleAdwordsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpGoogleAdwordsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpGoogleAdwordsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpGoogleAdwordsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpGoogleAdwordsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpGoogleAdwordsTitle.GradientAngle = 0F;
            this.gpGoogleAdwordsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpGoogleAdwordsTitle.Image = null;
            this.gpGoogleAdwordsTitle.ImageXPos = 1;
            this.gpGoogleAdwordsTitle.ImageYPos = 0;
            this.gpGoogleAdwordsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpGoogleAdwordsTitle.Location = new System.Drawing.Point(0, 1);
            this.gpGoogleAdwordsTitle.Name = "gpGoogleAdwordsTitle";
            this.gpGoogleAdwordsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpGoogleAdwordsTitle.Size = new System.Drawing.Size(482, 16);
            this.gpGoogleAdwordsTitle.TabIndex = 34;
            this.gpGoogleAdwordsTitle.Text = "Zveřejnění zboží v Adwords";
            this.gpGoogleAdwordsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpGoogleAdwordsTitle.ThemesEnabled = false;
            this.gpGoogleAdwordsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpGoogleAdwords
            // 
            this.hlpGoogleAdwords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpGoogleAdwords.Image = ((System.Drawing.Image)(resources.GetObject("hlpGoogleAdwords.Image")));
            this.hlpGoogleAdwords.Location = new System.Drawing.Point(467, 1);
            this.hlpGoogleAdwords.Name = "hlpGoogleAdwords";
            this.hlpGoogleAdwords.Size = new System.Drawing.Size(14, 14);
            this.hlpGoogleAdwords.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpGoogleAdwords.TabIndex = 32;
            this.hlpGoogleAdwords.TabStop = false;
            this.hlpGoogleAdwords.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpGoogleAdwords.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpGoogleAdwords.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpAdwordsGroup
            // 
            this.hlpAdwordsGroup.Image = ((System.Drawing.Image)(resources.GetObject("hlpAdwordsGroup.Image")));
            this.hlpAdwordsGroup.Location = new System.Drawing.Point(400, 138);
            this.hlpAdwordsGroup.Name = "hlpAdwordsGroup";
            this.hlpAdwordsGroup.Size = new System.Drawing.Size(14, 14);
            this.hlpAdwordsGroup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpAdwordsGroup.TabIndex = 33;
            this.hlpAdwordsGroup.TabStop = false;
            this.hlpAdwordsGroup.Click += new System.EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpAdwordsGroup.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpAdwordsGroup.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // cbAdwordsGrouping
            // 
            this.cbAdwordsGrouping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAdwordsGrouping.FormattingEnabled = true;
            this.cbAdwordsGrouping.Items.AddRange(new object[] {
            "Nedefinováno",
            "Vlastní číslo 1",
            "Vlastní číslo 2",
            "Vlastní číslo 3"});
            this.cbAdwordsGrouping.Location = new System.Drawing.Point(188, 138);
            this.cbAdwordsGrouping.Name = "cbAdwordsGrouping";
            this.cbAdwordsGrouping.Size = new System.Drawing.Size(202, 21);
            this.cbAdwordsGrouping.TabIndex = 29;
            this.cbAdwordsGrouping.SelectedIndexChanged += new System.EventHandler(this.cbAdwordsGrouping_SelectedIndexChanged);
            // 
            // lAdwordsGrouping
            // 
            this.lAdwordsGrouping.AutoSize = true;
            this.lAdwordsGrouping.Location = new System.Drawing.Point(17, 142);
            this.lAdwordsGrouping.Name = "lAdwordsGrouping";
            this.lAdwordsGrouping.Size = new System.Drawing.Size(93, 13);
            this.lAdwordsGrouping.TabIndex = 21;
            this.lAdwordsGrouping.Text = "Skupina Adwords:";
            // 
            // pnTopSeparator
            // 
            this.pnTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopSeparator.Location = new System.Drawing.Point(0, 0);
            this.pnTopSeparator.Name = "pnTopSeparator";
            this.pnTopSeparator.Size = new System.Drawing.Size(903, 15);
            this.pnTopSeparator.TabIndex = 20;
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(1, 51);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(5);
            this.pnlDescription.Size = new System.Drawing.Size(903, 44);
            this.pnlDescription.TabIndex = 19;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(43, 5);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(855, 34);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
            this.pbImage.Location = new System.Drawing.Point(5, 5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pbImage.Size = new System.Drawing.Size(38, 34);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.toolStrip1.Location = new System.Drawing.Point(1, 26);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(903, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = global::Quaretix.InShop.Designer.Modules.XMLFeedsModule.Properties.Resources.save;
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Controls.Add(this.lblSubtitle);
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
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(1, 1);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(903, 25);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "XML feedy";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblSubtitle.Location = new System.Drawing.Point(148, 4);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(271, 18);
            this.lblSubtitle.TabIndex = 0;
            this.lblSubtitle.Text = "Nastavení XML feedů pro vyhledávače";
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(905, 584);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tcXMLFeeds.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.pnGeneral.ResumeLayout(false);
            this.gbSelectToPresnt.ResumeLayout(false);
            this.gbSelectToPresnt.PerformLayout();
            this.gpSelectToPresentTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpSelectToPresnt)).EndInit();
            this.gbName.ResumeLayout(false);
            this.gbName.PerformLayout();
            this.gpNameTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).EndInit();
            this.gbCategorySettings.ResumeLayout(false);
            this.gbCategorySettings.PerformLayout();
            this.gpCategorySettingsTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpCategory)).EndInit();
            this.gbDescription.ResumeLayout(false);
            this.gbDescription.PerformLayout();
            this.gpDescriptionTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpDescription)).EndInit();
            this.tbZBOZICZ.ResumeLayout(false);
            this.pnZboziCZ.ResumeLayout(false);
            this.pnZboziCZ.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzParamsGenerate)).EndInit();
            this.gbSeznamCzShowFirmy.ResumeLayout(false);
            this.gbSeznamCzShowFirmy.PerformLayout();
            this.gpSeznamCzShowFirmyTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzShowFirmy)).EndInit();
            this.gbSeznamCzPayClick.ResumeLayout(false);
            this.gbSeznamCzPayClick.PerformLayout();
            this.pnFlagsForSeznamCzPayClick.ResumeLayout(false);
            this.pnFlagsForSeznamCzPayClick.PerformLayout();
            this.gpSeznamCzPayClickTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzPayClick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpSeznamCzPayClickValue)).EndInit();
            this.tbHEUREKA.ResumeLayout(false);
            this.tbHEUREKA.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzVideoURL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzPayClickValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpHeurekaCzParamsGenerate)).EndInit();
            this.tbGOOGLE.ResumeLayout(false);
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsLabels)).EndInit();
            this.pnAdwordsEnabledPanel.ResumeLayout(false);
            this.pnAdwordsEnabledPanel.PerformLayout();
            this.gpGoogleAdwordsTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpGoogleAdwords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpAdwordsGroup)).EndInit();
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
