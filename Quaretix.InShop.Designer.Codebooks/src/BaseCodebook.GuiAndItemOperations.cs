/*
 * Supplies the user-facing side of a codebook list control: localized toolbar, sync and
 * context-menu texts, saved layout settings for each machine and user, toolbar button states, and
 * the opening, selecting and deleting of grid items through master edit forms. The context menu
 * and the sync texts are built once each, guarded by flags. Grid row indexes are used directly as
 * indexes into the data collection, so the two must stay in the same order. Add, edit and delete
 * go through GetMasterEditFormForEdit and PrepareMasterEditForm. Virtual hooks let subclasses
 * decide which operations are allowed and how delete failures are handled. LoadSettings raises a
 * loading flag so that SaveSettings writes nothing while restored values are being applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using static Quaretix.InShop.Designer.DesignerGlobalConstants.Constants;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.Codebooks.Properties;

namespace Quaretix.InShop.Designer.Codebooks
{
    public partial class BaseCodebook : UserControl
    {
        /// <summary>
        /// Closes every tracked edit form. The loop only ends if ForceClose removes the form from
        /// openedForms, because it always closes the item at index 0; the final Clear empties
        /// whatever is left.
        /// </summary>
        public void CloseOpenedForms()
        {
            while (openedForms.Count > 0)
                openedForms[0].ForceClose();

            openedForms.Clear();
        }

        #region context menu
        /// <summary>
        /// Builds the grid context menu once and then sets ContextMenuUpdated so later calls add
        /// nothing. If an exception occurs, it is logged and the flag stays unset. Each handler is
        /// the same one used by the matching toolbar button, so the menu and the toolbar behave the
        /// same.
        /// </summary>
        protected virtual void UpdateContextMenu()
        {
            try
            {
                if (!ContextMenuUpdated)
                {
                    var editMenuItem = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(251) + "...");
                    editMenuItem.Image = btnEdit.Image;
                    tsmiEdit = editMenuItem;
                    // Edit is shown in bold, which marks it as the primary item of the menu.
                    editMenuItem.Font = new Font(editMenuItem.Font, FontStyle.Bold);
                    editMenuItem.Click += new EventHandler(btnEdit_Click);
                    gridMenu.Items.Add(editMenuItem);
                    gridMenu.Items.Add(new ToolStripSeparator());
                    ToolStripMenuItem markChangedMenuItem = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2538));
                    markChangedMenuItem.Click += new EventHandler(MarkItemAsChanged);
                    markChangedMenuItem.Image = global::Quaretix.InShop.Designer.Codebooks.Properties.Resources.ico_selected;
                    gridMenu.Items.Add(markChangedMenuItem);

                    tsmiFillColumn = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2544));
                    // Tag holds the same localized text as the label.
                    tsmiFillColumn.Tag = infrastructure.LanguageManager.GetString(2544);
                    tsmiFillColumn.Click += new EventHandler(btnFillColumn_Click);
                    gridMenu.Items.Add(tsmiFillColumn);
                    tsmiFillColumnWithRewrite = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2586));
                    tsmiFillColumnWithRewrite.Tag = infrastructure.LanguageManager.GetString(2586);
                    tsmiFillColumnWithRewrite.Click += new EventHandler(btnFillColumnWithRewrite_Click);
                    gridMenu.Items.Add(tsmiFillColumnWithRewrite);

                    ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2539));
                    deleteMenuItem.Name = "btnDeleteItems";
                    deleteMenuItem.Image = btnDelete.Image;
                    tsmiDelete = deleteMenuItem;
                    deleteMenuItem.Click += new EventHandler(btnDelete_Click);
                    gridMenu.Items.Add(deleteMenuItem);

                    // A codebook whose export file name is ORDER (in any letter case) gets no Add
                    // entry and no print submenu. All other codebooks get both, and the print
                    // strip is added only if it exists.
                    if (exportFileName.ToUpper() != "ORDER")
                    {
                        gridMenu.Items.Add(new ToolStripSeparator());
                        ToolStripMenuItem addMenuItem = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2540));
                        addMenuItem.Image = btnAdd.Image;
                        tsmiAdd = addMenuItem;
                        addMenuItem.Click += new EventHandler(btnAdd_Click);
                        gridMenu.Items.Add(addMenuItem);

                        if (printStrip != null)
                        {
                            gridMenu.Items.Add(new ToolStripSeparator());
                            gridMenu.Items.Add(printStrip);
                        }
                    }
                }

                ContextMenuUpdated = true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
        #endregion

        #region gui
        /// <summary>
        /// Applies all localized texts. Nothing happens until infrastructure is set. The order
        /// matters: the generic localization runs first, then the specific captions, sync texts,
        /// context menu and print buttons override or add to it.
        /// </summary>
        private void UpdateTexts()
        {
            if (infrastructure == null)
                return;

            infrastructure.LanguageManager.LocalizeControl(this);

            btnExport.Text = btnExport.ToolTipText = infrastructure.LanguageManager.GetString(194);
            btnImport.ToolTipText = infrastructure.LanguageManager.GetString(3644);
            tsRecord.Text = infrastructure.LanguageManager.GetString(2337);
            UpdateGuiSync();
            UpdateContextMenu();
            CreatePrintButtons();
            #region nastaveni infotextu
            // A modal browser reads its info text and subtitle from keys named after the concrete
            // class. If the subtitle key yields an empty string, it falls back to the shared
            // BaseCodebook key.
            if (ShowAsModal)
            {
                InfoText = infrastructure.LanguageManager.GetString(this.GetType().Name + ".Modal.InfoText");

                HeaderSubtitle = infrastructure.LanguageManager.GetString(this.GetType().Name + ".Modal.HeaderSubtitle");

                if (string.IsNullOrEmpty(HeaderSubtitle))
                    HeaderSubtitle = infrastructure.LanguageManager.GetString("BaseCodebook.Modal.HeaderSubtitle");
            }
            #endregion

        }
        /// <summary>
        /// Maps the sync type, ignoring letter case, to the language string id of the agenda label
        /// used in the sync captions. For example, "Catalogue" gives 1224. An unknown type gives
        /// -1.
        /// </summary>
        private int GetAgendLabel()
        {
            switch (syncStructure.SyncType.ToLower())
            {
                case "catalogue": return 1224;
                case "orders": return 1226;
                case "customers": return 1225;
                case "settings": return 1227;
                case "layout": return 1228;
                default: return -1;
            }
        }

        /// <summary>
        /// Same mapping as GetAgendLabel, but it returns the ids used with the "all" captions. For
        /// example, "orders" gives 1231 here instead of 1226.
        /// </summary>
        private int GetAgendLabelAll()
        {
            switch (syncStructure.SyncType.ToLower())
            {
                case "catalogue": return 1229;
                case "orders": return 1231;
                case "customers": return 1230;
                case "settings": return 1232;
                case "layout": return 1233;
                default: return -1;
            }
        }

        /// <summary>
        /// Setting this writes both the visible text and the tooltip; getting it reads only the
        /// text.
        /// </summary>
        public string SynchronizationText
        {
            get { return tsSyncDropDown.Text; }
            set { tsSyncDropDown.Text = value; tsSyncDropDown.ToolTipText = value; }
        }

        public string DownloadAllText
        {
            get { return tsDownloadAll.Text; }
            set { tsDownloadAll.Text = value; tsDownloadAll.ToolTipText = value; }
        }

        public string DownloadChangedText
        {
            get { return tsDownloadChanges.Text; }
            set { tsDownloadChanges.Text = value; tsDownloadChanges.ToolTipText = value; }
        }

        /// <summary>
        /// Runs its body only once, guarded by UpdateGuiSyncMark. Each sync caption is a localized
        /// format string filled with the agenda label. The "all" variants for download and send use
        /// GetAgendLabelAll, and the rest use GetAgendLabel.
        /// </summary>
        public void UpdateGuiSync()
        {
            if (!UpdateGuiSyncMark)
            {
                // The sync dropdown is hidden only when the parent form is already known to be
                // modal at this point.
                if (this.ParentForm != null && this.ParentForm.Modal)
                    tsSyncDropDown.Visible = false;

                ToolStripMenuItem markChangedMenuItem = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2538));
                markChangedMenuItem.Click += new EventHandler(MarkItemAsChanged);
                tsRecord.DropDownItems.Add(markChangedMenuItem);

                // The dropdown text and its tooltip come from two different templates (1217 and
                // 1218), while the other items use one template for both.
                tsSyncDropDown.Text = string.Format(infrastructure.LanguageManager.GetString(1217),infrastructure.LanguageManager.GetString(GetAgendLabel()));
                tsSyncDropDown.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1218), infrastructure.LanguageManager.GetString(GetAgendLabel()));
                tsDownloadAll.Text = tsDownloadAll.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1223),infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
                tsDownloadChanges.Text = tsDownloadChanges.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1222), infrastructure.LanguageManager.GetString(GetAgendLabel()));
                tsSync.Text = tsSync.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1219), infrastructure.LanguageManager.GetString(GetAgendLabel()));
                tsSendAll.Text = tsSendAll.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1221), infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
                tsSendChanges.Text = tsSendChanges.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1220), infrastructure.LanguageManager.GetString(GetAgendLabel()));

                #region sync events
                if (!SyncHandled)
                {
                    SyncHandled = true;
                }
                #endregion

                UpdateGuiSyncMark = true;
            }
        }

        /// <summary>
        /// Ulozi potrebne nastaveni do konfigu
        /// </summary>
        public void SaveSettings()
        {
            // Skipped while LoadSettings is running. Without this, applying the restored
            // properties could immediately write them back.
            if (infrastructure == null || _loading)
                return;

            // The config section is named after the concrete class, and each key embeds the
            // machine and user names, so every combination of subclass, computer and user keeps
            // its own values.
            string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
            if (_canShowDetailClientArea)
            {
                infrastructure.SQLConfig.WriteValue(sectionName, string.Format(CONFIG_DETAIL_AREA_VISIBLE_COMPUTER_USER, Environment.MachineName, Environment.UserName), ShowDetailClientArea);
            }
            // The height is stored only while the detail area is shown, so hiding the area keeps
            // the last visible height.
            if (ShowDetailClientArea)
                infrastructure.SQLConfig.WriteValue(sectionName, string.Format(CONFIG_DETAIL_AREA_HEIGHT_COMPUTER_USER, Environment.MachineName, Environment.UserName), gpDetail.Height);
            string moduleId = ModuleID.ToString();
            // The ".Modal" suffix stores the placement of modal and non-modal instances
            // separately. LoadSettings builds the same id.
            if (ShowAsModal)
                moduleId += ".Modal";

            infrastructure.FormPlacementManager.SaveProperties(this, moduleId);
        }

        /// <summary>
        /// Nacte nastaveni z configu
        /// </summary>
        protected virtual void LoadSettings()
        {
            // _loading is reset in finally, so a failure while loading cannot leave SaveSettings
            // blocked for good.
            _loading = true;
            try
            {
                string moduleId = ModuleID.ToString();
                if (ShowAsModal)
                    moduleId += ".Modal";

                infrastructure.FormPlacementManager.LoadProperties(this, moduleId, PropertiesForSaving.ToArray());

                string sectionName = string.Format(CONFIG_SECTION_NAME, this.GetType().Name);
                bool show;
                if (infrastructure.SQLConfig.ValueExists(sectionName, string.Format(CONFIG_DETAIL_AREA_VISIBLE_COMPUTER_USER, Environment.MachineName, Environment.UserName)))
                {
                    show = infrastructure.SQLConfig.ReadBoolean(sectionName, string.Format(CONFIG_DETAIL_AREA_VISIBLE_COMPUTER_USER, Environment.MachineName, Environment.UserName));
                    // A stored visibility value is applied only if this codebook can show the
                    // detail area at all.
                    if (_canShowDetailClientArea)
                        ShowDetailClientArea = show;
                }
                
                int height;
                if (infrastructure.SQLConfig.ValueExists(sectionName, string.Format(CONFIG_DETAIL_AREA_HEIGHT_COMPUTER_USER, Environment.MachineName, Environment.UserName)))
                {
                    height = infrastructure.SQLConfig.ReadInteger(sectionName, string.Format(CONFIG_DETAIL_AREA_HEIGHT_COMPUTER_USER, Environment.MachineName, Environment.UserName));
                    // A stored height is raised to at least 25. For example, a stored 10 is
                    // restored as 25.
                    height = Math.Max(25, height);
                    setDetailHeight(height);
                }
                else
                    gpDetail.Height = (this.Height - tpHeader.Height) / 2;           
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// Applies a requested detail height within the space left under the grid's minimum top
        /// area. Example: Height 500, top minimum 120 and a splitter of 4 give a maximum of 376. A
        /// request of 400 then becomes 188, while a request of 300 is kept. The maximum is enforced
        /// only once the control has a parent form.
        /// </summary>
        private void setDetailHeight(int height)
        {
            int toppanelHeight;
            int maxHeight;

            toppanelHeight = getTopMinHeight();
            maxHeight = this.Height - toppanelHeight - splitter1.Height;

            if ((this.ParentForm != null && height > maxHeight) || height <= 0)
                gpDetail.Height = maxHeight / 2;
            else
                gpDetail.Height = height;

            // Runs after the height is set, so the combined panels are also checked against the
            // total height.
            adjustOversizedDetailPanel();
        }

        /// <summary>
        /// Shrinks the visible detail panel until detail, background and splitter fit in the
        /// control's height. Example: Height 500, detail 300, background 250 and splitter 4
        /// overflow by 54, so detail becomes 246. If the result would not be positive, the height
        /// is left as it was. Nothing is done without a parent form.
        /// </summary>
        private void adjustOversizedDetailPanel()
        {
            if (this.ParentForm == null)
                return;

            if (gpDetail.Visible && gpDetail.Height + gpBackground.Height + splitter1.Height > this.Height)
            {
                int newHeight = gpDetail.Height;
                newHeight -= (gpDetail.Height + gpBackground.Height + splitter1.Height - this.Height);
                if (newHeight > 0)
                    gpDetail.Height = newHeight;
            }
        }

        /// <summary>
        /// Minimum height kept for the top area: the panel offset plus the grid offset plus a 20
        /// pixel margin.
        /// </summary>
        private int getTopMinHeight()
        {
            return panel1.Top + DataGrid.Top + 20;
        }
        /// <summary>
        /// Flag oznacuje, ze prohliseci okno bylo spusteno v modalni forme
        /// </summary>
        bool _ShowAsModal = false;
        #endregion

        #region public properties
        protected string AddText
        {
            get { return btnAdd.Text; }
            set { btnAdd.Text = value; }
        }
        protected string EditText
        {
            get { return btnEdit.Text; }
            set { btnEdit.Text = value; }
        }
        protected string DeleteText
        {
            get { return btnDelete.Text; }
            set { btnDelete.Text = value; }
        }

        public string InfoTextName { get => infoTextName; set => infoTextName = value; }

        /// <summary>
        /// Switching to modal clears the export and import file names and hides the sync, record,
        /// import and export controls. Setting the flag back to false does not show them again.
        /// </summary>
        public bool ShowAsModal
        {
            get { return _ShowAsModal; }
            set
            {
                _ShowAsModal = value;
                if (_ShowAsModal)
                {
                    ExportFileName = string.Empty;
                    importFileName = string.Empty;

                    tsSyncDropDown.Visible = false;
                    tsRecord.Visible = false;
                    btnImport.Visible = false;
                    btnExport.Visible = false;
                }
            }
        }
        #endregion

        #region ShowMessageEAccountHasNotRight
        /// <summary>
        /// The lock image is put in an image list only for the dialog and is disposed in finally
        /// once the dialog returns. The delete button is disabled afterwards either way.
        /// </summary>
        protected void ShowMessageEAccountHasNotRight()
        {
            var imageList = new ImageList();
            try
            {
                imageList.ImageSize = new Size(32, 32);
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.Images.Add(Quaretix.InShop.Designer.Codebooks.Properties.Resources.zamek);

                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67), infrastructure.LanguageManager.GetString(66), MessageBoxButtons.OK, imageList, infrastructure.LanguageManager);
            }
            finally
            {
                imageList.Dispose();
            }

            btnDelete.Enabled = false;
        }
        #endregion

        #region ShowMessageEDeleteBuiltIn
        /// <summary>
        /// Same dialog pattern as the missing-right message, but it uses the built-in texts and
        /// leaves the delete button enabled.
        /// </summary>
        protected void ShowMessageEDeleteBuiltIn()
        {
            var imageList = new ImageList();
            try
            {
                imageList.ImageSize = new Size(32, 32);
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.Images.Add(Quaretix.InShop.Designer.Codebooks.Properties.Resources.zamek);

                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2140),
                                 infrastructure.LanguageManager.GetString(2139), MessageBoxButtons.OK, imageList, infrastructure.LanguageManager);
            }
            finally
            {
                imageList.Dispose();
            }
        }
        #endregion

        #region First chars in codebook filtering
        public virtual void LoadFirstChars()
        {

        }

        public virtual void ApplyFirstCharSelection()
        {

        }

        public virtual void OnFirstCharChanged()
        {

        }
        #endregion

        #region Collection
        public virtual void SetCollectionParameters(SortedCollection collection)
        {
            
        }
        #endregion

        #region Toolbar

        /// <summary>
        /// Without a data collection, all three buttons are disabled. Otherwise, Edit and Delete
        /// also need at least one item and a selected row, and every button also needs the
        /// subclass's Support* answer. The final states are mirrored to the module manager's
        /// toolbar items 2101 to 2103.
        /// </summary>
        private void UpdateToolbar()
        {
            if (dataCollection == null)
            {
                btnAdd.Enabled = false;
                btnDelete.Enabled = false;
                btnEdit.Enabled = false;
            }
            else
            {
                btnAdd.Enabled = SupportAdd();
                btnEdit.Enabled = dataCollection.Count > 0 && dgGrid.SelectedRows.Count > 0 && SupportEdit();
                btnDelete.Enabled = dataCollection.Count > 0 && dgGrid.SelectedRows.Count > 0 && SupportDelete();
            }

            infrastructure.ModuleManager.SetToolBarItemState(2101, btnAdd.Enabled);
            infrastructure.ModuleManager.SetToolBarItemState(2102, btnEdit.Enabled);
            infrastructure.ModuleManager.SetToolBarItemState(2103, btnDelete.Enabled);
        }

        #endregion


        #region Operations

        /// <summary>
        /// Opens an empty editor in Add mode. If no form is available, nothing happens. The form is
        /// shown non-modally, owned by the parent form.
        /// </summary>
        public virtual void AddItem()
        {
            MasterEditForm clientFrm = GetMasterEditFormForEdit(EditorModes.Add, 0);
            if (clientFrm == null)
                return;

            PrepareMasterEditForm(clientFrm);
            clientFrm.Show(this.ParentForm);
        }

        protected virtual void CloneFiles(BaseBusinessObject originalProduct, BaseBusinessObject DuplicitProduct, MasterEditForm form)
        {

        }

        /// <summary>
        /// Opens an Add editor loaded with a prepared copy. The order matters: the copy is assigned
        /// and IndexChanged runs before the files of the original are cloned. Add mode is then set
        /// again and DataChanged is called before the form is shown. The editor's client control
        /// must implement IMasterEditControl.
        /// </summary>
        public virtual void AddCopyItem(BaseBusinessObject copyItem, BaseBusinessObject originalItem)
        {
            MasterEditForm clientFrm = GetMasterEditFormForEdit(EditorModes.Add, 0);
            if (clientFrm == null)
                return;

            PrepareMasterEditForm(clientFrm);
            var casted = clientFrm.ClientUserControl as IMasterEditControl;

            casted.ActualItem = copyItem;
            casted.IndexChanged();
            CloneFiles(originalItem, copyItem, clientFrm);

            clientFrm.EditorMode = EditorModes.Add;
            casted.DataChanged();
            clientFrm.Show(this.ParentForm);
        }

        /// <summary>
        /// Opens one editor for each selected row. The row indexes are copied first, so the loop
        /// works on a fixed list while forms are being shown. Each form gets an offset of 20 times
        /// its position in the list; for example, the third row gets 40 and 40. An exception
        /// escaping the loop is logged and rethrown.
        /// </summary>
        public virtual void EditItem()
        {
            List<int> rows = new List<int>();
            try
            {
                foreach (DataGridViewRow row in DataGrid.SelectedRows)
                {
                    rows.Add(row.Index);
                }

                for (int i = 0; i < rows.Count; i++)
                    ProcessEditOneItem(rows[i], 20 * i, 20 * i);
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure);
                throw;
            }
        }

        /// <summary>
        /// Public variant for one row. It returns the shown form, or null when no form is available
        /// or when any exception occurs; that exception is not logged.
        /// </summary>
        public MasterEditForm ProcessEditOneItem(int index)
        {
            try
            {
                MasterEditForm frm = GetMasterEditFormForEdit(EditorModes.Edit, index);
                if (frm == null)
                    return null;

                PrepareMasterEditForm(frm);

                frm.TopLevel = true;
                frm.WindowState = FormWindowState.Normal;
                LoadLastPositionOf(frm);

                frm.Show(this.ParentForm);

                return frm;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Failures are logged with the index and both offsets and are not rethrown, so one failing
        /// row does not stop EditItem from opening the rest.
        /// </summary>
        private void ProcessEditOneItem(int index, int xoffset, int yoffset)
        {
            try
            {
                MasterEditForm frm = GetMasterEditFormForEdit(EditorModes.Edit, index);
                if (frm == null)
                    return;

                PrepareMasterEditForm(frm);

                frm.TopLevel = true;
                frm.WindowState = FormWindowState.Normal;
                LoadLastPositionOf(frm);

                frm.Show(this.ParentForm);
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure, string.Format("index: {0}, xoffset: {1}, yoffset:{2}", index, xoffset, yoffset));
            }
        }

        /// <summary>
        /// Finds the row whose object has the given primary key by linear search and makes it the
        /// current row. Keys of zero or below are ignored. Only the first previously selected row
        /// is deselected. The grid is scrolled so the match is the first row shown, and the current
        /// cell goes to the first visible column.
        /// </summary>
        public void SelectItem(int primaryKey)
        {
            if (DataCollection != null && primaryKey > 0)
            {
                for (int i = 0; i < DataCollection.Count; i++)
                {
                    if (i < DataCollection.Count)
                    {
                        if (((BaseBusinessObject)DataCollection[i]).PrimaryKey == primaryKey)
                        {
                            if (DataGrid.SelectedRows.Count > 0)
                                DataGrid.SelectedRows[0].Selected = false;
                            DataGrid.Rows[i].Selected = true;
                            DataGrid.FirstDisplayedScrollingRowIndex = i;
                            DataGrid.CurrentCell = DataGrid[GetFirstVisibleColumn(), i];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects every row whose primary key is in the list. The previous selection is recorded
        /// and cleared first; it is restored only if no key matched, and only for indexes that
        /// still exist in the grid.
        /// </summary>
        protected void SelectItems(List<int> primaryKeys)
        {
            if (DataCollection != null && primaryKeys.Count > 0)
            {
                List<int> selectedRowsIndexes = new List<int>();
                if (DataGrid.SelectedRows.Count > 0)
                {
                    for (int j = DataGrid.SelectedRows.Count - 1; j >= 0;j--)
                    {
                        selectedRowsIndexes.Add(DataGrid.SelectedRows[j].Index);
                        DataGrid.SelectedRows[j].Selected = false;
                    }
                }

                // Duplicate keys are dropped. For example, the list 5, 5, 9 gives the lookup keys
                // 5 and 9.
                Hashtable primaryKeysToSelect = new Hashtable();
                for (int i = 0; i < primaryKeys.Count; i++)
                {
                    if (!primaryKeysToSelect.ContainsKey(primaryKeys[i]))
                        primaryKeysToSelect.Add(primaryKeys[i], true);
                }

                bool firstSelected = true;

                for (int i = 0; i < DataCollection.Count; i++)
                {
                    if (i < DataCollection.Count)
                    {
                        int primaryKey = (DataCollection[i] as BaseBusinessObject).PrimaryKey;
                        if (primaryKeysToSelect.ContainsKey(primaryKey))
                        {
                            DataGrid.Rows[i].Selected = true;
                            // Only the first match scrolls the grid and takes the current cell, so
                            // the view starts at the topmost selected row.
                            if (firstSelected)
                            {
                                DataGrid.FirstDisplayedScrollingRowIndex = i;
                                DataGrid.CurrentCell = DataGrid[GetFirstVisibleColumn(), i];
                            }
                            firstSelected = false;
                        }
                    }
                }

                if (DataGrid.SelectedRows.Count == 0)
                {
                    for (int j = 0; j < selectedRowsIndexes.Count; j++)
                    {
                        if (selectedRowsIndexes[j] < DataGrid.Rows.Count)
                            DataGrid.Rows[selectedRowsIndexes[j]].Selected = true;
                    }
                }
            }
        }
      
        /// <summary>
        /// Opens the editor for the first selected row and switches it to the requested tab. The
        /// tab is switched after Show. Having no selected row ends in a logged exception, not a
        /// form.
        /// </summary>
        public virtual void EditItemProperties(DesignerGlobalConstants.Constants.EnumEditItemProperty editItemProperty)
        {
            try
            {
                MasterEditForm frm = GetMasterEditFormForEdit(EditorModes.Edit, DataGrid.SelectedRows[0].Index);
                if (frm == null)
                    return;

                PrepareMasterEditForm(frm);

                frm.TopLevel = true;
                frm.WindowState = FormWindowState.Normal;
                LoadLastPositionOf(frm);

                frm.Show(this.ParentForm);
                frm.SwitchTab(editItemProperty);
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure);
            }
        }

        /// <summary>
        /// Restores the editor position stored under the per-machine, per-user left and top keys of
        /// this class's section. Each coordinate is applied on its own, and a missing key leaves
        /// that coordinate unchanged. Values are read as 64-bit integers and cast to int. Any
        /// failure is logged and the form keeps its current position.
        /// </summary>
        private void LoadLastPositionOf(MasterEditForm frm)
        {
            try
            {
                if (infrastructure.SQLConfig.ValueExists(string.Format(CONFIG_SECTION_NAME, this.GetType().Name), string.Format(PRODUCTSCODEBOOKEDIT_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName)))
                {
                    long left = infrastructure.SQLConfig.ReadInt64(string.Format(CONFIG_SECTION_NAME, this.GetType().Name), string.Format(PRODUCTSCODEBOOKEDIT_LEFT_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                    frm.Left = (int)left;
                }

                if (infrastructure.SQLConfig.ValueExists(string.Format(CONFIG_SECTION_NAME, this.GetType().Name), string.Format(PRODUCTSCODEBOOKEDIT_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName)))
                {
                    long top = infrastructure.SQLConfig.ReadInt64(string.Format(CONFIG_SECTION_NAME, this.GetType().Name), string.Format(PRODUCTSCODEBOOKEDIT_TOP_COMPUTER_USER_KEY, Environment.MachineName, Environment.UserName));
                    frm.Top = (int)top;
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure);
            }
        }

        /// <summary>
        /// The three Support* hooks default to true. UpdateToolbar uses them, so an override that
        /// returns false keeps the matching button disabled.
        /// </summary>
        public virtual bool SupportAdd()
        {
            return true;
        }
        public virtual bool SupportEdit()
        {
            return true;
        }
        public virtual bool SupportDelete()
        {
            return true;
        }

        /// <summary>
        /// Application code for remove item call in this method
        /// </summary>
        /// <param name="obj"></param>
        public virtual void DeletingItem(BaseBusinessObject obj)
        {

        }

        /// <summary>
        /// Process OK and Actions exceptions
        /// </summary>
        /// <param name="e">Exception</param>
        protected virtual bool CatchDeleteException(BaseBusinessObject bo, Exception e)
        {
            // A true result tells DeleteItem to keep saving the remaining objects, and false stops
            // it. A built-in object only shows its message and continues. A missing right disables
            // Delete, shows its message and stops. Any other exception is thrown again and ends
            // DeleteItem.
            if (e is EDeleteBuiltInObject)
            {
                ShowMessageEDeleteBuiltIn();
                return true;
            }
            else if (e is EAccountHasNotRight)
            {
                btnDelete.Enabled = false;
                ShowMessageEAccountHasNotRight();
                return false;
            }
            else
                throw e;
        }

        /// <summary>
        /// Delete selected item
        /// </summary>
        public virtual void DeleteItem(string message)
        {
            // Nothing is changed unless the user answers Yes. The dialog title is string 70 and
            // the body is the caller's message.
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(70),
                message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) != DialogResult.Yes)
                return;

            Cursor.Current = Cursors.WaitCursor;
            WaitFormHelper waiter = new WaitFormHelper(infrastructure, false);
            try
            {
                waiter.SetInfoLabel(infrastructure.LanguageManager.GetString(526));
                waiter.SetProgressBarMaxValue(dgGrid.SelectedRows.Count);
                waiter.Show();

                BaseBusinessObject productForDelete;
                // Each selected object that passes CanDeleteItem gets the DeletingItem hook, is
                // marked as deleted without saving, and has any open editor for its key
                // force-closed. The progress bar counts every selected row, including skipped
                // ones.
                for (int i = 0; i < dgGrid.SelectedRows.Count; i++)
                {
                    productForDelete = (BaseBusinessObject)dataCollection[dgGrid.SelectedRows[i].Index];
                    if (CanDeleteItem(productForDelete))
                    {
                        DeletingItem(productForDelete);
                        productForDelete.SignedAsDeleted(false);
                        MasterEditForm frm = GetOpenedMasterForm(productForDelete.PrimaryKey);
                        if (frm != null)
                            frm.ForceClose();
                    }
                    waiter.SetProgressBarValue(i + 1);
                }

                // Saves every object in the collection, not only the marked ones. This is where
                // deletions reach storage and where delete exceptions appear.
                for (int i = 0; i < dataCollection.Count; i++)
                {
                    try
                    {
                        (dataCollection[i] as BaseBusinessObject).Save(false);
                    }
                    catch (Exception e)
                    {
                        if(!CatchDeleteException(dataCollection[i] as BaseBusinessObject, e))
                        {
                            break;
                        }
                    }

                }

                waiter.SetInfoLabel(infrastructure.LanguageManager.GetString(527));
                // Reloads the data and refreshes the grid, so rows of deleted objects disappear
                // before selection handling runs again.
                DoPrepareData();
                dgGrid.Refresh();
                DoGridSelectionChanged();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                waiter.Dispose();
            }

            // OnItemDeleted is raised only when no exception has escaped, because it sits after
            // the finally block.
            OnItemDeleted();
        }

        public virtual bool CanDeleteItem(BaseBusinessObject obj)
        {
            return true;
        }

        /// <summary>
        /// Runs the delete with the standard question (string 71) and then restores a selection
        /// near where it was. Example: with 10 rows and row 9 deleted, 9 rows remain, so row 8, the
        /// last one, is selected. If row 3 is deleted out of 10, the new row 3 is selected.
        /// Afterwards, dependent modules receive LazyRefresh. Any exception is logged and not
        /// rethrown.
        /// </summary>
        public virtual void DeleteItem()
        {
            try
            {
                int currentIndex = 0;
                if (dgGrid != null && dgGrid.SelectedRows != null && dgGrid.SelectedRows.Count > 0)
                {
                    currentIndex = dgGrid.SelectedRows[0].Index;
                }

                DeleteItem(infrastructure.LanguageManager.GetString(71));
                // If the grid still has a selection at the old index, it is left alone. Otherwise,
                // that row is deselected and the row at the old index, or the last row, is
                // selected and scrolled into view.
                if (dgGrid != null && dgGrid.SelectedRows != null && dgGrid.SelectedRows.Count > 0)
                {
                    if (currentIndex != dgGrid.SelectedRows[0].Index)
                    {
                        dgGrid.SelectedRows[0].Selected = false;
                        if (dgGrid.Rows.Count > currentIndex)
                        {
                            dgGrid.Rows[currentIndex].Selected = true;
                            dgGrid.FirstDisplayedScrollingRowIndex = currentIndex;
                        }
                        else if (dgGrid.Rows.Count > 0)
                        {
                            dgGrid.Rows[dgGrid.Rows.Count - 1].Selected = true;
                            dgGrid.FirstDisplayedScrollingRowIndex = dgGrid.Rows.Count - 1;
                        }
                    }
                }
                else
                { 
                    if (dgGrid.Rows.Count > currentIndex)
                    {
                        dgGrid.Rows[currentIndex].Selected = true;
                        dgGrid.FirstDisplayedScrollingRowIndex = currentIndex;
                    }
                    else if (dgGrid.Rows.Count > 0)
                    {
                        dgGrid.Rows[dgGrid.Rows.Count - 1].Selected = true;
                        dgGrid.FirstDisplayedScrollingRowIndex = dgGrid.Rows.Count - 1;
                    }
                }

                if (DependentModules != null)
                {
                    foreach (Guid guid in DependentModules)
                        Infrastructure.ModuleManager.InvokeModuleMethod(guid, false, "LazyRefresh");
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, infrastructure);
            }
        }


        #endregion

        #region Data grid

        /// <summary>
        /// Builds the key under which grid settings are stored. A BaseClassTypeAttribute placed
        /// directly on the concrete class (inherited attributes are not looked up) makes that class
        /// use the grid name of the type the attribute names. Without the attribute, its own class
        /// name is used. Either way, the name is prefixed with CODEBOOK_GRID_.
        /// </summary>
        protected virtual string GetDataGridName()
        {
            object[] attributes = this.GetType().GetCustomAttributes(typeof(BaseClassTypeAttribute), false);
            Type baseClassType = null;
            if (attributes.Length > 0)
                baseClassType = ((BaseClassTypeAttribute)attributes[0]).BaseClassType;

            if (baseClassType == null)
                return "CODEBOOK_GRID_" + this.GetType().Name;
            else
                return "CODEBOOK_GRID_" + baseClassType.Name;
        }

        #endregion
    }
}
