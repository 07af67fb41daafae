/*
 * A DataGridView in virtual mode that shows the rows of an IInShopCollection, takes its column
 * layout from a GridDefinition and paints its own headers and cells. Setting Collection sizes the
 * grid and, when PageSize is positive, starts a BackgroundWorker that steps through the collection
 * one page at a time and pauses whenever the user scrolls; start, progress and finish are raised
 * as events. A header click only records the sort column and direction, repaints and raises
 * OnSortedColumnChanged; the rows themselves are not reordered here. User changes to column width
 * and display order are written back into the GridDefinition.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using System.Windows.Forms.VisualStyles;

  using Modules = Quaretix.InShop.Modules;
  
  using System.Threading;

  public partial class AVDataGrid : DataGridView {

    #region Typy
    /// <summary>
    /// Stavy radky
    /// </summary>
    public enum EnumState {
      /// <summary>
      /// Nezmeneno
      /// </summary>
      NOTCHANGED = 0,
      /// <summary>
      /// Zmeneno
      /// </summary>
      CHANGED,
      /// <summary>
      /// Pridano
      /// </summary>
      ADD
    }
    #endregion

    #region Konstruktor
    /// <summary>
    /// Konstruktor
    /// </summary>
    public AVDataGrid() {
      // In virtual mode the grid holds no cell values; DataGridView requests them through its
      // CellValueNeeded event, so RowCount alone sets how many rows are shown.
      BorderStyle = BorderStyle.None;
      ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
      DefaultCellStyle.Font = new Font("Tahoma", 8.25F);
      AlternatingRowsDefaultCellStyle.Font = new Font("Tahoma", 8.25F);
      // With visual styles on, alternate rows use the ControlLight system color, otherwise the
      // fixed RGB 227,225,219; GetColorsFromColorManager can later replace both row colors.
      AlternatingRowsDefaultCellStyle.BackColor = VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser ?
        Color.FromName("ControlLight") : Color.FromArgb(227, 225, 219);
      RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      RowHeadersVisible = false;
      SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      ShowEditingIcon = false;
      AllowUserToAddRows = false;
      AllowUserToDeleteRows = false;
      AllowUserToOrderColumns = false;
      AllowUserToResizeColumns = true;
      AllowUserToResizeRows = false;
      AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
      AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
      ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      ReadOnly = true;
      EditMode = DataGridViewEditMode.EditProgrammatically;
      VirtualMode = true;
      BackgroundColor = Color.FromName("Window");
      EnableHeadersVisualStyles = true;
      // AllowUserToOrderColumns is set to false above and to true here; the later value wins, so
      // users can drag columns, which reaches OnColumnDisplayIndexChanged.
      AllowUserToOrderColumns = true;
      // This image becomes index 0 of stateImages, the index OnCellPainting draws for both the
      // CHANGED and ADD row states.
      stateImages.Images.Add(Quaretix.InShop.Designer.GUI.Components.Properties.Resources.product_green);
      // The resize, reorder and layout-loading methods read this definition without a null check,
      // so keep it non-null where those can run.
      gridDefinition = new GridDefinition(this);
    }
    #endregion

    #region Eventy
    /// <summary>
    /// PaintCellBitmap event handler
    /// </summary>
    public delegate void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e);
    /// <summary>
    /// Namapuje ikonu podle zvoleny property.
    /// </summary>
    public event PaintCellBitmap OnPaintCellBitmap;

    /// <summary>
    /// PaintCellStateBitmap event handler
    /// </summary>
    public delegate void PaintCellStateBitmap(object sender, PaintCellStateBitmapEventArgs e);
    /// <summary>
    /// Zjistuje hodnotu pro Status bunku
    /// </summary>
    public event PaintCellStateBitmap OnPaintCellStateBitmap;

    /// <summary>
    /// BeforePaintHeaderCell
    /// </summary>
    public event DataGridViewCellPaintingEventHandler BeforePaintHeaderCell;

    /// <summary>
    /// PaintHeaderBitmap event handler
    /// </summary>
    public delegate void PaintHeaderCellBitmap(object sender, PaintHeaderCellBitmapEventArgs e);
    /// <summary>
    /// PaintHeaderBitmap event handler
    /// <para>Namapuje ikonu podle zvoleny property - header bunky.</para>
    /// </summary>
    public event PaintHeaderCellBitmap OnPaintHeaderCellBitmap;

    /// <summary>
    /// BackgroundDataLoadStart event handler
    /// </summary>
    public delegate void BackgroundDataLoadStart(object sender, EventArgs e);
    /// <summary>
    /// BackgroundDataLoadStart - event nastane pri zacatku zpracovani dotazu na dataset
    /// </summary>
    public event BackgroundDataLoadStart OnBackgroundDataLoadStart;

    /// <summary>
    /// BackgroundDataLoadFinish
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void BackgroundDataLoadFinish(object sender, RunWorkerCompletedEventArgs e);
    /// <summary>
    /// BackgroundDataLoadFinish - event nastane pri ukonceni zpracovani dotazu na dataset, kompletni.
    /// </summary>
    public event BackgroundDataLoadFinish OnBackgroundDataLoadFinish;

    /// <summary>
    /// BackgroundDataLoadProgress
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void BackgroundDataLoadProgress(object sender, ProgressChangedEventArgs e);
    /// <summary>
    /// BackgroundDataLoadProgress - event nastane pri kazdem nacteni vsech zaznamu zadaneho dotazu na dataset
    /// </summary>
    public event BackgroundDataLoadProgress OnBackgroundDataLoadProgress;

    /// <summary>
    /// SortedColumnChanged
    /// </summary>
    public delegate void SortedColumnChanged(object sender, SortedColumnChangedEventArgs e);
    /// <summary>
    /// SortedColumnChanged
    /// </summary>
    public event SortedColumnChanged OnSortedColumnChanged;
    #endregion

    /// <summary>
    /// Grid column index of the sorted column, -1 for none; OnColumnHeaderMouseClick also uses it
    /// to index gridDefinition.Columns.
    /// </summary>
    int sortedColumn = -1;
    SortDirection sortedDirection = SortDirection.Ascending;
    bool enableSorting = true;
    /// <summary>
    /// Column of the header under the mouse, tracked only when visual styles are off; -1 means
    /// none.
    /// </summary>
    int activeHeader = -1;
    /// <summary>
    /// Step size of the background loader and also its starting record, so records below pageSize
    /// are never visited by the loader; zero or less means no loader is started.
    /// </summary>
    int pageSize = 5000;
    /// <summary>
    /// fetching is true from StartBackgroundDataLoader until RunWorkerCompleted; scrolling is set
    /// by OnScroll on the UI thread and cleared by the worker thread.
    /// </summary>
    bool fetching = false;
    bool scrolling = false;
    ImageList stateImages = new ImageList();
    GridDefinition gridDefinition;
    Modules.IInShopCollection collection = null;

    /// <summary>
    /// Shown by PaintBackground when the grid has no rows.
    /// </summary>
    private string _emptyText = "nejsou záznamy";
    /// <summary>
    /// Non-null while a load runs; StartBackgroundDataLoader treats a non-null worker as a reason
    /// not to start another.
    /// </summary>
    private BackgroundWorker backgroundDataLoader = null;

    #region Leave empty publics
    /// <summary>
    /// GridDefinition
    /// </summary>
    public GridDefinition GridDefinition {
      get { return gridDefinition; }
      set { gridDefinition = value; }
    }
    /// <summary>
    /// PageSize
    /// </summary>
    public int PageSize {
      get { return pageSize; }
      set { pageSize = value; }
    }
    /// <summary>
    /// Collection
    /// </summary>
    public Modules.IInShopCollection Collection {
      get { return collection; }
      set {
        // RowCount follows collection.Count; assigning null leaves RowCount as it was and starts
        // no load.
        collection = value;
        if (collection != null) {
          RowCount = collection.Count;
          if (pageSize > 0)
            StartBackgroundDataLoader();
        }
      }
    }
    /// <summary>
    /// CancelFetching - zrusi nacitani radku na pozadi
    /// </summary>
    public void CancelFetching() {
      // CancelAsync only requests a stop; the worker checks CancellationPending at the top of each
      // step, so the finish event comes later with Cancelled set.
      if (backgroundDataLoader != null)
        backgroundDataLoader.CancelAsync();
    }
    /// <summary>
    /// SortedColumn
    /// </summary>
    public int SortedColumn {
      get { return sortedColumn; }
      set {
        // Unlike a header click, setting this only repaints; it raises no sort event and does not
        // mark the definition as changed.
        if (sortedColumn != value) {
          sortedColumn = value;
          Invalidate();
        }
      }
    }
    /// <summary>
    /// SortDirection
    /// </summary>
    public SortDirection SortDirection {
      get { return sortedDirection; }
      set {
        if (sortedDirection != value) {
          sortedDirection = value;
          Invalidate();
        }
      }
    }
    /// <summary>
    /// Fetching - indikator nacitani radku na pozadi
    /// </summary>
    public bool Fetching {
      get { return fetching; }
    }
    /// <summary>
    /// Text prazdneho listu<para>vychozi je nejsou záznamy</para>
    /// </summary>
    public string EmptyText {
      get { return _emptyText; }
      set {
        _emptyText = value;
        Invalidate();
      }
    }
    /// <summary>
	/// Nahraje strukturu gridu definovanou v GridDefinition
	/// </summary>
	/// <returns>nahrano OK</returns>
	public bool LoadStructureFromGridDefinition() {
	  // Clearing the columns also removes the rows, so the row count is kept here and restored at
	  // the end.
	  int iRowCount = RowCount;
	  // Columns are fetched only when the definition has none; if that fetch fails, the grid is
	  // left untouched and false is returned.
	  if (gridDefinition.Columns.Count == 0)
	    if (!gridDefinition.RefreshColumns()) return false;
	  Columns.Clear();
	  // Sorting before ColumnCount makes the i-th definition column match the i-th grid column;
	  // each definition then stores that grid index, which is what GetColumnByIndex looks up
	  // later.
	  gridDefinition.Columns.Sort(new ColumnComparer());
	  ColumnCount = gridDefinition.Columns.Count;
	  
	  for (int i = 0; i <= gridDefinition.Columns.Count - 1; i++) {
	    gridDefinition.Columns[i].Index = Columns[i].Index;
	    Columns[i].HeaderText = gridDefinition.Columns[i].Name;
	    Columns[i].Name = gridDefinition.Columns[i].Name;
	    Columns[i].DefaultCellStyle.Alignment = gridDefinition.Columns[i].Alignment;
	    Columns[i].Visible = gridDefinition.Columns[i].Visible;
	    Columns[i].Width = gridDefinition.Columns[i].Width;
	    Columns[i].DisplayIndex = gridDefinition.Columns[i].DisplayIndex;
	  }
	  
	  // The grid now matches the definition; header clicks set this flag back to true.
	  gridDefinition.ColumnsChanged = false;
	  RowCount = iRowCount;
	  return true;
    }
    /// <summary>
    /// GetColorsFromColorManager
    /// </summary>
    public void GetColorsFromColorManager() {
      // Theme colors replace the row colors from the constructor: the odd-line color goes to
      // normal rows and the even-line color to alternating rows.
      DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
      AlternatingRowsDefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;  
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// StartBackgroundDataLoader - pokud je dotaz nad tabulkou zadany pokus se o nacteni celeho
    /// datasetu na pozadi.
    /// <para>Pozadavek se zrusi pri kazdem opusteni formulare na kterem byl grid spusten.</para>
    /// </summary>
    private void StartBackgroundDataLoader() {
      // No-op when there is no collection, a load is running, or a worker object still exists.
      if (collection == null || fetching || backgroundDataLoader != null)
        return;
      backgroundDataLoader = new BackgroundWorker();
      backgroundDataLoader.WorkerSupportsCancellation = true;
      backgroundDataLoader.WorkerReportsProgress = true;
      backgroundDataLoader.DoWork += new DoWorkEventHandler(backgroundDataLoader_DoWork);
      backgroundDataLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundDataLoader_RunWorkerCompleted);
      backgroundDataLoader.ProgressChanged += new ProgressChangedEventHandler(backgroundDataLoader_ProgressChanged);
      // The start event is raised on the caller's thread with null EventArgs, before fetching is
      // set and before the worker runs.
      if (OnBackgroundDataLoadStart != null) OnBackgroundDataLoadStart(this, null);
      fetching = true;
      backgroundDataLoader.RunWorkerAsync();
    }
    /// <summary>
    /// Zavola DataLoaderProgress event na reportu
    /// </summary>
    private void backgroundDataLoader_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      // The value passed as progress is a record index capped at collection.Count, not a
      // percentage; UserState is true when the report was caused by scrolling.
      if (OnBackgroundDataLoadProgress != null) OnBackgroundDataLoadProgress(this, e);
    }
    /// <summary>
    /// Zavola DataLoaderFinish event po dokonceni worker procesu
    /// </summary>
    private void backgroundDataLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      // The worker reference is cleared only after the finish event, so assigning Collection
      // inside a finish handler starts no new load.
      fetching = false;
      if (OnBackgroundDataLoadFinish != null) OnBackgroundDataLoadFinish(this, e);
      backgroundDataLoader = null;
    }
    /// <summary>
    /// DoWork event pro background nacitani dat. Sjednoduseny upgrade z
    /// DataCOnnectoru.
    /// </summary>
    private void backgroundDataLoader_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
      // A timed Join on the current thread acts as a 200 ms pause before the first page is
      // fetched.
      Thread.CurrentThread.Join(200);
      // With pageSize 5000 and Count 12000, records 5000 and 10000 are positioned, then i reaches
      // 15000 and the loop ends; i advances only in the fetch branch, so a scroll pause skips no
      // page.
      for (int i = pageSize; i < collection.Count; ) {
        if (backgroundDataLoader.CancellationPending)
        {
          e.Cancel = true;
          return;
        }
        // When the user has scrolled, the worker reports its position, clears the flag and waits
        // one second before fetching again, leaving the collection to the grid for that time.
        if (scrolling) {
          backgroundDataLoader.ReportProgress(Math.Min(i, collection.Count), true);
          scrolling = false;
          Thread.CurrentThread.Join(1000);
        }
        else {
          // The item returned by CurrentItem is not used here; the call is made for its effect on
          // the collection at position RecNo.
          collection.RecNo = i;
          collection.CurrentItem();
          backgroundDataLoader.ReportProgress(Math.Min(i, collection.Count), false);
          i += pageSize;
        }
      }
    }
    #endregion

    #region Overriden methods
    /// <summary>
    /// OnScroll
    /// </summary>
    protected override void OnScroll(ScrollEventArgs e) {
      // Only scrolling during a load is signaled to the worker.
      if (fetching) scrolling = true;
      base.OnScroll(e);
    }
    /// <summary>
    /// OnMouseDoubleClick
    /// </summary>
    protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e) {
      // Double clicks at or above the header height are not passed to the base class, so the
      // MouseDoubleClick event is not raised for the header area.
      if (e.Y > ColumnHeadersHeight)
        base.OnMouseDoubleClick(e);
    }

    /// <summary>
    /// OnColumnHeaderMouseClick
    /// </summary>
    protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e) {
      // The base class runs first, so ColumnHeaderMouseClick subscribers see the sort state from
      // before this click.
      base.OnColumnHeaderMouseClick(e);
      if (enableSorting) {
        // When the definition knows the column, its CanSort decides; otherwise any column can be
        // sorted while sorting is enabled.
        bool Cansort = enableSorting;
        if (gridDefinition != null) {
          GridColumn col = gridDefinition.GetColumnByIndex(e.ColumnIndex);
          if (col != null)
            Cansort = col.CanSort;
        }
        if (e.Button == MouseButtons.Left && Cansort) {
          // A click on the sorted column changes only the direction; a click on another column
          // keeps the current direction and moves the sort there.
          if (e.ColumnIndex == sortedColumn)
            sortedDirection = (SortDirection)(sortedDirection == SortDirection.Ascending ? 1 : 0);
          else
            sortedColumn = e.ColumnIndex;
          Invalidate();
          gridDefinition.ColumnsChanged = true;
          // The property name is read from the definition at the sortedColumn position, which
          // relies on the order that LoadStructureFromGridDefinition set up.
          if (OnSortedColumnChanged != null) OnSortedColumnChanged(this, new SortedColumnChangedEventArgs(sortedColumn, sortedDirection, gridDefinition.Columns[sortedColumn].PropertyFullName));
        }
      }
    }
    /// <summary>
    /// OnPaint
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      // At design time a white box with the control name and grid ID is drawn instead of the grid,
      // or "[unknown]" when there is no definition.
      if (DesignMode) {
        e.Graphics.FillRectangle(new SolidBrush(Color.White), ClientRectangle);
        string gridName = "Grid ID: ";
        if (gridDefinition != null)
          gridName += gridDefinition.ID.ToString();
        else
          gridName = "[unknown]";
        e.Graphics.DrawString(
          Name + "\r\n\r\n" + gridName, new Font("Tahoma", 8),
          new SolidBrush(Color.Black), new PointF(5, 5));
      }
      else
        base.OnPaint(e);
    }
    /// <summary>
    /// OnCellMouseEnter
    /// </summary>
    protected override void OnCellMouseEnter(DataGridViewCellEventArgs e) {
      // Header hot tracking (RowIndex -1) happens only with visual styles off; with a definition,
      // only columns that can be sorted are highlighted.
      if (e.RowIndex == -1 && (!((VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser)))) {
        if (activeHeader != e.ColumnIndex) {
          if (gridDefinition != null) {
            GridColumn col = gridDefinition.GetColumnByIndex(e.ColumnIndex);
            if (col != null)
              if (col.CanSort) {
                activeHeader = e.ColumnIndex;
                // Only that header cell is repainted; OnCellPainting then draws it with the
                // highlight gradient.
                Invalidate(GetCellDisplayRectangle(activeHeader, e.RowIndex, true));
              }
          }
          else {
            activeHeader = e.ColumnIndex;
            Invalidate(GetCellDisplayRectangle(activeHeader, e.RowIndex, true));
          }
        }
      }
      base.OnCellMouseEnter(e);
    }
    /// <summary>
    /// OnCellMouseLeave
    /// </summary>
    protected override void OnCellMouseLeave(DataGridViewCellEventArgs e) {
      // Leaving any cell clears the highlight and repaints the header that had it.
      if (activeHeader > -1 && (!(VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser))) {
        int oldActiveHeader = activeHeader;
        activeHeader = -1;
        Invalidate(GetCellDisplayRectangle(oldActiveHeader, e.RowIndex, true));
      }
      base.OnCellMouseLeave(e);
    }
    /// <summary>
    /// PaintHeaderContent
    /// </summary>
    private void PaintHeaderContent(DataGridViewCellPaintingEventArgs e, Rectangle bounds) {
      // Header text is left aligned, vertically centered and kept on one line, ending in an
      // ellipsis when it is too long.
      using (StringFormat format = new StringFormat()) {
        format.Alignment = StringAlignment.Near;
        format.LineAlignment = StringAlignment.Center;
        format.FormatFlags = StringFormatFlags.NoWrap;
        format.Trimming = StringTrimming.EllipsisCharacter;
        using (SolidBrush foreBrush = new SolidBrush(e.CellStyle.ForeColor)) {
          e.Graphics.DrawString(e.Value.ToString(), e.CellStyle.Font, foreBrush, bounds, format);
        }
      }
    }
    /// <summary>
    /// OnCellPainting (osetreno Vista LaF)
    /// </summary>
    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e) {
      // Header cells are always painted in bold.
      if (e.RowIndex == -1) {
        e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
        // A handler that sets e.Handled here moves the header onto the custom drawing path below.
        if (BeforePaintHeaderCell != null) BeforePaintHeaderCell(this, e);
        // Custom drawing is used when visual styles are off, a handler has set Handled, or a
        // header bitmap handler is attached; otherwise the themed base paint is used and the arrow
        // or flag is drawn on top.
        if (VisualStyleDisabled() || e.Handled || OnPaintHeaderCellBitmap != null) {
          LinearGradientBrush lgb = null;
          try {
            // Gradient order: the hovered header comes first, then the sorted header, then the
            // plain one.
            if (e.ColumnIndex == activeHeader) {
              lgb = new LinearGradientBrush(e.CellBounds, SystemColors.ControlLightLight, SystemColors.GradientActiveCaption, 90.0F);
            }
            else if (e.ColumnIndex == sortedColumn && enableSorting) {
              Color cl = SystemColors.ControlLight;
              // The sorted header gradient ends 30 units darker on each channel than ControlLight,
              // e.g. 227,227,227 becomes 197,197,197; a channel never goes below 0.
              lgb = new LinearGradientBrush(e.CellBounds, SystemColors.ControlLightLight, Color.FromArgb(Math.Max(0, cl.R - 30), Math.Max(0, cl.G - 30), Math.Max(0, cl.B - 30)), 90.0F);
            }
            else
              lgb = new LinearGradientBrush(e.CellBounds, SystemColors.ControlLightLight, SystemColors.ControlLight, 90.0F);
            e.Graphics.FillRectangle(lgb, e.CellBounds);
          }
          finally {
            lgb.Dispose();
          }
          using (Pen pen = new Pen(GridColor)) {
            Rectangle r = e.CellBounds;
            // The border is one pixel shorter and, for columns not shown first, shifted one pixel
            // left so that neighbouring borders overlap instead of doubling.
            r.Height -= 1;
            if (Columns[e.ColumnIndex].DisplayIndex > 0)
              r.X -= 1;
            e.Graphics.DrawRectangle(pen, r);
          }
          // The text area is inset 2 pixels on each side and loses 16 more on the right when an
          // arrow or a flag takes that space.
          Rectangle rect = e.CellBounds;
          rect.X += 2;
          rect.Width -= 4;
          if (e.ColumnIndex == sortedColumn && enableSorting) {
            DoPaintHeaderSortArrow(e.Graphics, e.CellBounds);
            rect.Width -= 16;
          }
          else {
            if (gridDefinition != null) {
              GridColumn col = gridDefinition.GetColumnByIndex(e.ColumnIndex);
              if (col != null)
                if (col.CanSort && enableSorting) {
                  DoPaintHeaderSortFlag(e.Graphics, e.CellBounds);
                  rect.Width -= 16;
                }
            }
          }
          // A handler gets the text bounds and may narrow them to make room for an image, which is
          // drawn after the text at the cell's left edge.
          PaintHeaderCellBitmapEventArgs ee = new PaintHeaderCellBitmapEventArgs(e);
          if (OnPaintHeaderCellBitmap != null) {
            ee.ContentBounds = rect;
            OnPaintHeaderCellBitmap(this, ee);
            rect = ee.ContentBounds;
          }
          PaintHeaderContent(e, rect);
          if (OnPaintHeaderCellBitmap != null) {
            if (ee.Image != null || (ee.ImageList != null && ee.ImageIndex != -1)) {
              DoPaintHeaderImage(ee);
            }
          }
          // Marking the header handled stops the base class from painting over the custom drawing.
          e.Handled = true;
        }
        else {
          // In the themed path the sortable flag is drawn even with sorting disabled, while
          // DoPaintHeaderSortArrow itself draws nothing when sorting is off.
          e.Paint(e.CellBounds, DataGridViewPaintParts.All);
          if (e.ColumnIndex == sortedColumn)
            DoPaintHeaderSortArrow(e.Graphics, e.CellBounds);
          else {
            if (gridDefinition != null) {
              GridColumn col = gridDefinition.GetColumnByIndex(e.ColumnIndex);
              if (col != null)
                if (col.CanSort)
                  DoPaintHeaderSortFlag(e.Graphics, e.CellBounds);
            }
          }
          e.Handled = true;
        }
      }
      // Data cells of the sorted column are darkened by 5 on each channel, never below 0; white
      // 255,255,255 becomes 250,250,250.
      if (e.RowIndex >= 0 && e.ColumnIndex == sortedColumn && enableSorting) {
        e.CellStyle.BackColor = Color.FromArgb(Math.Max(0, e.CellStyle.BackColor.R - 5), Math.Max(0, e.CellStyle.BackColor.G - 5), Math.Max(0, e.CellStyle.BackColor.B - 5));
      }
      // Cells of selected rows are drawn in bold.
      if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected) {
        e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
      }

      if (e.RowIndex > -1) {
        if (OnPaintCellBitmap != null) {
          // If the handler leaves ContentBounds equal to the cell bounds, the cell is painted
          // normally; otherwise the background is painted over the whole cell and the selection
          // and text only inside ContentBounds.
          PaintCellBitmapEventArgs args = new PaintCellBitmapEventArgs(e, -1, null, 0, 0);
          OnPaintCellBitmap(this, args);
          if (args.ContentBounds == args.GridViewCellPaintingEventArgs.CellBounds)
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
          else {
            e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.Focus);
            // The height of "H" centers the text: with a content height of 22 and a text height of
            // 14, the text starts 4 pixels below ContentBounds.Y.
            SizeF stringHeight = e.Graphics.MeasureString("H", e.CellStyle.Font);
            e.Paint(args.ContentBounds, DataGridViewPaintParts.SelectionBackground);
            using (Brush foreBrush = new SolidBrush(e.CellStyle.ForeColor)) {
              e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, foreBrush, args.ContentBounds.X, args.ContentBounds.Y + (args.ContentBounds.Height - stringHeight.Height) / 2);
            }
          }
          e.Handled = true;
          // The handler's image is drawn last, at offsets from the cell's top-left corner.
          if (args.ImageIndex > -1 && args.ImageList != null) {
            args.ImageList.Draw(e.Graphics, e.CellBounds.X + args.ImageXPos, e.CellBounds.Y + args.ImageYPos, args.ImageIndex);
          }
        }

        // The state icon is drawn only in column 0 and only with a handler attached; RowID is the
        // grid row index, and NOTCHANGED or any other value draws nothing.
        if (e.ColumnIndex == 0) {
          if (OnPaintCellStateBitmap != null) {
            PaintCellStateBitmapEventArgs args = new PaintCellStateBitmapEventArgs();
            args.RowID = e.RowIndex;
            OnPaintCellStateBitmap(this, args);
            switch ((EnumState)args.State) {
              case EnumState.CHANGED: stateImages.Draw(e.Graphics, e.CellBounds.X, e.CellBounds.Y, 0);
                break;
              case EnumState.ADD: stateImages.Draw(e.Graphics, e.CellBounds.X, e.CellBounds.Y, 0);
                break;
            }
          }
        }

      }
    }
    /// <summary>
    /// A direct Image is preferred over the ImageList; an index outside the list draws nothing.
    /// With a cell 24 high and an image 16 high, the image is placed 4 pixels down and 2 pixels
    /// from the left.
    /// </summary>
    private void DoPaintHeaderImage(PaintHeaderCellBitmapEventArgs e) {
      Image img = null;
      if (e.Image != null)
        img = e.Image;
      else if (e.ImageIndex != -1 && e.ImageList != null && e.ImageList.Images.Count > e.ImageIndex) {
        img = e.ImageList.Images[e.ImageIndex];
      }
      Rectangle rect = e.GridViewCellPaintingEventArgs.CellBounds;
      if (img != null) {
        int ytop = (rect.Height - img.Height) / 2;
        e.GridViewCellPaintingEventArgs.Graphics.DrawImage(img, rect.X + 2, rect.Y + ytop);
      }
    }
    private static bool VisualStyleDisabled() {
      return (!(VisualStyleInformation.IsSupportedByOS && VisualStyleInformation.IsEnabledByUser));
    }
    /// <summary>
    /// OnColumnWidthChanged
    /// </summary>
    protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e) {
      // User resizes are copied into the definition, so a later LoadStructureFromGridDefinition
      // restores them.
      GridColumn col = gridDefinition.GetColumnByIndex(e.Column.Index);
      if (col != null) col.Width = e.Column.Width;
      base.OnColumnWidthChanged(e);
    }
    /// <summary>
    /// OnColumnDisplayIndexChanged
    /// </summary>
    protected override void OnColumnDisplayIndexChanged(System.Windows.Forms.DataGridViewColumnEventArgs e) {
      // The base class runs first, then the new display position is stored in the definition.
      base.OnColumnDisplayIndexChanged(e);
      GridColumn col = gridDefinition.GetColumnByIndex(e.Column.Index);
      if (col != null) col.DisplayIndex = e.Column.DisplayIndex;
    }
    /// <summary>
    /// The arrow fits in a box 7 pixels wide, 10 pixels from the right edge, drawn in shadow and
    /// highlight colors for a bevelled look.
    /// </summary>
    private void DoPaintHeaderSortArrow(Graphics g, Rectangle rect) {
      if (enableSorting)
        if (sortedColumn > -1)
          if ((sortedColumn >= 0) && (sortedColumn <= Columns.Count - 1)) {
            int spaceRight = 10;
            int ytop = (rect.Height - 6) / 2;
            // Any direction other than Ascending draws the triangle with its flat edge on top;
            // Ascending puts the flat edge at the bottom.
            if (sortedDirection != SortDirection.Ascending) {
              Pen p = new Pen(SystemColors.ButtonShadow);
              g.DrawLine(p, rect.X + rect.Width - spaceRight, ytop, rect.X + rect.Width - spaceRight - 7, ytop);
              g.DrawLine(p, rect.X + rect.Width - spaceRight - 7, ytop + 1, rect.X + rect.Width - spaceRight - 4, ytop + 6);
              p = new Pen(SystemColors.ButtonHighlight);
              g.DrawLine(p, rect.X + rect.Width - spaceRight - 3, ytop + 6, rect.X + rect.Width - spaceRight, ytop + 1);
            }
            else {
              Pen p = new Pen(SystemColors.ButtonHighlight);
              g.DrawLine(p, rect.X + rect.Width - spaceRight, ytop + 7, rect.X + rect.Width - spaceRight - 7, ytop + 7);
              g.DrawLine(p, rect.X + rect.Width - spaceRight - 3, ytop, rect.X + rect.Width - spaceRight, ytop + 6);
              p = new Pen(SystemColors.ButtonShadow);
              g.DrawLine(p, rect.X + rect.Width - spaceRight - 7, ytop + 6, rect.X + rect.Width - spaceRight - 4, ytop);
            }
          }
    }
    /// <summary>
    /// A small mark 13 pixels from the right edge shows that a column can be sorted but is not the
    /// sorted one.
    /// </summary>
    private void DoPaintHeaderSortFlag(Graphics g, Rectangle rect) {
      Pen p = new Pen(SystemColors.ButtonShadow);
      int spaceRight = 13;
      int ytop = (rect.Height - 3) / 2;
      g.DrawLine(p, rect.X + rect.Width - spaceRight, ytop, rect.X + rect.Width - spaceRight - 2, ytop);
      g.DrawLine(p, rect.X + rect.Width - spaceRight - 2, ytop + 1, rect.X + rect.Width - spaceRight - 2, ytop + 2);
      p = new Pen(SystemColors.ButtonHighlight);
      g.DrawLine(p, rect.X + rect.Width - spaceRight - 1, ytop + 2, rect.X + rect.Width - spaceRight, ytop + 2);
      g.DrawLine(p, rect.X + rect.Width - spaceRight, ytop + 2, rect.X + rect.Width - spaceRight, ytop + 1);
    }
    /// <summary>
    /// PaintBackground
    /// </summary>
    protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds) {
      base.PaintBackground(graphics, clipBounds, gridBounds);

      // The empty text is drawn only when the grid is enabled, has no rows and the text is not
      // empty, in gray italic, 4 pixels below the headers and 4 from the left.
      if (Enabled && RowCount == 0 && !string.IsNullOrEmpty(EmptyText)) {
        String EmptyListMsg = EmptyText;
        RectangleF rec = new RectangleF(4.0f, ColumnHeadersHeight + 4.0f,
          Width - 8.0f, Height - ColumnHeadersHeight - 8.0f);
        
        using (Font font = new Font(this.Font, FontStyle.Italic)) {
          TextRenderer.DrawText(graphics, EmptyListMsg, font, 
            new Point((int)rec.X, (int)rec.Y), SystemColors.GrayText);
        }
      }
    }
    /// <summary>
    /// WndProc
    /// <para>MouseEnter nastane i pri ToolTip popisku - ignorujem.</para>
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message m) {
      // Messages with id 0x14 are dropped without reaching the base window procedure; all others
      // are passed on.
      if (m.Msg != 0x14)
        base.WndProc(ref m);
    }
    /// <summary>
    /// EnableSorting
    /// </summary>
    public bool EnableSorting {
      // Disabling sorting hides the arrow and the sorted-column tint and makes header clicks
      // ignored; the repaint shows the change at once.
      get { return enableSorting; }
      set {
        enableSorting = value;
        Invalidate();
      }
    }
    #endregion

  }
}
