/*
 * A Windows Forms user control that serves as the base for codebook screens: a header with a
 * subtitle and info panel, a filter toolbar, a virtual-mode data grid, and a detail panel that can
 * be shown or hidden. Assigning Infrastructure wires the grid definition, help topics, texts and
 * saved filters to the shared designer services. Assigning DataCollection then runs the load path:
 * it applies the toolbar's first-char, fast, date and saved filters to the collection, sets
 * sorting, sizes the grid, and restores the earlier selection. Virtual hooks let derived codebooks
 * change sync options, constraint names and the reaction to saved objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Codebooks.Properties;
using Quaretix.InShop.Designer.Exceptions;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Designer.Properties;

namespace Quaretix.InShop.Designer.Codebooks
{
    public partial class BaseCodebook : UserControl
    {
        protected const string CONFIG_SECTION_NAME = "Modules.GUI.Codebooks.{0}";
        /// <summary>
        /// Key templates with two format placeholders, used for per-key settings such as
        /// detail-area height, visibility and print template.
        /// </summary>
        private const string CONFIG_DETAIL_AREA_HEIGHT_COMPUTER_USER = "DetailAreaKey.{0}.{1}";
        private const string CONFIG_DETAIL_AREA_VISIBLE_COMPUTER_USER = "ShowDetailAreaKey.{0}.{1}";
        private const string CONFIG_PRINT_TEMPLATE_COMPUTER_USER = "PrintTemplateKey.{0}.{1}";
        protected const string PRODUCTSCODEBOOKEDIT_LEFT_COMPUTER_USER_KEY = "ProductsCodebookEdit.Left.{0}.{1}";
        protected const string PRODUCTSCODEBOOKEDIT_TOP_COMPUTER_USER_KEY = "ProductsCodebookEdit.Top.{0}.{1}";
        private Rectangle dragBoxFromMouseDown;
        private DataGridViewSelectedRowCollection selectedRowCollection;

        /// <summary>
        /// Both values are in milliseconds; the constructor assigns them to the selection-changed
        /// and double-click timers.
        /// </summary>
        private const int SELECTION_CHANGED_TIMER_INTERVAL = 200;
        private const int DOUBLE_CLICK_TIMER_INTERVAL = 50;

        private List<MasterEditForm> openedForms = new List<MasterEditForm>();

        /// <summary>
        /// Tato promenna reguluje jestli se data maji cachovat nebo ne.
        /// </summary>
        public bool UseGridCache { get => useGridCache; set { useGridCache = value; gridCache = value ? new string[dgGrid.RowCount][] : null; } }

        public MKToolTip Tip
        {
            get { return toolTip; }
            set { toolTip = value; }            
        }
       
        public ToolStripDropDownButton RecordMenu
        {
            get { return tsRecord; }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return this.DataGrid != null ? this.DataGrid.ContextMenuStrip : null; }
            set { DataGrid.ContextMenuStrip = value; }
        }

        
        
        /// <summary>
        /// Flags read by ShowSyncMenu to decide which sync items appear; SetSyncStructure fills
        /// them.
        /// </summary>
        protected SyncStructure syncStructure = new SyncStructure();

        public virtual Guid[] DependentModules
        {
            // The base codebook reports no dependent modules; null is the default, not an empty
            // array.
            get { return null; }
        }

        public MKToolTip ToolTip
        {
            get { return toolTip; }
        }

        private bool useGridCache = false;

        /// <summary>
        /// Order matters here: the grid definition must get the DB engine and account before any
        /// load, and LoadFilters runs only when ModuleID is already set. Together with the ModuleID
        /// setter, this means the filters load again once both values are present, whichever one is
        /// assigned last. Each assignment adds another AfterChangeObject subscription. A HelpTopic
        /// stored earlier is applied here, because that setter can only reach the help provider
        /// once infrastructure exists.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get => infrastructure;
            set
            {
                infrastructure = value;
                dgGrid.GridDefinition.DBEngine = infrastructure.DbEngine;                
                dgGrid.GridDefinition.AccountID = infrastructure.BusinessCore.UserSession.IDAccount;
                dgGrid.GridDefinition.GridVariation = 0;
                ftcFilter.Infrastructure = infrastructure;
                infrastructure.BusinessCore.AfterChangeObject += BusinessCore_AfterChangeObject;
                if (!string.IsNullOrEmpty(helpTopic))
                {
                    infrastructure.SetHelpTopic(this, helpTopic);
                    infrastructure.SetHelpTopic(dgGrid, helpTopic);
                }
                infoPanel.LanguageManager = infrastructure.LanguageManager;

                UpdateTexts();

                if ((ModuleID != Guid.Empty))
                {
                    LoadFilters();
                }
            }
        }

        private void BusinessCore_AfterChangeObject(int Key, EnumSaveState actionState, Type type, int? ParentID)
        {
            // Forwards business-core save notifications to a virtual hook; the base hook does
            // nothing, so only derived codebooks react to changed objects.
            AfterChangeObjectProcess(Key, actionState, type, ParentID);
        }

        protected virtual void AfterChangeObjectProcess(int Key, EnumSaveState actionState, Type type, int? ParentID)
        {
        }
        private DesignerInfrastructure infrastructure;

        public Panel DetailClientArea
        {
            get { return pnlDetailClientArea; }
        }

        public AVGradientPanel DetailWindowClientArea
        {
            get { return gpDetail; }
        }

        /// <summary>
        /// The bottom panel, which offers to reopen the detail area, is visible only while the
        /// detail area is hidden and has been allowed at least once. Because
        /// _canShowDetailClientArea latches to true on the first show, the constructor's call with
        /// false keeps the bottom panel hidden until the detail area has appeared once.
        /// </summary>
        public bool ShowDetailClientArea
        {
            get { return gpDetail.Visible; }
            set
            {
                bool oldVisible = gpDetail.Visible;
                bottomPanel.Visible = _canShowDetailClientArea && !value;
                gpDetail.Visible = value;
                splitter1.Visible = value;
                if (value)
                {
                    if (!_canShowDetailClientArea)
                    {
                        _canShowDetailClientArea = true;
                    }
                    int panelHeight = gpDetail.Height;
                    // Docking the splitter and detail panel to the bottom and the background to
                    // Fill makes the splitter resize the detail area against the remaining space.
                    splitter1.Dock = DockStyle.Bottom;
                    gpDetail.Dock = DockStyle.Bottom;
                    bottomPanel.Visible = false;
                    gpBackground.Dock = DockStyle.Fill;
                }
                else
                {
                    gpBackground.Dock = DockStyle.Fill;
                    splitter1.Dock = DockStyle.Bottom;
                    // With Dock None the hidden detail panel drops out of the layout, so the
                    // background fills the whole control.
                    gpDetail.Dock = DockStyle.None;
                }

                if (tsmiShowHideDetailPanel!=null)
                    tsmiShowHideDetailPanel.Checked = value;

                btnDetailOff.Visible = gpDetail.Visible;
            }
        }

        protected List<string> PropertiesForSaving { get => propertiesForSaving; set => propertiesForSaving = value; }

        private void tsMenuShowHideDetailPanel_Click(object sender, EventArgs e)
        {
            // The toggle is persisted right away, so the detail-area state survives the next load
            // of settings.
            ShowDetailClientArea = !ShowDetailClientArea;
            SaveSettings();
        }

        public string HeaderText
        {
            get { return tpHeader.Text; }
            set
            {
                tpHeader.Text = value;
                // Setting the header text also moves and resizes the subtitle, which sits to the
                // right of the header text.
                HeaderTextChanged();
            }
        }

        public string HeaderSubtitle
        {
            get { return lblSubtitle.Text; }
            set
            {
                lblSubtitle.Text = value;
                if (toolTip != null)
                    toolTip.SetToolTip(lblSubtitle, value);
            }
        }

        private bool _canShowDetailClientArea = false;

        public string InfoText
        {
            get { return infoPanel.Text; }
            set
            {
                infoPanel.Text = value;
                // An empty or null text hides the info panel and a non-empty one shows it; both go
                // through setInfoPanelVisible, which also saves settings.
                InfoPanelVisible = !String.IsNullOrEmpty(value);
            }
        }

        public string HelpTopic
        {
            get { return helpTopic; }
            set
            {
                // The value is kept even without infrastructure, so the Infrastructure setter can
                // apply it later.
                helpTopic = value;

                if (infrastructure != null && infrastructure.HelpProvider!=null)
                    infrastructure.SetHelpTopic(this, value);
                infoPanel.HelpTopic = value;
            }
        }

        public bool InfoPanelVisible
        {
            get { return infoPanel.Visible; }
            set
            {
                setInfoPanelVisible(value);
            }
        }

        public InfoPanelPositionEnum InfoPanelPosition
        {
            get { return _infoPanelPosition; }
            set
            {
                setInfoPanelPosition(value);
            }
        }

        private InfoPanelPositionEnum _infoPanelPosition = InfoPanelPositionEnum.TOP;

        public AVThickPanel Header
        {
            get { return tpHeader; }
        }

        public FilterToolbarControl FilterToolbarControl
        {
            get { return ftcFilter; }
        }

        public AVDataGrid DataGrid
        {
            get { return dgGrid; }
        }

        private string helpTopic;

        public bool MultiSelect
        {
            get { return dgGrid.MultiSelect; }
            set { dgGrid.MultiSelect = value; }
        }

        public ImageList ImageList
        {
            get { return ilImages; }
        }

        public List<FastFilter> FastFilters { get => FilterToolbarControl.FastFilters; set => FilterToolbarControl.FastFilters = value; }

        protected virtual void HeaderTextChanged()
        {
            // The subtitle starts 30 pixels past the header text; for example, a text width of 100
            // places it at 130.
            lblSubtitle.Left = Header.TextWidth + 30;
            adjustLblSubtitleWidth();
        }

        private void adjustLblSubtitleWidth()
        {
            // The subtitle fills the rest of the header, leaving 4 pixels, and 24 more when the
            // show-info-panel button is visible. For example, a client width of 600 with Left 130
            // gives 466, or 442 with the button.
            int newSubtitleWidth = Header.ClientSize.Width - lblSubtitle.Left - 4;
            if (btnShowInfoPanel.Visible)
                newSubtitleWidth -= 24;
            lblSubtitle.Width = newSubtitleWidth;
        }

        /// <summary>
        /// Hook called during each DataCollection load, after the first-char list is loaded and
        /// before the first-char selection is applied; it does nothing in the base class.
        /// </summary>
        protected virtual void ApplyOtherFilters()
        {
        }

        public SortedCollection DataCollection
        {
            get { return dataCollection; }
            set
            {
                // Infrastructure must be assigned before this setter runs. It is dereferenced at
                // the status-label call even for a null collection, and any exception ends in the
                // catch block, which clears the collection and hides the grid.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    #region SelectedItems
                    // The primary keys of the selected rows are captured before the collection is
                    // replaced, because the row indexes stop meaning anything once the new data
                    // arrives.
                    List<int> oldSelectedItems = null;
                    if (dgGrid.SelectedRows.Count > 0)
                    {
                        oldSelectedItems = new List<Int32>();
                        for (int i = 0; i < dgGrid.SelectedRows.Count; i++)
                        {
                            BaseBusinessObject item = GetItemFromCollection(dgGrid.SelectedRows[i].Index);
                            if (item != null)
                                oldSelectedItems.Add(item.PrimaryKey);
                        }
                    }
                    #endregion
                    dataCollection = value;
                    if (dataCollection != null)
                        dataCollection.BasicCollection.ResetCollectionConditions();
                    SetCollectionParameters(dataCollection);

                    string EmptyKey = "DataGrid.EmptyText";
                    // These flags record which filter kinds are active; they build the resource
                    // key for the empty-grid message, for example
                    // "DataGrid.EmptyText.FirstChar.Filtered" when a first-char filter of "A" and
                    // a fast filter are both active.
                    bool isPFC = false, isFF = false, isDF = false;

                    CheckConstraints();

                    LoadFirstChars();
                    ApplyOtherFilters();
                    ApplyFirstCharSelection();
                    // A first-char filter counts only when it is set and is not the "*" value,
                    // which stands for all characters.
                    isPFC = !string.IsNullOrEmpty(ftcFilter.SelectedCharFilter) && ftcFilter.SelectedCharFilter != "*";

                    if (ftcFilter.FastFilter != null)
                    {
                        if (dataCollection != null)
                            ApplyFilterToCollection(ftcFilter.FastFilter, dataCollection.BasicCollection);
                        isFF = true;
                    }

                    if (ftcFilter.IsDateFilterActive)
                    {
                        Filter filterForPeriod = createFilterForPeriod(ftcFilter.SelectedPeriod);
                        if (filterForPeriod != null)
                        {
                            if (dataCollection != null)
                                ApplyFilterToCollection(filterForPeriod, dataCollection.BasicCollection);
                            isDF = true;
                        }
                    }

                    string message = String.Empty;
                    // A saved filter applies only when the activate button is on, the filter list
                    // is loaded and an index other than -1 is selected; it sets the same flag as
                    // the fast filter, so the key gets ".Filtered" only once.
                    if (ftcFilter.ActivateFilterButtonState && filters != null && ftcFilter.SelectedFilter != -1)
                    {
                        if (dataCollection != null)
                            ApplyFilterToCollection(filters[ftcFilter.SelectedFilter], dataCollection.BasicCollection);
                        isFF = true;
                    }
                    
                    if (isPFC)
                    {
                        EmptyKey += ".FirstChar";
                    }
                    if (isFF)
                    {
                        EmptyKey += ".Filtered";
                    }
                    if (ftcFilter.ViewSortedButtonChecked && ftcFilter.ViewSortedButtonVisible)
                    {
                        EmptyKey += ".Unsorted";
                    }
                    if(ftcFilter.ViewChangedButtonChecked && ftcFilter.ViewChangedButtonVisible) EmptyKey += ".OnlyChanged";
                    if (isDF)
                        EmptyKey += ".ForPeriod";

                    if (infrastructure != null && infrastructure.LanguageManager != null)
                    {
                        // The message is looked up for the composed key and formatted with the
                        // selected character as {0}. It is stored in message and shown only after
                        // loading, while the grid shows a loading text in the meantime.
                        string noDataMessage = infrastructure.LanguageManager.GetString(this, EmptyKey);
                        if (string.IsNullOrEmpty(DataGrid.EmptyText)&&EmptyKey!="DataGrid.EmptyText")
                        {
                            noDataMessage = infrastructure.LanguageManager.GetString(this, "DataGrid.EmptyText");
                        }                            
                        message = String.Format(noDataMessage, ftcFilter.SelectedCharFilter);
                    }
                    // A built-in fallback is passed in case the loading text has no translation.
                    DataGrid.EmptyText = getText("DataGrid.Loading", "Načítají se data...");


                    if (dataCollection != null)
                    {
                        #region SetSorting
                        int maxSortingRows; 
                        // The row limit comes from the "Shop.Application" configuration; if it is
                        // missing or not a number, 150000 is used. For example, 200000 rows
                        // disable grid sorting.
                        if (!Int32.TryParse(infrastructure.ConfigManager.ReadValue("Shop.Application", "MaxSortingRows"), out maxSortingRows)) maxSortingRows = 150000;

                        dgGrid.EnableSorting = dataCollection.BasicCollection.Count < maxSortingRows;
                        dataCollection.Infrastructure = infrastructure;
                        // The sorted column index is turned into the property path of its
                        // grid-definition column, so the collection sorts by property rather than
                        // by display position; -1 means no sorting.
                        dataCollection.SortedColumn = dgGrid.SortedColumn != -1 ? dgGrid.GridDefinition.Columns[dgGrid.SortedColumn].PropertyFullName : string.Empty;
                        dataCollection.IsDescSorting = dgGrid.SortDirection == SortDirection.Descending;
                        dataCollection.SortingEnabled = dgGrid.SortedColumn != -1 && dgGrid.EnableSorting;
                        #endregion
                    }

                    // Pumping messages here lets the status update and the loading text paint
                    // before the possibly long Refresh below.
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", infrastructure.LanguageManager.GetString(728));
                    Application.DoEvents();

                    if (dataCollection == null)
                    {
                        dgGrid.RowCount = 0;
                    }
                    else
                    {
                        #region Loading_data
                        // Refresh applies the conditions and sorting set above; Count is read only
                        // after it.
                        dataCollection.Refresh();

                        // On the first load only, columns are built from the grid definition.
                        // Sorting is set up again here because the sorted column index only maps
                        // to a column after the structure is loaded. The columns come before
                        // RowCount: a grid without columns refuses rows on Mono.
                        if (!dgGrid.GridDefinition.Loaded)
                        {
                            dgGrid.Name = GetDataGridName();
                            dgGrid.GridDefinition.RefreshColumns();
                            dgGrid.LoadStructureFromGridDefinition();

                           infrastructure.GlobalUtils.SetGridColumnHeaders(infrastructure.LanguageManager, dgGrid);
                            #region SetSorting
                            int maxSortingRows;
                            if (!Int32.TryParse(infrastructure.ConfigManager.ReadValue("Shop.Application", "MaxSortingRows"), out maxSortingRows)) maxSortingRows = 150000;
                            
                            dgGrid.EnableSorting = dataCollection.BasicCollection.Count < maxSortingRows;
                            dataCollection.Infrastructure = infrastructure;
                            // The same sorting setup as above, repeated once the structure is
                            // loaded.
                            dataCollection.SortedColumn = dgGrid.SortedColumn != -1 ? dgGrid.GridDefinition.Columns[dgGrid.SortedColumn].PropertyFullName : string.Empty;
                            dataCollection.IsDescSorting = dgGrid.SortDirection == SortDirection.Descending;
                            dataCollection.SortingEnabled = dgGrid.SortedColumn != -1 && dgGrid.EnableSorting;
                            #endregion
                        }

                        // The handler is detached while RowCount changes, so resizing does not
                        // fire it repeatedly. It is then called once by hand, so
                        // selection-dependent UI still updates exactly once.
                        dgGrid.SelectionChanged -= new EventHandler(dgGrid_SelectionChanged);
                        dgGrid.RowCount = dataCollection.Count;
                        dgGrid.SelectionChanged += new EventHandler(dgGrid_SelectionChanged);
                        dgGrid_SelectionChanged(dgGrid, EventArgs.Empty);

                        if (useGridCache)
                            this.gridCache = new string[dgGrid.RowCount][];
                        else gridCache = null;

                        dgGrid.Refresh();
                        // If the grid keeps no selection after the reload, the first row is
                        // selected so the record actions have a target.
                        if (dgGrid.RowCount > 0 && dgGrid.SelectedRows.Count == 0)
                            dgGrid.Rows[0].Selected = true;
                        #endregion Loading_data
                    }
                    
                    DataGrid.EmptyText = message;
                    

                    // Earlier selections are restored only below 1000 rows, because SelectItems
                    // has to search the new collection for each key.
                    if (oldSelectedItems != null && oldSelectedItems.Count > 0
                        && dgGrid.RowCount < 1000)
                        SelectItems(oldSelectedItems);

                    dgGrid.Visible = true;
                    UpdateToolbar();
                }
                catch (Exception ex)
                {
                    dataCollection = null;

                    dgGrid.Visible = false;
                    // The full exception text is shown to the user; the grid stays hidden until a
                    // later assignment succeeds.
                    MessageBox.Show(ex.ToString());
                }
                finally
                {
                    Cursor.Current = Cursors.Default;

                }
                // The record and selection counts are reported to the other module only after a
                // load that did not fail, because the catch block sets dataCollection to null.
                if (dataCollection != null)
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "ShowRecordsCount", DataCollection.Count, DataGrid.SelectedRows.Count);
            }
        }

        private SortedCollection dataCollection;
        private MasterModalDialog masterModalDialog;
        private string[][] gridCache;
        protected bool ContextMenuUpdated = false;

        #region FiltersMgmt
        /// <summary>
        /// Indexed by ftcFilter.SelectedFilter, where -1 means no saved filter is selected.
        /// </summary>
        private List<Filter> filters;

        #endregion

        #region ExportImportFunc
        private string exportFileName;
        public string ImportFileName
        {
            get { return importFileName; }
            set
            {
                // In modal mode import is always turned off by forcing an empty name; the import
                // button shows only for a non-empty name.
                if (!ShowAsModal)
                    importFileName = value;
                else importFileName = string.Empty;
                if (importFileName != null && importFileName != string.Empty)
                {
                    toolStripSeparator1.Visible = true;
                    btnImport.Visible = true;
                }
                else
                {
                    toolStripSeparator1.Visible = false;
                    btnImport.Visible = false;
                }
            }
        }

        public string ExportFileName
        {
            get { return exportFileName; }
            set
            {
                // Works like ImportFileName. Both setters drive the same separator, so its
                // visibility follows whichever setter ran last.
                if (!ShowAsModal)
                    exportFileName = value;
                else exportFileName = string.Empty;
                if (exportFileName != null && exportFileName != string.Empty)
                {
                    toolStripSeparator1.Visible = true;
                    btnExport.Visible = true;
                }
                else
                {
                    toolStripSeparator1.Visible = false;
                    btnExport.Visible = false;
                }
            }
        }

        private string importFileName;

        #endregion

        #region PrintMenu - declaration
        private ToolStripDropDownButton printButton;
        private ToolStripMenuItem removeTemplateButton;

        #endregion

        #region menuTS
        private ToolStripMenuItem tsmiShowHideDetailPanel;
        #endregion

        #region syncMenu
        protected ToolStripItem printStrip = null;
        private bool printButtonsCreated = false;
        #endregion
        public ToolStrip UserToolStrip
        {
            get { return tsUserToolStrip; }
        }

        public ToolStrip ToolStrip
        {
            get { return tsToolStrip; }
        }

        public Guid ModuleID
        {
            get
            {
                return moduleID;
            }
            set
            {
                // LoadFilters runs on every assignment, even before Infrastructure is set.
                moduleID = value;
                LoadFilters();
            }
        }

        private Guid moduleID = Guid.Empty;

        #region grid colors and images
        private int memColumn = 0;
        private int memRow = 0;
        private bool runSearch = true;
        #endregion
        private ToolStripMenuItem tsmiFillColumn = null;
        private ToolStripMenuItem tsmiFillColumnWithRewrite = null;
        protected bool DragAndDropEnabled = false;
        protected string DragName = string.Empty;
        private ToolStripMenuItem tsmiFillColumnWithRewriteM = null;
        private ToolStripMenuItem tsmiFillColumnM = null;
        private bool UpdateGuiSyncMark = false;
        private bool SyncHandled = false;
        private List<string> propertiesForSaving;
        private string q;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool PeekMessage(ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Columns are walked in collection (index) order, not display order. The index of the
        /// first visible column is returned, or -1 when every column is hidden or there are none.
        /// </summary>
        public int GetFirstVisibleColumn()
        {
            foreach (DataGridViewColumn col in DataGrid.Columns)
            {
                if (col.Visible)
                    return col.Index;
            }
            return -1;
        }

        private ToolStripMenuItem tsmiAdd = null;
        private ToolStripMenuItem tsmiEdit = null;
        private ToolStripMenuItem tsmiDelete = null;

        private bool _searching = false;
        private bool _loading = true;

        private Color _activeFilterColor;
        private AVGradientPanel gpBackground;
        private AVThickPanel tpHeader;
        private FilterToolbarControl ftcFilter;
        private AVDataGrid dgGrid;
        private ToolStrip tsToolStrip;
        public ToolStripButton btnAdd;
        private ToolStripButton btnEdit;
        private ToolStripButton btnDelete;
        private ImageList ilImages;
        private AVGradientPanel gpDetail;
        private Panel pnlDetailClientArea;
        private Splitter splitter1;
        private Timer timSelectionChanged;
        private Panel panel1;
        private ToolStrip tsUserToolStrip;
        private Timer timDoubleClickEvent;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnExport;
        private ToolStripDropDownButton btnImport;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem importovatDataVeFormátuXMLToolStripMenuItem;
        private ToolStripDropDownButton tsSyncDropDown;
        private ToolStripMenuItem tsSync;
        private ToolStripMenuItem tsSendChanges;
        private ToolStripMenuItem tsSendAll;
        private ToolStripMenuItem tsDownloadChanges;
        private ToolStripMenuItem tsDownloadAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton tsRecord;
        private ContextMenuStrip gridMenu;
        private MKToolTip toolTip;
        private Button btnDetailOff;
        private AVThinPanel bottomPanel;
        private Button btnDetailOn;
        private System.Windows.Forms.ToolTip toolTip1;
        private Label lblSubtitle;
        private InfoPanel infoPanel;
        private Button btnShowInfoPanel;
        private IContainer components = null;

        public BaseCodebook()
        {
            InitializeComponent();
            // Theming runs right after InitializeComponent, before any property below changes the
            // layout.
            ThemeColorManager.ThemeForm(this);
            ActiveFilterColor = Color.Red;
            ShowDetailClientArea = false;
            timSelectionChanged.Interval = SELECTION_CHANGED_TIMER_INTERVAL;
            timDoubleClickEvent.Interval = DOUBLE_CLICK_TIMER_INTERVAL;
            PropertiesForSaving = new List<string>();
            // Property paths saved with the settings, split on ';' into six entries.
            PropertiesForSaving.AddRange("FilterToolbarControl.DateToolbar.WasUserChange;FilterToolbarControl.DateToolbar.PeriodSelectionType;FilterToolbarControl.DateToolbar.ShorthandPeriod;FilterToolbarControl.DateToolbar.IsFilterActive;FilterToolbarControl.DateToolbar.IsAllYear;InfoPanelVisible".Split(';'));
            infoPanel.ResourceManager = new ResourceManager(this.GetType());
            infoPanel.Owner = this;
            InfoPanelPosition = InfoPanelPositionEnum.TOP;
            DataGrid.ShowCellToolTips = VistaSecurity.IsVistaOrHigher();
            dgGrid.BeforePaintHeaderCell += dgGrid_BeforePaintHeaderCell;
            dgGrid.OnPaintHeaderCellBitmap += dgGrid_OnPaintHeaderCellBitmap;
            // On systems that use the grid's own cell tooltips, the custom tooltip is cleared and
            // set to null. Code that uses toolTip, such as HeaderSubtitle, therefore checks it for
            // null first.
            if (DataGrid.ShowCellToolTips)
            {
                ToolTip.RemoveAll();
                toolTip = null;
            }
            FilterToolbarControl.OnFirstCharChanged += FilterToolbarControl_OnFirstCharChanged;
            FilterToolbarControl.OnFastFilterChanged += ftcFilter_OnFastFilterChanged;
            FilterToolbarControl.OnDateFilterChanged += FilterToolbarControl_OnDateFilterChanged;
            // Empty names hide the import and export buttons and their separator until a derived
            // codebook sets real names.
            ExportFileName = string.Empty;
            ImportFileName = string.Empty;
            // SetSyncStructure and ShowSyncMenu are virtual, so an override runs before the
            // derived class's constructor body. The flags must be set before the menu is built
            // from them.
            SetSyncStructure();
            ShowSyncMenu();
        }

        private void dgGrid_OnPaintHeaderCellBitmap(object sender, PaintHeaderCellBitmapEventArgs e)
        {
            if (isColumnFiltered(e.GridViewCellPaintingEventArgs.ColumnIndex))
            {
                e.Image = ftcFilter.ActiveFilterIcon;
                // The content area moves 16 pixels right to make room for the filter icon; for
                // example, X 10 and width 100 become X 26 and width 84.
                e.ContentBounds = new Rectangle(e.ContentBounds.X + 16, e.ContentBounds.Y, e.ContentBounds.Width - 16, e.ContentBounds.Height);
            }
        }

        private void dgGrid_BeforePaintHeaderCell(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (isColumnFiltered(e.ColumnIndex))
            {
                e.CellStyle.ForeColor = ActiveFilterColor;
                // Handled is set after only changing the fore color, so the grid's own header
                // painting is skipped for filtered columns.
                e.Handled = true;
            }
        }

        private void setInfoPanelVisible(bool value)
        {
            infoPanel.Visible = value;
            btnShowInfoPanel.Visible = !value && !string.IsNullOrEmpty(InfoText);
            adjustLblSubtitleWidth();
            if (value)
            {
                // While the info panel is visible, the splitter's minimum becomes the top area's
                // minimum height plus 10, and the detail height is applied again so it respects
                // the new limit. Hidden, the minimum falls back to 50.
                splitter1.MinSize = getTopMinHeight() + 10;
                setDetailHeight(gpDetail.Height);
            }
            else
                splitter1.MinSize = 50;
            // Every visibility change is saved, including those caused by InfoText.
            SaveSettings();
        }

        private void setInfoPanelPosition(InfoPanelPositionEnum value)
        {
            _infoPanelPosition = value;
            switch (value)
            {
                case InfoPanelPositionEnum.TOP:
                    infoPanel.Parent = gpBackground;
                    infoPanel.Dock = DockStyle.Top;
                    infoPanel.BackgroundImageEnabled = false;
                    break;
                case InfoPanelPositionEnum.RIGHT:
                    infoPanel.Parent = panel1;
                    // A right-side info panel is 200 pixels wide but no more than half of panel1;
                    // for example, a panel1 width of 300 gives 150.
                    int infoPanelWidth = 200;
                    if (infoPanelWidth > panel1.Width / 2)
                        infoPanelWidth = panel1.Width / 2;
                    // WinForms docks controls in reverse z-order, so bringing the grid to the
                    // front makes it lay out after the right-docked info panel.
                    DataGrid.BringToFront();
                    // The width is set while undocked and the panel is then docked Right, so the
                    // new width is the one the dock uses.
                    infoPanel.Dock = DockStyle.None;
                    infoPanel.Width = infoPanelWidth;
                    infoPanel.Dock = DockStyle.Right;
                    infoPanel.BackgroundImageEnabled = true;
                    break;
            }
        }

        private bool isColumnFiltered(int colIndex)
        {
            // The column's bound property name is preferred; the column name is used when no
            // property is bound.
            DataGridViewColumn column = dgGrid.Columns[colIndex];
            string columnName = column.DataPropertyName;
            if (string.IsNullOrEmpty(columnName))
                columnName = column.Name;
            return isColumnFiltered(columnName);
        }

        private bool isColumnFiltered(string colName)
        {
            bool filtered = false;
            if (ftcFilter.IsDateFilterActive)
            {
                // An active date filter marks the creation-date column under either spelling,
                // without regard to case.
                if (colName.ToLower() == "createdon" || colName.ToLower() == "createon")
                    filtered = true;
            }
            if (ftcFilter.FastFilter != null && !filtered)
            {
                filtered = ftcFilter.FastFilter.ContainsConstraints(getConstraintNames(colName));
            }
            // Checks run in order and stop at the first match: date filter, fast filter, active
            // saved filter, then first-char filter. For example, an active first-char filter "B"
            // marks the "Name" or "ProductName" column.
            if (!filtered && ftcFilter.SelectedFilter != -1 && ftcFilter.ActivateFilterButtonState && filters != null)
            {
                Filter filter = filters[ftcFilter.SelectedFilter];
                filtered = filter.ContainsConstraints(getConstraintNames(colName));
            }
            if (!filtered && !string.IsNullOrEmpty(ftcFilter.SelectedCharFilter) && ftcFilter.SelectedCharFilter != "*")
                filtered = colName.ToLower() == "name" || colName.ToLower() == "productname";
            return filtered;
        }

        protected virtual string[] getConstraintNames(string colName)
        {
            // By default a column maps to one constraint of the same name; derived codebooks can
            // return several names, so one column shows as filtered for related constraints.
            return new string[] { colName };
        }

        protected virtual void SetSyncStructure()
        {
            // With these defaults ShowSyncMenu adds three items in this order: send changes, send
            // all, download all.
            syncStructure.DownloadAll = true;
            syncStructure.UploadAll = true;
            syncStructure.UploadChanges = true;
            syncStructure.DownloadChanges = false;
            syncStructure.SyncEnabled = false;
            syncStructure.SyncType = "CATALOGUE";
        }

        protected ToolStripDropDownButton SyncDropDown
        {
            get { return tsSyncDropDown; }
        }

        protected virtual void ShowSyncMenu()
        {
            // The menu is rebuilt from scratch, so calling it again after changing syncStructure
            // leaves no stale items; with no enabled flag the drop-down is hidden.
            tsSyncDropDown.DropDownItems.Clear();
            if (syncStructure.SyncEnabled)
                tsSyncDropDown.DropDownItems.Add(tsSync);
            if (syncStructure.UploadChanges)
                tsSyncDropDown.DropDownItems.Add(tsSendChanges);
            if (syncStructure.UploadAll)
                tsSyncDropDown.DropDownItems.Add(tsSendAll);
            if (syncStructure.DownloadChanges)
                tsSyncDropDown.DropDownItems.Add(tsDownloadChanges);
            if (syncStructure.DownloadAll)
                tsSyncDropDown.DropDownItems.Add(tsDownloadAll);
            tsSyncDropDown.Visible = tsSyncDropDown.DropDownItems.Count > 0;
        }
    }
}
