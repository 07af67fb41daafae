/*
 * Builds the codebook's layout: a header, an info panel, the toolbars, a filter bar and a
 * virtual-mode grid above a splitter and a bottom detail panel, with each event wired to its
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI;

using Quaretix.InShop.Designer.Printing;


namespace Quaretix.InShop.Designer.Codebooks 
{
    /// <summary>
    /// Základní ciselnik InShop
    /// 
    /// The purpose of this module is a uniform handling of:
    ///   ADD
    ///   EDIT
    ///   DELETE
    /// commands based on table stored data.
    /// </summary>
    public partial class BaseCodebook : UserControl 
    {



        /// <summary>
        /// The grid runs in virtual mode, so DoCellValueNeeded supplies every cell value. The
        /// fill-docked background is added before the splitter and the detail panel so that it
        /// takes the space they leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseCodebook));
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.timSelectionChanged = new System.Windows.Forms.Timer(this.components);
            this.timDoubleClickEvent = new System.Windows.Forms.Timer(this.components);
            this.gridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gpBackground = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgGrid = new Quaretix.InShop.Designer.GUI.Components.AVDataGrid();
            this.tsUserToolStrip = new System.Windows.Forms.ToolStrip();
            this.ftcFilter = new Quaretix.InShop.Designer.GUI.Components.FilterToolbarControl();
            this.tsToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSyncDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsSync = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSendChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSendAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDownloadChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDownloadAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnImport = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importovatDataVeFormátuXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRecord = new System.Windows.Forms.ToolStripDropDownButton();
            this.bottomPanel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnDetailOn = new System.Windows.Forms.Button();
            this.infoPanel = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnShowInfoPanel = new System.Windows.Forms.Button();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.gpDetail = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnDetailOff = new System.Windows.Forms.Button();
            this.pnlDetailClientArea = new System.Windows.Forms.Panel();
            this.toolTip = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.gpBackground.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgGrid)).BeginInit();
            this.tsToolStrip.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.tpHeader.SuspendLayout();
            this.gpDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilImages.ImageSize = new System.Drawing.Size(16, 16);
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 334);
            this.splitter1.MinSize = 50;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(640, 4);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // timSelectionChanged
            // 
            this.timSelectionChanged.Tick += new System.EventHandler(this.timSelectionChanged_Tick);
            // 
            // timDoubleClickEvent
            // 
            this.timDoubleClickEvent.Tick += new System.EventHandler(this.timDoubleClickEvent_Tick);
            // 
            // gridMenu
            // 
            this.gridMenu.Name = "gridMenu";
            this.gridMenu.Size = new System.Drawing.Size(61, 4);
            this.gridMenu.Opening += new System.ComponentModel.CancelEventHandler(this.gridMenu_Opening);
            this.gridMenu.Opened += new System.EventHandler(this.gridMenu_Opened);
            // 
            // gpBackground
            // 
            this.gpBackground.BackgroundImageEnabled = false;
            this.gpBackground.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpBackground.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpBackground.Controls.Add(this.panel1);
            this.gpBackground.Controls.Add(this.infoPanel);
            this.gpBackground.Controls.Add(this.tpHeader);
            this.gpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpBackground.DoubleBufferedEnabled = true;
            this.gpBackground.DrawBottomLine = true;
            this.gpBackground.DrawGradient = false;
            this.gpBackground.DrawLeftLine = true;
            this.gpBackground.DrawRightLine = true;
            this.gpBackground.DrawTopLine = true;
            this.gpBackground.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpBackground.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpBackground.FrameRightColor = System.Drawing.Color.Gray;
            this.gpBackground.FrameTopColor = System.Drawing.Color.Gray;
            this.gpBackground.GradientAngle = 90F;
            this.gpBackground.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpBackground.Image = null;
            this.gpBackground.ImageXPos = 4;
            this.gpBackground.ImageYPos = 3;
            this.gpBackground.Location = new System.Drawing.Point(0, 0);
            this.gpBackground.MinimumSize = new System.Drawing.Size(0, 200);
            this.gpBackground.Name = "gpBackground";
            this.gpBackground.Size = new System.Drawing.Size(640, 334);
            this.gpBackground.TabIndex = 0;
            this.gpBackground.ThemesEnabled = true;
            this.gpBackground.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpBackground.Resize += new System.EventHandler(this.gpBackground_Resize);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgGrid);
            this.panel1.Controls.Add(this.tsUserToolStrip);
            this.panel1.Controls.Add(this.ftcFilter);
            this.panel1.Controls.Add(this.tsToolStrip);
            this.panel1.Controls.Add(this.bottomPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 94);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(640, 240);
            this.panel1.TabIndex = 4;
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // dgGrid
            // 
            this.dgGrid.AllowUserToAddRows = false;
            this.dgGrid.AllowUserToDeleteRows = false;
            this.dgGrid.AllowUserToOrderColumns = true;
            this.dgGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(225)))), ((int)(((byte)(219)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgGrid.Collection = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgGrid.ContextMenuStrip = this.gridMenu;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgGrid.EmptyText = "nejsou záznamy";
            this.dgGrid.EnableSorting = true;
            this.dgGrid.Location = new System.Drawing.Point(0, 50);
            this.dgGrid.Name = "dgGrid";
            this.dgGrid.PageSize = 5000;
            this.dgGrid.ReadOnly = true;
            this.dgGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgGrid.RowHeadersVisible = false;
            this.dgGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgGrid.ShowCellToolTips = false;
            this.dgGrid.ShowEditingIcon = false;
            this.dgGrid.Size = new System.Drawing.Size(640, 177);
            this.dgGrid.SortDirection = Quaretix.InShop.Designer.GUI.Components.SortDirection.Ascending;
            this.dgGrid.SortedColumn = -1;
            this.dgGrid.TabIndex = 2;
            this.dgGrid.Text = "avDataGrid1";
            this.dgGrid.VirtualMode = true;
            this.dgGrid.OnPaintCellBitmap += new Quaretix.InShop.Designer.GUI.Components.AVDataGrid.PaintCellBitmap(this.PaintCellBitmap);
            this.dgGrid.OnPaintCellStateBitmap += new Quaretix.InShop.Designer.GUI.Components.AVDataGrid.PaintCellStateBitmap(this.dgGrid_OnPaintCellStateBitmap);
            this.dgGrid.OnSortedColumnChanged += new Quaretix.InShop.Designer.GUI.Components.AVDataGrid.SortedColumnChanged(this.dgGrid_OnSortedColumnChanged);
            this.dgGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgGrid_CellContentClick);
            this.dgGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgGrid_CellMouseDown);
            this.dgGrid.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgGrid_CellMouseLeave);
            this.dgGrid.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgGrid_CellMouseMove);
            this.dgGrid.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgGrid_CellToolTipTextNeeded);
            this.dgGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.DoCellValueNeeded);
            this.dgGrid.SelectionChanged += new System.EventHandler(this.dgGrid_SelectionChanged);
            this.dgGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgGrid_DragEnter);
            this.dgGrid.Enter += new System.EventHandler(this.dgGrid_Enter);
            this.dgGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgGrid_KeyDown);
            this.dgGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgGrid_MouseDoubleClick);
            this.dgGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgGrid_MouseDown);
            this.dgGrid.MouseEnter += new System.EventHandler(this.dgGrid_MouseEnter);
            this.dgGrid.MouseLeave += new System.EventHandler(this.dgGrid_MouseLeave);
            this.dgGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgGrid_MouseMove);
            // 
            // tsUserToolStrip
            // 
            this.tsUserToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsUserToolStrip.Location = new System.Drawing.Point(0, 50);
            this.tsUserToolStrip.Name = "tsUserToolStrip";
            this.tsUserToolStrip.Size = new System.Drawing.Size(638, 25);
            this.tsUserToolStrip.TabIndex = 4;
            this.tsUserToolStrip.Text = "toolStrip1";
            this.tsUserToolStrip.Visible = false;
            // 
            // ftcFilter
            // 
            this.ftcFilter.ActivateFilterButtonState = false;
            this.ftcFilter.ActiveFilterColor = System.Drawing.Color.Empty;
            this.ftcFilter.AvailableCharFilters = "";
            this.ftcFilter.ConstraintExists = true;
            this.ftcFilter.DateToolbarVisible = false;
            this.ftcFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.ftcFilter.FastFilters = null;
            this.ftcFilter.Filters = ((System.Collections.Generic.List<string>)(resources.GetObject("ftcFilter.Filters")));
            this.ftcFilter.Infrastructure = null;
            this.ftcFilter.Invoker = null;
            this.ftcFilter.Location = new System.Drawing.Point(0, 25);
            this.ftcFilter.MassReplaceEnabled = true;
            this.ftcFilter.Name = "ftcFilter";
            this.ftcFilter.SelectedCharFilter = "";
            this.ftcFilter.SelectedFilter = -1;
            this.ftcFilter.Size = new System.Drawing.Size(640, 25);
            this.ftcFilter.TabIndex = 1;
            this.ftcFilter.ViewSortedButtonChecked = false;
            this.ftcFilter.ViewSortedButtonVisible = false;
            this.ftcFilter.ViewChangedButtonVisible = false;
            this.ftcFilter.OnGridRefreshClicked += new System.EventHandler(this.ftcFilter_OnGridRefreshClicked);
            this.ftcFilter.OnGridEditClicked += new System.EventHandler(this.ftcFilter_OnGridEditClicked);
            this.ftcFilter.OnGridMassReplaceClicked += new System.EventHandler(this.ftcFilter_OnGridMassReplaceClicked);
            this.ftcFilter.OnNewFilterClicked += new System.EventHandler(this.ftcFilter_OnNewFilterClicked);
            this.ftcFilter.OnEditFilterClicked += new System.EventHandler(this.ftcFilter_OnEditFilterClicked);
            this.ftcFilter.OnFastFilterEditClicked += new System.EventHandler(this.ftcFilter_OnFastFilterEditClicked);
            this.ftcFilter.OnFastFilterDeleteClicked += new System.EventHandler(this.ftcFilter_OnFastFilterDeleteClicked);
            this.ftcFilter.OnFilterDelete += new System.EventHandler(this.ftcFilter_OnFilterDelete);
            this.ftcFilter.OnFilterChanged += new System.EventHandler(this.ftcFilter_OnFilterChanged);
            this.ftcFilter.OnSearchClick += new System.EventHandler(this.ftcFilter_OnSearchClick);
            this.ftcFilter.OnActivateFilterClicked += new Quaretix.InShop.Designer.GUI.Components.FilterToolbarControl.DlgOnActivateFilterClicked(this.ftcFilter_OnActivateFilterClicked);
            this.ftcFilter.Load += new System.EventHandler(this.ftcFilter_Load);
            // 
            // tsToolStrip
            // 
            this.tsToolStrip.AutoSize = false;
            this.tsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnDelete,
            this.toolStripSeparator1,
            this.tsSyncDropDown,
            this.toolStripSeparator2,
            this.btnExport,
            this.btnImport,
            this.tsRecord});
            this.tsToolStrip.Location = new System.Drawing.Point(0, 0);
            this.tsToolStrip.Name = "tsToolStrip";
            this.tsToolStrip.Size = new System.Drawing.Size(640, 25);
            this.tsToolStrip.TabIndex = 3;
            this.tsToolStrip.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(49, 22);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(47, 22);
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 22);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSyncDropDown
            // 
            this.tsSyncDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSync,
            this.tsSendChanges,
            this.tsSendAll,
            this.tsDownloadChanges,
            this.tsDownloadAll});
            this.tsSyncDropDown.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.sync;
            this.tsSyncDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSyncDropDown.Name = "tsSyncDropDown";
            this.tsSyncDropDown.Size = new System.Drawing.Size(132, 22);
            this.tsSyncDropDown.Text = "Synchronizace dat";
            this.tsSyncDropDown.ToolTipText = "Synchronizace dat se serverem";
            // 
            // tsSync
            // 
            this.tsSync.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.sync;
            this.tsSync.Name = "tsSync";
            this.tsSync.Size = new System.Drawing.Size(215, 22);
            this.tsSync.Text = "Odeslat a přijmout změny";
            this.tsSync.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.tsSync.Click += new System.EventHandler(this.tsSync_Click);
            // 
            // tsSendChanges
            // 
            this.tsSendChanges.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.export;
            this.tsSendChanges.Name = "tsSendChanges";
            this.tsSendChanges.Size = new System.Drawing.Size(215, 22);
            this.tsSendChanges.Text = "Odeslat změny na server";
            this.tsSendChanges.Click += new System.EventHandler(this.tsSendChanges_Click);
            // 
            // tsSendAll
            // 
            this.tsSendAll.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.export;
            this.tsSendAll.Name = "tsSendAll";
            this.tsSendAll.Size = new System.Drawing.Size(215, 22);
            this.tsSendAll.Text = "Odeslat vše na server";
            this.tsSendAll.Click += new System.EventHandler(this.tsSendAll_Click);
            // 
            // tsDownloadChanges
            // 
            this.tsDownloadChanges.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.import;
            this.tsDownloadChanges.Name = "tsDownloadChanges";
            this.tsDownloadChanges.Size = new System.Drawing.Size(215, 22);
            this.tsDownloadChanges.Text = "Stáhnout změny ze serveru";
            this.tsDownloadChanges.Click += new System.EventHandler(this.tsDownloadChanges_Click);
            // 
            // tsDownloadAll
            // 
            this.tsDownloadAll.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.import;
            this.tsDownloadAll.Name = "tsDownloadAll";
            this.tsDownloadAll.Size = new System.Drawing.Size(215, 22);
            this.tsDownloadAll.Text = "Stáhnout vše ze serveru";
            this.tsDownloadAll.Click += new System.EventHandler(this.tsDownloadAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(109, 22);
            this.btnExport.Text = "Exportovat data";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.importovatDataVeFormátuXMLToolStripMenuItem});
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(121, 22);
            this.btnImport.Text = "Importovat data";
            this.btnImport.ToolTipText = "Importovat data - Funkce která naimportuje data ze souboru *.xml, *.csv nebo *.txt" +
                "";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
            this.toolStripMenuItem1.Text = "Importovat data z textového formátu";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // importovatDataVeFormátuXMLToolStripMenuItem
            // 
            this.importovatDataVeFormátuXMLToolStripMenuItem.Name = "importovatDataVeFormátuXMLToolStripMenuItem";
            this.importovatDataVeFormátuXMLToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.importovatDataVeFormátuXMLToolStripMenuItem.Text = "Importovat data z formátu XML";
            this.importovatDataVeFormátuXMLToolStripMenuItem.Click += new System.EventHandler(this.importovatDataVeFormátuXMLToolStripMenuItem_Click);
            // 
            // tsRecord
            // 
            this.tsRecord.Image = ((System.Drawing.Image)(resources.GetObject("tsRecord.Image")));
            this.tsRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRecord.Name = "tsRecord";
            this.tsRecord.Size = new System.Drawing.Size(78, 22);
            this.tsRecord.Text = "Záznam";
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackgroundImageEnabled = false;
            this.bottomPanel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.bottomPanel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.bottomPanel.Controls.Add(this.btnDetailOn);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.DoubleBufferedEnabled = true;
            this.bottomPanel.DrawBottomLine = true;
            this.bottomPanel.DrawGradient = true;
            this.bottomPanel.DrawLeftLine = true;
            this.bottomPanel.DrawRightLine = true;
            this.bottomPanel.DrawTopLine = true;
            this.bottomPanel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomPanel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomPanel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomPanel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.bottomPanel.GradientAngle = 90F;
            this.bottomPanel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.bottomPanel.Image = null;
            this.bottomPanel.ImageXPos = 4;
            this.bottomPanel.ImageYPos = 3;
            this.bottomPanel.Location = new System.Drawing.Point(0, 227);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(640, 13);
            this.bottomPanel.TabIndex = 7;
            this.bottomPanel.Text = " ";
            this.bottomPanel.ThemesEnabled = true;
            this.bottomPanel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.bottomPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.bottomPanel_MouseDoubleClick);
            // 
            // btnDetailOn
            // 
            this.btnDetailOn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDetailOn.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.arrow_up_8x8;
            this.btnDetailOn.Location = new System.Drawing.Point(276, 0);
            this.btnDetailOn.Name = "btnDetailOn";
            this.btnDetailOn.Size = new System.Drawing.Size(57, 13);
            this.btnDetailOn.TabIndex = 5;
            this.btnDetailOn.UseVisualStyleBackColor = true;
            this.btnDetailOn.Click += new System.EventHandler(this.btnDetailOn_Click);
            // 
            // infoPanel
            // 
            this.infoPanel.AutoHide = false;
            this.infoPanel.BackgroundImageEnabled = false;
            this.infoPanel.DefaultParagraphBottomMargin = 6F;
            this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel.HelpTopic = null;
            this.infoPanel.LanguageManager = null;
            this.infoPanel.Location = new System.Drawing.Point(0, 25);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Owner = null;
            this.infoPanel.ResourceManager = null;
            this.infoPanel.ShowButtonContainer = null;
            this.infoPanel.Size = new System.Drawing.Size(640, 69);
            this.infoPanel.TabIndex = 1;
            this.infoPanel.Visible = false;
            this.infoPanel.CloseClicked += new System.EventHandler(this.btnCloseInfo_Click);
            this.infoPanel.LinkClicked += new System.EventHandler(this.infoPanel_LinkClicked);
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.BackgroundImageEnabled = false;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Controls.Add(this.btnShowInfoPanel);
            this.tpHeader.Controls.Add(this.lblSubtitle);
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
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(640, 25);
            this.tpHeader.TabIndex = 0;
            this.tpHeader.Text = "Header";
            this.tpHeader.ThemesEnabled = true;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnShowInfoPanel
            // 
            this.btnShowInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.btnShowInfoPanel.BackgroundImage = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.btnQuestionMark_ArrowDown_20x20;
            this.btnShowInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnShowInfoPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnShowInfoPanel.FlatAppearance.BorderSize = 0;
            this.btnShowInfoPanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
            this.btnShowInfoPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowInfoPanel.Location = new System.Drawing.Point(615, 0);
            this.btnShowInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowInfoPanel.Name = "btnShowInfoPanel";
            this.btnShowInfoPanel.Size = new System.Drawing.Size(25, 25);
            this.btnShowInfoPanel.TabIndex = 2;
            this.btnShowInfoPanel.UseVisualStyleBackColor = false;
            this.btnShowInfoPanel.Visible = false;
            this.btnShowInfoPanel.Click += new System.EventHandler(this.btnShowInfoPanel_Click);
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblSubtitle.AutoEllipsis = true;
            this.lblSubtitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubtitle.Font = new System.Drawing.Font("Arial", 11F);
            this.lblSubtitle.Location = new System.Drawing.Point(113, 4);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(501, 17);
            this.lblSubtitle.TabIndex = 0;
            // 
            // gpDetail
            // 
            this.gpDetail.BackgroundImageEnabled = false;
            this.gpDetail.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpDetail.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpDetail.Controls.Add(this.btnDetailOff);
            this.gpDetail.Controls.Add(this.pnlDetailClientArea);
            this.gpDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gpDetail.DoubleBufferedEnabled = true;
            this.gpDetail.DrawBottomLine = true;
            this.gpDetail.DrawGradient = true;
            this.gpDetail.DrawLeftLine = true;
            this.gpDetail.DrawRightLine = true;
            this.gpDetail.DrawTopLine = true;
            this.gpDetail.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDetail.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDetail.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDetail.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDetail.GradientAngle = 90F;
            this.gpDetail.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpDetail.Image = null;
            this.gpDetail.ImageXPos = 4;
            this.gpDetail.ImageYPos = 3;
            this.gpDetail.Location = new System.Drawing.Point(0, 338);
            this.gpDetail.Name = "gpDetail";
            this.gpDetail.Size = new System.Drawing.Size(640, 219);
            this.gpDetail.TabIndex = 2;
            this.gpDetail.ThemesEnabled = true;
            this.gpDetail.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpDetail.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gpDetail_MouseDoubleClick);
            // 
            // btnDetailOff
            // 
            this.btnDetailOff.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.arrow_down_8x8;
            this.btnDetailOff.Location = new System.Drawing.Point(276, 0);
            this.btnDetailOff.Name = "btnDetailOff";
            this.btnDetailOff.Size = new System.Drawing.Size(57, 13);
            this.btnDetailOff.TabIndex = 1;
            this.btnDetailOff.UseVisualStyleBackColor = true;
            this.btnDetailOff.Click += new System.EventHandler(this.btnDetailOff_Click);
            // 
            // pnlDetailClientArea
            // 
            this.pnlDetailClientArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDetailClientArea.BackColor = System.Drawing.Color.Transparent;
            this.pnlDetailClientArea.Location = new System.Drawing.Point(20, 20);
            this.pnlDetailClientArea.Name = "pnlDetailClientArea";
            this.pnlDetailClientArea.Size = new System.Drawing.Size(600, 179);
            this.pnlDetailClientArea.TabIndex = 0;
            // 
            // toolTip
            // 
            this.toolTip.Image = null;
            this.toolTip.OwnerDraw = true;
            // 
            // BaseCodebook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBackground);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.gpDetail);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "BaseCodebook";
            this.Size = new System.Drawing.Size(640, 557);
            this.SizeChanged += new System.EventHandler(this.BaseCodebook_SizeChanged);
            this.Enter += new System.EventHandler(this.BaseCodebook_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BaseCodebook_KeyDown);
            this.Resize += new System.EventHandler(this.BaseCodebook_Resize);
            this.gpBackground.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgGrid)).EndInit();
            this.tsToolStrip.ResumeLayout(false);
            this.tsToolStrip.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.tpHeader.ResumeLayout(false);
            this.gpDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
