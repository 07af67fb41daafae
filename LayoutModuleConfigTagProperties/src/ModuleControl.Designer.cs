namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    partial class ModuleControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlClientArea = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemChangeValue = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemYes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemNo = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panelSubgroups = new System.Windows.Forms.Panel();
            this.lvGroups = new System.Windows.Forms.ListView();
            this.lblSelectSubgroup = new System.Windows.Forms.Label();
            this.infoPanel = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.pnlProps = new System.Windows.Forms.Panel();
            this.dgProps = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tpSlimTextEdit = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnShowInfoPanel = new System.Windows.Forms.Button();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvTags = new System.Windows.Forms.TreeView();
            this.tpSlimText = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.tpSlimProfile = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlClientArea.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.avGradientPanel2.SuspendLayout();
            this.panelSubgroups.SuspendLayout();
            this.pnlProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).BeginInit();
            this.tpText.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpSlimText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(216, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 473);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "kostka_small.png");
            this.ilImages.Images.SetKeyName(1, "outlook_slozka.png");
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Controls.Add(this.avGradientPanel2);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(219, 0);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(554, 473);
            this.pnlClientArea.TabIndex = 6;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemChangeValue,
            this.tsMenuItemYes,
            this.tsMenuItemNo});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsMenuItemChangeValue
            // 
            this.tsMenuItemChangeValue.Name = "tsMenuItemChangeValue";
            this.tsMenuItemChangeValue.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemChangeValue.Text = "Změnit hodnotu...";
            this.tsMenuItemChangeValue.Click += new System.EventHandler(this.tsMenuItemChangeValue_Click);
            // 
            // tsMenuItemYes
            // 
            this.tsMenuItemYes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemYes.Image = Properties.Resources.ok;
            this.tsMenuItemYes.Name = "tsMenuItemYes";
            this.tsMenuItemYes.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemYes.Text = "Ano";
            this.tsMenuItemYes.Click += new System.EventHandler(this.tsMenuItemYes_Click);
            // 
            // tsMenuItemNo
            // 
            this.tsMenuItemNo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemNo.Image = Properties.Resources.no;
            this.tsMenuItemNo.Name = "tsMenuItemNo";
            this.tsMenuItemNo.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemNo.Text = "Ne";
            this.tsMenuItemNo.Click += new System.EventHandler(this.tsMenuItemNo_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel2.Controls.Add(this.panelSubgroups);
            this.avGradientPanel2.Controls.Add(this.infoPanel);
            this.avGradientPanel2.Controls.Add(this.pnlProps);
            this.avGradientPanel2.Controls.Add(this.toolStrip1);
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
            this.avGradientPanel2.Size = new System.Drawing.Size(554, 473);
            this.avGradientPanel2.TabIndex = 0;
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = true;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panelSubgroups
            // 
            this.panelSubgroups.Controls.Add(this.lvGroups);
            this.panelSubgroups.Controls.Add(this.lblSelectSubgroup);
            this.panelSubgroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSubgroups.Location = new System.Drawing.Point(0, 146);
            this.panelSubgroups.Name = "panelSubgroups";
            this.panelSubgroups.Size = new System.Drawing.Size(554, 167);
            this.panelSubgroups.TabIndex = 10;
            this.panelSubgroups.Visible = false;
            // 
            // lvGroups
            // 
            this.lvGroups.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvGroups.LabelWrap = false;
            this.lvGroups.Location = new System.Drawing.Point(10, 25);
            this.lvGroups.Name = "lvGroups";
            this.lvGroups.Size = new System.Drawing.Size(534, 128);
            this.lvGroups.SmallImageList = this.ilImages;
            this.lvGroups.TabIndex = 9;
            this.lvGroups.UseCompatibleStateImageBehavior = false;
            this.lvGroups.View = System.Windows.Forms.View.List;
            this.lvGroups.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvGroups_ItemSelectionChanged);
            this.lvGroups.SelectedIndexChanged += new System.EventHandler(this.lvGroups_SelectedIndexChanged);
            this.lvGroups.Click += new System.EventHandler(this.lvGroups_Click);
            this.lvGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvGroups_KeyDown);
            // 
            // lblSelectSubgroup
            // 
            this.lblSelectSubgroup.AutoSize = true;
            this.lblSelectSubgroup.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectSubgroup.Location = new System.Drawing.Point(10, 8);
            this.lblSelectSubgroup.Name = "lblSelectSubgroup";
            this.lblSelectSubgroup.Size = new System.Drawing.Size(141, 13);
            this.lblSelectSubgroup.TabIndex = 10;
            this.lblSelectSubgroup.Text = "Vyberte skupinu parametrů:";
            // 
            // infoPanel
            // 
            this.infoPanel.AutoHide = false;
            this.infoPanel.BackgroundImageEnabled = false;
            this.infoPanel.DefaultParagraphBottomMargin = 10F;
            this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel.HelpTopic = null;
            this.infoPanel.LanguageManager = null;
            this.infoPanel.Location = new System.Drawing.Point(0, 68);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Owner = null;
            this.infoPanel.ResourceManager = null;
            this.infoPanel.ShowButtonContainer = null;
            this.infoPanel.Size = new System.Drawing.Size(554, 78);
            this.infoPanel.TabIndex = 0;
            this.infoPanel.CloseClicked += new System.EventHandler(this.infoPanel_CloseClicked);
            // 
            // pnlProps
            // 
            this.pnlProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProps.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlProps.Controls.Add(this.dgProps);
            this.pnlProps.Location = new System.Drawing.Point(10, 79);
            this.pnlProps.Name = "pnlProps";
            this.pnlProps.Padding = new System.Windows.Forms.Padding(1);
            this.pnlProps.Size = new System.Drawing.Size(534, 383);
            this.pnlProps.TabIndex = 7;
            this.pnlProps.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.pnlProps_HelpRequested);
            // 
            // dgProps
            // 
            this.dgProps.AllowUserToAddRows = false;
            this.dgProps.AllowUserToDeleteRows = false;
            this.dgProps.AllowUserToResizeColumns = false;
            this.dgProps.AllowUserToResizeRows = false;
            this.dgProps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgProps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgProps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.clmText,
            this.Column2,
            this.Column3});
            this.dgProps.ContextMenuStrip = this.contextMenuStrip1;
            this.dgProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProps.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgProps.Location = new System.Drawing.Point(1, 1);
            this.dgProps.MultiSelect = false;
            this.dgProps.Name = "dgProps";
            this.dgProps.RowHeadersVisible = false;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgProps.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgProps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgProps.Size = new System.Drawing.Size(532, 381);
            this.dgProps.TabIndex = 6;
            this.dgProps.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgProps_CellBeginEdit);
            this.dgProps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellClick);
            this.dgProps.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellContentClick);
            this.dgProps.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellDoubleClick);
            this.dgProps.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseClick);
            this.dgProps.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseDown);
            this.dgProps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgProps_CellPainting);
            this.dgProps.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_RowEnter);
            this.dgProps.SelectionChanged += new System.EventHandler(this.dgProps_SelectionChanged);
            this.dgProps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgProps_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 43);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(554, 25);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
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
            this.tpSlimTextEdit.Size = new System.Drawing.Size(554, 19);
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
            this.tpText.Controls.Add(this.btnShowInfoPanel);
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
            this.tpText.Size = new System.Drawing.Size(554, 24);
            this.tpText.TabIndex = 2;
            this.tpText.Text = "Struktura";
            this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpText.ThemesEnabled = true;
            this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnShowInfoPanel
            // 
            this.btnShowInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.btnShowInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnShowInfoPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnShowInfoPanel.FlatAppearance.BorderSize = 0;
            this.btnShowInfoPanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
            this.btnShowInfoPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowInfoPanel.Image = Properties.Resources.btnQuestionMark_ArrowDown_20x20;
            this.btnShowInfoPanel.Location = new System.Drawing.Point(529, 0);
            this.btnShowInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowInfoPanel.Name = "btnShowInfoPanel";
            this.btnShowInfoPanel.Size = new System.Drawing.Size(25, 24);
            this.btnShowInfoPanel.TabIndex = 3;
            this.btnShowInfoPanel.UseVisualStyleBackColor = false;
            this.btnShowInfoPanel.Visible = false;
            this.btnShowInfoPanel.Click += new System.EventHandler(this.btnShowInfoPanel_Click);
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
            this.avGradientPanel1.Size = new System.Drawing.Size(216, 473);
            this.avGradientPanel1.TabIndex = 4;
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tvTags);
            this.panel1.Controls.Add(this.tpSlimText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 75);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(216, 398);
            this.panel1.TabIndex = 5;
            // 
            // tvTags
            // 
            this.tvTags.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTags.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tvTags.HideSelection = false;
            this.tvTags.ImageIndex = 0;
            this.tvTags.ImageList = this.ilImages;
            this.tvTags.Location = new System.Drawing.Point(1, 33);
            this.tvTags.Name = "tvTags";
            this.tvTags.SelectedImageIndex = 0;
            this.tvTags.ShowLines = false;
            this.tvTags.Size = new System.Drawing.Size(214, 364);
            this.tvTags.TabIndex = 1;
            this.tvTags.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTexts_AfterSelect);
            this.tvTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvTags_KeyDown);
            this.tvTags.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvTags_MouseClick);
            this.tvTags.MouseHover += new System.EventHandler(this.tvTags_MouseHover);
            // 
            // tpSlimText
            // 
            this.tpSlimText.BackgroundImageEnabled = false;
            this.tpSlimText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpSlimText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpSlimText.Controls.Add(this.pictureBox1);
            this.tpSlimText.Controls.Add(this.txbSearch);
            this.tpSlimText.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpSlimText.DoubleBufferedEnabled = true;
            this.tpSlimText.DrawBottomLine = true;
            this.tpSlimText.DrawGradient = true;
            this.tpSlimText.DrawLeftLine = false;
            this.tpSlimText.DrawRightLine = false;
            this.tpSlimText.DrawTopLine = true;
            this.tpSlimText.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimText.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimText.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimText.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpSlimText.GradientAngle = 90F;
            this.tpSlimText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpSlimText.Image = null;
            this.tpSlimText.ImageXPos = 4;
            this.tpSlimText.ImageYPos = 3;
            this.tpSlimText.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimText.Location = new System.Drawing.Point(1, 1);
            this.tpSlimText.Name = "tpSlimText";
            this.tpSlimText.Size = new System.Drawing.Size(214, 32);
            this.tpSlimText.TabIndex = 10;
            this.tpSlimText.Text = "avThinPanel1";
            this.tpSlimText.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpSlimText.ThemesEnabled = true;
            this.tpSlimText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.Search;
            this.pictureBox1.Location = new System.Drawing.Point(6, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 21);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // txbSearch
            // 
            this.txbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbSearch.Location = new System.Drawing.Point(34, 5);
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.Size = new System.Drawing.Size(175, 21);
            this.txbSearch.TabIndex = 0;
            this.txbSearch.TextChanged += new System.EventHandler(this.txbSearch_TextChanged);
            this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
            this.txbSearch.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txbSearch_PreviewKeyDown);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.cbProfiles);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 43);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(1);
            this.panel2.Size = new System.Drawing.Size(216, 32);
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
            this.cbProfiles.Size = new System.Drawing.Size(203, 21);
            this.cbProfiles.TabIndex = 5;
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
            this.cbProfiles.EnabledChanged += new System.EventHandler(this.cbProfiles_EnabledChanged);
            this.cbProfiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbProfiles_MouseDown);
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
            this.tpSlimProfile.Size = new System.Drawing.Size(216, 19);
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
            this.tpStructure.Size = new System.Drawing.Size(216, 24);
            this.tpStructure.TabIndex = 1;
            this.tpStructure.Text = "Struktura";
            this.tpStructure.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpStructure.ThemesEnabled = true;
            this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.FillWeight = 64.46512F;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmText
            // 
            this.clmText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmText.FillWeight = 32.55814F;
            this.clmText.HeaderText = "Text";
            this.clmText.Name = "clmText";
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column2.FillWeight = 42.97675F;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column3.HeaderText = "Column3";
            this.Column3.MinimumWidth = 25;
            this.Column3.Name = "Column3";
            this.Column3.Width = 25;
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
            this.Size = new System.Drawing.Size(773, 473);
            this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
            this.pnlClientArea.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.avGradientPanel2.ResumeLayout(false);
            this.avGradientPanel2.PerformLayout();
            this.panelSubgroups.ResumeLayout(false);
            this.panelSubgroups.PerformLayout();
            this.pnlProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).EndInit();
            this.tpText.ResumeLayout(false);
            this.avGradientPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tpSlimText.ResumeLayout(false);
            this.tpSlimText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ImageList ilImages;
        private System.Windows.Forms.Panel pnlClientArea;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpStructure;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimProfile;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView tvTags;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimTextEdit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbProfiles;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimText;
        private System.Windows.Forms.DataGridView dgProps;
        private System.Windows.Forms.Panel pnlProps;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TextBox txbSearch;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel;
        private System.Windows.Forms.ListView lvGroups;
        private System.Windows.Forms.Panel panelSubgroups;
        private System.Windows.Forms.Label lblSelectSubgroup;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnShowInfoPanel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemChangeValue;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemYes;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmText;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewButtonColumn Column3;
    }
}
