namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
  partial class ModuleControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.ilImages = new System.Windows.Forms.ImageList(this.components);
      this.pnlClientArea = new System.Windows.Forms.Panel();
      this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.toolStrip2 = new System.Windows.Forms.ToolStrip();
      this.tsSearchLabel = new System.Windows.Forms.ToolStripLabel();
      this.tsSearch = new System.Windows.Forms.ToolStripTextBox();
      this.btnSearch = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.tsAutoSaveMain = new Quaretix.InShop.Designer.GUI.Components.PKToolStripSplitButton();
      this.tsAutoSaveAlways = new System.Windows.Forms.ToolStripMenuItem();
      this.tsAutoSaveAsk = new System.Windows.Forms.ToolStripMenuItem();
      this.tsAutoSaveNever = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.tpSlimText = new System.Windows.Forms.ToolStripLabel();
      this.tsSelView = new System.Windows.Forms.ToolStripComboBox();
      this.tsAddText = new System.Windows.Forms.ToolStripButton();
      this.tsRemoveText = new System.Windows.Forms.ToolStripButton();
      this.btnExportData = new System.Windows.Forms.ToolStripButton();
      this.btnImportData = new System.Windows.Forms.ToolStripDropDownButton();
      this.btnImportXmlData = new System.Windows.Forms.ToolStripMenuItem();
      this.btnImportCSVData = new System.Windows.Forms.ToolStripMenuItem();
      this.gbText = new System.Windows.Forms.GroupBox();
      this.textEditToolBar1 = new Quaretix.InShop.Designer.GUI.Components.TextEditToolBar();
      this.tbText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
      this.leTextIdentifier = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.leTextID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.tbOriginalText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
      this.btnUpdateText = new System.Windows.Forms.Button();
      this.cbUseText = new System.Windows.Forms.CheckBox();
      this.lblDefText = new System.Windows.Forms.Label();
      this.tpSlimTextEdit = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.tvTexts = new System.Windows.Forms.TreeView();
      this.toolStrip3 = new System.Windows.Forms.ToolStrip();
      this.tsSelViewLabel = new System.Windows.Forms.ToolStripLabel();
      this.tsSelView2 = new System.Windows.Forms.ToolStripComboBox();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.btnAddText = new System.Windows.Forms.ToolStripButton();
      this.btnDeleteText = new System.Windows.Forms.ToolStripButton();
      this.panel2 = new System.Windows.Forms.Panel();
      this.cbProfiles = new System.Windows.Forms.ComboBox();
      this.tpSlimProfile = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.pnlClientArea.SuspendLayout();
      this.avGradientPanel2.SuspendLayout();
      this.toolStrip2.SuspendLayout();
      this.gbText.SuspendLayout();
      this.avGradientPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel3.SuspendLayout();
      this.toolStrip3.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitter1
      // 
      this.splitter1.Location = new System.Drawing.Point(234, 0);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(3, 489);
      this.splitter1.TabIndex = 5;
      this.splitter1.TabStop = false;
      // 
      // ilImages
      // 
      this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
      this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
      this.ilImages.Images.SetKeyName(0, "kostka_small_bw.png");
      this.ilImages.Images.SetKeyName(1, "kostka_small.png");
      this.ilImages.Images.SetKeyName(2, "kostka_small_orange.png");
      this.ilImages.Images.SetKeyName(3, "outlook_slozka.png");
      // 
      // pnlClientArea
      // 
      this.pnlClientArea.Controls.Add(this.avGradientPanel2);
      this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlClientArea.Location = new System.Drawing.Point(237, 0);
      this.pnlClientArea.Name = "pnlClientArea";
      this.pnlClientArea.Size = new System.Drawing.Size(839, 489);
      this.pnlClientArea.TabIndex = 6;
      // 
      // avGradientPanel2
      // 
      this.avGradientPanel2.BackgroundImageEnabled = false;
      this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel2.Controls.Add(this.toolStrip2);
      this.avGradientPanel2.Controls.Add(this.gbText);
      this.avGradientPanel2.Controls.Add(this.tpSlimTextEdit);
      this.avGradientPanel2.Controls.Add(this.tpText);
      this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.avGradientPanel2.DoubleBufferedEnabled = true;
      this.avGradientPanel2.DrawBottomLine = true;
      this.avGradientPanel2.DrawGradient = true;
      this.avGradientPanel2.DrawLeftLine = true;
      this.avGradientPanel2.DrawRightLine = true;
      this.avGradientPanel2.DrawTopLine = true;
      this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.GradientAngle = 90F;
      this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel2.Image = null;
      this.avGradientPanel2.ImageXPos = 4;
      this.avGradientPanel2.ImageYPos = 3;
      this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
      this.avGradientPanel2.Name = "avGradientPanel2";
      this.avGradientPanel2.Size = new System.Drawing.Size(839, 489);
      this.avGradientPanel2.TabIndex = 0;
      this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel2.ThemesEnabled = true;
      this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // toolStrip2
      // 
      this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSearchLabel,
            this.tsSearch,
            this.btnSearch,
            this.toolStripSeparator2,
            this.tsAutoSaveMain,
            this.toolStripSeparator1,
            this.tpSlimText,
            this.tsSelView,
            this.tsAddText,
            this.tsRemoveText,
            this.btnExportData,
            this.btnImportData});
      this.toolStrip2.Location = new System.Drawing.Point(0, 43);
      this.toolStrip2.Name = "toolStrip2";
      this.toolStrip2.Size = new System.Drawing.Size(839, 25);
      this.toolStrip2.TabIndex = 7;
      this.toolStrip2.Text = "toolStrip2";
      this.toolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip2_ItemClicked);
      this.toolStrip2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      // 
      // tsSearchLabel
      // 
      this.tsSearchLabel.Name = "tsSearchLabel";
      this.tsSearchLabel.Size = new System.Drawing.Size(86, 22);
      this.tsSearchLabel.Text = "toolStripLabel1";
      this.tsSearchLabel.Click += new System.EventHandler(this.tsSearchLabel_Click);
      // 
      // tsSearch
      // 
      this.tsSearch.Name = "tsSearch";
      this.tsSearch.Size = new System.Drawing.Size(150, 25);
      this.tsSearch.Enter += new System.EventHandler(this.tsSearch_Enter);
      this.tsSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsSearch_KeyDown);
      // 
      // btnSearch
      // 
      this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
      this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new System.Drawing.Size(46, 22);
      this.btnSearch.Text = "Hledat";
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // tsAutoSaveMain
      // 
      this.tsAutoSaveMain.Checked = false;
      this.tsAutoSaveMain.ContextMenuStrip = null;
      this.tsAutoSaveMain.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.tsAutoSaveMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAutoSaveAlways,
            this.tsAutoSaveAsk,
            this.tsAutoSaveNever});
      this.tsAutoSaveMain.Image = ((System.Drawing.Image)(resources.GetObject("tsAutoSaveMain.Image")));
      this.tsAutoSaveMain.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsAutoSaveMain.Name = "tsAutoSaveMain";
      this.tsAutoSaveMain.Size = new System.Drawing.Size(32, 22);
      this.tsAutoSaveMain.Text = "pkToolStripSplitButton1";
      // 
      // tsAutoSaveAlways
      // 
      this.tsAutoSaveAlways.Image = ((System.Drawing.Image)(resources.GetObject("tsAutoSaveAlways.Image")));
      this.tsAutoSaveAlways.Name = "tsAutoSaveAlways";
      this.tsAutoSaveAlways.Size = new System.Drawing.Size(183, 22);
      this.tsAutoSaveAlways.Text = "Ukládat automaticky";
      this.tsAutoSaveAlways.Click += new System.EventHandler(this.tsAutoSaveAlways_Click);
      // 
      // tsAutoSaveAsk
      // 
      this.tsAutoSaveAsk.Image = ((System.Drawing.Image)(resources.GetObject("tsAutoSaveAsk.Image")));
      this.tsAutoSaveAsk.Name = "tsAutoSaveAsk";
      this.tsAutoSaveAsk.Size = new System.Drawing.Size(183, 22);
      this.tsAutoSaveAsk.Text = "Vždy se dotázat";
      this.tsAutoSaveAsk.Click += new System.EventHandler(this.tsAutoSaveAsk_Click);
      // 
      // tsAutoSaveNever
      // 
      this.tsAutoSaveNever.Image = ((System.Drawing.Image)(resources.GetObject("tsAutoSaveNever.Image")));
      this.tsAutoSaveNever.Name = "tsAutoSaveNever";
      this.tsAutoSaveNever.Size = new System.Drawing.Size(183, 22);
      this.tsAutoSaveNever.Text = "Ukládat jen ručně";
      this.tsAutoSaveNever.Click += new System.EventHandler(this.tsAutoSaveNever_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // tpSlimText
      // 
      this.tpSlimText.Name = "tpSlimText";
      this.tpSlimText.Size = new System.Drawing.Size(86, 22);
      this.tpSlimText.Text = "toolStripLabel1";
      this.tpSlimText.Visible = false;
      // 
      // tsSelView
      // 
      this.tsSelView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.tsSelView.Name = "tsSelView";
      this.tsSelView.Size = new System.Drawing.Size(121, 25);
      this.tsSelView.Visible = false;
      this.tsSelView.SelectedIndexChanged += new System.EventHandler(this.tsSelView_SelectedIndexChanged_1);
      // 
      // tsAddText
      // 
      this.tsAddText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.tsAddText.Image = ((System.Drawing.Image)(resources.GetObject("tsAddText.Image")));
      this.tsAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsAddText.Name = "tsAddText";
      this.tsAddText.Size = new System.Drawing.Size(64, 22);
      this.tsAddText.Text = "Přidat text";
      this.tsAddText.Visible = false;
      this.tsAddText.Click += new System.EventHandler(this.btnAddText_Click);
      // 
      // tsRemoveText
      // 
      this.tsRemoveText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.tsRemoveText.Image = ((System.Drawing.Image)(resources.GetObject("tsRemoveText.Image")));
      this.tsRemoveText.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsRemoveText.Name = "tsRemoveText";
      this.tsRemoveText.Size = new System.Drawing.Size(82, 22);
      this.tsRemoveText.Text = "Odstranit text";
      this.tsRemoveText.Visible = false;
      this.tsRemoveText.Click += new System.EventHandler(this.btnDeleteText_Click);
      // 
      // btnExportData
      // 
      this.btnExportData.Image = ((System.Drawing.Image)(resources.GetObject("btnExportData.Image")));
      this.btnExportData.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnExportData.Name = "btnExportData";
      this.btnExportData.Size = new System.Drawing.Size(92, 22);
      this.btnExportData.Text = "Exportovat...";
      this.btnExportData.Click += new System.EventHandler(this.btnExportData_Click);
      // 
      // btnImportData
      // 
      this.btnImportData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnImportXmlData,
            this.btnImportCSVData});
      this.btnImportData.Image = ((System.Drawing.Image)(resources.GetObject("btnImportData.Image")));
      this.btnImportData.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnImportData.Name = "btnImportData";
      this.btnImportData.Size = new System.Drawing.Size(104, 22);
      this.btnImportData.Text = "Importovat...";
      // 
      // btnImportXmlData
      // 
      this.btnImportXmlData.Name = "btnImportXmlData";
      this.btnImportXmlData.Size = new System.Drawing.Size(270, 22);
      this.btnImportXmlData.Text = "Importovat texty z formátu XML";
      this.btnImportXmlData.Click += new System.EventHandler(this.btnImportXmlData_Click);
      // 
      // btnImportCSVData
      // 
      this.btnImportCSVData.Name = "btnImportCSVData";
      this.btnImportCSVData.Size = new System.Drawing.Size(270, 22);
      this.btnImportCSVData.Text = "Importovat texty z textového formátu";
      this.btnImportCSVData.Click += new System.EventHandler(this.btnImportCSVData_Click);
      // 
      // gbText
      // 
      this.gbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbText.BackColor = System.Drawing.Color.Transparent;
      this.gbText.Controls.Add(this.textEditToolBar1);
      this.gbText.Controls.Add(this.leTextIdentifier);
      this.gbText.Controls.Add(this.leTextID);
      this.gbText.Controls.Add(this.tbOriginalText);
      this.gbText.Controls.Add(this.btnUpdateText);
      this.gbText.Controls.Add(this.tbText);
      this.gbText.Controls.Add(this.cbUseText);
      this.gbText.Controls.Add(this.lblDefText);
      this.gbText.Location = new System.Drawing.Point(15, 76);
      this.gbText.Name = "gbText";
      this.gbText.Size = new System.Drawing.Size(807, 398);
      this.gbText.TabIndex = 6;
      this.gbText.TabStop = false;
      this.gbText.Text = "Hodnota textu pro zvolenou jazykovou mutaci a profil";
      this.gbText.Visible = false;
      // 
      // textEditToolBar1
      // 
      this.textEditToolBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textEditToolBar1.BackColor = System.Drawing.Color.Transparent;
      this.textEditToolBar1.Enabled = false;
      this.textEditToolBar1.FormPlacementManager = null;
      this.textEditToolBar1.InsertImageEnabled = false;
      this.textEditToolBar1.LanguageManager = null;
      this.textEditToolBar1.LocalImages = null;
      this.textEditToolBar1.LocalImagesRoot = null;
      this.textEditToolBar1.Location = new System.Drawing.Point(708, 194);
      this.textEditToolBar1.Name = "textEditToolBar1";
      this.textEditToolBar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.textEditToolBar1.Size = new System.Drawing.Size(84, 27);
      this.textEditToolBar1.TabIndex = 11;
      this.textEditToolBar1.TextBox = this.tbText;
      // 
      // tbText
      // 
      this.tbText.AcceptsReturn = true;
      this.tbText.AcceptsTab = true;
      this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbText.EmptyText = "";
      this.tbText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbText.HtmlText = "";
      this.tbText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.tbText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.tbText.LabelSpacing = 3;
      this.tbText.LabelText = "";
      this.tbText.Location = new System.Drawing.Point(12, 222);
      this.tbText.MaxLength = 0;
      this.tbText.Multiline = true;
      this.tbText.Name = "tbText";
      this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbText.Size = new System.Drawing.Size(780, 140);
      this.tbText.TabIndex = 0;
      this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
      this.tbText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.tbText.Leave += new System.EventHandler(this.tbText_Leave);
      // 
      // leTextIdentifier
      // 
      this.leTextIdentifier.AcceptsReturn = true;
      this.leTextIdentifier.AcceptsTab = true;
      this.leTextIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.leTextIdentifier.EmptyText = "";
      this.leTextIdentifier.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leTextIdentifier.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.leTextIdentifier.LabelSpacing = 0;
      this.leTextIdentifier.LabelText = "Idetifikator textu";
      this.leTextIdentifier.Location = new System.Drawing.Point(12, 78);
      this.leTextIdentifier.Name = "leTextIdentifier";
      this.leTextIdentifier.ReadOnly = true;
      this.leTextIdentifier.Size = new System.Drawing.Size(780, 21);
      this.leTextIdentifier.TabIndex = 8;
      this.leTextIdentifier.TextChanged += new System.EventHandler(this.leTextID_TextChanged);
      this.leTextIdentifier.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.leTextIdentifier.Leave += new System.EventHandler(this.leTextIdentifier_Leave);
      // 
      // leTextID
      // 
      this.leTextID.AcceptsReturn = true;
      this.leTextID.AcceptsTab = true;
      this.leTextID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.leTextID.EmptyText = "";
      this.leTextID.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.leTextID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.leTextID.LabelSpacing = 0;
      this.leTextID.LabelText = "Nazev textu ve stromu";
      this.leTextID.Location = new System.Drawing.Point(12, 36);
      this.leTextID.Name = "leTextID";
      this.leTextID.ReadOnly = true;
      this.leTextID.Size = new System.Drawing.Size(780, 21);
      this.leTextID.TabIndex = 5;
      this.leTextID.TextChanged += new System.EventHandler(this.leTextID_TextChanged);
      this.leTextID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.leTextID.Leave += new System.EventHandler(this.leTextID_Leave);
      // 
      // tbOriginalText
      // 
      this.tbOriginalText.AcceptsReturn = true;
      this.tbOriginalText.AcceptsTab = true;
      this.tbOriginalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbOriginalText.EmptyText = "";
      this.tbOriginalText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbOriginalText.HtmlText = "";
      this.tbOriginalText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.tbOriginalText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.tbOriginalText.LabelSpacing = 3;
      this.tbOriginalText.LabelText = "";
      this.tbOriginalText.Location = new System.Drawing.Point(12, 122);
      this.tbOriginalText.Multiline = true;
      this.tbOriginalText.Name = "tbOriginalText";
      this.tbOriginalText.ReadOnly = true;
      this.tbOriginalText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbOriginalText.Size = new System.Drawing.Size(780, 69);
      this.tbOriginalText.TabIndex = 2;
      this.tbOriginalText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
      this.tbOriginalText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.tbOriginalText.Leave += new System.EventHandler(this.tbText_Leave);
      // 
      // btnUpdateText
      // 
      this.btnUpdateText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnUpdateText.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnUpdateText.Location = new System.Drawing.Point(12, 368);
      this.btnUpdateText.Name = "btnUpdateText";
      this.btnUpdateText.Size = new System.Drawing.Size(117, 21);
      this.btnUpdateText.TabIndex = 1;
      this.btnUpdateText.Text = "Upravit text";
      this.btnUpdateText.UseVisualStyleBackColor = false;
      this.btnUpdateText.Click += new System.EventHandler(this.btnUpdateText_Click);
      this.btnUpdateText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      // 
      // cbUseText
      // 
      this.cbUseText.AutoSize = true;
      this.cbUseText.Location = new System.Drawing.Point(12, 204);
      this.cbUseText.Name = "cbUseText";
      this.cbUseText.Size = new System.Drawing.Size(108, 17);
      this.cbUseText.TabIndex = 4;
      this.cbUseText.Text = "Pouzit vlastni text";
      this.cbUseText.UseVisualStyleBackColor = true;
      this.cbUseText.CheckedChanged += new System.EventHandler(this.cbUseText_CheckedChanged);
      this.cbUseText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      // 
      // lblDefText
      // 
      this.lblDefText.AutoSize = true;
      this.lblDefText.Location = new System.Drawing.Point(12, 107);
      this.lblDefText.Name = "lblDefText";
      this.lblDefText.Size = new System.Drawing.Size(71, 13);
      this.lblDefText.TabIndex = 3;
      this.lblDefText.Text = "Implicitni text";
      // 
      // tpSlimTextEdit
      // 
      this.tpSlimTextEdit.BackgroundImageEnabled = false;
      this.tpSlimTextEdit.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimTextEdit.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimTextEdit.DoubleBufferedEnabled = true;
      this.tpSlimTextEdit.DrawBottomLine = true;
      this.tpSlimTextEdit.DrawGradient = true;
      this.tpSlimTextEdit.DrawLeftLine = true;
      this.tpSlimTextEdit.DrawRightLine = true;
      this.tpSlimTextEdit.DrawTopLine = true;
      this.tpSlimTextEdit.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimTextEdit.GradientAngle = 90F;
      this.tpSlimTextEdit.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimTextEdit.Image = null;
      this.tpSlimTextEdit.ImageXPos = 4;
      this.tpSlimTextEdit.ImageYPos = 3;
      this.tpSlimTextEdit.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimTextEdit.Location = new System.Drawing.Point(0, 24);
      this.tpSlimTextEdit.Name = "tpSlimTextEdit";
      this.tpSlimTextEdit.Size = new System.Drawing.Size(839, 19);
      this.tpSlimTextEdit.TabIndex = 5;
      this.tpSlimTextEdit.Text = "avThinPanel1";
      this.tpSlimTextEdit.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimTextEdit.ThemesEnabled = true;
      this.tpSlimTextEdit.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tpText
      // 
      this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpText.BackgroundImageEnabled = false;
      this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpText.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpText.DoubleBufferedEnabled = true;
      this.tpText.DrawBottomLine = false;
      this.tpText.DrawGradient = false;
      this.tpText.DrawLeftLine = true;
      this.tpText.DrawRightLine = true;
      this.tpText.DrawTopLine = true;
      this.tpText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.tpText.ForeColor = System.Drawing.Color.White;
      this.tpText.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpText.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpText.FrameRightColor = System.Drawing.Color.Gray;
      this.tpText.FrameTopColor = System.Drawing.Color.Gray;
      this.tpText.GradientAngle = 90F;
      this.tpText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpText.Image = null;
      this.tpText.ImageXPos = 4;
      this.tpText.ImageYPos = 3;
      this.tpText.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpText.Location = new System.Drawing.Point(0, 0);
      this.tpText.Name = "tpText";
      this.tpText.Size = new System.Drawing.Size(839, 24);
      this.tpText.TabIndex = 2;
      this.tpText.Text = "Struktura";
      this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpText.ThemesEnabled = true;
      this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // avGradientPanel1
      // 
      this.avGradientPanel1.BackgroundImageEnabled = false;
      this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel1.Controls.Add(this.panel1);
      this.avGradientPanel1.Controls.Add(this.panel2);
      this.avGradientPanel1.Controls.Add(this.tpSlimProfile);
      this.avGradientPanel1.Controls.Add(this.tpStructure);
      this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Left;
      this.avGradientPanel1.DoubleBufferedEnabled = true;
      this.avGradientPanel1.DrawBottomLine = true;
      this.avGradientPanel1.DrawGradient = true;
      this.avGradientPanel1.DrawLeftLine = true;
      this.avGradientPanel1.DrawRightLine = true;
      this.avGradientPanel1.DrawTopLine = true;
      this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.GradientAngle = 90F;
      this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel1.Image = null;
      this.avGradientPanel1.ImageXPos = 4;
      this.avGradientPanel1.ImageYPos = 3;
      this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
      this.avGradientPanel1.Name = "avGradientPanel1";
      this.avGradientPanel1.Size = new System.Drawing.Size(234, 489);
      this.avGradientPanel1.TabIndex = 4;
      this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
      this.avGradientPanel1.ThemesEnabled = true;
      this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.Transparent;
      this.panel1.Controls.Add(this.panel3);
      this.panel1.Controls.Add(this.toolStrip3);
      this.panel1.Controls.Add(this.toolStrip1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 75);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(1);
      this.panel1.Size = new System.Drawing.Size(234, 414);
      this.panel1.TabIndex = 5;
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.tvTexts);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(1, 26);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(232, 387);
      this.panel3.TabIndex = 13;
      // 
      // tvTexts
      // 
      this.tvTexts.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tvTexts.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvTexts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tvTexts.HideSelection = false;
      this.tvTexts.ImageIndex = 0;
      this.tvTexts.ImageList = this.ilImages;
      this.tvTexts.Location = new System.Drawing.Point(0, 0);
      this.tvTexts.Name = "tvTexts";
      this.tvTexts.SelectedImageIndex = 0;
      this.tvTexts.ShowLines = false;
      this.tvTexts.Size = new System.Drawing.Size(232, 387);
      this.tvTexts.TabIndex = 0;
      this.tvTexts.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvTexts_BeforeSelect);
      this.tvTexts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTexts_AfterSelect);
      this.tvTexts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.tvTexts.MouseEnter += new System.EventHandler(this.tvTexts_MouseEnter);
      // 
      // toolStrip3
      // 
      this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSelViewLabel,
            this.tsSelView2});
      this.toolStrip3.Location = new System.Drawing.Point(1, 1);
      this.toolStrip3.Name = "toolStrip3";
      this.toolStrip3.Size = new System.Drawing.Size(232, 25);
      this.toolStrip3.TabIndex = 1;
      this.toolStrip3.Text = "toolStrip3";
      // 
      // tsSelViewLabel
      // 
      this.tsSelViewLabel.Name = "tsSelViewLabel";
      this.tsSelViewLabel.Size = new System.Drawing.Size(53, 22);
      this.tsSelViewLabel.Text = "Zobrazit:";
      // 
      // tsSelView2
      // 
      this.tsSelView2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.tsSelView2.Name = "tsSelView2";
      this.tsSelView2.Size = new System.Drawing.Size(121, 25);
      this.tsSelView2.SelectedIndexChanged += new System.EventHandler(this.tsSelView_SelectedIndexChanged_1);
      // 
      // toolStrip1
      // 
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddText,
            this.btnDeleteText});
      this.toolStrip1.Location = new System.Drawing.Point(1, 1);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(232, 25);
      this.toolStrip1.TabIndex = 11;
      this.toolStrip1.Text = "toolStrip1";
      this.toolStrip1.Visible = false;
      // 
      // btnAddText
      // 
      this.btnAddText.Enabled = false;
      this.btnAddText.Image = ((System.Drawing.Image)(resources.GetObject("btnAddText.Image")));
      this.btnAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnAddText.Name = "btnAddText";
      this.btnAddText.Size = new System.Drawing.Size(80, 22);
      this.btnAddText.Text = "Pridat text";
      this.btnAddText.Visible = false;
      this.btnAddText.Click += new System.EventHandler(this.btnAddText_Click);
      // 
      // btnDeleteText
      // 
      this.btnDeleteText.Enabled = false;
      this.btnDeleteText.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteText.Image")));
      this.btnDeleteText.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnDeleteText.Name = "btnDeleteText";
      this.btnDeleteText.Size = new System.Drawing.Size(98, 22);
      this.btnDeleteText.Text = "Odstranit text";
      this.btnDeleteText.Visible = false;
      this.btnDeleteText.Click += new System.EventHandler(this.btnDeleteText_Click);
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.Color.Transparent;
      this.panel2.Controls.Add(this.cbProfiles);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 43);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(1);
      this.panel2.Size = new System.Drawing.Size(234, 32);
      this.panel2.TabIndex = 8;
      // 
      // cbProfiles
      // 
      this.cbProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbProfiles.FormattingEnabled = true;
      this.cbProfiles.Location = new System.Drawing.Point(7, 7);
      this.cbProfiles.Name = "cbProfiles";
      this.cbProfiles.Size = new System.Drawing.Size(221, 21);
      this.cbProfiles.TabIndex = 5;
      this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
      this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
      // 
      // tpSlimProfile
      // 
      this.tpSlimProfile.BackgroundImageEnabled = false;
      this.tpSlimProfile.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimProfile.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimProfile.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimProfile.DoubleBufferedEnabled = true;
      this.tpSlimProfile.DrawBottomLine = true;
      this.tpSlimProfile.DrawGradient = true;
      this.tpSlimProfile.DrawLeftLine = true;
      this.tpSlimProfile.DrawRightLine = true;
      this.tpSlimProfile.DrawTopLine = true;
      this.tpSlimProfile.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimProfile.GradientAngle = 90F;
      this.tpSlimProfile.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimProfile.Image = null;
      this.tpSlimProfile.ImageXPos = 4;
      this.tpSlimProfile.ImageYPos = 3;
      this.tpSlimProfile.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimProfile.Location = new System.Drawing.Point(0, 24);
      this.tpSlimProfile.Name = "tpSlimProfile";
      this.tpSlimProfile.Size = new System.Drawing.Size(234, 19);
      this.tpSlimProfile.TabIndex = 4;
      this.tpSlimProfile.Text = "avThinPanel1";
      this.tpSlimProfile.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimProfile.ThemesEnabled = true;
      this.tpSlimProfile.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tpStructure
      // 
      this.tpStructure.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpStructure.BackgroundImageEnabled = false;
      this.tpStructure.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpStructure.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpStructure.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpStructure.DoubleBufferedEnabled = true;
      this.tpStructure.DrawBottomLine = false;
      this.tpStructure.DrawGradient = false;
      this.tpStructure.DrawLeftLine = true;
      this.tpStructure.DrawRightLine = true;
      this.tpStructure.DrawTopLine = true;
      this.tpStructure.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.tpStructure.ForeColor = System.Drawing.Color.White;
      this.tpStructure.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameRightColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameTopColor = System.Drawing.Color.Gray;
      this.tpStructure.GradientAngle = 90F;
      this.tpStructure.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpStructure.Image = null;
      this.tpStructure.ImageXPos = 4;
      this.tpStructure.ImageYPos = 3;
      this.tpStructure.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpStructure.Location = new System.Drawing.Point(0, 0);
      this.tpStructure.Name = "tpStructure";
      this.tpStructure.Size = new System.Drawing.Size(234, 24);
      this.tpStructure.TabIndex = 1;
      this.tpStructure.Text = "Struktura";
      this.tpStructure.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpStructure.ThemesEnabled = true;
      this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // ModuleControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlClientArea);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.avGradientPanel1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "ModuleControl";
      this.Size = new System.Drawing.Size(1076, 489);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleControl_KeyDown);
      this.pnlClientArea.ResumeLayout(false);
      this.avGradientPanel2.ResumeLayout(false);
      this.avGradientPanel2.PerformLayout();
      this.toolStrip2.ResumeLayout(false);
      this.toolStrip2.PerformLayout();
      this.gbText.ResumeLayout(false);
      this.gbText.PerformLayout();
      this.avGradientPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel3.ResumeLayout(false);
      this.toolStrip3.ResumeLayout(false);
      this.toolStrip3.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.ImageList ilImages;
    private System.Windows.Forms.Panel pnlClientArea;
    private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpStructure;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimProfile;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TreeView tvTexts;
    private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
    private System.Windows.Forms.GroupBox gbText;
    private System.Windows.Forms.Button btnUpdateText;
    private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox tbText;
    private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimTextEdit;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.ComboBox cbProfiles;
    private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox tbOriginalText;
    private System.Windows.Forms.CheckBox cbUseText;
    private System.Windows.Forms.Label lblDefText;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton btnAddText;
    private System.Windows.Forms.ToolStripButton btnDeleteText;
    private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTextIdentifier;
    private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTextID;
    private Quaretix.InShop.Designer.GUI.Components.TextEditToolBar textEditToolBar1;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.ToolStrip toolStrip2;
    private System.Windows.Forms.ToolStripComboBox tsSelView;
    private System.Windows.Forms.ToolStripLabel tsSearchLabel;
    private System.Windows.Forms.ToolStripTextBox tsSearch;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripLabel tpSlimText;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnSearch;
    private System.Windows.Forms.ToolStripButton tsAddText;
    private System.Windows.Forms.ToolStripButton tsRemoveText;
    private System.Windows.Forms.ToolStripButton btnExportData;
    private System.Windows.Forms.ToolStripDropDownButton btnImportData;
    private System.Windows.Forms.ToolStripMenuItem btnImportXmlData;
    private System.Windows.Forms.ToolStripMenuItem btnImportCSVData;
    private Quaretix.InShop.Designer.GUI.Components.PKToolStripSplitButton tsAutoSaveMain;
    private System.Windows.Forms.ToolStripMenuItem tsAutoSaveAlways;
    private System.Windows.Forms.ToolStripMenuItem tsAutoSaveAsk;
    private System.Windows.Forms.ToolStripMenuItem tsAutoSaveNever;
    private System.Windows.Forms.ToolStrip toolStrip3;
    private System.Windows.Forms.ToolStripLabel tsSelViewLabel;
    private System.Windows.Forms.ToolStripComboBox tsSelView2;


    }
}
