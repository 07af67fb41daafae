/*
 * Handles the user actions of a grid-based codebook control: copying one cell's value down the
 * selected rows, text search through the grid, toolbar and filter-toolbar events, keyboard
 * shortcuts, and supplying cell text when the grid asks for it. A column fill runs from the button
 * handlers through SimpleMassReplace's dialog into MassFieldReplace, which writes through
 * reflection and then saves the whole collection once. Searching and the grid's key handler share
 * the _searching and runSearch flags: the search loops pump messages so an Escape press can clear
 * runSearch and stop the scan. Selection changes and double clicks are deferred through timers,
 * and cell text can be served from gridCache instead of being read from the business object each
 * time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.Codebooks
{
  /// <summary>
  /// Provides a Codebook usercontrol object which is the template for all Designer codebooks. <br/>
  /// This class suports basic codebook functions:<br/>
  /// <br/><b> AddItem </b> opens master edit form for editing the new item
  /// <br/><b> EditItem </b> opens master edit form for editing selected item in the grid
  /// <br/><b> DeleteItem </b> to remove the selected item
  /// <br/><b> FilterToolbar </b> support filters
  /// <br/><b> QuickSearch </b> searching for a text in the grid
  /// </summary>
  public partial class BaseCodebook : UserControl
  {
    /// <summary> Opens a dialog for mass editing of the current grid row. </summary>
    /// <param name="RowID">The number of a grid row</param> 
    /// <param name="ColumnID">The number of a grid column</param> 
    /// <param name="Rewrite">Specifies whether to rewrite original values.</param> 
    protected virtual void MassFieldReplace(int RowID, int ColumnID, bool Rewrite)
    {
      // Any exception raised below, including one from the final save, is caught here and reported
      // only with a generic failure dialog.
      try
      {
        // ColumnID is used both as the grid column index and as the index into the grid
        // definition's columns, so the two must stay in the same order.
        GridColumn gc = DataGrid.GridDefinition.Columns[ColumnID];
        // Columns flagged this way refuse the operation, and the dialog names the column by its
        // localized caption.
        if (gc.MassReplaceDisabled)
        {
          StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Error), string.Format(infrastructure.LanguageManager.GetString(StringId.MassReplaceDisabled), infrastructure.LanguageManager.GetString(gc.NameTextID)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return;
        }
        // The initial 0 is only a placeholder, because the value is always read again from the
        // source row before it is written anywhere.
        object o = 0;
        System.Reflection.PropertyInfo pi = null;

        // The property is resolved from the column's property path on the source row's object; if
        // it cannot be found, the method ends with no dialog and no save.
        pi = (DataCollection[RowID] as BaseBusinessObject).GetPropertyInfoEx(gc.PropertyFullName);
        if (pi != null)
        {
          // The source row's value is read once, and that same object is then passed to every
          // target row.
          o = pi.GetValue(DataCollection[RowID], null);

          // copying
          Cursor.Current = Cursors.WaitCursor;
          // The wait form's progress bar is sized to the number of selected rows, so each loop
          // pass advances it by one step.
          WaitFormHelper wfh = new WaitFormHelper(infrastructure, false);
          int cnt = 0;
          try
          {
            wfh.SetInfoLabel(infrastructure.LanguageManager.GetString(StringId.StartingCopyingOfValues));
            wfh.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);

            wfh.Show();
            // The loop walks the selection in SelectedRows order and skips the source row, which
            // is therefore never counted or rewritten.
            for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
            {
              if (RowID != DataGrid.SelectedRows[i].Index)
              {
                bool write = true;
                // Without Rewrite, only targets whose current value is null are filled; with four
                // selected rows including the source and two null targets, cnt ends at 2.
                if (!Rewrite)
                  write = pi.GetValue(DataCollection[DataGrid.SelectedRows[i].Index], null) == null;
                if (write)
                {
                  pi.SetValue(DataCollection[DataGrid.SelectedRows[i].Index], o, null);
                  cnt++;
                }
              }
              // The progress value is zero-based, so on the last pass it reaches Count - 1.
              wfh.SetProgressBarValue(i);
            }
          }
          finally
          {
            wfh.Hide();
            wfh.Dispose();
            wfh.Dispose();
            Cursor.Current = Cursors.Default;
          }
          // All changed rows are saved in one SaveCollection call after the loop, and the grid is
          // refreshed so it shows the new values.
          DataCollection.BasicCollection.SaveCollection(true);
          RefreshGrid();
          // The remaining figure is the selection size minus the copied rows minus the source row;
          // for example, 5 selected rows and 3 copied give 5 - 3 - 1 = 1.
          StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(StringId.InformationText), string.Format(Infrastructure.LanguageManager.GetString(StringId.CopiedXRecordsYRecordsRemained), cnt, DataGrid.SelectedRows.Count - cnt - 1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      catch (Exception)
      {
        StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(StringId.InformationText), Infrastructure.LanguageManager.GetString(StringId.MassChangeFailed), MessageBoxButtons.OK);
      }
    }

    /// <summary> Opens a dialog for mass editing of the current grid row. </summary>
    /// <param name="RowID">The number of a grid row</param> 
    /// <param name="ColumnID">The number of a grid column</param> 
    /// <param name="Rewrite">Specifies whether to rewrite original values.</param> 
    private void SimpleMassReplace(int RowID, int ColumnID, bool Rewrite)
    {
      // The dialog receives the codebook, row, column and rewrite flag, and MassFieldReplace uses
      // the values read back from the form, so anything the dialog changes is what gets applied.
      SimpleMassReplace form = new SimpleMassReplace();
      form.ColIndex = ColumnID;
      form.Infrastructure = infrastructure;
      form.CodeBook = this;
      form.RowID = RowID;
      form.Rewrite = Rewrite;
      if (form.ShowDialog(this) == DialogResult.OK)
      {
        MassFieldReplace(form.RowID, form.ColIndex, form.Rewrite);
      }
    }

    /// <summary>Returns an index of the first grid row in selection.</summary>
    /// <returns></returns>
    private int GetFirstRowInSelected()
    {
      // Returns -1 when nothing is selected; otherwise it keeps the smallest Index, because
      // SelectedRows is not ordered by row index (selected 7, 3, 5 gives 3).
      int first = -1;
      for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
      {
        if (first == -1)
          first = DataGrid.SelectedRows[i].Index;
        else
          if (first > DataGrid.SelectedRows[i].Index)
            first = DataGrid.SelectedRows[i].Index;
      }
      return first;
    }

    /// <summary> Searches for a text in grid. </summary>
    /// <param name="Text">A searched for text</param>
    /// <param name="cellid">A reference to the current cell in the grid</param>
    /// <returns>An index of the row containing the text. If there is no result, it returns -1.</returns>
    private int SearchInDataGrid(string Text, out int cellid)
    {
      // Passing -1 as the cell index selects the mode that checks every visible cell of each row.
      return SearchInDataGrid(Text, -1, out cellid);
    }

    /// <summary>Search text in whole grid, steps from the current one.</summary>
    /// <param name="Text">A text to look for</param>
    /// <param name="searchCellIndex">Index of cell to search in.</param>
    /// <param name="cellid">Index of the cell where the result was found</param>
    /// <returns> An index of the row where the text was found.</returns>
    private int SearchInDataGrid(string Text, int searchCellIndex, out int cellid)
    {
      // cellid stays 0 whenever no match is found or the search is cancelled.
      cellid = 0;

      // The scan starts one row past the first entry in SelectedRows, so repeated searches move
      // forward; with no selection it starts at row 0.
      int currentRow = 0;
      if (DataGrid.SelectedRows.Count > 0)
      {
        currentRow = DataGrid.SelectedRows[0].Index + 1;
      }

      // The selection is cleared only after the start row has been read from it.
      DataGrid.ClearSelection();

      // While _searching is true, dgGrid_KeyDown treats Escape as a request to cancel, and it
      // cancels by clearing runSearch, which this loop checks.
      _searching = true;
      try
      {
        Cursor = Cursors.WaitCursor;
        for (int i = currentRow; i < DataGrid.RowCount; i++)
        {
          DataGridViewRow row = DataGrid.Rows[i];

          // Messages are pumped every 50 rows (rows 0, 50, 100, ...) so the grid stays responsive
          // and the Escape handler can run during a long scan.
          if ((i % 50) == 0)
          {
            Application.DoEvents();
          }

          // runSearch is checked for each row once it is cleared, and -2 tells the caller the
          // search was cancelled.
          if (runSearch)
          {
            if (searchCellIndex == -1)
            { // search every cell
              foreach (DataGridViewCell cell in row.Cells)
              {
                // Matching is a case-insensitive substring test in the current culture and skips
                // hidden cells; for example, "abc" matches "xABCy".
                if (cell.Visible && cell.Value != null && cell.Value.ToString().IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                  cellid = cell.ColumnIndex;
                  return i;
                }
              }
            }
            else
            { // search specified cell
              // In single-column mode the given column is tested whether or not the cell is
              // visible.
              DataGridViewCell cell = row.Cells[searchCellIndex];
              if (cell.Value != null && cell.Value.ToString().IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
              {
                cellid = cell.ColumnIndex;
                return i;
              }
            }
          }
          else
            return -2;
        }
      }
      finally
      {
        // The cursor and the flag are restored before the wrap-around question, so Escape pressed
        // while that dialog is open is not treated as a search cancel.
        Cursor = this.DefaultCursor;
        _searching = false;
      }

      // Reaching the last row without a match asks, with the search text in the message, whether
      // to start again from the top.
      DialogResult searchDialogResult = StandardHTMLDialog.Show(
        infrastructure.LanguageManager.GetString(StringId.SearchDialogCaption),
        string.Format(infrastructure.LanguageManager.GetString(StringId.SearchDialogMessage), Text),
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Question);
      if (searchDialogResult == DialogResult.Yes)
      {
        _searching = true;
        try
        {
          Cursor = Cursors.WaitCursor;
          // The second pass always starts at row 0, rescans rows the first pass already covered,
          // tests every cell including hidden ones, and ignores searchCellIndex.
          for (int i = 0; i < DataGrid.RowCount; i++)
          {
            DataGridViewRow row = DataGrid.Rows[i];
            if ((i % 50) == 0)
            {
              Application.DoEvents();
              // In this pass cancellation is checked only right after each message pump, that is
              // once every 50 rows.
              if (!runSearch)
                return -2;
            }
            foreach (DataGridViewCell cell in row.Cells)
            {
              if (cell.Value != null && cell.Value.ToString().IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
              {
                cellid = cell.ColumnIndex;
                return i;
              }
            }
          }
        }
        finally
        {
          _searching = false;
          Cursor = this.DefaultCursor;
        }
      }
      else
        return -2;
      // -1 is returned only when the restart pass also finds nothing; answering No returns -2, the
      // same value as a cancel.
      return -1;
    }

    private void FilterToolbarControl_OnFirstCharChanged(object sender, EventArgs e)
    {
      try
      {
        // Exceptions are logged instead of being passed back to the filter toolbar.
        OnFirstCharChanged();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void FilterToolbarControl_OnDateFilterChanged(object sender, EventArgs e)
    {
      try
      {
        // Data is reloaded first, then the selection-dependent state is updated for the new rows,
        // and only then is the filter state saved to settings.
        DoPrepareData();
        DoGridSelectionChanged();
        SaveSettings();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, infrastructure);
      }
    }

    public void MarkItemAsChanged(object Sender, EventArgs e)
    {
      try
      {
        // Each selected item is flagged for update and saved on its own rather than through a
        // collection save.
        foreach (DataGridViewRow row in DataGrid.SelectedRows)
        {
          // Rows whose item is not an ISObjectBase are skipped without any message.
          if (DataCollection[row.Index] is ISObjectBase)
          {
            (DataCollection[row.Index] as ISObjectBase).AssignForUpdate(true);
            (DataCollection[row.Index] as BaseBusinessObject).Save();
            //  pro nastaveni platnosti i textove hodnoty 
            if ((DataCollection.BasicCollection is BusinessLayer.PropertyCollection) && (DataCollection.BasicCollection[row.Index] is Property))
            {
              // For a property collection the property's text values are flagged and saved too, so
              // they are written together with the property.
              Property prop = DataCollection.BasicCollection[row.Index] as Property;
              foreach (PropertyTextValue ptv in prop.PropertyTextValues)
              {
                (ptv as ISObjectBase).AssignForUpdate(true);
                (ptv as BaseBusinessObject).Save();
              }
            }
          }
        }
        // The grid is refreshed once, after every selected row has been saved.
        RefreshGrid();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, infrastructure);
      }
    }

    private void btnFillColumn_Click(object Sender, EventArgs e)
    {
      try
      {
        // Right-clicking a cell supplies its row and column through the context menu's Tag;
        // without a Tag, the first selected row is used with column 0.
        int rowIndex = 0, columnIndex = 0;
        if (ContextMenuStrip.Tag != null)
        {
          rowIndex = ((DataGridViewCell)ContextMenuStrip.Tag).RowIndex;
          columnIndex = ((DataGridViewCell)ContextMenuStrip.Tag).ColumnIndex;
        }
        else
        {
          // With nothing selected this yields -1, which is passed on to the dialog unchanged.
          rowIndex = GetFirstRowInSelected();
        }

        // false means only target rows whose value is null are filled.
        SimpleMassReplace(rowIndex, columnIndex, false);
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void btnFillColumnWithRewrite_Click(object Sender, EventArgs e)
    {
      try
      {
        int rowIndex = 0, columnIndex = 0;
        if (ContextMenuStrip.Tag != null)
        {
          rowIndex = ((DataGridViewCell)ContextMenuStrip.Tag).RowIndex;
          columnIndex = ((DataGridViewCell)ContextMenuStrip.Tag).ColumnIndex;
        }
        else
        {
          rowIndex = GetFirstRowInSelected();
        }

        // true overwrites the value in every selected target row.
        SimpleMassReplace(rowIndex, columnIndex, true);
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
    {
      try
      {
        // The minimum top height is reserved together with a 10-pixel margin.
        int minimumHeight = getTopMinHeight() + 10; // alespon to tlacitko je videt 
        // volny prostor
        int availableSpace = this.Height - minimumHeight - splitter1.Height;

        int detailHeight = gpDetail.Height;
        int backgroundHeight = gpBackground.Height;

        // test na celkovou vysku
        int heightDiff = detailHeight + backgroundHeight + splitter1.Height - Height;
        // heightDiff is positive when the detail, background and splitter together exceed the
        // control; for example, Height 600, detail 300, background 320 and splitter 4 give 24, and
        // the detail is set to 276.
        if (heightDiff > 0)
        {
          //pokud vznikl negativni pretok, pak se zmensim nastavovany detail o toto mnozstvi => tim dostanu detail a grid do
          // ucinneho pomeru 
          setDetailHeight(gpDetail.Height - heightDiff);
        }

        // The layout is saved to settings after every splitter move.
        SaveSettings();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void BaseCodebook_SizeChanged(object sender, EventArgs e)
    {
      try
      {
        // Keeps at least 20 pixels of the control outside gpBackground and skips a zero height;
        // for example, Height 500 with background 490 sets the background to 480.
        if (Height != 0 && ((Height - gpBackground.Height) < 20))
        {
          gpBackground.Height = Height - 20;
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    #region Toolbar Button functions

    /// <summary>
    /// Adds a new codebook item.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public virtual void btnAdd_Click(object sender, EventArgs e)
    {
      try
      {
        // A missing right disables the Add button and shows a message, while any other error is
        // only logged.
        AddItem();
      }
      catch (EAccountHasNotRight)
      {
        this.btnAdd.Enabled = false;
        ShowMessageEAccountHasNotRight();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    /// <summary>Opens master edit form for editing selected codebook item.</summary>
    private void btnEdit_Click(object sender, EventArgs e)
    {
      try
      {
        // Ten or more selected rows are refused with a message, and nine or fewer open the editor.
        if (DataGrid.SelectedRows.Count >= 10)
        {
          StandardHTMLDialog.Show(
            infrastructure.LanguageManager.GetString(StringId.Error),
            infrastructure.LanguageManager.GetString(StringId.EditorOpenForManyItems),
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);
        }
        else
        {
          EditItem();
        }
      }
      catch (EAccountHasNotRight ex)
      {
        this.btnEdit.Enabled = false;
        ProtocolSender.Instance.LogException(ex, Infrastructure);
        ShowMessageEAccountHasNotRight();
      }
    }

    /// <summary>
    /// Deletes the selected codebook item.
    /// </summary>
    private void btnDelete_Click(object sender, EventArgs e)
    {
      try
      {
        // Failures while deleting are logged and not shown to the user.
        DeleteItem();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    #endregion

    private void ftcFilter_OnGridEditClicked(object sender, EventArgs e)
    {
      try
      {
        // Grid layout editing is handed to another module through the inter-module invoker, with
        // the grid as its argument; nothing happens when the invoker is null.
        if (infrastructure.InterModuleMethodInvoker != null)
          infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B"), "EditGridLayout", dgGrid);
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void MasterEditFormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        // Each closed editor is removed from openedForms, its child controls are disposed, and
        // then the form itself is disposed; errors are logged and rethrown.
        MasterEditForm form = (MasterEditForm)sender;
        if (openedForms.IndexOf(form) > -1) openedForms.Remove(form);

        DisposeAllControls(form.Controls);

        form.Dispose();
        form = null;
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
        throw;
      }
    }

    /// <summary>
    /// Fills the e.ImageList = ilImages and ImageXPos and ImageYPos parameters
    /// </summary>
    /// <param name="sender"></param>
    protected virtual void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
    {
      try
      {
        // Every cell gets the same image list and fixed offsets of 4 and 2 pixels, and any error
        // while setting them is ignored.
        e.ImageList = ilImages;
        e.ImageXPos = 4;
        e.ImageYPos = 2;
      }
      catch (Exception)
      {
        // Nepodstatna chyba
      }

    }

    /// <summary>
    /// Asks data controller for requested informations ( about text in cell etc. )
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        // Requests are answered only when the collection has items, the grid definition is loaded
        // and the row index lies inside the collection; otherwise e.Value is left untouched.
        if (DataCollection != null && DataCollection.Count > 0 && (DataGrid.GridDefinition.Loaded) && !(e.RowIndex > (DataCollection.Count - 1)))
        {
          // Without the cache, every request goes to CellValueNeeded.
          if (!useGridCache)
          {
            CellValueNeeded(sender, e);
          }
          else
          {
            // gridCache is a jagged array of strings indexed by row and then column, and a hit
            // needs every level to exist and hold a value.
            if (gridCache != null &&
                gridCache.Length > e.RowIndex &&
                gridCache[e.RowIndex] != null &&
                gridCache[e.RowIndex].Length > e.ColumnIndex &&
                gridCache[e.RowIndex][e.ColumnIndex] != null)
            {
              e.Value = gridCache[e.RowIndex][e.ColumnIndex];
            }
            else
            {
              CellValueNeeded(sender, e);
              if (gridCache != null)
              {
                // A row beyond the cache's length replaces the whole cache with a new array sized
                // to the current row count, which discards every row cached so far.
                if (gridCache.Length <= e.RowIndex) gridCache = new string[DataGrid.Rows.Count][];
                // Row arrays are allocated on first use, sized to the current column count.
                if (gridCache[e.RowIndex] == null || gridCache[e.RowIndex].Length == 0) gridCache[e.RowIndex] = new string[DataGrid.Columns.Count];
                // Only non-null results are cached, as strings, so an empty cell is requested
                // again every time it is needed.
                if (e.Value != null) gridCache[e.RowIndex][e.ColumnIndex] = e.Value.ToString();
              }
            }
          }
        }

      }
      catch (Exception)
      {
      }
    }

    private void timSelectionChanged_Tick(object sender, EventArgs e)
    {
      try
      {
        // The timer is disabled before the work is done, so each restart produces a single tick.
        this.timSelectionChanged.Enabled = false;
        UpdateToolbar();
        DoGridSelectionChanged();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void dgGrid_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      try
      {
        // The double click only starts the timer, and the click itself is processed by
        // ProcessMouseDownClick on that timer's tick.
        timDoubleClickEvent.Enabled = true;
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
        throw;
      }
    }

    /// <summary>
    /// Asks data controller for requested informations ( about text in cell etc. )
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      try
      {
        // An empty collection or a row past its end leaves e.Value unset.
        if (dataCollection.Count == 0 || e.RowIndex > dataCollection.Count - 1) return;
        BaseBusinessObject bbo = GetItemFromCollection(e.RowIndex);
        if (bbo != null)
        {
          // The value is read through the column's property path.
          object value = GetItemFromCollection(e.RowIndex).GetValue(dgGrid.GridDefinition.Columns[e.ColumnIndex].PropertyFullName);
          if (value != null)
          {
            // Booleans become the localized Yes or No, and the MinValue markers for int, double
            // and DateTime become empty text; a double outside the int range makes Convert.ToInt32
            // throw, and that exception is logged below.
            if (value is Boolean)
              e.Value = (bool)value ? infrastructure.LanguageManager.GetString(StringId.Yes) : infrastructure.LanguageManager.GetString(StringId.No);
            else
              if (value is double && Convert.ToInt32(value) == int.MinValue)
                e.Value = string.Empty;
              else if (value is DateTime && (DateTime)value == DateTime.MinValue)
                e.Value = string.Empty;
              else if (value is int && (int)value == int.MinValue)
                e.Value = string.Empty;
              else
                e.Value = value.ToString();
          }
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void dgGrid_SelectionChanged(object sender, EventArgs e)
    {
      try
      {
        // Mass replace and both fill menu items are enabled only when more than one row is
        // selected, and the menu items may be absent.
        ftcFilter.MassReplaceEnabled = dgGrid.SelectedRows.Count > 1;
        if (tsmiFillColumnWithRewriteM != null)
          tsmiFillColumnWithRewriteM.Enabled = ftcFilter.MassReplaceEnabled;
        if (tsmiFillColumnM != null)
          tsmiFillColumnM.Enabled = ftcFilter.MassReplaceEnabled;
        // With the detail area shown, the timer is disabled and enabled again to restart its
        // interval, so quick selection changes produce a single update; otherwise the update runs
        // at once.
        if (ShowDetailClientArea)
        {
          this.timSelectionChanged.Enabled = false;
          this.timSelectionChanged.Enabled = true;
        }
        else
        {
          this.timSelectionChanged_Tick(sender, e);
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }
    private void ftcFilter_OnGridRefreshClicked(object sender, EventArgs e)
    {
      try
      {
        // Failures while reloading all data are logged.
        RefreshAllData();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    protected override bool ProcessKeyPreview(ref Message m)
    {
      KeyEventArgs kevent = null;
      // Messages with codes 258, 262 and 646 skip key handling here; other codes are turned into
      // key arguments built from WParam combined with the current modifier keys.
      if (m.Msg != 258 && m.Msg != 262 && m.Msg != 646)
      {
        kevent = new KeyEventArgs((Keys)((int)((long)m.WParam)) | ModifierKeys);
        // Only codes 256 and 260 are passed to TrappedKeyDown.
        if (m.Msg == 256 || m.Msg == 260)
        {
          TrappedKeyDown(kevent);
        }

        // When a shortcut suppresses its key, queued messages with codes 258, 262 and 646 are
        // removed so they do not reach other controls.
        if (kevent.SuppressKeyPress)
        {
          RemovePendingMessages(258, 258);
          RemovePendingMessages(262, 262);
          RemovePendingMessages(646, 646);
        }

        // Returning true stops the base preview; keys that were not handled continue to
        // base.ProcessKeyPreview.
        if (kevent.Handled)
        {
          return kevent.Handled;
        }
      }

      return base.ProcessKeyPreview(ref m);
    }

    private void RemovePendingMessages(int msgMin, int msgMax)
    {
      // A disposed control returns before Handle is touched; otherwise PeekMessage is called again
      // until it reports no further message in the range.
      if (IsDisposed) return;
      MSG msg = new MSG();
      while (PeekMessage(ref msg, new HandleRef(this, Handle), msgMin, msgMax, 1)) ;
    }

    private void TrappedKeyDown(KeyEventArgs e)
    {
      // F6 without Ctrl toggles the detail area, but only when _canShowDetailClientArea allows it,
      // and saves the new state.
      if (e.KeyCode == Keys.F6 && !e.Control && _canShowDetailClientArea)
      {
        ShowDetailClientArea = !ShowDetailClientArea;
        SaveSettings();

        e.Handled = true;
        e.SuppressKeyPress = true;
      }

      // Ctrl+F moves focus to the filter toolbar's search box.
      if (e.KeyCode == Keys.F && e.Control)
      {
        ftcFilter.FocusSearch();

        e.Handled = true;
        e.SuppressKeyPress = true;
      }
    }

    private void dgGrid_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // Each shortcut acts only when its button or toolbar action is enabled, and the key press
        // is left unsuppressed while the event is marked handled.
        if (e.KeyCode == Keys.Return)
          if (btnEdit.Enabled)
          {
            EditItem();
            e.SuppressKeyPress = false;
            e.Handled = true;
          }
        if (e.KeyCode == Keys.Delete && btnDelete.Enabled)
        {
          DeleteItem();
          e.SuppressKeyPress = false;
          e.Handled = true;
        }
        if (e.KeyCode == Keys.Insert && btnAdd.Enabled)
        {
          AddItem();
          e.SuppressKeyPress = false;
          e.Handled = true;
        }
        if (e.KeyCode == Keys.F5 && ftcFilter.RefreshEnabled)
        {
          ftcFilter_OnGridRefreshClicked(sender, new EventArgs());
          e.SuppressKeyPress = false;
          e.Handled = true;
        }
        if (e.KeyCode == Keys.F3)
        {
          ftcFilter.DoSearch();
          e.SuppressKeyPress = false;
          e.Handled = true;
        }
        // Escape matters only during a search, because search loops pump messages; answering Yes
        // clears runSearch, which stops the loop at its next check, and Escape is marked handled
        // on either answer.
        if ((e.KeyCode == Keys.Escape) && (_searching))
        {
          string question = Infrastructure.LanguageManager.GetString("Normal", "BaseCodebook.QueryCancelSearch");
          string caption = Infrastructure.LanguageManager.GetString("Normal", "BaseCodebook.captionSearch");
          DialogResult result = MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (result == DialogResult.Yes)
          {
            runSearch = false;
          }
          e.Handled = true;
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void timDoubleClickEvent_Tick(object sender, EventArgs e)
    {
      try
      {
        // The timer is disabled first so each double click is processed once; errors are logged
        // and rethrown.
        timDoubleClickEvent.Enabled = false;
        ProcessMouseDownClick();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
        throw;
      }
    }

    private void dgGrid_OnSortedColumnChanged(object sender, SortedColumnChangedEventArgs e)
    {
      try
      {
        // A change of sort column reloads the data through PrepareData.
        PrepareData();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }

    private void ftcFilter_OnEditFilterClicked(object sender, EventArgs e)
    {
      try
      {
        // The selected filter index is saved so the selection can be restored after the names are
        // rewritten.
        int lastActiveFilter = ftcFilter.SelectedFilter;
        Filter filter = filters[lastActiveFilter];

        // Names and data are updated only when the edit dialog reports that the filter changed.
        if (FilterEditHelper.EditFilter(infrastructure, ModuleID, filter))
        {
          Cursor.Current = Cursors.WaitCursor;
          // With a selected filter only its entry is renamed; otherwise the whole name list is
          // rebuilt.
          if (lastActiveFilter != -1)
          {
            ftcFilter.SetFilterName(ftcFilter.SelectedFilter, filter.Name);
          }
          else
            SetFilterNames();

          // The saved selection is set again if renaming changed it, before the data is prepared
          // with that filter.
          if (ftcFilter.SelectedFilter != lastActiveFilter)
            ftcFilter.SelectedFilter = lastActiveFilter;
          DoPrepareData();
          DoGridSelectionChanged();
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
      finally
      {
        // The cursor is reset here even when the edit was cancelled or failed.
        Cursor.Current = Cursors.Default;
      }
    }

    private void ftcFilter_OnFastFilterEditClicked(object sender, EventArgs e)
    {
      try
      {
        FastFilter fastFilter = ftcFilter.SelectedFastFilter;
        // Nothing happens when no fast filter is selected or the selected one is built in.
        if (fastFilter != null && !fastFilter.BuiltIn)
        {
          Filter filter = fastFilter.Filter;
          if (FilterEditHelper.EditFilter(infrastructure, ModuleID, filter))
          {
            Cursor.Current = Cursors.WaitCursor;
            fastFilter.Name = filter.Name;
            ftcFilter.UpdateFastFilters();

            DoPrepareData();
            DoGridSelectionChanged();
          }
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    private void ftcFilter_OnNewFilterClicked(object sender, EventArgs e)
    {
      try
      {
        // The filter list is created on first use, and the index for the new filter comes from
        // FilterManager.
        if (filters == null) filters = new List<Filter>();
        int filterIndex = FilterManager.GetIndexOfNewFilter(filters, infrastructure);
        bool activateFilter = false;
        Filter filter = FilterEditHelper.CreateFilter(
          infrastructure, ModuleID, filterIndex, true, out activateFilter);
        if (filter != null)
        {
          Cursor.Current = Cursors.WaitCursor;
          // A regular filter is appended and selected as the last entry, while a fast filter is
          // added to FastFilters.
          if (!filter.IsFast)
          {
            filters.Add(filter);
            SetFilterNames();
            ftcFilter.SelectedFilter = filters.Count - 1;

            // Data is reloaded only when the filter button is already active or the dialog asked
            // to activate the new filter.
            if (ftcFilter.ActivateFilterButtonState || activateFilter)
            {
              ftcFilter.ActivateFilterButtonState = true; // to use the filter combobox
              DoPrepareData();
              DoGridSelectionChanged();
            }
          }
          else
          {
            // fast filters
            if (FastFilters == null) FastFilters = new List<FastFilter>();
            FastFilter fastFilter = new FastFilter(filter, filter.Name);
            FastFilters.Add(fastFilter);
            ftcFilter.UpdateFastFilters();
            if (activateFilter)
            {
              // Activating a fast filter only sets ActiveFastFilter; DoPrepareData is not called
              // here.
              ftcFilter.ActiveFastFilter = fastFilter;
            }
          }
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    private void ftcFilter_OnFilterDelete(object sender, EventArgs e)
    {
      try
      {
        // Angle brackets in the filter name are escaped because the confirmation dialog renders
        // HTML.
        Filter filter = filters[ftcFilter.SelectedFilter];
        if (StandardHTMLDialog.Show(
          infrastructure.LanguageManager.GetString(StringId.DeleteFilter),
          string.Format(infrastructure.LanguageManager.GetString(StringId.DeleteFilterQuestion),
            filter.Name.Replace("<", "&lt;").Replace(">", "&gt;")),
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question,
          infrastructure.LanguageManager) != DialogResult.Yes) return;

        Cursor.Current = Cursors.WaitCursor;

        // The filter is deleted through the FilterManager stored in the infrastructure, and the
        // filters are then reloaded so the toolbar matches.
        FilterManager fm = (FilterManager)infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager);
        fm.DeleteFilter(filter);

        LoadFilters();
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    protected virtual bool getSupportExportSelected()
    {
      // Returns false here; derived codebooks override it to export only the selected rows.
      return false;
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
      try
      {
        List<int> selectedDataIds = null;

        bool supportedExportSelected = getSupportExportSelected();

        // With selected-row export supported and rows selected, the primary keys of non-null items
        // are sent; otherwise the module is asked to export without an id list.
        if (supportedExportSelected && dgGrid.SelectedRows != null && dgGrid.SelectedRows.Count > 0)
        {
          selectedDataIds = new List<int>();
          foreach (DataGridViewRow dgr in dgGrid.SelectedRows)
          {
            BaseBusinessObject bbo = (BaseBusinessObject)dataCollection[dgr.Index];
            if (bbo != null)
              selectedDataIds.Add(bbo.PrimaryKey);
          }

          infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ExportData", exportFileName, ModuleID.ToString(), selectedDataIds);
        }
        else
        {
          infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ExportData", exportFileName, ModuleID.ToString());
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, Infrastructure);
      }
    }
  }
}
