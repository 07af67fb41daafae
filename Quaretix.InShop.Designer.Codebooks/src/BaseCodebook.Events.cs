/*
 * Event handlers of the codebook control tie the filter toolbar, the data grid, the print and
 * template menus and the sync toolbar to the control's dataCollection and helpers. Each print
 * handler asks PrinterSettingsHelper which rows to print, copies those items into a typed
 * collection and passes it to PrintingHelper. Custom template paths are stored in SQL config as a
 * semicolon-separated list, kept per codebook type and per machine and user. The grid mouse
 * handlers share state: dragBoxFromMouseDown and selectedRowCollection are set on mouse down and
 * used to start a drag, and ContextMenuStrip.Tag holds the cell that GridMenuOpen uses to build
 * its menu. Handlers with try blocks log exceptions through ProtocolSender; the three
 * template-menu handlers rethrow them and the others swallow them.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Printing;

namespace Quaretix.InShop.Designer.Codebooks
{
    #region BaseCodebook

    /// <summary>
    /// Zakladni UserControl ze ktereho se odvozuji ostatni ciselniky
    /// Obsahuje v sobe filtrovaci toolbar a AVDataGrid dle ktereho se ridi veskera akce
    /// </summary>
    public partial class BaseCodebook : UserControl
    {
        #region Events

        /// <summary>
        /// Lets the user pick a template file, adds it to the print menu and appends its path to
        /// the stored template list, where it can be read back later.
        /// </summary>
        void AddOwnPrintButtonTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofDialog = new OpenFileDialog();
                // The dialog starts in the templates folder for the currently selected language,
                // under the Languages path.
                ofDialog.InitialDirectory = Path.Combine(Path.Combine(infrastructure.DesignerPaths.Languages, "templates"), infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                if (ofDialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddItemToPrintMenu(ofDialog.FileName);
                    // The section name is CONFIG_SECTION_NAME formatted with the runtime type
                    // name, so each derived codebook keeps its own list. The key is
                    // CONFIG_PRINT_TEMPLATE_COMPUTER_USER formatted with the machine and user
                    // names, so each workstation login has its own list.
                    string templates = infrastructure.SQLConfig.ReadString(string.Format(CONFIG_SECTION_NAME, this.GetType().Name),
                                            string.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName));

                    // Paths are joined with ';'. For example, a stored "a.xml" plus a chosen
                    // "b.xml" gives "a.xml;b.xml". Nothing checks for a path already in the list,
                    // so picking the same file twice stores it twice.
                    if (string.IsNullOrEmpty(templates))
                    {
                        templates = ofDialog.FileName;
                    }
                    else
                    {
                        templates = templates + ";" + ofDialog.FileName;
                    }
                    infrastructure.SQLConfig.WriteValue(string.Format(CONFIG_SECTION_NAME, this.GetType().Name),
                                                        string.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName), templates);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so it also reaches whoever raised the
                // event.
                ProtocolSender.Instance.LogException(ex, Infrastructure);
                throw;
            }
        }

        /// <summary>
        /// Prints with a custom template picked from the print menu. The item's
        /// AccessibleDescription holds the template path, which is used as the template name.
        /// </summary>
        void printWithTemplateFromMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;

                PrinterTemplate template = new PrinterTemplate();
                template.Name = item.AccessibleDescription;
                Hashtable parameters = new Hashtable();
                // Show receives this codebook's own settings control and fills parameters. Its
                // result chooses which rows are printed, and Nothing ends the handler without
                // printing.
                EPrintCollectionType collectionType = PrinterSettingsHelper.Show(infrastructure, template, parameters, ((IPrint)this).GetPrintSettingsControl(template));
                if (collectionType == EPrintCollectionType.Nothing) return;

                // The empty collection has the type named by IPrint.PrintCollectionType and
                // collects the items to print.
                BasicCollection collection = infrastructure.BusinessCore.GetEmptyCollection(((IPrint)this).PrintCollectionType);
                // AllRows copies every item of dataCollection in order. Any other result except
                // Nothing copies only the selected grid rows.
                if (collectionType == EPrintCollectionType.AllRows)
                {
                    for (int i = 0; i < dataCollection.Count; i++) collection.Add((BaseBusinessObject)dataCollection[i]);
                }
                else
                {
                    // Selected rows are mapped to items by row Index, which relies on grid rows
                    // being in the same order as dataCollection. Walking Rows rather than
                    // SelectedRows keeps the printed order the same as the grid order. For
                    // example, if rows 5 and 2 are selected, item 2 prints before item 5.
                    for (int i = 0; i < dgGrid.Rows.Count; i++)
                    {
                        if (dgGrid.Rows[i].Selected) collection.Add((BaseBusinessObject)dataCollection[dgGrid.Rows[i].Index]);
                    }
                }

                // Header and footer are read from the template object after Show has been given
                // it.
                PrintingHelper printingHelper = new PrintingHelper(infrastructure);
                printingHelper.Print(collection, template.Name, template.TemplateHeader, template.TemplateFooter, parameters);

                return;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
                throw;
            }
        }

        /// <summary>
        /// Removes a custom template in three steps. It drops the clicked entry from the remove
        /// submenu, then removes the print-menu entry with the same AccessibleName, then deletes
        /// that entry's path from the stored list.
        /// </summary>
        void removeTemplateFromMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                // A new empty item serves as the "not found" value. Its AccessibleName and
                // AccessibleDescription stay null, so both later steps are skipped when no
                // print-menu entry matches.
                ToolStripMenuItem itemActual = new ToolStripMenuItem();
                removeTemplateButton.DropDownItems.Remove(item);

                // Only ToolStripMenuItem entries are compared, so separators and other item kinds
                // are passed over. The first entry with a matching name is used.
                foreach (ToolStripItem printItem in printButton.DropDownItems)
                {
                    if (printItem is ToolStripMenuItem)
                    {
                        if (printItem.AccessibleName == item.AccessibleName)
                        {
                            itemActual = printItem as ToolStripMenuItem;
                            break;
                        }
                    }
                }

                if (itemActual.AccessibleName != null)
                {
                    printButton.DropDownItems.Remove(itemActual);
                }

                // The list uses the same section and key as in AddOwnPrintButtonTemplate_Click.
                // The path to drop comes from the matching print item's AccessibleDescription, not
                // from the clicked item.
                if (!string.IsNullOrEmpty(itemActual.AccessibleDescription))
                {
                    string templates = infrastructure.SQLConfig.ReadString(string.Format(CONFIG_SECTION_NAME, this.GetType().Name),
                        string.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName));

                    // Rebuilds the list without any entry equal to the path, keeping the remaining
                    // order. For example, "a.xml;b.xml;c.xml" minus "b.xml" gives "a.xml;c.xml",
                    // and if "b.xml" was stored twice, both copies are removed.
                    string[] tempTemplates = templates.Split(';');
                    templates = string.Empty;
                    foreach (string tmp in tempTemplates)
                    {
                        if (tmp != itemActual.AccessibleDescription)
                        {
                            if (string.IsNullOrEmpty(templates))
                                templates = tmp;
                            else
                                templates = templates + ";" + tmp;
                        }
                    }
                    infrastructure.SQLConfig.WriteValue(string.Format(CONFIG_SECTION_NAME, this.GetType().Name),
                                                        string.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName), templates);
                }

                return;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
                throw;
            }
        }

        /// <summary>
        /// Prints with a built-in template carried in the clicked menu item's Tag. The flow matches
        /// printWithTemplateFromMenu_Click, but exceptions are only logged, not rethrown.
        /// </summary>
        void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender must be a ToolStripMenuItem whose Tag holds a PrinterTemplate.
                // Otherwise the cast throws and the exception is only logged.
                PrinterTemplate template = (PrinterTemplate)((ToolStripMenuItem)sender).Tag;

                Hashtable parameters = new Hashtable();
                EPrintCollectionType collectionType = PrinterSettingsHelper.Show(infrastructure, template, parameters, ((IPrint)this).GetPrintSettingsControl(template));
                if (collectionType == EPrintCollectionType.Nothing) return;

                BasicCollection collection = infrastructure.BusinessCore.GetEmptyCollection(((IPrint)this).PrintCollectionType);
                if (collectionType == EPrintCollectionType.AllRows)
                {
                    for (int i = 0; i < dataCollection.Count; i++) collection.Add((BaseBusinessObject)dataCollection[i]);
                }
                else
                {
                    // Uses the same row-index-to-item mapping and grid order as
                    // printWithTemplateFromMenu_Click.
                    for (int i = 0; i < dgGrid.Rows.Count; i++)
                    {
                        if (dgGrid.Rows[i].Selected) collection.Add((BaseBusinessObject)dataCollection[dgGrid.Rows[i].Index]);
                    }
                }

                PrintingHelper printingHelper = new PrintingHelper(infrastructure);
                printingHelper.Print(collection, template.Name, template.TemplateHeader, template.TemplateFooter, parameters);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// One-off print with a template file picked in a dialog. Unlike
        /// AddOwnPrintButtonTemplate_Click, the path is neither added to the menu nor stored in
        /// config, and cancelling the dialog prints nothing.
        /// </summary>
        void printButtonByOwnTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofDialog = new OpenFileDialog();
                ofDialog.InitialDirectory = Path.Combine(Path.Combine(infrastructure.DesignerPaths.Languages, "templates"), infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                if (ofDialog.ShowDialog(this) == DialogResult.OK)
                {
                    PrinterTemplate template = new PrinterTemplate();
                    template.Name = ofDialog.FileName;
                    Hashtable parameters = new Hashtable();
                    EPrintCollectionType collectionType = PrinterSettingsHelper.Show(infrastructure, template, parameters, ((IPrint)this).GetPrintSettingsControl(template));
                    if (collectionType == EPrintCollectionType.Nothing) return;

                    BasicCollection collection = infrastructure.BusinessCore.GetEmptyCollection(((IPrint)this).PrintCollectionType);
                    if (collectionType == EPrintCollectionType.AllRows)
                    {
                        for (int i = 0; i < dataCollection.Count; i++) collection.Add((BaseBusinessObject)dataCollection[i]);
                    }
                    else
                    {
                        for (int i = 0; i < dgGrid.Rows.Count; i++)
                        {
                            if (dgGrid.Rows[i].Selected) collection.Add((BaseBusinessObject)dataCollection[dgGrid.Rows[i].Index]);
                        }
                    }

                    PrintingHelper printingHelper = new PrintingHelper(infrastructure);
                    printingHelper.Print(collection, template.Name, template.TemplateHeader, template.TemplateFooter, parameters);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// The grid reloads only while the toolbar's activate-filter button state is on; otherwise
        /// filter edits leave the grid as it is. Data is prepared before DoGridSelectionChanged
        /// runs, so that step works on the reloaded rows.
        /// </summary>
        private void ftcFilter_OnFilterChanged(object sender, EventArgs e)
        {
            try
            {
                if (ftcFilter.ActivateFilterButtonState)
                {
                    DoPrepareData();
                    DoGridSelectionChanged();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Fast-filter changes reload the grid at once, without the button-state check used in
        /// ftcFilter_OnFilterChanged.
        /// </summary>
        private void ftcFilter_OnFastFilterChanged(object sender, EventArgs e)
        {
            try
            {
                DoPrepareData();
                DoGridSelectionChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Passes ImportFileName to the ImportCSVData method of the module with this GUID. The grid
        /// is then reloaded through the toolbar's refresh handler.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ImportCSVData", new object[] { ImportFileName });
                ftcFilter_OnGridRefreshClicked(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Follows the same steps as the CSV import but calls ImportXmlData.
        /// </summary>
        private void importovatDataVeFormátuXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ImportXmlData", new object[] { ImportFileName });
                ftcFilter_OnGridRefreshClicked(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void ftcFilter_Load(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Mass replace needs a non-empty collection and at least two selected rows. Otherwise a
        /// localized information dialog is shown and nothing is replaced.
        /// </summary>
        private void ftcFilter_OnGridMassReplaceClicked(object sender, EventArgs e)
        {
            try
            {
                if (DataCollection.Count > 0 && DataGrid.SelectedRows.Count > 1)
                    SimpleMassReplace(GetFirstRowInSelected(), 0, true);
                else
                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle),
                                            infrastructure.LanguageManager.GetString(3877), MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Starts drag tracking with a box of DragSize centred on the press point. For example, a
        /// 4×4 drag size pressed at (100, 50) gives a box from (98, 48) to (102, 52), and
        /// dgGrid_MouseMove starts a drag only once the pointer leaves that box.
        /// </summary>
        private void dgGrid_MouseDown(object sender, MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;

            dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);

            // Stores the selection as it is at press time, so dgGrid_MouseMove can mark those rows
            // selected again before a drag.
            selectedRowCollection = DataGrid.SelectedRows;

            // A right-click hit test that finds no column clears the menu Tag, so GridMenuOpen
            // hides the fill-column items.
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hti = dgGrid.HitTest(e.X, e.Y);
                if ((hti.ColumnIndex < 0) && (hti.ColumnIndex < 0))
                    this.ContextMenuStrip.Tag = null;
            }
        }

        private void dgGrid_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Focuses the grid and sets runSearch, which ftcFilter_OnSearchStop clears again. Only
        /// SearchEventArgs carry search text; other argument types end the handler here.
        /// </summary>
        private void ftcFilter_OnSearchClick(object sender, EventArgs e)
        {
            try
            {
                DataGrid.Focus();
                runSearch = true;

                if (e is FilterToolbarControl.SearchEventArgs)
                {
                    int column;
                    string searchText = (e as FilterToolbarControl.SearchEventArgs).SearchText;
                    // SearchInDataGrid returns either a row index, with the matching column in
                    // column, or a negative code. The code -2 shows the "search cancelled" status
                    // text, and -1 shows a dialog that names the search text.
                    int searchResult = SearchInDataGrid(searchText, out column);

                    if (searchResult > -1)
                    {
                        // Setting CurrentCell to the first visible column moves the current row to
                        // the match, and then the matching cell itself is selected.
                        DataGrid.CurrentCell = DataGrid[GetFirstVisibleColumn(), searchResult];
                        DataGrid[column, searchResult].Selected = true;
                        infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo",
                                                                new object[] { infrastructure.LanguageManager.GetString("Normal", "BaseCodebook.SearchSucceeded") });
                    }
                    else
                    {
                        if(searchResult == -2)
                            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo",
                                                                new object[] { infrastructure.LanguageManager.GetString("Normal", "BaseCodebook.SearchCancelled") });
                        if (searchResult == -1)
                            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2253),
                                string.Format(infrastructure.LanguageManager.GetString(2255), searchText),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void ftcFilter_OnSearchStop(object sender, EventArgs e)
        {
            try
            {
                runSearch = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void BaseCodebook_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Picks the state image for a row: 2 when the item's ISObject.ServerUpdating equals
        /// DBEngine.DATETIME_NULL_VALUE, otherwise 1 when ChangedAndNotSend is set, otherwise 0.
        /// Row IDs outside the collection, and items that are not ISObjectBase, keep whatever state
        /// the event already carried.
        /// </summary>
        private void dgGrid_OnPaintCellStateBitmap(object sender, PaintCellStateBitmapEventArgs e)
        {
            try
            {
                if (dataCollection != null && dataCollection.Count > 0 && e != null && e.RowID > -1 && e.RowID < dataCollection.Count && dataCollection[e.RowID] is ISObjectBase)
                {
                    ISObjectBase data = dataCollection[e.RowID] as ISObjectBase;
                    if (data.ISObject.ServerUpdating == DBEngine.DATETIME_NULL_VALUE) e.State = 2;
                    else
                    {
                        if (data.ChangedAndNotSend) e.State = 1;
                        else e.State = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Runs the Exchange module's RunExchangeFromAgend for this codebook's sync type with the
        /// arguments false and 0. The null-session check only logs an event naming the parent
        /// control; the exchange is still invoked.
        /// </summary>
        private void tsSync_Click(object sender, EventArgs e)
        {
            try
            {
                if (Infrastructure.BusinessCore.UserSession == null)
                {
                    ProtocolSender.Instance.LogEvent("Infrastructure.BusinessCore.UserSession bylo null. Parent je: " + Parent.ToString());
                }
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { syncStructure.SyncType, false, 0 });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure, "Parent: " + Parent.ToString());
            }
        }

        /// <summary>
        /// Same call as tsSync_Click, but with false and 1. tsSendAll_Click passes true and 1,
        /// tsDownloadChanges_Click false and 2, and tsDownloadAll_Click true and 2. The flag is
        /// true only in the two "All" handlers, and the number is shared within each send pair and
        /// each download pair.
        /// </summary>
        private void tsSendChanges_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { syncStructure.SyncType, false, 1 });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void tsSendAll_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { syncStructure.SyncType, true, 1 });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void tsDownloadChanges_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { syncStructure.SyncType, false, 2 });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void tsDownloadAll_Click(object sender, EventArgs e)
        {
            try
            {
                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", new object[] { syncStructure.SyncType, true, 2 });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// On a right-click with fewer than two rows selected, the selection moves to the clicked
        /// row. With two or more rows selected, the selection is kept as it is. A click on the
        /// header row (RowIndex -1) only clears a single existing selection.
        /// </summary>
        private void dgGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (dgGrid.SelectedRows.Count < 2)
                    {
                        if (dgGrid.SelectedRows.Count == 1) dgGrid.SelectedRows[0].Selected = false;
                        if (e.RowIndex > -1) dgGrid.Rows[e.RowIndex].Selected = true;
                    }

                    // Stores the clicked cell in ContextMenuStrip.Tag for GridMenuOpen. Clicks on
                    // headers store null instead.
                    if (e.ColumnIndex > -1 && e.RowIndex > -1)
                        ContextMenuStrip.Tag = dgGrid[e.ColumnIndex, e.RowIndex];
                    else
                        ContextMenuStrip.Tag = null;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Metoda sloužící k úpravě kontextovéo menu dle jednotlivých ciselniků
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void GridMenuOpen(object sender, CancelEventArgs e)
        {
            try
            {
                // The add, delete and edit items are re-enabled from the Support methods each time
                // the menu opens, and any of these items that is null is skipped.
                if (tsmiAdd != null) tsmiAdd.Enabled = SupportAdd();
                if (tsmiDelete != null) tsmiDelete.Enabled = SupportDelete();
                if (tsmiEdit != null) tsmiEdit.Enabled = SupportEdit();

                // The fill-column items are shown only when three things hold: a cell is stored in
                // the Tag, its column is not MassReplaceDisabled in GridDefinition, and more than
                // one row is selected. GridDefinition.Columns is indexed with the grid's column
                // index, so both column lists must line up.
                if (ContextMenuStrip.Tag != null)
                {
                    DataGridViewCell cell = ContextMenuStrip.Tag as DataGridViewCell;
                    if (!(DataGrid.GridDefinition.Columns[cell.ColumnIndex]).MassReplaceDisabled && DataGrid.SelectedRows.Count > 1)
                    {
                        tsmiFillColumn.Visible = true;
                        tsmiFillColumnWithRewrite.Visible = true;
                        // Each item's Tag holds a format string, where {0} receives the column
                        // header and {1} the cell's trimmed formatted value. For example, a Tag
                        // "Fill {0}: {1}" with header "Price" and value " 12 " gives "Fill Price:
                        // 12".
                        tsmiFillColumn.Text = string.Format(tsmiFillColumn.Tag.ToString(),
                                                            dgGrid.Columns[cell.ColumnIndex].HeaderText,
                                                            cell.FormattedValue.ToString().Trim());
                        tsmiFillColumnWithRewrite.Text = string.Format(tsmiFillColumnWithRewrite.Tag.ToString(),
                                                            dgGrid.Columns[cell.ColumnIndex].HeaderText,
                                                            cell.FormattedValue.ToString().Trim());
                    }
                    else
                    {
                        tsmiFillColumn.Visible = false;
                        tsmiFillColumnWithRewrite.Visible = false;
                    }
                }
                else
                {
                    tsmiFillColumn.Visible = false;
                    tsmiFillColumnWithRewrite.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Forwards the menu's Opening event to the virtual GridMenuOpen, so derived codebooks can
        /// override how the menu is set up.
        /// </summary>
        private void gridMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                GridMenuOpen(sender, e);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// A column header cell (RowIndex -1) gets its header text, a suffix when isColumnFiltered
        /// is true, and a second line with a usage hint. getText receives a key and a default text
        /// for these parts. Data cells get their formatted value, and row header cells (ColumnIndex
        /// -1) get nothing here.
        /// </summary>
        private void dgGrid_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0 && e.RowIndex == -1)
                {
                    e.ToolTipText = dgGrid.Columns[e.ColumnIndex].HeaderText;
                    if (isColumnFiltered(e.ColumnIndex)) e.ToolTipText = e.ToolTipText + " " + getText("DataGrid.ColumnHeader.FilteredSuffix", "(filtrováno)");
                    e.ToolTipText = e.ToolTipText + "\n" + getText("DataGrid.ColumnHeader.ToolTip", "Stiskem seřadit, přetažením změnit pořadí sloupců");
                }

                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                    if (dgGrid[e.ColumnIndex, e.RowIndex].FormattedValue != null)
                        e.ToolTipText = dgGrid[e.ColumnIndex, e.RowIndex].FormattedValue.ToString();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Pomocna metoda pro ToolTip textu v datagridu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void CellToolTipTextNeededForToolTip(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            try
            {
                // Instead of setting the event's ToolTipText, this puts the cell's trimmed
                // formatted value on toolTip for the whole grid. Outside data cells, or when the
                // cell value is null, it sets empty text.
                if (ToolTip != null)
                {
                    if (e.ColumnIndex > -1 && e.RowIndex > -1 && dgGrid[e.ColumnIndex, e.RowIndex].Value != null)
                        toolTip.SetToolTip(dgGrid, dgGrid[e.ColumnIndex, e.RowIndex].FormattedValue.ToString().Trim());
                    else
                        toolTip.SetToolTip(dgGrid, string.Empty);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Pomocna metoda pro ToolTip textu v datagridu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void CellToolTipTextNeeded(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Same logic as CellToolTipTextNeededForToolTip, but driven by mouse events from
                // dgGrid_CellMouseMove.
                if (ToolTip != null)
                {
                    if (e.ColumnIndex > -1 && e.RowIndex > -1 && dgGrid[e.ColumnIndex, e.RowIndex].Value != null)
                        toolTip.SetToolTip(dgGrid, dgGrid[e.ColumnIndex, e.RowIndex].FormattedValue.ToString().Trim());
                    else
                        toolTip.SetToolTip(dgGrid, string.Empty);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// memColumn and memRow hold the last cell handled. The tooltip and Tag are therefore
        /// updated only when the pointer reaches a different cell, not on every move inside one,
        /// and outside data cells the Tag is cleared.
        /// </summary>
        private void dgGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.ColumnIndex > -1 && e.RowIndex > -1)
                {
                    if (memColumn != e.ColumnIndex || memRow != e.RowIndex)
                    {
                        CellToolTipTextNeeded(sender, e);
                        ContextMenuStrip.Tag = dgGrid[e.ColumnIndex, e.RowIndex];
                        memColumn = e.ColumnIndex;
                        memRow = e.RowIndex;
                    }
                }
                else
                    ContextMenuStrip.Tag = null;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        #region Popup Menu

        private void gridMenu_Opened(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
        #endregion

        /// <summary>
        /// Gives the grid keyboard focus as soon as the pointer enters it, without a click.
        /// </summary>
        private void dgGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (sender is AVDataGrid)
                {
                    AVDataGrid grid = sender as AVDataGrid;
                    grid.Focus();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Acts only while the left button is held and the pointer has left the box set in
        /// dgGrid_MouseDown. An empty box skips the drag.
        /// </summary>
        private void dgGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    if (DragAndDropEnabled)
                    {
                        DataGridView.HitTestInfo hitTest = dgGrid.HitTest(e.X, e.Y);

                        // Marks the rows stored at mouse down as selected again, skipping any
                        // index no longer inside the grid's rows.
                        foreach (DataGridViewRow row in selectedRowCollection)
                        {
                            if (row.Index >= 0 && row.Index < dgGrid.Rows.Count)
                                dgGrid.Rows[row.Index].Selected = true;
                        }

                        if (hitTest.RowIndex > -1)
                        {
                            BaseCodebook.DragData data = new BaseCodebook.DragData();
                            // If the row under the pointer is not selected, only that row's item
                            // is dragged. Otherwise every selected row's item is dragged, in
                            // SelectedRows order, using the same row-index mapping as printing.
                            if (!dgGrid.SelectedRows.Contains(dgGrid.Rows[hitTest.RowIndex]))
                            {
                                data.Data = new BaseBusinessObject[1];
                                data.Data[0] = (BaseBusinessObject)DataCollection[hitTest.RowIndex];
                            }
                            else
                            {
                                data.Data = new BaseBusinessObject[dgGrid.SelectedRows.Count];
                                for (int i = 0; i < dgGrid.SelectedRows.Count; i++)
                                {
                                    data.Data[i] = (BaseBusinessObject)DataCollection[DataGrid.SelectedRows[i].Index];
                                }
                            }
                            data.DragName = DragName;
                            // DoDragDrop returns only when the drag operation ends. The grid is
                            // then reloaded through the toolbar's refresh handler.
                            DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Move | DragDropEffects.Scroll);
                            ftcFilter_OnGridRefreshClicked(sender, new EventArgs());
                        }
                    }
                }
            }
        }

        private void dgGrid_MouseLeave(object sender, EventArgs e)
        {
        }

        private void dgGrid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Clearing the stored cell on leaving makes a menu opened outside cells hide the
            // fill-column items.
            ContextMenuStrip.Tag = null;
        }

        private void dgGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void btnDetailOff_Click(object sender, EventArgs e)
        {
            // Hides the detail area and saves the settings.
            ShowDetailClientArea = false;
            SaveSettings();
        }

        private void btnDetailOn_Click(object sender, EventArgs e)
        {
            // The detail area is shown only when _canShowDetailClientArea is set. Otherwise the
            // click changes nothing and nothing is saved.
            if (_canShowDetailClientArea)
            {
                ShowDetailClientArea = true;
                SaveSettings();
            }
        }
        #endregion
    }
    #endregion
}
