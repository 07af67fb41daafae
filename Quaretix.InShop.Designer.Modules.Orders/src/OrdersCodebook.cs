/*
 * Drives the order list screen: it loads orders into a sortable grid, supplies each column's text
 * on demand, paints each row in its state's theme color with a status icon in the first displayed
 * column, and shows the selected order in a docked detail panel. Order states can be changed in
 * bulk from a toolbar drop-down or a context menu, which check each order's allowed states and ask
 * before skipping one, or by pressing Space, which cycles the state after a one-time confirmation
 * stored per machine and user in SQL configuration. Both paths save the orders and then reload the
 * data and repaint the grid. PrepareGUI must run before the state menus and the icon list exist,
 * because UpdateContextMenu and the cell painting use them. The class also sets up
 * synchronization, an extra download menu item, one editor window per order and two print
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;

using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Codebook for orders that also takes part in printing through IPrint; adding new orders from
    /// the list is turned off by SupportAdd.
    /// </summary>
    public class OrdersCodebook : BaseCodebook, IPrint
    {
        /// <summary>
        /// SQL configuration section that holds the per-machine, per-user choice about changing
        /// states with the Space key.
        /// </summary>
        const string SECTION = "Modules.Orders.OrdersCodebook";
        /// <summary>
        /// Key format filled with Environment.MachineName and Environment.UserName, so each user on
        /// each machine keeps a separate answer.
        /// </summary>
        const string KEY_CHANGE_ORDERSTATE_BY_SPACE = "ChangeOrderStateBySpace.{0}.{1}";

        private ToolStripMenuItem tsDownloadSelected;
        private OrderDetail orderDetail;
        /// <summary>
        /// Status icons in a fixed order; the indexes returned by GetOrderStatusIconIndex and used
        /// in PaintCellBitmap point into this list. PrepareGUI fills it.
        /// </summary>
        private ImageList imageList;
        private System.ComponentModel.IContainer components;
        public bool askOnChangeOrderStateBySpace = true;
        private bool changeOrderStateBySpace = false;
        private StatusImagesProvider statusImagesProvider = new StatusImagesProvider();

        /// <summary>
        /// Type of the editor control that GetMasterEditFormForEdit creates through Activator for
        /// each new editor window.
        /// </summary>
        System.Type CLIENT_USER_CONTROL_TYPE = typeof(OrdersCodebookEdit);

        /// <summary>
        /// Stays null until PrepareGUI builds it, which is why UpdateContextMenu checks it before
        /// inserting it.
        /// </summary>
        private ToolStripMenuItem btnChangeState = null;

        /// <summary>
        /// Sets the export and import file names, shows the date filter toolbar and sets the help
        /// topic before the base class loads settings or builds the GUI.
        /// </summary>
        public OrdersCodebook()
        {
            base.ExportFileName = "ORDER";
            base.ImportFileName = "ORDER";

            base.FilterToolbarControl.DateToolbarVisible = true;
            base.HelpTopic = "objednavky\\objednavka.html";
        }
        /// <summary>
        /// The date filter is chosen in three steps. If the module's "FirstCharForStore" value
        /// parses as an integer, a custom period of that many is set first; the base settings then
        /// load and may replace it; if after that neither the user nor the settings turned the date
        /// filter on, it falls back to the current month.
        /// </summary>
        protected override void LoadSettings()
        {
            //pokud je v konfiguraci prefix pro uzavrene obchody
            //pak nacitam kodebook zavreneho obchodu poslednich x mesicu
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore"))
            {
                string firstCharForStore = InstanceInfo.Infrastructure.SQLConfig.ReadString(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore");
                if (!string.IsNullOrEmpty(firstCharForStore))
                {
                    int closedStoreMonths;
                    // A value that is not a whole number is ignored here, so the base settings and
                    // the current-month fallback decide the filter alone.
                    if (int.TryParse(firstCharForStore, out closedStoreMonths))
                    {
                        base.FilterToolbarControl.DateToolbar.PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
                        base.FilterToolbarControl.DateToolbar.IsFilterActive = true;
                        base.FilterToolbarControl.DateToolbar.Period = new Period(closedStoreMonths);
                    }
                }
            }
            base.LoadSettings();
            // WasUserChange keeps the current-month default from overriding a period the user
            // picked; IsFilterActive keeps it from replacing the custom period set above.
            if (!base.FilterToolbarControl.DateToolbar.WasUserChange && !base.FilterToolbarControl.DateToolbar.IsFilterActive)
            {
                base.FilterToolbarControl.DateToolbar.ShorthandPeriod = ShorthandPeriodEnum.ThisMonth;
                base.FilterToolbarControl.DateToolbar.IsFilterActive = true;
            }
        }
        /// <summary>
        /// Marks the orders sync type as enabled in every direction: both download modes and both
        /// upload modes are turned on after the base defaults are set.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();

            this.syncStructure.SyncType = "ORDERS";

            this.syncStructure.SyncEnabled = true;
            this.syncStructure.DownloadAll = true;
            this.syncStructure.DownloadChanges = true;

            this.syncStructure.UploadChanges = true;
            this.syncStructure.UploadAll = true;
        }
        /// <summary>
        /// The base menu must already contain at least one item, because the new item copies the
        /// image of the last existing entry; with an empty menu the index would be -1 and the
        /// lookup would throw.
        /// </summary>
        protected override void ShowSyncMenu()
        {
            base.ShowSyncMenu();

            // Add new sync menu item
            tsDownloadSelected = new ToolStripMenuItem();
            tsDownloadSelected.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("Normal", "Orders.MenuDownloadSelected");
            tsDownloadSelected.Image = base.SyncDropDown.DropDownItems[base.SyncDropDown.DropDownItems.Count - 1].Image;
            tsDownloadSelected.Click += new EventHandler(tsDownloadSelected_Click);

            base.SyncDropDown.DropDownItems.Add(tsDownloadSelected);
        }

        protected override bool getSupportExportSelected()
        {
            return true;
        }

        /// <summary>
        /// Runs the exchange module's download for this codebook's sync type through the
        /// inter-module invoker. Any exception is logged and not rethrown, so a failed download
        /// does not close the list.
        /// </summary>
        void tsDownloadSelected_Click(object sender, EventArgs e)
        {
            bool showMessage = true;

            if (showMessage)
            {
                try
                {
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgendEx", this.syncStructure.SyncType, false, 2, true); // 2 jako picker
                }
                catch (Exception exc)
                {
                    ProtocolSender.Instance.LogException(exc, base.Infrastructure);
                }
            }
        }

        public override bool SupportAdd()
        {
            return false;
        }


        /// <summary>
        /// In Edit mode an editor already open for the same primary key is restored if minimized
        /// and brought to the front, and null is returned so that no second window is built for
        /// that order. Otherwise a new editor gets this codebook, the shared data collection and a
        /// fresh client control.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            MasterEditForm me;
            if (editorMode == EditorModes.Edit)
            {
                me = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (me != null)
                {
                    if (me.WindowState == FormWindowState.Minimized)
                        me.WindowState = FormWindowState.Normal;

                    me.Activate();

                    return null;
                }
            }

            me = new MasterEditForm(this.GetType().Name, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, editorMode);
            me.Codebook = (BaseCodebook)this;
            me.DataCollection = DataCollection;
            // In Add mode no row index is set, because there is no existing order to point at.
            if (editorMode != EditorModes.Add)
                me.Index = index;
            me.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

            return me;
        }

        public override void PrepareMasterEditForm(MasterEditForm frm)
        {
            base.PrepareMasterEditForm(frm);
            // After a save in the editor the detail shows the saved order.
            frm.ObjectUpdatedEvent += delegate { ShowOrderDetail(); };
        }

        /// <summary>
        /// Hooks the grid key handlers, adds two images to the base image list and refills the
        /// status icon list every time it runs. The separator key "sepOrderStates" keeps the state
        /// menus from being added a second time when the GUI is prepared again.
        /// </summary>
        public override void PrepareGUI()
        {
            base.PrepareGUI();
            DataGridView grid = base.DataGrid;
            grid.KeyUp += new KeyEventHandler(dataGridView_KeyUp);
            grid.KeyDown += new KeyEventHandler(dataGridView_KeyDown);

            base.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(1303);
            base.ImageList.Images.Add(Properties.Resources.kostka);
            base.ImageList.Images.Add(Properties.Resources.kostka_red);

            // The list is cleared and refilled, not replaced, so an ImageList set up earlier keeps
            // its 16x16, 32-bit settings. The order of the Add calls below is what the icon
            // indexes depend on: for example, index 4 is the orange icon used for ACCEPTED.
            if (imageList == null)
                imageList = new ImageList();
            else
                imageList.Images.Clear();

            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_blue);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_dark_blue);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_gray);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_green);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_orange);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_pink);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_red);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_violet);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_yellow);
            imageList.Images.Add(Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.status_light_green);
            base.UseGridCache = true;

            //pridani tool menu polozek
            if (base.ToolStrip.Items.IndexOfKey("sepOrderStates") == -1)
            {
                ToolStripSeparator ts = new ToolStripSeparator();
                ts.Name = "sepOrderStates";
                base.ToolStrip.Items.Add(ts);

                ToolStripDropDownButton dbtn = new ToolStripDropDownButton();
                dbtn.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1816);
                // Both the drop-down button and the context-menu item reuse the image of the
                // second toolbar item, so the toolbar must already hold at least two items.
                dbtn.Image = base.ToolStrip.Items[1].Image;

                btnChangeState = new ToolStripMenuItem();
                btnChangeState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1816);
                btnChangeState.Image = base.ToolStrip.Items[1].Image;

                // Each state gets two separate menu items, one for the toolbar drop-down and one
                // for the context menu, because a WinForms ToolStripItem can belong to only one
                // owner at a time. Both items carry the state in Tag, which btn_ChangeOrderState
                // reads back.
                foreach (EnumOrderState state in Enum.GetValues(typeof(EnumOrderState)))
                {
                    ToolStripMenuItem btn = new ToolStripMenuItem();
                    btn.Text = GetOrderStatusText(state);
                    btn.Tag = state;
                    btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    btn.Image = imageList.Images[GetOrderStatusIconIndex(state)];
                    btn.Click += new EventHandler(btn_ChangeOrderState);
                    dbtn.DropDownItems.Add(btn);

                    btn = new ToolStripMenuItem();
                    btn.Text = GetOrderStatusText(state);
                    btn.Tag = state;
                    btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    btn.Image = imageList.Images[GetOrderStatusIconIndex(state)];
                    btn.Click += new EventHandler(btn_ChangeOrderState);
                    btnChangeState.DropDownItems.Add(btn);
                }

                base.ToolStrip.Items.Add(dbtn);

                // The context menu item goes in at position 4 only when the base has already
                // filled the menu; UpdateContextMenu inserts it again each time the menu is
                // rebuilt.
                if (base.ContextMenuStrip.Items.Count > 0)
                    base.ContextMenuStrip.Items.Insert(4, btnChangeState);   // vracime polozku  popup menu
            }
        }

        /// <summary>
        /// Loads every order from the business core into a new sorted collection that replaces the
        /// old one. State changes and filter changes call this again so the grid shows the saved
        /// values.
        /// </summary>
        public override void PrepareData()
        {
            base.DataCollection = new SortedCollection(InstanceInfo.Infrastructure.BusinessCore.GetOrders());

            base.FilterToolbarControl.ViewSortedButtonVisible = false;
        }

        /// <summary>
        /// Column names are compared in lower case. The combined contact name column is split into
        /// three constraint names; every other column uses the base mapping.
        /// </summary>
        protected override string[] getConstraintNames(string colName)
        {
            switch (colName.ToLower())
            {
                case "contactaddressname":
                    return "firstname;lastname;firmname".Split(';');
                default:
                    return base.getConstraintNames(colName);
            }
        }

        /// <summary>
        /// Maps a state to its localized caption. Any value that no case matches falls to the
        /// default caption, so unknown states still get text in menus and messages.
        /// </summary>
        private string GetOrderStatusText(EnumOrderState state)
        {
            switch (state)
            {
                default:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1364); // Nová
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
        }

        /// <summary>
        /// Returns an index into imageList for a state, with the same default for unmatched values.
        /// PROCESSING and REACTION share index 6, and PARTIALLY_EXECUTED shares index 0 with the
        /// default. PaintCellBitmap uses the same numbers for the grid icons.
        /// </summary>
        private int GetOrderStatusIconIndex(EnumOrderState state)
        {
            switch (state)
            {
                default:
                    return 0; // Nová
                case EnumOrderState.ACCEPTED:
                    return 4;
                case EnumOrderState.PROCESSING:
                    return 6;
                case EnumOrderState.FINISHED:
                    return 3;
                case EnumOrderState.ISSUED:
                    return 7;
                case EnumOrderState.CANCELLED:
                    return 8;
                case EnumOrderState.PARTIALLY_EXECUTED:
                    return 0;
                case EnumOrderState.UNEXECUTABLE:
                    return 5;
                case EnumOrderState.REACTION:
                    return 6;
                case EnumOrderState.SHIPPED:
                    return 1;
            }
        }

        /// <summary>
        /// Falls back to an empty caption when the infrastructure has not been set yet.
        /// </summary>
        public override string ModalWindowCaption
        {
            get
            {
                if (InstanceInfo.Infrastructure != null)
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1302);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The cursor is set back in finally, so an exception while loading the detail does not
        /// leave the wait cursor showing.
        /// </summary>
        public override void GridSelectionChanged()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ShowOrderDetail();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The detail control is created and docked on first use only and reused afterwards. Only
        /// the first selected row is shown. With no selection the control is hidden and given null,
        /// so it drops the previous order.
        /// </summary>
        private void ShowOrderDetail()
        {
            if (orderDetail == null)
            {
                orderDetail = new OrderDetail(InstanceInfo.Infrastructure);
                DetailClientArea.Controls.Add(orderDetail);
                orderDetail.Dock = DockStyle.Fill;
            }

            if (DataGrid.SelectedRows.Count > 0)
            {
                orderDetail.Visible = true;
                orderDetail.ShowOrderDetails((Order)GetItemFromCollection(DataGrid.SelectedRows[0].Index));
            }
            else
            {
                orderDetail.Visible = false;
                orderDetail.ShowOrderDetails(null);
            }
        }

        /// <summary>
        /// The base rebuild of the menu removes the custom state item, so it is inserted again at
        /// position 4 here, after the fixed item at position 5 has been disabled.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            base.UpdateContextMenu();

            ContextMenuStrip.Items[5].Enabled = false;  // Odstranit
            if (btnChangeState != null)
                ContextMenuStrip.Items.Insert(4, btnChangeState);   // vracime polozku  popup menu
        }

        /// <summary>
        /// Sets up the icon list as 16x16 and 32-bit with a transparent background, and turns on
        /// the detail area that ShowOrderDetail fills.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // OrdersCodebook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "OrdersCodebook";
            this.ShowDetailClientArea = true;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Left empty, so the base class's version of this step does not run for this codebook.
        /// </summary>
        public override void LoadFirstChars()
        {
        }

        /// <summary>
        /// Left empty like LoadFirstChars, so the base selection logic does not run here.
        /// </summary>
        public override void ApplyFirstCharSelection()
        {
        }

        /// <summary>
        /// Reloads the orders and then saves the selected filter text under "FirstCharForStore".
        /// This is the same value that LoadSettings later tries to read as a whole number.
        /// </summary>
        public override void OnFirstCharChanged()
        {
            PrepareData();
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore", base.FilterToolbarControl.SelectedCharFilter);
        }

        /// <summary>
        /// Restores the saved "FirstCharForStore" value into the filter toolbar; if the value was
        /// never saved, the current selection stays as it is.
        /// </summary>
        public void FilterToolbarControl_OnLoadFirstChar(object sender, EventArgs e)
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore"))
                base.FilterToolbarControl.SelectedCharFilter =
                    InstanceInfo.Infrastructure.SQLConfig.ReadString(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore");
        }

        /// <summary>
        /// Applies the state stored in the clicked menu item's Tag to every selected row and shows
        /// progress in a wait form. An order that does not list the target state among its
        /// available states is not changed; a warning explains why, and Cancel stops the loop while
        /// OK moves on to the next row. Afterwards the data is reloaded and the grid and detail
        /// refreshed, even when the loop stopped early.
        /// </summary>
        void btn_ChangeOrderState(object sender, EventArgs e)
        {
            EnumOrderState newState = (EnumOrderState)((ToolStripMenuItem)sender).Tag;

            WaitFormHelper wh = new WaitFormHelper(InstanceInfo.Infrastructure, false);
            try
            {
                wh.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(1817));
                // The progress maximum is the selected row count, and each processed row, changed
                // or skipped, advances it by one; for example, 3 selected rows step it to 1, 2 and
                // 3.
                wh.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                wh.Show();
                bool allowStateChange;
                for (int i = 0; i <= DataGrid.SelectedRows.Count - 1; i++)
                {
                    Order order = (Order)DataCollection[DataGrid.SelectedRows[i].Index];
                    List<EnumOrderState> avaliableStates = new List<EnumOrderState>();
                    avaliableStates.AddRange(order.AvalaibleOrderStates());

                    if (avaliableStates.IndexOf(newState) > -1)
                    {
                        // PrepareForUpdate is called before the state is changed, and only
                        // ACCEPTED and FINISHED stamp a timestamp (AcceptedOn or ExecutedOn). Any
                        // other target state leaves both dates as they were.
                        order.PrepareForUpdate();
                        order.OrderState = (short)newState;
                        switch (newState)
                        {
                            case EnumOrderState.ACCEPTED:
                                order.AcceptedOn = DateTime.Now;
                                break;
                            case EnumOrderState.FINISHED:
                                order.ExecutedOn = DateTime.Now;
                                break;
                        }
                        order.Save(false);
                        allowStateChange = true;
                    }
                    else
                    {
                        // executed orders get their own message
                        StringBuilder message = new StringBuilder();
                        // A finished order gets a short message built from its document number
                        // alone. Other orders get their current state, the requested state and one
                        // line for each state they may move to.
                        if (order.OrderState == (int)EnumOrderState.FINISHED)
                        {
                            message.Append(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1926), order.DocumentNumber));
                        }
                        else
                        {
                            message.Append(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1819), order.DocumentNumber,
                                GetOrderStatusText((EnumOrderState)order.OrderState),
                                GetOrderStatusText(newState)));

                            foreach (EnumOrderState state in avaliableStates)
                                message.Append(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1820), GetOrderStatusText(state)));
                        }

                        // Any answer other than Cancel lets the loop go on to the next selected
                        // order.
                        allowStateChange = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1818), message.ToString(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.Cancel;
                        if (!allowStateChange)
                            break;
                    }
                    wh.SetProgressBarValue(i + 1);
                }
                wh.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(527));

                // The collection is rebuilt from storage before the refresh so that the grid shows
                // the values just saved.
                this.PrepareData();
                DataGrid.Refresh();
                GridSelectionChanged();
            }
            finally
            {
                // The wait form is disposed and the cursor reset in finally, so neither is left
                // behind when a save throws.
                Cursor.Current = Cursors.Default;
                wh.Dispose();
            }
        }

        /// <summary>
        /// Colors each cell's background from the theme color of its order's state. The status icon
        /// is drawn only in the column shown first, with its position fixed at 2,3. States that
        /// match no case keep the default style and get no icon. The icon indexes match
        /// GetOrderStatusIconIndex.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            Order order = (Order)GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex);

            // Rows with no order behind them are left to the default painting.
            if (order == null)
                return;

            // if first column
            int iDisplayIndex = base.DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex;
            e.ImageXPos = 2;
            e.ImageYPos = 3;

            switch (order.OrderState)
            {
                case (int)EnumOrderState.ACCEPTED: // prijata
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateACCEPTED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 4;
                    }
                    break;
                case (int)EnumOrderState.PROCESSING: // zpracovavana
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStatePROCESSING).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 6;
                    }
                    break;
                case (int)EnumOrderState.FINISHED: // vyrizena
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateFINISHED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 3;
                    }
                    break;
                case (int)EnumOrderState.ISSUED: // nová
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateISSUED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 7;
                    }
                    break;
                case (int)EnumOrderState.CANCELLED: // stornována
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateCANCELLED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 8;
                    }
                    break;
                case (int)EnumOrderState.PARTIALLY_EXECUTED: // castecne vyrizena
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStatePARTIALLY_EXECUTED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 0;
                    }
                    break;
                case (int)EnumOrderState.UNEXECUTABLE: // nelze vyřídit
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateUNEXECUTABLE).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 5;
                    }
                    break;
                case (int)EnumOrderState.REACTION: // vyjednavana
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateREACTION).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 6;
                    }
                    break;
                case (int)EnumOrderState.SHIPPED: // odeslana
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.OrderStateSHIPPED).FirstColor;
                    if (iDisplayIndex == 0)
                    {
                        e.ImageList = imageList;
                        e.ImageIndex = 1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Produces the text for each virtual grid cell from the order on that row. Plain columns
        /// go to the base handler; dates equal to DateTime.MinValue show as empty; prices are
        /// formatted in the order's currency; flags show localized yes/no strings; address columns
        /// are built from the first address that exists. Some branches leave e.Value unset when no
        /// source exists.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            Order order = (Order)GetItemFromCollection(e.RowIndex);
            string propertyName = base.DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
            string addressText;

            // CompareTo is an exact, case-sensitive comparison, so the column names in the grid
            // definition must be lower case to match these branches.
            if (propertyName.CompareTo("documentnumber") == 0 || propertyName.CompareTo("createon") == 0)
            {
                base.CellValueNeeded(sender, e);
            }
            else if (propertyName.CompareTo("acceptedon") == 0)
            {
                if (order.AcceptedOn != DateTime.MinValue)
                    base.CellValueNeeded(sender, e);
                else
                    e.Value = string.Empty;
            }
            else if (propertyName.CompareTo("executedon") == 0)
            {
                if (order.ExecutedOn != DateTime.MinValue)
                    base.CellValueNeeded(sender, e);
                else
                    e.Value = string.Empty;
            }
            else if (propertyName.CompareTo("orderstate") == 0)
            {
                // An OrderState value that no case matches leaves the cell value unset.
                switch (order.OrderState)
                {
                    case (int)EnumOrderState.ACCEPTED: // prijata
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1317);
                        break;
                    case (int)EnumOrderState.PROCESSING: // zpracovavana
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1318);
                        break;
                    case (int)EnumOrderState.FINISHED: // vyrizena
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1319);
                        break;
                    case (int)EnumOrderState.ISSUED: // nová
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1320);
                        break;
                    case (int)EnumOrderState.CANCELLED: // stornována
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1321);
                        break;
                    case (int)EnumOrderState.PARTIALLY_EXECUTED: // castecne vyrizena
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1322);
                        break;
                    case (int)EnumOrderState.UNEXECUTABLE: // nelze vyřídit
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1323);
                        break;
                    case (int)EnumOrderState.REACTION: // vyjednavana
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1324);
                        break;
                    case (int)EnumOrderState.SHIPPED: // odeslana
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1958);
                        break;
                }
            }
            else if (propertyName.CompareTo("deliveryaddressname") == 0)
            {
                // Name and address are joined with ", " only when the trimmed name is not empty;
                // with an empty name the cell holds the address text alone. If there is no
                // delivery address on the order, the account subject's delivery address is used;
                // with neither, the value stays unset.
                if (order.DeliveryAddress != null)
                {
                    addressText = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else
                {
                    if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.DeliveryAddress != null)
                    {
                        addressText = order.OrderingAccount.Subject.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                        e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.OrderingAccount.Subject.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                    }
                }
            }
            else if (propertyName.CompareTo("merchantpriceandpayment") == 0)
            {
                e.Value = order.Currency.FormatPrice(order.MerchantPriceAndPayment);
            }
            else if (propertyName.CompareTo("merchantpriceandpaymentvat") == 0)
            {
                e.Value = order.Currency.FormatPrice(order.MerchantPriceAndPaymentWithVAT);
            }
            else if (propertyName.CompareTo("merchantprice") == 0)
            {
                e.Value = order.Currency.FormatPrice(order.MerchantPrice);
            }
            else if (propertyName.CompareTo("merchantpricevat") == 0)
            {
                e.Value = order.Currency.FormatPrice(order.MerchantPriceWithVAT);
            }
            else if (propertyName.CompareTo("cancelledrequested") == 0)
            {
                e.Value = order.CancelRequested ? InstanceInfo.Infrastructure.LanguageManager.GetString(1325) : InstanceInfo.Infrastructure.LanguageManager.GetString(1326);
            }
            else if (propertyName.CompareTo("accounted") == 0)
            {
                e.Value = order.Accounted ? InstanceInfo.Infrastructure.LanguageManager.GetString(1325) : InstanceInfo.Infrastructure.LanguageManager.GetString(1326);
            }
            else if (propertyName.CompareTo("contactaddressname") == 0)
            {
                // The contact columns prefer the account's contact address and otherwise use the
                // order's delivery address; with neither, e.Value is left unset.
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                    e.Value = order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
                else if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
            }
            else if (propertyName.CompareTo("contactaddress") == 0)
            {
                // Uses the same contact-first, delivery-second order as the other contact columns,
                // joined as "name, address".
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                {
                    addressText = order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else if (order.DeliveryAddress != null)
                {
                    addressText = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
            }
            else if (propertyName.CompareTo("contactphone") == 0)
            {
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                    e.Value = order.OrderingAccount.Subject.ContactAddress.Phone;
                else if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.Phone;
            }
            else if (propertyName.CompareTo("contactemail") == 0)
            {
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                    e.Value = order.OrderingAccount.Subject.ContactAddress.Email;
                else if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.Email;
            }
            else if (propertyName.CompareTo("contactfax") == 0)
            {
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                    e.Value = order.OrderingAccount.Subject.ContactAddress.Fax;
                else if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.Fax;
            }
            else if (propertyName.CompareTo("firm") == 0)
            {
                // The account's firm company name comes first; otherwise the firm name stored on
                // the order's delivery address is used.
                if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.Firm != null)
                    e.Value = order.OrderingAccount.Subject.Firm.CompanyName;
                else if (order.DeliveryAddress != null)
                    e.Value = order.DeliveryAddress.FirmName;
            }
            else if (propertyName.CompareTo("selectedpaymentmethodstate") == 0)
            {
                // Payment and delivery state texts come from the editor control's static helpers;
                // with no selected method the cell is empty.
                if (order.SelectedPaymentMethod != null)
                    e.Value = OrdersCodebookEdit.GetPaymentStatusText((EnumPaymentState)order.SelectedPaymentMethod.PaymentState);
                else
                    e.Value = String.Empty;
            }
            else if (propertyName.CompareTo("selecteddeliverymethodstate") == 0)
            {
                if (order.SelectedDeliveryMethod != null)
                    e.Value = OrdersCodebookEdit.GetDeliveryStatusText((EnumDeliveryState)order.SelectedDeliveryMethod.DeliveryState);
                else
                    e.Value = String.Empty;
            }
            else if (propertyName.CompareTo("invoiceaddress") == 0)
            {
                // Guest orders (UniqueID "ACCOUNT_GUEST") take the order's own invoice address,
                // then its delivery address. Registered accounts use the subject's invoice
                // address. If none of these apply, the subject's contact address is tried,
                // whatever the account type, and otherwise the cell is empty.
                if (order.OrderingAccount != null && order.OrderingAccount.UniqueID == "ACCOUNT_GUEST" && order.InvoiceAddress != null)
                {
                    addressText = order.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else if (order.OrderingAccount != null && order.OrderingAccount.UniqueID == "ACCOUNT_GUEST" && order.DeliveryAddress != null)
                {
                    addressText = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME).Trim();
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else if (order.OrderingAccount != null && order.OrderingAccount.UniqueID != "ACCOUNT_GUEST" && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.InvoiceAddress != null)
                {
                    addressText = order.OrderingAccount.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.NAME);
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.OrderingAccount.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.ContactAddress != null)
                {
                    addressText = order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.NAME);
                    e.Value = addressText + ((addressText != String.Empty) ? ", " : "") + order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
                }
                else
                {
                    e.Value = string.Empty;
                }
            }
            else if (propertyName.CompareTo("auctionprovider") == 0)
            {
                // Only a positive provider id looks up the provider's "Name" value; zero or
                // negative gives an empty cell.
                if (order.IDAuctionProvider > 0)
                {
                    e.Value = order.AuctionProvider.GetValue("Name");
                }
                else
                {
                    e.Value = string.Empty;
                }
            }
            else
            {
                base.CellValueNeeded(sender, e);
            }

            // if first column
            if (base.DataGrid.GridDefinition.Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "       " + e.Value;
        }

        /// <summary>
        /// Returns early for any key other than a plain Space, and logs any exception instead of
        /// letting it reach the grid.
        /// </summary>
        void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // pokud jsou stisknuty alt anebo ctrl, nic nedelej
                if (e.Alt || e.Control || e.KeyData != Keys.Space) return;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// A plain Space, without Alt or Ctrl, cycles the state of the selected orders. The first
        /// use asks the user; Yes or No is saved in SQL configuration for this machine and user,
        /// while Cancel saves nothing, so the question comes back next time. Once the stored answer
        /// is true, later presses change states without asking.
        /// </summary>
        void dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // pokud jsou stisknuty alt anebo ctrl, nic nedelej
                if (e.Alt || e.Control || e.KeyCode != Keys.Space) return;

                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SECTION, string.Format(KEY_CHANGE_ORDERSTATE_BY_SPACE, Environment.MachineName, Environment.UserName)))
                {
                    askOnChangeOrderStateBySpace = false;
                    changeOrderStateBySpace = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SECTION, string.Format(KEY_CHANGE_ORDERSTATE_BY_SPACE, Environment.MachineName, Environment.UserName));
                    // A stored "no" ends the handler silently, so Space keeps its normal grid
                    // behavior for this user.
                    if (!changeOrderStateBySpace) return;
                }
                else
                {
                    switch (StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(3902),
                        MessageBoxButtons.YesNoCancel))
                    {
                        case DialogResult.Cancel:
                            return;

                        case DialogResult.No:
                            askOnChangeOrderStateBySpace = false;
                            changeOrderStateBySpace = false;

                            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SECTION, string.Format(KEY_CHANGE_ORDERSTATE_BY_SPACE, Environment.MachineName, Environment.UserName), false);
                            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

                            return;

                        case DialogResult.Yes:
                            askOnChangeOrderStateBySpace = false;
                            changeOrderStateBySpace = true;

                            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SECTION, string.Format(KEY_CHANGE_ORDERSTATE_BY_SPACE, Environment.MachineName, Environment.UserName), true);
                            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

                            break;
                    }
                }

                if (base.DataGrid != null && DataGrid.SelectedRows.Count > 0)
                {
                    // The new state is the first selected order's state plus one, or minus one
                    // with Shift, kept in the range 1 to 9. For example, 9 + 1 = 10 wraps to 1,
                    // and 1 - 1 = 0 with Shift wraps to 9.
                    int nextOrderState = 0;

                    if (e.Shift)
                        nextOrderState = ((Order)GetItemFromCollection(DataGrid.SelectedRows[0].Index)).OrderState - 1;
                    else
                        nextOrderState = ((Order)GetItemFromCollection(DataGrid.SelectedRows[0].Index)).OrderState + 1;

                    if (nextOrderState >= 10)
                        nextOrderState = 1;

                    if (nextOrderState <= 0)
                        nextOrderState = 9;

                    // Every selected order gets the same new state, taken from the first row.
                    // Unlike the menu path, this path does not check AvalaibleOrderStates and does
                    // not set AcceptedOn or ExecutedOn.
                    foreach (DataGridViewRow r in DataGrid.SelectedRows)
                    {
                        Order o = (Order)GetItemFromCollection(r.Index);
                        o.OrderState = (short)nextOrderState;
                        o.Save(true);
                    }

                    this.RefreshGrid();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }


        #region IPrint Members

        public bool SupportPrinting
        {
            get { return true; }
        }

        /// <summary>
        /// Builds a new list on each call with two templates: "OrderListMain" for printing the list
        /// and "OrderBase" for printing one order's detail. Both use the same pair of localized
        /// strings after the null argument.
        /// </summary>
        public List<PrinterTemplate> GetPrintTemplates()
        {
            List<PrinterTemplate> templates = new List<PrinterTemplate>();
            // pridani sablony pro tisk seznamu
            templates.Add(new PrinterTemplate("OrderListMain", InstanceInfo.Infrastructure.LanguageManager.GetString(1773), null, InstanceInfo.Infrastructure.LanguageManager.GetString(1779), InstanceInfo.Infrastructure.LanguageManager.GetString(1780)));
            // pridani sablony pro tisk detailu
            templates.Add(new PrinterTemplate("OrderBase", InstanceInfo.Infrastructure.LanguageManager.GetString(1774), null, InstanceInfo.Infrastructure.LanguageManager.GetString(1779), InstanceInfo.Infrastructure.LanguageManager.GetString(1780)));

            return templates;
        }
        /// <summary>
        /// Printing works on an OrderCollection, not on the codebook's sorted collection type.
        /// </summary>
        public Type PrintCollectionType
        {
            get { return typeof(OrderCollection); }
        }

        /// <summary>
        /// Returns null for every template, so no extra print-settings control is shown.
        /// </summary>
        public UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate)
        {
            return null;
        }


        #endregion
    }
}
