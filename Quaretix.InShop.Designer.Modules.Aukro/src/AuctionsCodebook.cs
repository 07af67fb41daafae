/*
 * Lists auctions in a grid, one category at a time, and runs the actions that prepare, verify,
 * check, cancel, close, copy, publish and download them. When a tree node is selected,
 * TreeView_AfterSelect stores the node's category in sourceLevel. PrepareData then loads that
 * category's auctions into DataCollection, and ApplyOtherFilters narrows them by the four status
 * toggle buttons. A preset combo box mirrors those buttons, and the disableEvents flag keeps the
 * two from driving each other in a loop. Row actions sit in a context menu built once by
 * UpdateContextMenu and enabled per status by GridMenuOpen; batch actions mostly talk to an
 * AukroConnector behind a wait form and then call RefreshGrid. Publish and download run through an
 * ExchangeForm asynchronously, and the completion callbacks dispose that form and refresh.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.DataExchange;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.Modules.Aukro.Controls;
    using Quaretix.InShop.Designer.Modules.Aukro.Properties;
    using Quaretix.InShop.Designer.Modules.Exchange;
    using Quaretix.InShop.Designer.Printing;
    using Quaretix.InShop.Designer.WaitForm;
    using Quaretix.InShop.Modules;
    using Quaretix.InShop.Modules.Aukro;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.BusinessLayer.DynSql;
    using Quaretix.InShop.Designer.GUI.Components;
    using System.Diagnostics;

    /// <summary>
    /// Grid rows and DataCollection items share one order. CellValueNeeded, PaintCellBitmap and
    /// every row action read DataCollection at a grid row index. The behaviour comes from
    /// overriding BaseCodebook hooks, so when each override runs is decided by the base class.
    /// </summary>
    public class AuctionsCodebook : BaseCodebook
    {
        /// <summary>
        /// Created empty in InitializeComponent and filled in PrepareGUI. The filter buttons and
        /// PaintCellBitmap read images from it by fixed index, so PrepareGUI must have filled it
        /// before UpdateFilterToolbar or any cell painting uses it.
        /// </summary>
        private ImageList imageList;
        private IContainer components;
        private ProductFullDetail fullDetail;

        private Type CLIENT_USER_CONTROL_TYPE = typeof(AuctionCodebookEdit);
        /// <summary>
        /// Backing field of Tree. It is written only through the property setter, which also hooks
        /// the tree's selection event.
        /// </summary>
        private TreeControl _Tree = null;
        /// <summary>
        /// Holds the PrimaryKey of the row selected most recently. GridSelectionChanged writes it
        /// whenever at least one row is selected.
        /// </summary>
        private int LastSelectedItem = 0;
        private bool ProviderDataUpdated = false;
        /// <summary>
        /// The category chosen in the tree, or null when no category node is selected. When it is
        /// null, PrepareData shows the provider's whole auction list and SupportAdd and btnAdd both
        /// turn adding off.
        /// </summary>
        private AuctionCategory sourceLevel = null;
        /// <summary>
        /// Lazy cache for GetGeneralColumnsForCollectiveReplacement. It is filled on the first call
        /// and reused for as long as this codebook lives.
        /// </summary>
        private List<AttributeColumn> generalColumnsForCollectiveReplacement = null;
        /// <summary>
        /// This field and the menu items below stay null until UpdateContextMenu creates them.
        /// GridMenuOpen dereferences them without checks, so the context menu must have been built
        /// first.
        /// </summary>
        private ToolStripMenuItem tsVerifyStrip = null;
        private ToolStripMenuItem tsCheckStatusStrip = null;
        private ToolStripMenuItem tsCancelStatusStrip = null;
        private ToolStripMenuItem tsUpdateParamPrepared = null;
        private ToolStripMenuItem tsUpdatePricePrepared = null;
        private ToolStripMenuItem tsUpdateAmmountPrepared = null;
        private ToolStripMenuItem tsCollectiveReplacementAllStrip = null;
        private ToolStripMenuItem tsCollectiveReplacementSelectedStrip = null;
        private ToolStripMenuItem tsCopyAuction = null;
        private ToolStripMenuItem tsCloseAuctionStrip = null;
        /// <summary>
        /// Attribute column ids requested from the provider, in this order, when the general
        /// collective-replacement columns are built.
        /// </summary>
        private static int[] idGeneralColumns = new int[] { 3, 4, 5, 15 };

        /// <summary>
        /// Holds the exchange form of the current publish or download. Each start replaces it, and
        /// the completion handlers read the exchanger's user data through it before
        /// DisposeExchangeForm clears it.
        /// </summary>
        private ExchangeForm exchangeForm = null;
        /// <summary>
        /// Set to true by ExchangeInit just before an exchange starts, and set back to false first
        /// thing in either completion handler.
        /// </summary>
        private bool ExchangeRunning = false;

        /// <summary>
        /// Preset selector for the four status buttons. UpdateFilterToolbar creates it, and its
        /// entries 0 to 3 line up with the cases in ts_Click and UpdateStatusDropDown.
        /// </summary>
        private ToolStripComboBox cbSimpleStates = null;
        /// <summary>
        /// Re-entrancy guard shared by ts_Click, btnStatus_CheckedChanged and UpdateStatusDropDown.
        /// While it is true, combo and button change events skip their normal work.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// Raised by ShowAuctionDetail after every grid selection change, with this codebook as
        /// sender and empty EventArgs.
        /// </summary>
        public event EventHandler OnGridSelectionChanged;
        /// <summary>
        /// The four status toggle buttons are created in UpdateFilterToolbar. ApplyOtherFilters and
        /// UpdateStatusDropDown read their Checked state without null checks, so they rely on the
        /// filter toolbar having been built.
        /// </summary>
        private ToolStripButton btnPreparing;
        private ToolStripButton btnFinished;
        private ToolStripButton btnWaiting;
        private ToolStripButton btnPublished;

        /// <summary>
        /// Only the designer setup runs here. Menus, toolbar buttons, images and filter controls
        /// are added later by UpdateContextMenu and PrepareGUI.
        /// </summary>
        public AuctionsCodebook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Designer-style setup. The ImageList is registered with the components container and
        /// configured for 16 by 16 icons at 8-bit depth. ShowDetailClientArea is switched on for
        /// the base codebook.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AuctionsCodebook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "AuctionsCodebook";
            this.ShowDetailClientArea = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The setter links tree selection to this grid. After a non-null tree is assigned, every
        /// node selection runs TreeView_AfterSelect, which reloads the data. Assigning null stores
        /// null and hooks nothing.
        /// </summary>
        public TreeControl Tree
        {
            get
            {
                return _Tree;
            }
            set
            {
                _Tree = value;
                if (_Tree != null)
                    _Tree.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            }
        }

        public override void GridSelectionChanged()
        {
            // The previous cursor is saved so that the finally block can restore it even if a
            // handler of OnGridSelectionChanged throws.
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (DataGrid.SelectedRows.Count > 0)
                {
                    // After several rows are deleted, the selected index can point past the end of
                    // the collection. In that case the first item becomes the remembered
                    // selection. This branch still reads DataCollection[0], so the collection is
                    // assumed to hold at least one item.
                    if (DataGrid.SelectedRows[0].Index < DataCollection.Count)
                        LastSelectedItem = (DataCollection[DataGrid.SelectedRows[0].Index] as ISObjectBase).PrimaryKey;
                    else
                    //Pokud se mazalo více produktů, tak by měl být ukázán jako poslední vybraný tento:
                        LastSelectedItem = (DataCollection[0] as ISObjectBase).PrimaryKey;
                }
                
                // The event is raised even when no row is selected. In that case LastSelectedItem
                // keeps its earlier value.
                ShowAuctionDetail();
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Subscribers are checked first, so raising the event with no handler attached does
        /// nothing.
        /// </summary>
        private void ShowAuctionDetail()
        {
            if (OnGridSelectionChanged != null)
                OnGridSelectionChanged(this, new EventArgs());
        }

        /// <summary>
        /// The base fills the sync structure first. This override then sets the sync type and turns
        /// off SyncEnabled and all four download and upload switches. Auctions move to and from the
        /// server through the connector and the exchange form in this class instead.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "ORDERS";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = false;
            syncStructure.DownloadChanges = false;
            syncStructure.UploadChanges = false;
            syncStructure.UploadAll = false;
        }

        /// <summary>
        /// A node whose Tag is not an AuctionCategory, such as a root or grouping node, gives a
        /// null sourceLevel. The general header text is then shown, and PrepareData lists all
        /// auctions.
        /// </summary>
        void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            sourceLevel = e.Node.Tag as AuctionCategory;
            if (sourceLevel != null)
                HeaderText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4220), sourceLevel.Name);
            else
                HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4222);
            // Data is reloaded on every selection event, after the header has been set.
            PrepareData();
        }

        /// <summary>
        /// Filter hook. The status conditions are added as one OR group under the dynamic SQL
        /// filter root. For example, with preparing and finished checked, the group holds status
        /// equal to preparing, status is null, and status equal to finished.
        /// </summary>
        protected override void ApplyOtherFilters()
        {
            // If DataCollection is null, or none of the four buttons is checked, no group is added
            // at all.
            if (DataCollection != null && (btnPreparing.Checked || btnPublished.Checked || btnWaiting.Checked || btnFinished.Checked))
            {
                // The status buttons are joined with OR under the filter root. Checking several
                // buttons widens the result, and when no button is checked no status filter is
                // added, so every status is shown.
                FilterBindOperator fbo = ((FilterBindOperator)DataCollection.BasicCollection.DynamicSql.FilterRoot).AddFilterOperator(EnumBindOperator.OR);
                WhereFilterValue wfv ;
                if (btnPreparing.Checked)
                {
                    wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                    wfv.Value = Auction.STATUSPREPARING;
                    // An auction whose status is null counts as preparing, so a second IsNull test
                    // sits next to the equality test. The Value assigned with IsNull takes no part
                    // in the comparison.
                    wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    wfv.CompareOperator = EnumCompareOperator.ISNULL;
                    wfv.Value = Auction.STATUSPREPARING;
                }
                if (btnFinished.Checked)
                {
                    wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    wfv.Value = Auction.STATUSFINISHED;
                    wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                }
                if (btnWaiting.Checked)
                {
                    wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    wfv.Value = Auction.STATUSWATING;
                    wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                }
                if (btnPublished.Checked)
                {
                    wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("status"));
                    wfv.Value = Auction.STATUSPUBLISHED;
                    wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                }
            }


        }

        public override bool SupportAdd()
        {
            bool result = false;
            // New auctions can be added only in a leaf category, one with no child categories.
            // With no category selected the answer is always false.
            if (sourceLevel != null)
                result = sourceLevel.ChildCategories.Count == 0;
            return result;
        }

        public override void PrepareData()
        {
            // With a category selected, btnAdd follows the same leaf-category rule as SupportAdd.
            if (sourceLevel != null)
            {
                // The category's auctions are reloaded before being wrapped in a new
                // SortedCollection, so the grid shows data that is current at this point.
                sourceLevel.Auctions.Refresh();
                DataCollection = new SortedCollection(sourceLevel.Auctions);
                btnAdd.Enabled = sourceLevel.ChildCategories.Count == 0;
            }
            else
            {
                // When InstanceInfo.Instance is null, DataCollection keeps whatever it held
                // before, and only btnAdd is turned off.
                if (InstanceInfo.Instance != null)
                {
                    DataCollection = new SortedCollection(InstanceInfo.Instance.AuctionProvider.Auctions);
                    
                    
                }
                btnAdd.Enabled =false;
            }
            
        }

        public override void Refresh()
        {
            // Only base.Refresh runs. It does not rebuild DataCollection; RefreshGrid does that
            // through PrepareData.
            base.Refresh();
        }

        public override void RefreshGrid()
        {
            try
            {
                // base.Refresh runs first, then base.RefreshGrid, then PrepareData replaces
                // DataCollection. Any failure is logged and swallowed so the UI keeps running.
                base.Refresh();
                base.RefreshGrid();
                PrepareData();
                
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public List<AttributeColumn> GetGeneralColumnsForCollectiveReplacement()
        {
            // The list is built once and cached. Ids the provider does not return are skipped, so
            // the list can hold fewer than four columns.
            if (generalColumnsForCollectiveReplacement == null)
            {
                generalColumnsForCollectiveReplacement = new List<AttributeColumn>();
                AttributeColumn ac;
                // Columns are looked up in the order of idGeneralColumns, so the general part of
                // the replacement submenus follows that order.
                foreach (int idColumn in idGeneralColumns)
                {
                    ac = InstanceInfo.Instance.AuctionProvider.GetAttributeColumn(idColumn);
                    if (ac != null)
                    {
                        generalColumnsForCollectiveReplacement.Add(ac);
                    }
                }
            }
            return generalColumnsForCollectiveReplacement;
            
        }

        /// <summary>
        /// Runs as the context menu opens. It sets which auction actions are enabled for the row
        /// under the cursor, and it rebuilds the collective-replacement submenus for that row's
        /// category.
        /// </summary>
        protected override void GridMenuOpen(object sender, CancelEventArgs e)
        {
            // A Tag of null means the menu opened away from a cell, so the actions that need a row
            // are disabled.
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                Auction selectedAuction = null;
                // A header row gives RowIndex -1. In that case no item is enabled or disabled and
                // the menu keeps its previous state.
                if (cell.RowIndex > -1)
                {
                    // The clicked cell's row index is used directly as the DataCollection index.
                    selectedAuction = DataCollection[cell.RowIndex] as Auction;
                    // Verify and amount update are allowed only while an auction is in
                    // preparation. Cancel, check and close apply to published or waiting auctions.
                    // Finished auctions allow none of these.
                    switch (selectedAuction.Status)
                    {
                        case Auction.STATUSPUBLISHED:
                        case Auction.STATUSWATING:
                            tsVerifyStrip.Enabled = false;
                            tsCancelStatusStrip.Enabled = true;
                            tsCheckStatusStrip.Enabled = true;
                            tsUpdateAmmountPrepared.Enabled = false;
                            tsCloseAuctionStrip.Enabled = true;
                            break;
                        case Auction.STATUSPREPARING:
                            tsVerifyStrip.Enabled = true;
                            tsCancelStatusStrip.Enabled = false;
                            tsCheckStatusStrip.Enabled = false;
                            tsUpdateAmmountPrepared.Enabled = true;
                            tsCloseAuctionStrip.Enabled = false;
                            break;
                        case Auction.STATUSFINISHED:
                            tsVerifyStrip.Enabled = false;
                            tsCancelStatusStrip.Enabled = false;
                            tsCheckStatusStrip.Enabled = false;
                            tsUpdateAmmountPrepared.Enabled = false;
                            tsCloseAuctionStrip.Enabled = false;
                            break;
                    }
                    // If the auction has no category, the replacement submenus are not touched and
                    // keep the state and items from the previous opening.
                    AuctionCategory ac = selectedAuction.AuctionCategory ;
                    if (selectedAuction.AuctionCategory != null)
                    {
                        ac = selectedAuction.AuctionCategory;
                        // Collective replacement submenus are rebuilt on every opening. General
                        // columns come first, then, after a separator, the category's own
                        // attributes.
                        if (selectedAuction.Status == Auction.STATUSPREPARING)
                        {
                            tsCollectiveReplacementAllStrip.Enabled = true;
                            tsCollectiveReplacementSelectedStrip.Enabled = true;
                            tsCollectiveReplacementAllStrip.DropDownItems.Clear();
                            tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();
                            ToolStripItem itemCopyAll; ;
                            ToolStripItem itemCopySelected;

                            List<AttributeColumn> listAttributes = GetGeneralColumnsForCollectiveReplacement();
                            for (int i = 0; i < listAttributes.Count; i++)
                            {
                                // Each attribute produces two menu items, one for each submenu.
                                // Both carry the AttributeColumn in Tag, which the click handlers
                                // read back.
                                itemCopyAll = new ToolStripMenuItem(listAttributes[i].Title);
                                itemCopyAll.Tag = listAttributes[i];
                                itemCopyAll.Text = listAttributes[i].Title;
                                itemCopyAll.Click += new EventHandler(tsCollectiveReplacementAllStrip_Click);
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(itemCopyAll);

                                itemCopySelected = new ToolStripMenuItem(listAttributes[i].Title);
                                itemCopySelected.Tag = listAttributes[i];
                                itemCopySelected.Click += new EventHandler(tsCollectiveReplacementSelectedStrip_Click);
                                itemCopySelected.Text = listAttributes[i].Title;
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(itemCopySelected);
                            }
                            // The separator is added only when category attributes follow it.
                            if (ac.AllAttributes.Count > 0)
                            {
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(new ToolStripSeparator());
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(new ToolStripSeparator());

                            }
                            // Example: with four general columns and three category attributes,
                            // each submenu holds 4 + 1 separator + 3 = 8 items.
                            for (int i = 0; i < ac.AllAttributes.Count; i++)
                            {
                                itemCopyAll = new ToolStripMenuItem(ac.AllAttributes[i].Title);
                                itemCopyAll.Tag = ac.AllAttributes[i];
                                itemCopyAll.Text = ac.AllAttributes[i].Title;
                                itemCopyAll.Click += new EventHandler(tsCollectiveReplacementAllStrip_Click);
                                tsCollectiveReplacementAllStrip.DropDownItems.Add(itemCopyAll);

                                itemCopySelected = new ToolStripMenuItem(ac.AllAttributes[i].Title);
                                itemCopySelected.Tag = ac.AllAttributes[i];
                                itemCopySelected.Click += new EventHandler(tsCollectiveReplacementSelectedStrip_Click);
                                itemCopySelected.Text = ac.AllAttributes[i].Title;
                                tsCollectiveReplacementSelectedStrip.DropDownItems.Add(itemCopySelected);
                            }
                        }
                        else
                        {
                            // Emptying the submenus here stops items built for an earlier
                            // preparing auction from being offered for a non-preparing one.
                            tsCollectiveReplacementAllStrip.Enabled = false;
                            tsCollectiveReplacementSelectedStrip.Enabled = false;
                            tsCollectiveReplacementAllStrip.DropDownItems.Clear();
                            tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();
                        }
                    }
                }
            }
            else
            {
                tsCollectiveReplacementSelectedStrip.Enabled = false;
                tsCollectiveReplacementSelectedStrip.DropDownItems.Clear();
                tsCancelStatusStrip.Enabled = false;
                tsUpdateAmmountPrepared.Enabled = false;
                tsCancelStatusStrip.Enabled = false;
                tsCheckStatusStrip.Enabled = false;
                tsVerifyStrip.Enabled = false;
            }
            // The base handler runs last, after every enabled state above has been set.
            base.GridMenuOpen(sender, e);
        }

        /// <summary>
        /// Adds the auction-specific items to the menu the base builds. The base menu must hold at
        /// least two items, because the first insert goes to index 2. If any step throws, the
        /// exception is swallowed, the items inserted so far stay, and the later menu fields remain
        /// null.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            try
            {
                base.UpdateContextMenu();
                // Every insert here shifts the items below it. The final menu order therefore
                // comes from the sequence of inserts at indexes 2, 4, 5, 6, 7 and again 4, not
                // from the index values alone.
                ContextMenuStrip.Items.Insert(2,new ToolStripSeparator());

                tsVerifyStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4145));//Ověřit vybrané aukce
                tsVerifyStrip.Click += new EventHandler(VerifySelectedAuctionsEvent);
                tsVerifyStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(2, tsVerifyStrip);
                tsCheckStatusStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4201));//Zkontrolovat stav vybraných aukcí
                tsCheckStatusStrip.Click += new EventHandler(CheckSelectedAuctionsEvent);
                tsCheckStatusStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(2,tsCheckStatusStrip);


                tsCollectiveReplacementSelectedStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4209));//Hromadná náhrada vybraných
                tsCollectiveReplacementSelectedStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsCollectiveReplacementSelectedStrip);
                tsCollectiveReplacementAllStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4210));//Hromadná náhrada všech
                tsCollectiveReplacementAllStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsCollectiveReplacementAllStrip);


                tsCopyAuction = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4225));//Kopírovat aukci
                tsCopyAuction.Click += new EventHandler(tsCopyAuction_Click);

                ContextMenuStrip.Items.Insert(5, tsCopyAuction);

                tsCancelStatusStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4242));//Zrušit vybrané aukce
                tsCancelStatusStrip.Click += new EventHandler(CancelSelectedAuctionsEvent);
                tsCancelStatusStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(6, tsCancelStatusStrip);

                
                tsCloseAuctionStrip = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4092));//Uzavřít aukci(e)
                tsCloseAuctionStrip.Click +=new EventHandler(tsCloseAuctionStrip_Click);
                tsCloseAuctionStrip.Tag = 1;
                ContextMenuStrip.Items.Insert(7, tsCloseAuctionStrip);

                // After this insert the menu reads base items 0 and 1, check, verify,
                // update-parameters, replace-all, copy, cancel, close, replace-selected,
                // separator, and then the rest of the base items. This item has no Click handler
                // and only opens the price and amount submenu.
                tsUpdateParamPrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4335));
                tsUpdateParamPrepared.Tag = 1;
                ContextMenuStrip.Items.Insert(4, tsUpdateParamPrepared);

                tsUpdatePricePrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4462));
                tsUpdatePricePrepared.Click += new EventHandler(tsUpdatePricePrepared_Click);
                tsUpdatePricePrepared.Tag = 1;
                tsUpdateParamPrepared.DropDownItems.Add(tsUpdatePricePrepared);

                tsUpdateAmmountPrepared = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4463));
                tsUpdateAmmountPrepared.Click += new EventHandler(tsUpdateAmmountPrepared_Click);
                tsUpdateAmmountPrepared.Tag = 1;
                tsUpdateParamPrepared.DropDownItems.Add(tsUpdateAmmountPrepared);
            }
            catch
            {
            }


        }

        /// <summary>
        /// Runs UpdateCountForPreparedAuctions, which works on every selected grid row, not only on
        /// the cell the menu opened on.
        /// </summary>
        private void tsUpdateAmmountPrepared_Click(object sender, EventArgs e)
        {
            UpdateCountForPreparedAuctions();
        }

        /// <summary>
        /// Runs UpdatePricesForPreparedAuctions, which also works on all selected grid rows.
        /// </summary>
        private void tsUpdatePricePrepared_Click(object sender, EventArgs e)
        {
            UpdatePricesForPreparedAuctions();
            
        }

        /// <summary>
        /// Closes the selected auctions. One connector is built and logged in before the loop.
        /// After the user confirms, every selected auction past preparing is cancelled on the
        /// server; where IsCanceled comes back true, the auction is set to finished and saved. A
        /// summary message follows the loop whatever the number closed.
        /// </summary>
        private void tsCloseAuctionStrip_Click(object sender, EventArgs e)
        {
            Auction auction;
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            connector.getLogin();

            // The wait form is disposed in the finally block, so it also closes when a cancel or
            // save throws.
            WaitFormHelper formWait = new WaitFormHelper(Infrastructure, false);

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                formWait.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4344));//*** Probíhá hromadné zrušení aukcí ***
                // The wait form is shown before the confirmation dialog, so it stays visible
                // behind the question until the user answers.
                formWait.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                formWait.Show();
                if (DataGrid.SelectedRows.Count > 0)
                {
                    DialogResult result = StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4341),MessageBoxButtons.YesNo ,MessageBoxIcon.Question);//Opravdu chcete splnit vybrané aukce?
                    if (result == DialogResult.Yes)
                    {
                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            formWait.SetProgressBarValue(i);
                            auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                            // Only auctions past the preparing status are cancelled on the server
                            // and, once the server has cancelled them, marked finished. Preparing
                            // auctions in the selection are skipped silently.
                            if (auction.Status > Auction.STATUSPREPARING)
                            {
                                CancelPublishedAuction(connector, auction);
                                // IsCanceled is nullable. A null value counts as not cancelled, so
                                // the auction keeps its status.
                                if (auction.IsCanceled ?? false)
                                {
                                    auction.Status = Auction.STATUSFINISHED;
                                    auction.Save();
                                }
                                
                            }

                        }
                        StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4465), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                   
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                formWait.Dispose();
            }
            // The grid is refreshed after the finally block. This also happens when the user
            // answers No or when no row is selected.
            RefreshGrid();
        }

        private void tsCopyAuction_Click(object sender, EventArgs e)
        {
            // With more than one row selected, each auction is copied and saved straight away.
            // With exactly one row, the copy opens in an editor before it is saved.
            if (DataGrid.SelectedRows.Count > 1)
            {
                Auction selectedAuction;
                Auction newAuction;
                MemoryDialogResult dlgRes = MemoryDialogResult.None;
                WaitFormHelper w = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4240)); //*** Probíhá hromadné kopírování aukcí ***
                w.SetProgressBarMaxValue(DataGrid.SelectedRows.Count); ;
                w.SetProgressBarValue(0);
                w.Show();
                try
                {

                    

                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        selectedAuction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                        bool allowSave = true;
                        if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(selectedAuction.IDProduct))
                        {
                            string s = InstanceInfo.Infrastructure.LanguageManager.GetString(4235);
                            // After Yes-all or No-all the stored answer is reused, so the user is
                            // asked no further questions for the rest of this loop.
                            if (dlgRes != MemoryDialogResult.YesToAll && dlgRes != MemoryDialogResult.NoToAll)
                            {
                                s = string.Format(s, selectedAuction.Product.Name);
                                dlgRes = StandardHTMLDialog.Show(Application.ProductName, s, MemoryBoxButtons.YesNoAll, (Icon)null, MessageBoxIcon.Asterisk);
                            }
                            // Example: if the first product in an active auction gets No and the
                            // second gets YesToAll, the first is skipped and the second and every
                            // later one are copied. Products that are not in an active auction are
                            // always copied, because allowSave starts true on each pass.
                            if (dlgRes == MemoryDialogResult.No || dlgRes == MemoryDialogResult.NoToAll)
                                allowSave = false;
                        }
                        if (allowSave)
                        {
                            // In the multi-row path each clone is saved at once, with no editor.
                            newAuction = selectedAuction.CloneItem();
                            newAuction.Save();
                            // The progress bar moves only for auctions that were copied. Skipped
                            // auctions leave it where it was.
                            w.SetProgressBarValue(i); 
                        }

                    }
                }
                finally
                {
                    w.Hide();
                    w.Dispose();
                }
                RefreshGrid();
            }
            else if (DataGrid.SelectedRows.Count == 1)
            {
                Auction selectedAuction = DataCollection[DataGrid.SelectedRows[0].Index] as Auction;
                // In the single-row path the clone is not saved by this method. It is handed to an
                // editor form opened in Add mode.
                Auction newAuction = selectedAuction.CloneItem();
       
 
                
                AukroMasterEditForm f = new AukroMasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, EditorModes.Add);
                f.Codebook = this;
                f.DataCollection = this.DataCollection;
                // The form receives a ready clone through ActualItem, so it must not create an
                // item of its own.
                f.IgnoreCreateItem = true;
     
                AuctionCodebookEdit aukceItemEdit = new AuctionCodebookEdit();
                aukceItemEdit.ActualItem = newAuction;
                aukceItemEdit.Product = newAuction.Product;

                f.ClientUserControl = aukceItemEdit;
                // The control is attached before PrepareMasterEditForm runs. The two interface
                // calls that follow go to the same control, once through the local variable and
                // once through the form's ClientUserControl.
                PrepareMasterEditForm(f);
                (aukceItemEdit as IMasterEditControl).IndexChanged();
                (f.ClientUserControl as IMasterEditControl).DataChanged();
                // The editor is shown modeless and owned by ParentForm, so this method returns at
                // once and does not refresh the grid.
                f.Show(ParentForm);

            }



        }

        /// <summary>
        /// Replaces the chosen attribute in every auction of the collection. The source auction is
        /// the row under the context menu, and the attribute comes from the Tag of the clicked
        /// item. Items whose Tag is not an AttributeColumn do nothing.
        /// </summary>
        private void tsCollectiveReplacementAllStrip_Click(object sender, EventArgs e)
        {
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                // Only preparing rows get filled submenus in GridMenuOpen, so the source auction
                // here is in preparation.
                Auction selectedAuction = DataCollection[cell.RowIndex] as Auction;
                AttributeColumn columnAttribute = (sender as ToolStripMenuItem).Tag as AttributeColumn;
                if (columnAttribute != null)
                {
                    bool all = true;
                    UpdateParams(selectedAuction, columnAttribute, all);
                }


            }
        }

        /// <summary>
        /// Same as the All handler, except that UpdateParams walks only the selected grid rows.
        /// </summary>
        private void tsCollectiveReplacementSelectedStrip_Click(object sender, EventArgs e)
        {
            if (ContextMenuStrip.Tag != null)
            {
                DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                Auction selectedAuction = DataCollection[cell.RowIndex] as Auction;
                AttributeColumn columnAttribute = (sender as ToolStripMenuItem).Tag as AttributeColumn;
                if (columnAttribute != null)
                {
                    bool all = false;
                    UpdateParams(selectedAuction, columnAttribute, all);
                }


            }
        }

        /// <summary>
        /// All set to true walks the whole DataCollection, and false walks only the selected rows.
        /// The value that gets copied is read from SelectedAuction after the dialog closes.
        /// </summary>
        private void UpdateParams(Auction SelectedAuction, AttributeColumn Column, bool All)
        {

            CollectiveReplacement copyParms = new CollectiveReplacement();
            int count = 0;//Ukazatel kolik aukci bylo opraveno
            // The dialog is filled with the column and the source auction. The value written to
            // the other auctions is read from the source auction's parameters only after OK.
            copyParms.UpdateGuiData(Column, SelectedAuction);
            DialogResult dr = copyParms.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string newValue = SelectedAuction.AuctionParameters.GetPropertyValue(Column.AuctionFID);//Nová hodnota vybrané aukce
                if (All)
                {
                    for (int i = 0; i < DataCollection.Count; i++)
                    {
                        // count grows for every auction visited, including those skipped by the
                        // condition below. The reported number is therefore the count of auctions
                        // examined, not the count changed.
                        count += 1;//O jednoho navýší 

                        Auction tmpAuction = DataCollection[i] as Auction;
                        //aktualizujeme pouze rozpracované až na obecné parametry (column.idCategory==0)
                        if(((tmpAuction.Status==Auction.STATUSPREPARING) && (Column.IDCategory>0 && tmpAuction.AuctionCategory.AllAttributes.FindAttributeByID(Column.AuctionFID)!=null)) 
                            || (Column.IDCategory<=0))
                        {
                            // Example of the condition: a general column with IDCategory 0 is
                            // written into every auction visited, whatever its status. A column
                            // with a positive IDCategory is written only into preparing auctions
                            // whose category has an attribute with the same AuctionFID. Each
                            // auction is saved on its own, so an exception part way through leaves
                            // the earlier saves in place.
                            tmpAuction.AuctionParameters.SetPropertyValue(Column.AuctionFID, DataCollection[i] as Auction, newValue);
                            (DataCollection[i] as Auction).Save();
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        count += 1;//O jednoho navýší 
                        var tmpAuction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;

                        // Because && binds tighter than ||, the test reads as (preparing and the
                        // category has the attribute) or (general column), the same rule as the
                        // All branch.
                        if ((tmpAuction.Status==Auction.STATUSPREPARING) && (Column.IDCategory > 0 && tmpAuction.AuctionCategory.AllAttributes.FindAttributeByID(Column.AuctionFID) != null)
                            || (Column.IDCategory <= 0))
                        {
                            var auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                            auction.AuctionParameters.SetPropertyValue(Column.AuctionFID, auction, newValue);
                            auction.Save();
                            
                        }
                    }
                }
                // The summary uses ParentForm's text as its caption and fills the column title and
                // count into the localized template.
                StandardHTMLDialog.Show(ParentForm.Text, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4212), 
                    Column.Title, 
                    count), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The selected auctions are copied into a hand-filled collection in selection order.
        /// Passing true as select lets CheckAuctions map a failure at position i back to
        /// DataGrid.SelectedRows[i].
        /// </summary>
        private void CheckSelectedAuctionsEvent(object sender, EventArgs e)
        {
            
            AuctionCollection checkCollection = new AuctionCollection(Infrastructure.BusinessCore, "checkedauctions");
            checkCollection.ManuallyFilled = true;
            for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
            {
                checkCollection.Add(DataCollection[DataGrid.SelectedRows[i].Index] as Auction);
            }
            CheckAuctions(checkCollection, true);

        }

        private void CancelSelectedAuctionsEvent(object sender, EventArgs e)
        {
            // The question shows the number of selected rows. Status is not filtered here;
            // CancelAuctions skips any auction that is not published or waiting.
            DialogResult result = StandardHTMLDialog.Show(Application.ProductName, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4255), DataGrid.SelectedRows.Count) , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                AuctionCollection selectedAuctions = new AuctionCollection(Infrastructure.BusinessCore, "canceledauctions");
                selectedAuctions.ManuallyFilled = true;
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    selectedAuctions.Add(DataCollection[DataGrid.SelectedRows[i].Index] as Auction);
                }
                CancelAuctions(selectedAuctions);
            }
        }

        public override void DeletingItem(BaseBusinessObject obj)
        {
            // Passes straight to the base implementation.
            base.DeletingItem(obj);
        }

        public override void DeleteItem()
        {
            // Passes straight to the base implementation.
            base.DeleteItem();
        }

        public override bool CanDeleteItem(BaseBusinessObject obj)
        {
            // Status 0 is taken to be the preparing state. Only such auctions may be deleted, and
            // any other status shows a warning and blocks deletion.
            if ((obj as Auction).Status != Auction.STATUSPREPARING) //pouze rozepsané aukce lze mazat
            {
                StandardHTMLDialog.Show(Application.ProductName, Infrastructure.LanguageManager.GetString(4188),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Publishes prepared auctions. After checking that the provider has prepared auctions and
        /// the user confirms the count of new ones, an ExchangeForm is set up for an auction upload
        /// and started asynchronously. The outcome is reported later in ExchangeCompleted.
        /// </summary>
        private void PublishAuctions()
        {
            AukroConnector connector = null;
            AuctionProvider provider = null;
            AukroBaseModule m = new AukroBaseModule(InstanceInfo.Infrastructure.BusinessCore);
            provider = m.GetAukroczProvider();
            connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, provider);
            connector.url = GetShopDomain();
   
            float aukro_balanc = 0f;
            string _infoString = string.Empty;
            try
            {
                // If the provider finds no products for preparing auctions, the user is told so
                // and the method returns before asking anything else.
                if (!InstanceInfo.Instance.AuctionProvider.CheckProductsForPreparingAuctions())
                {
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4354), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//Nemáte žádnou připravenu aukci.
                    return;

                }
                Dictionary<string, float> balanceDictonary = new System.Collections.Generic.Dictionary<string, float>();

                string message = InstanceInfo.Infrastructure.LanguageManager.GetString(4238);
                // _infoString is always empty at this point, so the second format argument adds
                // nothing.
                message = string.Format(message, InstanceInfo.Instance.AuctionProvider.Auctions.GetNewAuctions().Count, _infoString);
                if (StandardHTMLDialog.Show(Application.ProductName, message, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                // A new exchange form is created for each publish and stored in the field that
                // ExchangeCompleted reads.
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new DataExchange.ExchangeClientControl.CompletedAction(ExchangeCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.UPLOADAUCTIONS;
                // Publishing runs as a local exchange that exports through auctions.xml. The
                // result comes back asynchronously in ExchangeCompleted.
                exchangeForm.ExchangeClientControl.ForcedImportType = DataExchange.EnumImportMode.ALL;
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                // The schema path is built relative to the executable's folder. For an executable
                // in folder X it resolves to X\..\ExchangeClient\auctions.xml.
                exchangeForm.ExchangeClientControl.ExportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "auctions.xml");

                try
                {
                    // ExchangeInit sets ExchangeRunning before the form is shown and the
                    // asynchronous run starts, so the completion callback, which clears the flag,
                    // always runs after it.
                    ExchangeInit();
                    exchangeForm.Show();
                    exchangeForm.ExchangeClientControl.RunActionAsync();


                }
                catch(DataExchange.ERemoteExchangeRunning err)
                {
                    MessageBox.Show(err.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch(DataExchange.ELocalExchangeRunning err)
            {
                MessageBox.Show(err.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        private void DownloadAuctionsEvent(object sender, EventArgs e)
        {
            DownloadAuctions();
        }

        /// <summary>
        /// Downloads auctions from the server into the database. Unlike publishing, it asks no
        /// question first, shows the exchange form owned by ParentForm, and sends its result to
        /// DownloadCompleted.
        /// </summary>
        private void DownloadAuctions()
        {
           
            try
            {
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new DataExchange.ExchangeClientControl.CompletedAction(DownloadCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.DOWNLOADFROMSERVERTODB;
                exchangeForm.ExchangeClientControl.ExchangeMode = (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.ALL;
                exchangeForm.ExchangeClientControl.ExchangeType = "AUCTIONS";
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                exchangeForm.ExchangeClientControl.ImportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"), "auctions_import.xml");

                try
               {
                    ExchangeInit();
                    exchangeForm.Show(ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();

                }
                catch (DataExchange.ERemoteExchangeRunning err)
                {
                    MessageBox.Show(err.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (DataExchange.ELocalExchangeRunning err)
            {
                MessageBox.Show(err.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(2137), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Publish completion callback. It clears ExchangeRunning and collects the
        /// published-auction list, message, icon and protocol path, all before disposing the
        /// exchange form. It then reports the result and refreshes the grid. Any exception is
        /// logged instead of thrown.
        /// </summary>
        void ExchangeCompleted(DataExchange.ResultData Args)
        {
            try
            {
                string message = string.Empty;
                bool showForm = false;
                ExchangeRunning = false;
                MessageBoxIcon icon;
                // These are the auctions the exchange reports as published. They are read before
                // DisposeExchangeForm, because the exchanger is gone afterwards.
                Dictionary<string, string> publishedAuctions = exchangeForm.ExchangeClientControl.Exchanger.UserData.ActionParams["auctionpublish"] as Dictionary<string, string>;
                // The published list is passed on to ResultForm only when it exists and holds at
                // least one entry.
                bool showPublished = publishedAuctions != null && publishedAuctions.Count > 0;

                // showForm is false on every path through this switch, so ResultForm always
                // receives false for it.
                switch (Args.Result)
                {
                    case DataExchange.EnumFinishState.SUCCESS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4190);
                        icon = MessageBoxIcon.Information;
                        break;
                    case DataExchange.EnumFinishState.WITHERRORS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4191);
                        showForm = false;
                        icon = MessageBoxIcon.Error;
                        break;
                    case DataExchange.EnumFinishState.ABORT:
                        if (Args.Error != null)
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(4193) + "\n" + Args.Error.Message;
                        else
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(2210);
                        showForm = false;
                        icon = MessageBoxIcon.Warning;
                        break;
                    default:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4189);
                        icon = MessageBoxIcon.Error;
                        showForm = false;
                        break;
                }
                // The protocol path is taken before disposal for the same reason.
                string protocolPath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;

                

                DisposeExchangeForm();


                // Only a full success gets a plain message box. Results with errors, aborts and
                // unknown states open ResultForm with the protocol path.
                if (Args.Result == DataExchange.EnumFinishState.SUCCESS)
                    MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(2211), MessageBoxButtons.OK, icon);

                else
                {
                    ResultForm.ShowForm(Application.ProductName, message, showForm, showPublished, publishedAuctions, protocolPath, icon);
                }
                RefreshGrid();
            }
            catch(Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// Download completion callback. It follows the same pattern as ExchangeCompleted, but it
        /// clears the business cache and rebuilds the auction provider before reporting. It passes
        /// no published list.
        /// </summary>
        void DownloadCompleted(DataExchange.ResultData Args)
        {
            try
            {
                string message = string.Empty;
                bool showForm = false;
                ExchangeRunning = false;
                MessageBoxIcon icon;

                switch (Args.Result)
                {
                    case DataExchange.EnumFinishState.SUCCESS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4265);
                        icon = MessageBoxIcon.Information;
                        break;
                    case DataExchange.EnumFinishState.WITHERRORS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4266);
                        icon = MessageBoxIcon.Error;
                        showForm = false;
                        break;
                    case DataExchange.EnumFinishState.ABORT:
                        if (Args.Error != null)
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(4267) + "\n" + Args.Error.Message;
                        else
                            message = InstanceInfo.Infrastructure.LanguageManager.GetString(2210);
                        showForm = false;
                        icon = MessageBoxIcon.Warning;
                        break;
                    default:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(4273);
                        icon = MessageBoxIcon.Error;
                        showForm = false;
                        break;
                }
                string protocolPath = exchangeForm.ExchangeClientControl.Exchanger.UserData.ProtocolPath;

                DisposeExchangeForm();
                // The cache is cleared and the provider fetched again, so the downloaded auctions
                // replace the data held in memory before the grid refreshes.
                InstanceInfo.Infrastructure.BusinessCore.Cache.ClearCache();
                InstanceInfo.Instance.AuctionProvider = InstanceInfo.Instance.AukroModule.GetAukroczProvider();
                // Provider data is updated after the new provider has been assigned, so the update
                // works on the freshly loaded auctions.
                InstanceInfo.Instance.UpdateProvidersData();
                
                if (Args.Result == DataExchange.EnumFinishState.SUCCESS)
                    MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(2211), MessageBoxButtons.OK, icon);
                else
                {
                    ResultForm.ShowForm(Application.ProductName, message, showForm, false, null, protocolPath, icon);
                }
                
                
                RefreshGrid();
               
                
            }
            catch(Exception err)
            {
                ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure);
            }
            
        }

        /// <summary>
        /// Marks an exchange as running. Both exchange starts call it right before showing the
        /// form.
        /// </summary>
        internal void ExchangeInit()
        {
            ExchangeRunning = true;
        }

        /// <summary>
        /// Safe to call when no form is held. Because the field is cleared, a second call does
        /// nothing.
        /// </summary>
        private void DisposeExchangeForm()
        {
            if (exchangeForm != null)
            {
                try
                {
                    // Errors from DeInitCore or Close are ignored. Dispose and clearing the field
                    // happen no matter what.
                    try
                    {
                        exchangeForm.ExchangeClientControl.DeInitCore();
                        exchangeForm.Close();
                    }
                    catch { }
                }
                finally
                {
                    exchangeForm.Dispose();
                    exchangeForm = null;
                }
            }
        }

        /// <summary>
        /// Verifies every new auction the provider reports, not the grid's selection. The tree
        /// selection is cleared and the grid refreshed first. Failures are gathered into a
        /// hand-filled collection that ShowResultVerification displays.
        /// </summary>
        private void VerifyAllAuctionEvent(object sender, EventArgs e)
        {
            Tree.TreeView.SelectedNode = null;
            RefreshGrid();
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();

            AuctionCollection aukceVysledky = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce vysledky");
            aukceVysledky.ManuallyFilled = true;

            int firstSelect = -1;
            
            Auction aukceTmp;
            int checkedCount = 0;
            int unsuccessCount = 0;
            // GetNewAuctions decides which auctions are visited. The loop still checks for
            // preparing status, so checkedCount counts only the preparing ones.
            AuctionCollection all = InstanceInfo.Instance.AuctionProvider.Auctions.GetNewAuctions();

            // Every new auction is handled here, so selectedCount is set to 2 whenever any exist.
            // That forces ShowResultVerification into its many-auction branch, which shows the
            // result list instead of opening a single editor.
            int selectedCount = all.Count == 0 ? 0 : 2;
            WaitFormHelper w = new WaitFormHelper(Infrastructure, false);
            try
            {
                w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4155)); //*** Probíhá ověření aukcí ***
                w.SetProgressBarMaxValue(all.Count);
                w.SetProgressBarValue(0);
                w.Show();
                Cursor.Current = Cursors.WaitCursor;
                for (int i = 0; i < all.Count; i++)
                {
                    aukceTmp = all[i] as Auction;
                    if (aukceTmp.Status == Auction.STATUSPREPARING)
                    {
                        checkedCount += 1;
                        VerifyAuction(connector, aukceTmp);
                        // A null IsVerified counts as a failed verification.
                        if (!(aukceTmp.IsVerified ?? false))
                        {
                            aukceVysledky.Add(aukceTmp);
                            unsuccessCount += 1;
                        }
                    }
                    w.SetProgressBarValue(i);


                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
            ShowResultVerification(aukceVysledky, firstSelect, selectedCount, checkedCount, unsuccessCount);
            RefreshGrid();
        }
        /// <summary>
        /// Returns true only when login data is filled in and the connector logs in. On success
        /// error stays empty; otherwise it holds the connector's last error or the localized
        /// message about missing login data.
        /// </summary>
        private bool CheckAuctionProviderLogin(AukroConnector connector, out string error)
        {
            error = string.Empty;
            if (InstanceInfo.Instance.AuctionProvider.CheckFillLoginData())
            {
                // The login is tried only when login data is filled in. A failed login hands back
                // the connector's LastError.
                bool loged = connector.getLogin();
                if (!loged)
                    error = connector.LastError;
                return loged;
            }
            else
            {
                error = InstanceInfo.Infrastructure.LanguageManager.GetString(4227);//Nebyly předány aukcnímu komponentu přihlašovací údaje pro přihlášení k účtu.
                return false;
            }
        }

        /// <summary>
        /// True only for an absolute, well-formed URI. A bare host name without a scheme fails this
        /// test.
        /// </summary>
        public static bool ValidUrl(string url)
        {
            return Uri.IsWellFormedUriString(url, UriKind.Absolute);
        }

        /// <summary>
        /// A scheme is put in front before the test, so a bare host name can pass here even though
        /// it fails ValidUrl.
        /// </summary>
        public static bool ValidDomain(string url)
        {
            return Uri.IsWellFormedUriString("http://" + url, UriKind.Absolute);
        }

        /// <summary>
        /// Asks the user a yes-or-no question. On Yes, the ShowTreeItem method of another module is
        /// called through the inter-module invoker with the fixed ids shown. On No nothing happens.
        /// </summary>
        public void ShowInvalidShopUrl()
        {
            if (StandardHTMLDialog.Show(Application.ProductName,
                InstanceInfo.Infrastructure.LanguageManager.GetString(4270), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                InterModuleMethodInvoker invoker = InstanceInfo.Invoker;
                Guid guid = new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}");
                invoker.InvokeModuleMethod(guid, "ShowTreeItem", new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100);
            }
        }

        /// <summary>
        /// Works on the selected grid rows. Each preparing buy-now auction takes its product's
        /// auction price and is saved at once. The wait form closes before the count is reported.
        /// </summary>
        public void UpdatePricesForPreparedAuctions()
        {
            Auction auction;
            WaitFormHelper w = new WaitFormHelper(Infrastructure, false);
            int processed = 0;
            try
            {
                w.SetInfoLabel(Infrastructure.LanguageManager.GetString(4464));
                w.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                w.Show();
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == Auction.STATUSPREPARING)
                    {
                        // Only buy-now auctions in preparation take the product's auction price.
                        // Any others in the selection are skipped, and processed counts only the
                        // updated ones.
                        if (auction.GetAuctionType() == AuctionProvider.AUCTIONTYPEENUM.BUYNOW)
                        {
                            auction.BuyNowPrice = auction.Product.AuctionPrice;
                            auction.Save();
                            processed++ ;
                        }
                    }
                    w.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
            // Example: with five rows selected, of which three are preparing buy-now auctions, the
            // message reports 3.
            StandardHTMLDialog.Show(Application.ProductName, 
                string.Format(Infrastructure.LanguageManager.GetString(4466), processed), 
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }
        /// <summary>
        /// Same flow as UpdatePricesForPreparedAuctions, but it sets the starting amount from the
        /// product's stock instead of the price.
        /// </summary>
        public void UpdateCountForPreparedAuctions()
        {
            Auction auction;
            WaitFormHelper w = new WaitFormHelper(Infrastructure, false);
            int processed = 0;
            try
            {
                w.SetInfoLabel(Infrastructure.LanguageManager.GetString(4465));
                w.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                w.Show();
                for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == Auction.STATUSPREPARING)
                    {
                        if (auction.GetAuctionType() == AuctionProvider.AUCTIONTYPEENUM.BUYNOW)
                        {
                            // The starting amount is the stock cast to int, with a minimum of 1.
                            // For example, a stock of 0 or 0.5 gives 1, and a stock of 7.9 gives
                            // 7.
                            if (auction.Product.AmountInStore > 1)
                                auction.StartAmmount = (int)auction.Product.AmountInStore;
                            else
                                auction.StartAmmount = 1;
                            auction.Save();
                            processed++;
                        }
                    }
                    w.SetProgressBarValue(i);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
            StandardHTMLDialog.Show(Application.ProductName, 
                string.Format(Infrastructure.LanguageManager.GetString(4466), processed), 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Verifies the selected auctions that are in preparation, using one connector for the
        /// whole batch. Failures are collected and, for the first one, its grid row is remembered.
        /// The number of selected rows is passed on, so a single selection opens an editor.
        /// </summary>
        private void VerifySelectedAuctionsEvent(object sender, EventArgs e)
        {
            
            
            Cursor.Current = Cursors.WaitCursor;
            Auction auction;
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();
            WaitFormHelper w = new WaitFormHelper(Infrastructure, false);

            AuctionCollection aukceVysledky = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce vysledky");
            aukceVysledky.ManuallyFilled = true;
            int firstSelect = -1;
            // Captured before the loop and used both as the loop bound and for
            // ShowResultVerification.
            int selectedCount = DataGrid.SelectedRows.Count;
            int checkedCount = 0;
            int unsuccessCount = 0;
            try
            {
                
                w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4155)); //*** Probíhá ověření aukcí ***
                w.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                w.Show();
                for (int i = 0; i < selectedCount; i++)
                {
                    auction = DataCollection[DataGrid.SelectedRows[i].Index] as Auction;
                    if (auction.Status == Auction.STATUSPREPARING)
                    {
                        VerifyAuction(connector, auction);
                        checkedCount += 1;
                        if (!(auction.IsVerified ?? false))
                        {
                            aukceVysledky.Add(auction);
                            unsuccessCount += 1;
                            // firstSelect is the grid row index of the first failed auction.
                            // ShowResultVerification uses it only when exactly one row is
                            // selected.
                            if (firstSelect < 0)
                                firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }
                    w.SetProgressBarValue(i);

                }
                // base.Refresh runs while the wait form is still shown. RefreshGrid, at the end of
                // the method, then rebuilds the collection after the results have been shown.
                Refresh();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
            ShowResultVerification(aukceVysledky, firstSelect, selectedCount, checkedCount, unsuccessCount);
            RefreshGrid();
        }

        /// <summary>
        /// Example: one selected preparing auction that fails gives checked 1, failed 1 and
        /// selected 1, so its editor opens with the failure message. Three selected rows with one
        /// preparing auction that passes give checked 1 and an empty collection, so the
        /// all-verified message appears.
        /// </summary>
        private void ShowResultVerification(AuctionCollection coll, int firstSelect, int selectedCount, int checkedCount, int unsuccessCount)
        {
            if (checkedCount == 0)
            {
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4187), Application.ProductName);
            }
            else
            {
                // With several auctions, the failures are shown as a list. With a single auction,
                // its editor opens at firstSelect and the first failure's message is shown over
                // it.
                if (selectedCount > 1)
                {
                    if (coll.Count == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4184), Application.ProductName);

                    }
                    else
                    {
                        AuctionsResultCodebook a = new AuctionsResultCodebook();
                        a.Auctions = coll;
                        a.ShowAsModal = true;
                        CodebookHelper.ShowCodebook(a, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[] { });
                    }
                }
                else
                {
                    if (unsuccessCount == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4184), Application.ProductName);
                    }
                    else
                    {
                        // firstSelect is passed on as an edit index. VerifySelectedAuctionsEvent
                        // supplies the grid row index of the failed auction.
                        Codebooks.MasterEditForm f = ProcessEditOneItem(firstSelect);
                        MessageBox.Show(f, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4185),
                            (coll[0] as Auction).Title,
                            (coll[0] as Auction).VerifyMessage), Application.ProductName);
                    }
                }
            }
        }
 

        /// <summary>
        /// Same decision tree as ShowResultVerification. The difference is that a single failure
        /// shows only a message with the auction's VerifyMessage and opens no editor.
        /// </summary>
        private void ShowResultCheckStatus(AuctionCollection coll, int firstSelect, int selectedCount, int checkedCount, int unsuccessCount)
        {
            if (checkedCount == 0)
            {
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4199), Application.ProductName);
            }
            else
            {
                if (selectedCount > 1)
                {
                    if (coll.Count == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4200), Application.ProductName);

                    }
                    else
                    {
                        AuctionsResultCodebook a = new AuctionsResultCodebook();
                        a.Auctions = coll;
                        a.ShowAsModal = true;
                        CodebookHelper.ShowCodebook(a, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[] { });
                    }
                }
                else
                {
                    if (unsuccessCount == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4200), Application.ProductName);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4202),
                                (coll[0] as Auction).VerifyMessage), Application.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel counterpart of ShowResultCheckStatus. It decides on the cancelled count and shows
        /// CancelMessage for a single failure.
        /// </summary>
        private void ShowResultCancelStatus(AuctionCollection coll, int firstSelect, int selectedCount, int canceledCount, int unsuccessCount)
        {
            if (canceledCount == 0)
            {
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4199), Application.ProductName);
            }
            else
            {
                if (selectedCount > 1)
                {
                    if (coll.Count == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4243), Application.ProductName);
                    }
                    else
                    {
                        AuctionsResultCodebook a = new AuctionsResultCodebook();
                        a.Auctions = coll;
                        a.ShowAsModal = true;
                        CodebookHelper.ShowCodebook(a, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[] { });
                    }
                }
                else
                {
                    if (unsuccessCount == 0)
                    {
                        MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4243), Application.ProductName);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4244),
                                (coll[0] as Auction).CancelMessage), Application.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Supplies cell values on demand. The status column is matched by name without regard to
        /// case and shown as localized text; every other column is left to the base. When the row
        /// has no auction, the base is not called, but the first displayed column is still padded.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            Auction auction = GetItemFromCollection(e.RowIndex) as Auction;

            if (auction != null)
            {
                string Col = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
                switch (Col.ToLower())
                {
                    case "status":
                        GetStatus(e,auction);
                        break;
                    default:
                        base.CellValueNeeded(sender, e);
                        break;
                }
                    
            }
            // The first displayed column is padded with spaces to leave room for the status icon
            // painted at ImageXPos.
            if (DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "       " + e.Value;
        }

        /// <summary>
        /// Static, so it needs only the shared language manager and no codebook instance.
        /// </summary>
        public static string GetStatus(Auction auction)
        {
            string result = string.Empty;
            switch (auction.Status)
            {
                case Auction.STATUSWATING:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(4148);//Připravená
                    break;
                case Auction.STATUSPUBLISHED:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(4149);//Publikovaná
                    break;
                case Auction.STATUSFINISHED:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(4150);//Zrušená
                    break;
                case Auction.STATUSPREPARING:
                // A status that is unknown or missing is shown as preparing, in line with the
                // IsNull filter.
                default:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(4147);//Připravovaná
                    break;
            }
            return result;
        }

        private static void GetStatus(DataGridViewCellValueEventArgs e, Auction auction)
        {
            // Fills the cell event with the same text the public overload returns.
            e.Value = GetStatus(auction);

        }

        /// <summary>
        /// Fills the image list, adds the auction and help toolbar buttons once, builds the status
        /// filter controls, and then runs the base preparation. The images must be in place before
        /// UpdateFilterToolbar, because the filter buttons take their icons from the list by index.
        /// </summary>
        public override void PrepareGUI()
        {
            if (imageList == null)
                imageList = new ImageList();
            else
                imageList.Images.Clear();

            // The image order is part of the contract. Indexes 3, 4, 7 and 8 are used by the
            // filter buttons and by PaintCellBitmap to stand for finished, preparing, waiting and
            // published.
            imageList.Images.Add(Resources.status_blue);
            imageList.Images.Add(Resources.status_dark_blue);
            imageList.Images.Add(Resources.status_gray);
            imageList.Images.Add(Resources.status_green);
            imageList.Images.Add(Resources.status_orange);
            imageList.Images.Add(Resources.status_pink);
            imageList.Images.Add(Resources.status_red);
            imageList.Images.Add(Resources.status_violet);
            imageList.Images.Add(Resources.status_yellow);
            imageList.Images.Add(Resources.status_light_green);
            imageList.Images.Add(Resources.status_orange_ok);
            imageList.Images.Add(Resources.status_orange_fail);

            // The key check keeps repeated calls to PrepareGUI from adding the button twice.
            if (ToolStrip.Items.IndexOfKey("btnAuctions") == -1)
            {
                ToolStripDropDownButton btn = new ToolStripDropDownButton();
                btn.Name = "btnAuctions";
                btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4151);//Aukce
                btn.Image = Resources.aukro32x32;
                
                ToolStripItem item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4152),  // Publikovat všechny aukce
                    null, new EventHandler(PublishAuctionEvent));
                btn.DropDownItems.Add(item);
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4153), // Ověřit všechny aukce
                    null, new EventHandler(VerifyAllAuctionEvent));
                btn.DropDownItems.Add(item);
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4154), //Zkontrolovat stav všech aukcí
                    null, new EventHandler(CheckAllAuctionsStateEvent));
                btn.DropDownItems.Add(item);
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4203), // Stáhnout produkty ze serveru
                    null, new EventHandler(DownloadAuctionsEvent));
                {
                    btn.DropDownItems.Add(item);
                    // The same button object is added to ToolStrip more than once. A ToolStripItem
                    // belongs to only one owner, so it ends up there a single time.
                    ToolStrip.Items.Add(btn);

                    ToolStripSeparator sep = new ToolStripSeparator();
                    btn.DropDownItems.Add(sep);
                    item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4156), null, new EventHandler(ShowSettingsEvent));
                    btn.DropDownItems.Add(item);
                    ToolStrip.Items.Add(btn);

                }
                // The final drop-down order is PublishAuctionEvent, VerifyAllAuctionEvent,
                // CheckAllAuctionsStateEvent, DownloadAuctionsEvent, a separator,
                // ShowSettingsEvent and UpdateProvidersData.
                item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4228), // Aktualizovat hodnoty účtovaných poplatků
                    null, new EventHandler(UpdateProvidersData));
                {
                    btn.DropDownItems.Add(item);
                    ToolStrip.Items.Add(btn);
                }
            }

            // The help button has its own key check, so it is added once even when the auction
            // button already exists.
            if (ToolStrip.Items.IndexOfKey("btnAukroHelp") == -1)
            {
                ToolStripDropDownButton btn = new ToolStripDropDownButton();
                btn.Name = "btnAukroHelp";
                btn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4331);//Nápověda

                ToolStripItem item = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4332),  // Výuková videa
                    null, new EventHandler(btnTutorial_Click));
                btn.DropDownItems.Add(item);
                ToolStrip.Items.Add(btn);
            }

            //Přidáníí do filter toolbaru
            UpdateFilterToolbar();

            // The base preparation runs after this class's additions. btnAdd is then forced off
            // afterwards, overriding any state the base gave it.
            base.PrepareGUI();
            // Add stays disabled until a leaf category is selected. PrepareData enables it again
            // in that case.
            btnAdd.Enabled = false;
        }

        void btnTutorial_Click(object sender, EventArgs e)
        {
            ShowHelp(this);
        }

        /// <summary>
        /// Opens the tutorial PDF for the selected language from the help folder under the
        /// application root, by starting a process with the file path. Every exception, for example
        /// a missing file, is swallowed, and the cursor is restored in finally.
        /// </summary>
        public static void ShowHelp(Control control)
        {
            control.Cursor = Cursors.WaitCursor;
            try
            {
                string helpPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "help");

                helpPath = Path.Combine(helpPath, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                helpPath = Path.Combine(helpPath, "aukrotutorial.pdf");
                Process p = new Process();

                p.StartInfo.FileName = helpPath;
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(helpPath);
                p.Start();
            }
            catch { }
            finally
            {
                control.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks the shared instance to update its provider data. The grid is not refreshed here.
        /// </summary>
        void UpdateProvidersData(object sender, EventArgs args)
        {
            InstanceInfo.Instance.UpdateProvidersData();
        }

        private void UpdateFilterToolbar()
        {
            ToolStrip toolBar = FilterToolbarControl.ToolBar;
            if (toolBar != null)
            {
                // sepStatus is a marker that the status controls have already been added. They are
                // inserted only when the search separator exists.
                if (toolBar.Items.IndexOfKey("sepStatus") == -1)
                {
                    int idx = toolBar.Items.IndexOfKey("tsSeparatorSearch");
                    if (idx > -1)
                    {
                        ToolStripLabel labelStatusText = new ToolStripLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4250));//Status: 
                        
                        // The entries are added in the order active, finished, then the two
                        // single-status presets, which gives combo indexes 0 to 3.
                        cbSimpleStates = new ToolStripComboBox();
                        cbSimpleStates.SelectedIndexChanged +=new EventHandler(ts_Click);
                        cbSimpleStates.DropDownStyle = ComboBoxStyle.DropDownList;
                        ToolStripMenuItem tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4251));//Aktivní aukce
                        tsItem.Name = "tsActiveMenuItem";
                        cbSimpleStates.Items.Add(tsItem);
                        tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4252));//Uzavřené aukce
                        tsItem.Name = "tsFinishedMenuItem";
                        cbSimpleStates.Items.Add(tsItem);                        
                        tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4256));
                        cbSimpleStates.Items.Add(tsItem);
                        tsItem = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4257));
                        cbSimpleStates.Items.Add(tsItem);

                        btnPreparing = new ToolStripButton();
                        // The icon indexes must match the status icons in PrepareGUI's image order
                        // and in PaintCellBitmap.
                        btnPreparing.Image = imageList.Images[4]; //Připravované
                        btnPreparing.CheckOnClick = true;
                        // At start preparing, waiting and published are checked and finished is
                        // not, so UpdateStatusDropDown selects entry 0.
                        btnPreparing.Checked = true;
                        btnPreparing.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(4176);// Připravované
                        btnPreparing.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnWaiting = new ToolStripButton();
                        btnWaiting.Image = imageList.Images[7]; //Připravené
                        btnWaiting.CheckOnClick = true;
                        btnWaiting.Checked = true;
                        btnWaiting.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnWaiting.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(4177);// Připravené
                        btnPublished = new ToolStripButton();
                        btnPublished.Image = imageList.Images[8]; //Publikované
                        btnPublished.CheckOnClick = true;
                        btnPublished.Checked = true;
                        btnPublished.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(4178);// Publikované
                        btnPublished.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnFinished = new ToolStripButton();
                        btnFinished.Image = imageList.Images[3]; //Zrušené
                        btnFinished.CheckOnClick = true;
                        btnFinished.CheckedChanged += new EventHandler(btnStatus_CheckedChanged);
                        btnFinished.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(4179);// Zrušené

                        ToolStripSeparator sep = new ToolStripSeparator();
                        sep.Name = "sepStatus";
                        // Every item is inserted at the same idx, so each new one lands in front
                        // of the previous. The resulting order is sep, label, combo, separator,
                        // preparing, waiting, published, finished.
                        toolBar.Items.Insert(idx, btnFinished);
                        toolBar.Items.Insert(idx, btnPublished);
                        toolBar.Items.Insert(idx, btnWaiting);
                        toolBar.Items.Insert(idx, btnPreparing);
                        toolBar.Items.Insert(idx, new ToolStripSeparator());
                        toolBar.Items.Insert(idx, cbSimpleStates);
                        toolBar.Items.Insert(idx, labelStatusText);
                        toolBar.Items.Insert(idx, sep);
                        UpdateStatusDropDown();
                    }
                }
            }
        }

        private void UpdateStatusDropDown()
        {
            // Setting SelectedIndex fires SelectedIndexChanged into ts_Click. The flag stops that
            // handler from rewriting the buttons this method is only reading.
            disableEvents = true;
            try
            {
                // Mapping of button states to entries: finished alone gives 1; waiting, published
                // and preparing without finished give 0; preparing alone gives 2; waiting and
                // published without preparing or finished give 3.
                if (btnFinished.Checked && !btnWaiting.Checked && !btnPublished.Checked && !btnPreparing.Checked)
                    cbSimpleStates.SelectedIndex = 1;
                else if (!btnFinished.Checked && btnWaiting.Checked && btnPublished.Checked && btnPreparing.Checked)
                    cbSimpleStates.SelectedIndex = 0;
                else if (!btnFinished.Checked && !btnWaiting.Checked && !btnPublished.Checked && btnPreparing.Checked)
                {
                    cbSimpleStates.SelectedIndex = 2;
                }
                else if (!btnFinished.Checked && btnWaiting.Checked && btnPublished.Checked && !btnPreparing.Checked)
                {
                    cbSimpleStates.SelectedIndex = 3;
                }
                else
                {
                    // A mix of buttons that matches none of the four presets leaves no entry
                    // selected and shows the custom-setting caption as the text.
                    cbSimpleStates.SelectedIndex = -1;
                    cbSimpleStates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4253);//Individuální nastavení
                }
            }
            finally
            {
                disableEvents = false;
            }
        }

        void ts_Click(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                bool finished = false;
                bool waitings = true;
                bool publisheds = true;
                // Trace: entry 2 gives waitings true and publisheds false, so preparing is checked
                // and published, waiting and finished are cleared. Entry 3 gives preparing cleared
                // and published and waiting checked. An index outside 0 to 3 keeps the defaults,
                // which match entry 0.
                switch (cbSimpleStates.SelectedIndex)
                {
                    case 0://Aktivní aukce
                        finished = false;
                        waitings = true;
                        publisheds = true;
                        break;
                    case 1://Uzavřené aukce
                        finished = true;
                        waitings = false;
                        publisheds = false;
                        break;
                    case 2:
                        finished = false;
                        waitings = true;
                        publisheds = false;
                        break;
                    case 3:
                        finished = false;
                        waitings = false;
                        publisheds = true;
                        break;
                }

                // disableEvents is raised while the four buttons are set, so each CheckedChanged
                // skips its own RefreshGrid. The grid is then rebuilt once, after the last button
                // is set, rather than up to four times.
                disableEvents = true;
                try
                {
                    // The combo's middle entries are written through the publisheds flag into both
                    // btnPublished and btnWaiting, and btnPreparing is taken from waitings. The
                    // combo index and the buttons it sets therefore do not map one to one, and the
                    // state UpdateStatusDropDown later reads back from the buttons can differ from
                    // the entry the user picked.
                    btnPreparing.Checked = waitings;
                    btnPublished.Checked = publisheds;
                    btnWaiting.Checked = publisheds;
                    btnFinished.Checked = finished;
                }
                finally
                {
                    disableEvents = false;
                }
                // The grid is refreshed once the buttons hold the chosen preset.
                RefreshGrid();
            }
        }

        /// <summary>
        /// Shared by all four status buttons. A user toggle refreshes the grid and then realigns
        /// the combo with the new button mix.
        /// </summary>
        private void btnStatus_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                RefreshGrid();
            }
            // UpdateStatusDropDown runs even when events are disabled, so the combo keeps
            // following the buttons. It raises disableEvents itself, which keeps its SelectedIndex
            // change from re-entering ts_Click.
            UpdateStatusDropDown();

        }

        /// <summary>
        /// The settings dialog is filled from the current auction provider and shown modally, owned
        /// by this codebook.
        /// </summary>
        public void ShowProviderSettings()
        {
            ProviderSettings sProvider = new ProviderSettings();
            sProvider.UpdateGuiData(InstanceInfo.Instance.AuctionProvider);
            sProvider.ShowDialog(this);
        }

        private void ShowSettingsEvent(object sender, EventArgs e)
        {
            ShowProviderSettings();
        }
        private void PublishAuctionEvent(object sender, EventArgs e)
        {
            PublishAuctions();
        }

        /// <summary>
        /// Ověří nastavení Aukce
        /// </summary>
        /// <param name="connector">Connetor pro aukcni provider</param>
        internal void VerifyAuction(AukroConnector connector, Auction auction)
        {
            if (auction.Status == Auction.STATUSPREPARING) // v průběhu přípravy
            {
                
                // The connector logs in again before each verification.
                connector.getLogin();
                bool verified;
                float priceChange;
                string message;
                // Only auctions in preparation are touched. On success only IsVerified is set and
                // any earlier VerifyMessage is kept; on failure the connector's message is stored
                // as well. Auctions in other states keep their previous IsVerified.
                verified = connector.verifikujAukci(auction, out priceChange, out message);
                if (verified)
                    auction.IsVerified = true;
                else
                {
                    auction.IsVerified = false;
                    auction.VerifyMessage = message;
                }
            }

        }


        internal static string GetShopDomain()
        {
            string wwwdashboard = string.Empty;
            // The shop address is read from the section that matches the current warehouse index.
            // If that section is missing the result is an empty string.
            string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
            // Example: a warehouse index of 2 gives the section name Shop.Connection.2.
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
            {
                wwwdashboard = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress"); // aktuální nastavení
            }
            return wwwdashboard;
        }

        /// <summary>
        /// Checks the state of each published or waiting auction in the collection through one
        /// logged-in connector. Failed checks are collected for ShowResultCheckStatus. select may
        /// be true only when the collection was built from DataGrid.SelectedRows in the same order,
        /// because position i is used as a selection index.
        /// </summary>
        private void CheckAuctions(AuctionCollection collection, bool select)
        {
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();

            Cursor.Current = Cursors.WaitCursor;

            Auction auction;
            int firstSelect =  - 1 ;
            int selectedCount = collection.Count;
            AuctionCollection errorCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "errorCollection");
            errorCollection.ManuallyFilled = true;
            int checkedCount = 0;
            int unsuccessCount = 0;
            connector.getLogin();
            WaitFormHelper w = new WaitFormHelper(Infrastructure, false);

            try
            {
                w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4254));//* Probíhá stahování stavu aukcí *
                w.SetProgressBarMaxValue(collection.Count);
                w.SetProgressBarValue(0);
                w.Show();

                for (int i = 0; i < collection.Count; i++)
                {
                    auction = collection[i] as Auction;
                    if (auction.Status == Auction.STATUSPUBLISHED || auction.Status == Auction.STATUSWATING)
                    {
                        checkedCount += 1;
                        // The check result is written to IsVerified, so a failed check shows up
                        // here the same way as a failed verification.
                        CheckPublishedAuction(connector, auction);
                        if (!(auction.IsVerified ?? false))
                        {
                            errorCollection.Add(auction);
                            unsuccessCount += 1;
                            if (firstSelect < 0 && select)
                                firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }
                    w.SetProgressBarValue(i);

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
            ShowResultCheckStatus(errorCollection, firstSelect, selectedCount, checkedCount, unsuccessCount);
            RefreshGrid();
        }

        /// <summary>
        /// Cancels each published or waiting auction in the collection, using one logged-in
        /// connector. The collection must follow DataGrid.SelectedRows position for position,
        /// because a failure at position i is looked up there. The results dialog and the refresh
        /// run while the wait form is still open, and the form closes in finally.
        /// </summary>
        private void CancelAuctions(AuctionCollection collection)
        {
            AukroConnector connector = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
            connector.url = GetShopDomain();

            WaitFormHelper w = new WaitFormHelper(Infrastructure,false);
            Cursor.Current = Cursors.WaitCursor;

            Auction auction;
            int firstSelect =  - 1 ;
            int selectedCount = collection.Count;
            AuctionCollection errorCollection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "errorCollection");
            errorCollection.ManuallyFilled = true;
            int checkedCount = 0;
            int unsuccessCount = 0;
            connector.getLogin();
            w.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4466));
            w.SetProgressBarMaxValue(selectedCount);
            // The wait form is shown before the try block, so only the loop, the results dialog
            // and the refresh are covered by the finally that disposes it.
            w.Show();
            try
            {

                for (int i = 0; i < collection.Count; i++)
                {
                    w.SetProgressBarValue(i);
                    auction = collection[i] as Auction;
                    if (auction.Status == Auction.STATUSPUBLISHED || auction.Status == Auction.STATUSWATING)
                    {
                        checkedCount += 1;
                        CancelPublishedAuction(connector, auction);
                        // The auction is cancelled on the server first, then its state is
                        // refreshed on local and server. The result is judged only by IsCanceled,
                        // which the cancel step set.
                        CheckPublishedAuction(connector, auction);
                        if (!(auction.IsCanceled ?? false))
                        {
                            errorCollection.Add(auction);
                            unsuccessCount += 1;
                            if (firstSelect < 0)
                                firstSelect = DataGrid.SelectedRows[i].Index;
                        }
                    }
                }

                ShowResultCancelStatus(errorCollection, firstSelect, selectedCount, checkedCount, unsuccessCount);
                RefreshGrid();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                w.Dispose();
            }
        }

        private static void CheckPublishedAuction(AukroConnector connector, Auction auction)
        {
            try
            {
                // Any exception is turned into an unverified state that carries the error text, so
                // one failure does not stop a batch.
                auction.IsVerified = connector.updateOnLocalAndServer(auction);
            }
            catch (Exception ex)
            {

                auction.IsVerified = false;
                auction.VerifyMessage = ex.Message;
            }
        }

        private static void CancelPublishedAuction(AukroConnector connector, Auction auction)
        {
            try
            {
                // A failed cancel is recorded on the auction, together with its message, instead
                // of being thrown.
                auction.IsCanceled = connector.cancelAuction(auction);
            }
            catch (Exception ex)
            {
                auction.IsCanceled = false;
                auction.CancelMessage = ex.Message;
            }
        }

        private void CheckAllAuctionsStateEvent(object sender, EventArgs e)
        {
            // Clearing the tree selection switches the grid to every auction before the published
            // ones are checked.
            Tree.TreeView.SelectedNode = null;
            RefreshGrid();
            // false is passed because the published collection is not tied to the grid selection.
            // CheckAuctions refreshes the grid itself, so the refresh below runs again on top of
            // it.
            CheckAuctions(InstanceInfo.Instance.AuctionProvider.Auctions.GetPublishedAuctions(), false);
            RefreshGrid();
        }



        /// <summary>
        /// Sets each cell's background colour by the auction's status. The status icon is placed
        /// only in the cell of grid column index 0. Rows without an auction are left unpainted.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            Auction auction = GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex) as Auction;
            
            int id = e.GridViewCellPaintingEventArgs.ColumnIndex;

            if (auction == null)
                return;
            
            
            e.ImageXPos = 2;
            // This offset centres the layered status icon within the cell.
            e.ImageYPos = 3; //zaroven vystredi  tim vicevrstvou ikonu

            switch (auction.Status)
            {
                
                case Auction.STATUSPUBLISHED:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStatePROCESSING).FirstColor;
                    if (id == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 8;
                    }
                    break;

                case Auction.STATUSFINISHED:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateCANCELLED).FirstColor;
                    if (id == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 3;
                    }
                break;
                    
                case Auction.STATUSWATING:
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateACCEPTED).FirstColor;
                    if (id == 0)
                    {

                        e.ImageList = imageList;
                        e.ImageIndex = 7;
                    }
                    break;
                default:
                    // Preparing and unknown statuses use the published background colour with the
                    // preparing icon at index 4.
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStatePROCESSING).FirstColor;
                    if (id == 0)
                    {

                        e.ImageList = imageList;
                        e.ImageIndex = 4;
                    }
                    break;
            }



        }

        /// <summary>
        /// Returns the editor form to show, or null when none should be shown. In Edit mode an
        /// already open editor is reused. In Add mode with the product picker, one product opens an
        /// editor for it, and several products are turned into saved auctions directly. Add without
        /// the picker opens an empty editor.
        /// </summary>
        public virtual MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index, bool showCodebook)
        {
            AuctionCodebookEdit aukceItemEdit = null;
            if (editorMode == EditorModes.Edit)
            {
                // An auction that already has an open editor is brought to the front instead of
                // opening a second one. Returning null tells the caller not to show a new form.
                MasterEditForm f = GetOpenedMasterForm((DataCollection[index] as ISObjectBase).PrimaryKey);
                if (f != null)
                {
                    if (f.WindowState == FormWindowState.Minimized)
                        f.WindowState = FormWindowState.Normal;

                    f.Activate();
                    return null;
                }
                aukceItemEdit = new AuctionCodebookEdit();
            }
            else
            {
                if (showCodebook)
                {
                    ProductsCodebook productsCodebook = new ProductsCodebook();
                    // The product picker opens at the business core's root level.
                    CodebookParameter[] parameters = new CodebookParameter[] { new CodebookParameter("SourceLevel", InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot()) };
                    List<BaseBusinessObject> selectedProducts = CodebookHelper.ShowCodebookForSelection(true, productsCodebook,
                        InstanceInfo.Infrastructure, 
                        InstanceInfo.Infrastructure.InterModuleMethodInvoker, 
                        parameters);
                    // When the product picker returns nothing, no auction is created.
                    if (selectedProducts.Count == 0)
                    {
                        return null;
                    }
                    if (selectedProducts.Count == 1)
                    {
                        Product productForAuction = selectedProducts[0] as Product;
                        bool createNewAuction = true;
                        if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(productForAuction.IDProduct))
                        {
                            string s = InstanceInfo.Infrastructure.LanguageManager.GetString(4235);
                            // With a single product, the active-auction question is a plain Yes or
                            // No. No cancels the add and returns null.
                            DialogResult dlgRes = StandardHTMLDialog.Show(Application.ProductName, s, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            createNewAuction = dlgRes == DialogResult.Yes;
                        }
                        if (createNewAuction)
                        {
                            aukceItemEdit = new AuctionCodebookEdit();
                            aukceItemEdit.Product = productForAuction;
                        }
                        else
                            return null;
                    }
                    else
                    {
                        MemoryDialogResult dlgRes = MemoryDialogResult.None;
                        bool allowSave = true;
                        // With several products, auctions are created and saved directly, with no
                        // editor. Products already in an active auction ask first, and Yes-all or
                        // No-all is remembered for the rest.
                        foreach (BaseBusinessObject item in selectedProducts)
                        {
                            allowSave = true;
                            Product prod = item as Product;
                            if (InstanceInfo.Instance.AuctionProvider.ProductInActiveAuction(prod.IDProduct))
                            {
                                string s = InstanceInfo.Infrastructure.LanguageManager.GetString(4235);
                                if (dlgRes != MemoryDialogResult.YesToAll && dlgRes != MemoryDialogResult.NoToAll)
                                {
                                    s = string.Format(s, prod.Name);
                                    dlgRes = StandardHTMLDialog.Show(Application.ProductName, s, MemoryBoxButtons.YesNoAll, (Icon)null, MessageBoxIcon.Asterisk);
                                }
                                if (dlgRes == MemoryDialogResult.No || dlgRes == MemoryDialogResult.NoToAll)
                                    allowSave = false;

                            }
                            if (allowSave)
                            {
                                // New auctions are created in
                                // InstanceInfo.Instance.ActiveCategory, not in sourceLevel.
                                Auction nova = InstanceInfo.Instance.ActiveCategory.CreateNewAuction(prod);
                                // The description has to be filled from the template before Save,
                                // so the saved auction carries it.
                                UpdateDescriptionByTemplate(nova);
                                nova.Save();
                            }
                        }
                        // The grid is refreshed once after all products are handled, and null is
                        // returned so that no editor opens.
                        RefreshGrid();
                        return null;
                    }
                }
                else
                {
                    aukceItemEdit = new AuctionCodebookEdit();
                }
            }
            AukroMasterEditForm newForm = new AukroMasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            
            newForm.Codebook = this;
            newForm.DataCollection = this.DataCollection;
            // The edit index is set only outside Add mode; a new item has no position in the
            // collection yet.
            if (!(editorMode == EditorModes.Add))
                newForm.Index = index;
            newForm.ClientUserControl = aukceItemEdit;
            return newForm;
        }

        /// <summary>
        /// Fills the auction's description from a text template rendered against its product. The
        /// product goes into a one-item collection that the printing core reads. The auction is not
        /// saved here; the caller has to save it afterwards.
        /// </summary>
        public static void UpdateDescriptionByTemplate(Auction auction)
        {
            ProductCollection singleCollection = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "jedna aukce pro tisk");
            singleCollection.ManuallyFilled = true;
            singleCollection.Add(auction.Product);

            PrintingCore pcore = new PrintingCore();
            // The collection is positioned on its only product before the printing core parses the
            // template against it.
            singleCollection.First();
            pcore.Collections.Add(singleCollection);
            pcore.TemplatesDir = Path.Combine(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages,"templates"), InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            string templatePath = Path.Combine(pcore.TemplatesDir, "auctiondescription.dat");
            string templateUserPath = Path.Combine(pcore.TemplatesDir, "user");
            templateUserPath = Path.Combine(templateUserPath, "auctiondescription.dat");
            // A user template in the user subfolder takes precedence over the default one. If
            // neither file exists, ReadAllText throws.
            if (File.Exists(templateUserPath))
                templatePath = templateUserPath;
            string template = File.ReadAllText(templatePath);
            // The whole description is replaced by the parsed template output.
            auction.Description = pcore.Parse(template);
        }

        /// <summary>
        /// Calls from the base always pass true for showCodebook, so adding from the base codebook
        /// always goes through the product picker.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            return GetMasterEditFormForEdit(editorMode, index, true);
        }
    }
}
