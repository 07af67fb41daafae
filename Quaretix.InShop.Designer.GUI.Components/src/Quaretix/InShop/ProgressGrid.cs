using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop
{
  /// <summary>
  /// Grid in virtual mode that shows each action as a bold row followed by its sub-actions as
  /// indented rows. Values are pulled on demand from the flattened indexes list, so
  /// UpdateGridLayout must run after any add or delete before the rows reflect it.
  /// </summary>
  public class ProgressGrid : DataGridView
  {
    #region Fields
    /// <summary>
    /// Top-level actions in insertion order; sub-actions are owned by their parent's SubActions
    /// list.
    /// </summary>
    private List<ProgressAction> actions;
    /// <summary>
    /// Flattened row order used for painting and lookup: each action followed directly by its
    /// sub-actions. Row index equals list index. It is rebuilt only by UpdateGridLayout.
    /// </summary>
    private List<object> indexes;
    private ImageList imageList;
    private Color progressBackgroundColor = SystemColors.Window;
    private Color progressFrameColor = SystemColors.ControlDarkDark;
    private Color progressColor = Color.FromArgb(166, 202, 240);
    private Color progressGradientColor = Color.FromArgb(26, 53, 119);
    private Color progressPreloadColor = Color.Snow;
    private Color progressPreloadGradientColor = Color.Silver;
    private Color mainProgressBackgroundColor = SystemColors.Window;
    private Color mainProgressFrameColor = SystemColors.ControlDarkDark;
    private Color mainProgressColor = Color.FromArgb(240, 166, 167);
    private Color mainProgressGradientColor = Color.FromArgb(119, 42, 24);
    private Color progressLightTextColor = Color.White;
    private Color progressDarkTextColor = Color.Black;
    private Color mainProgressLightTextColor = Color.White;
    private Color mainProgressDarkTextColor = Color.Black;
    private Color horizontalLinesColor;
    private bool drawHorizontalLines;
    private int subActionDisplayOffset;
    #endregion
    #region Globalization ----------------------------------
    private LanguageManager _LanguageManager;

    public LanguageManager LanguageManager { get { return _LanguageManager; } set { _LanguageManager = value; } }

    /// <summary>
    /// Looks up "ProgressGrid." + key in the "Exchanges" section. Falls back to def when there is
    /// no language manager or the lookup returns null or empty.
    /// </summary>
    private string getText(string key, string def)
    {
      if (_LanguageManager != null)
      {
        string result = _LanguageManager.GetString("Exchanges", "ProgressGrid." + key);
        if (String.IsNullOrEmpty(result)) return def; else return result;
      }
      else return def;
    }
#endregion
#region Constructors
    public ProgressGrid(LanguageManager langManager)
    {
      _LanguageManager = langManager;
      #region DataGrid setting
      // Rows are painted by hand on every progress update, so double buffering keeps frequent
      // repaints from flickering.
      DoubleBuffered = true;
      BackgroundColor = SystemColors.Window;
      BorderStyle = BorderStyle.FixedSingle;
      actions = new List<ProgressAction>();
      indexes = new List<object>();
      RowHeadersVisible = false;
      ColumnHeadersHeight = 20;
      ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
      RowTemplate.Height = 20;
      // Virtual mode makes the grid ask OnCellValueNeeded for values instead of storing them, so
      // RowCount alone decides how many rows exist.
      VirtualMode = true;
      ReadOnly = true;
      this.Enabled = true;
      drawHorizontalLines = true;
      horizontalLinesColor = SystemColors.ControlLight;
      subActionDisplayOffset = 20;
      #endregion
      PrepareLayout();
    }
#endregion
#region Layout preparation-------------------------------
    private void PrepareLayout()
    {
      // All columns are rebuilt here. Suspending layout avoids a relayout for each removal and
      // addition.
      SuspendLayout();
      try
      {
        while (Columns.Count > 0) Columns.RemoveAt(0);

        // Columns are added only at run time. The header-text properties check Columns.Count, so
        // they return an empty string in the designer.
        if (!DesignMode)
        {
          DataGridViewColumn nameColumn = new DataGridViewTextBoxColumn();
          nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
          // Fill weights 40/40/20 split the width as name 40%, progress 40% and details 20%.
          nameColumn.FillWeight = 40;
          nameColumn.HeaderText = getText("colActionName", "Název akce");
          Columns.Add(nameColumn);

          DataGridViewColumn progressColumn = new DataGridViewTextBoxColumn();
          progressColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
          progressColumn.FillWeight = 40;
          progressColumn.HeaderText = getText("colProgress", "Průběh");
          Columns.Add(progressColumn);

          DataGridViewColumn descriptionColumn = new DataGridViewTextBoxColumn();
          descriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
          descriptionColumn.FillWeight = 20;
          descriptionColumn.HeaderText = getText("colDescription", "Detaily");
          Columns.Add(descriptionColumn);

          AllowUserToOrderColumns = false;
          AllowUserToResizeColumns = false;
          AllowUserToResizeRows = false;
        }
      }
      finally
      {
        ResumeLayout();
      }
    }
    #endregion
    #region Drawing
    /// <summary>
    /// Requested to draw horizontal lines
    /// </summary>
    public bool DrawHorizontalLines
    {
      get { return drawHorizontalLines; }
      set { drawHorizontalLines = value; Invalidate(); }
    }
    /// <summary>
    /// Color of the horizontal lines drawn to separate items
    /// </summary>
    public Color HorizontalLinesColor
    {
      get { return horizontalLinesColor; }
      set { horizontalLinesColor = value; Invalidate(); }
    }
    /// <summary>
    /// Horizontal offset of the subaction's name and progress bar
    /// </summary>
    public int SubActionDisplayOffset
    {
      get { return subActionDisplayOffset; }
      set { subActionDisplayOffset = value; Invalidate(); }
    }

    protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
    {
      // The progress column gets no value because its cell is drawn entirely in OnCellPainting.
      base.OnCellValueNeeded(e);
      switch (e.ColumnIndex)
      {
        case 0: //name
          {
            // The row count can briefly exceed indexes after actions change and before
            // UpdateGridLayout runs, so out-of-range rows are left empty.
            if (indexes != null && e.RowIndex < indexes.Count)
            {
              e.Value = ((ProgressAction)indexes[e.RowIndex]).Name;
            }
            break;
          }
        case 1: //progress - draws directly
          {
            break;
          }
        case 2: //description
          {
            if (indexes != null && e.RowIndex < indexes.Count)
            {
              e.Value = ((ProgressAction)indexes[e.RowIndex]).Description;
            }
            break;
          }
      }
    }

    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
    {
      base.OnCellPainting(e);
      // Header cells (row -1) and rows not backed by indexes fall back to default painting.
      if (e.RowIndex == -1 || e.RowIndex > indexes.Count - 1) //declining any other drawing
      {
        e.Handled = false;
        return;
      }

      if (e.RowIndex >= 0)
      {
        e.Handled = true;

        // The type check must come before the cast. A ProgressSubAction is also a ProgressAction,
        // so the cast succeeds for both kinds of row.
        bool isSubAction = indexes[e.RowIndex] is ProgressSubAction;
        ProgressAction action = (ProgressAction)indexes[e.RowIndex];

        DrawBackground(e, isSubAction);

        using (StringFormat sf = new StringFormat())
        {
          sf.Alignment = StringAlignment.Near;
          sf.LineAlignment = StringAlignment.Center;
          sf.FormatFlags = StringFormatFlags.NoWrap;
          sf.Trimming = StringTrimming.EllipsisCharacter;

          switch (e.ColumnIndex)
          {
            case 0: //name
              {
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                  Font font = new Font(Font, FontStyle.Regular);
                  // A 2px inset on every side keeps the text off the grid lines.
                  Rectangle r = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y + 2, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                  if (isSubAction)
                  {
                    // Sub-action names shift right by SubActionDisplayOffset (default 20px) to
                    // show nesting under the parent action.
                    r.X += subActionDisplayOffset;
                    r.Width -= subActionDisplayOffset;
                  }
                  else
                  {
                    font = new Font(Font, FontStyle.Bold);
                  }
                  // An image index of -1 (the default) or a missing image list means no icon.
                  // Otherwise the text moves 18px right to make room for the icon.
                  if (action.ImageIndex > -1 && imageList != null)
                  {
                      e.Graphics.DrawImage(imageList.Images[action.ImageIndex], r.X, r.Y);
                      r.X += 18;
                      r.Width -= 18;
                  }

                  e.Graphics.DrawString(action.Name, font, brush, r, sf);
                  font.Dispose();
                }
                break;
              }
            case 1: //progress graf
              {
                DrawProgressBar(e, action, isSubAction);
                break;
              }
            case 2: //description
              {
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                  // Description text gets a 4px left inset only.
                  Rectangle r = e.CellBounds;
                  r.X += 4;
                  r.Width -= 4;
                  e.Graphics.DrawString(action.Description, Font, brush, r, sf);
                }
                break;
              }
          }
        }
      }
      else e.Handled = false;
    }
    /// <summary>
    /// Color used for drawing sub-action progress bar frame
    /// </summary>
    public Color ProgressFrameColor { get { return progressFrameColor; } set { progressFrameColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the start of the sub-action progress bar
    /// </summary>
    public Color ProgressColor { get { return progressColor; } set { progressColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the start of the sub-action preloading progress bar
    /// </summary>
    public Color ProgressPreloadColor { get { return progressPreloadColor; } set { progressPreloadColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the end of the sub-action preloading progress bar
    /// </summary>
    public Color ProgressPreloadGradientColor { get { return progressPreloadGradientColor; } set { progressPreloadGradientColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the end of the sub-action progress bar
    /// </summary>
    public Color ProgressGradientColor { get { return progressGradientColor; } set { progressGradientColor = value; Invalidate(); } }
    /// <summary>
    /// Color of the sub-action progress bar background
    /// </summary>
    public Color ProgressBackgroundColor { get { return progressBackgroundColor; } set { progressBackgroundColor = value; Invalidate(); } }
    /// <summary>
    /// Color used for drawing action progress bar
    /// </summary>
    public Color MainProgressFrameColor { get { return mainProgressFrameColor; } set { mainProgressFrameColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the start of the action progress bar
    /// </summary>
    public Color MainProgressColor { get { return mainProgressColor; } set { mainProgressColor = value; Invalidate(); } }
    /// <summary>
    /// Color on the end of the action progress bar
    /// </summary>
    public Color MainProgressGradientColor { get { return mainProgressGradientColor; } set { mainProgressGradientColor = value; Invalidate(); } }
    /// <summary>
    /// Color of the action progress bar background
    /// </summary>
    public Color MainProgressBackgroundColor { get { return mainProgressBackgroundColor; } set { mainProgressBackgroundColor = value; Invalidate(); } }
    /// <summary>
    /// Brightest text color for the sub-action progerss bar
    /// </summary>
    public Color ProgressLightTextColor { get { return progressLightTextColor; } set { if (progressLightTextColor != value) { progressLightTextColor = value; Invalidate(); } } }
    /// <summary>
    /// Darkest text color for the sub-action progerss bar
    /// </summary>
    public Color ProgressDarkTextColor { get { return progressDarkTextColor; } set { if (progressDarkTextColor != value) { progressDarkTextColor = value; Invalidate(); } } }
    /// <summary>
    /// Brightest text color for the action progerss bar
    /// </summary>
    public Color MainProgressLightTextColor { get { return mainProgressLightTextColor; } set { if (mainProgressLightTextColor != value) { mainProgressLightTextColor = value; Invalidate(); } } }
    /// <summary>
    /// Darkest text color for the action progerss bar
    /// </summary>
    public Color MainProgressDarkTextColor { get { return mainProgressDarkTextColor; } set { if (mainProgressDarkTextColor != value) { mainProgressDarkTextColor = value; Invalidate(); } } }
    /// <summary>
    /// Updates progress toi the specified action
    /// </summary>
    /// <param name="id">ID of the action</param>
    /// <param name="progress">Count of the processed record</param>
    /// <param name="description">Step description</param>
    public void ProgressAction(Guid id, long progress, string description)
    {
      // Unknown ids are ignored. Only the cells whose value actually changed are invalidated,
      // which keeps repaints cheap when updates are frequent.
      ProgressAction action = GetAction(id);
      if (action != null)
      {
        if (action.Progress != progress)
        {
          action.Progress = progress;
          InvalidateCell(1, indexes.IndexOf(action));
        }
        if (action.Description != description)
        {
          action.Description = description;
          InvalidateCell(2, indexes.IndexOf(action));
        }
      }
    }
    /// <summary>
    /// Updates progress toi the specified sub-action
    /// </summary>
    /// <param name="id">ID of the sub-action</param>
    /// <param name="progress">Count of the processed record</param>
    /// <param name="description">Step description</param>
    public void ProgressSubAction(Guid id, long progress, string description)
    {
      // The row is invalidated only if it is currently in indexes and within RowCount. A
      // sub-action added since the last UpdateGridLayout has no row yet.
      ProgressSubAction subAction = GetSubAction(id);
      if (subAction != null)
      {
        if (subAction.Progress != progress)
        {
          subAction.Progress = progress;
          int index = indexes.IndexOf(subAction);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(1, indexes.IndexOf(subAction));
        }
        if (subAction.Description != description)
        {
          subAction.Description = description;
          int index = indexes.IndexOf(subAction);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(2, indexes.IndexOf(subAction));
        }
      }
    }

    public void ProgressPreloadSubAction(Guid id, long preloadProgress, long preloadMaxCount, string description)
    {
      ProgressSubAction subAction = GetSubAction(id);
      if (subAction != null)
      {
        // PreloadMaxCount is set once, on the first non-zero value, and must be set before
        // PreloadProgress. The PreloadProgress setter clamps to PreloadMaxCount, so while the
        // maximum is 0 every preload value would become 0.
        if ((subAction.PreloadMaxCount == 0) && (preloadMaxCount != 0)) subAction.PreloadMaxCount = preloadMaxCount;
        if (subAction.PreloadProgress != preloadProgress)
        {
          subAction.PreloadProgress = preloadProgress;
          int index = indexes.IndexOf(subAction);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(1, indexes.IndexOf(subAction));
        }
        if (subAction.Description != description)
        {
          subAction.Description = description;
          int index = indexes.IndexOf(subAction);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(2, indexes.IndexOf(subAction));
        }
      }
    }

    /// <summary>
    /// Changes image for the specified action
    /// </summary>
    /// <param name="id">Action's ID</param>
    /// <param name="imageIndex">Action's new image index</param>
    public void SetActionImage(Guid id, int imageIndex)
    {
      ProgressAction action = GetAction(id);
      if (action != null)
        if (action.ImageIndex != imageIndex)
        {
          action.ImageIndex = imageIndex;
          int index = indexes.IndexOf(action);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(0, indexes.IndexOf(action));
        }
    }
    /// <summary>
    /// Changes image for the specified sub-action
    /// </summary>
    /// <param name="id">Sub-action's ID</param>
    /// <param name="imageIndex">Sub-action's new image index</param>
    public void SetSubActionImage(Guid id, int imageIndex)
    {
      ProgressSubAction subAction = GetSubAction(id);
      if (subAction != null)
        if (subAction.ImageIndex != imageIndex)
        {
          subAction.ImageIndex = imageIndex;
          int index = indexes.IndexOf(subAction);
          if (index >= 0 && index < this.Rows.Count)
            InvalidateCell(0, indexes.IndexOf(subAction));
        }
    }
    /// <summary>
    /// Draws progress bar for an action or subaction
    /// </summary>
    /// <param name="e">Event handling parameters</param>
    /// <param name="action"> action to draw</param>
    /// <param name="isSubAction">true if the action is a sub-action</param>
    private void DrawProgressBar(DataGridViewCellPaintingEventArgs e, ProgressAction action, bool isSubAction)
    {
      // Nothing is drawn, not even the frame, until there is some progress or some preload
      // progress. An empty cell means the action has not started.
      if ((action.MaximumProgress > -1 && action.Progress > 0) || (action.PreloadMaxCount > 0 && action.PreloadProgress > 0))
      {
        // Example: a cell 110x20 gives a frame of 100x12. After the 1px inset below, the inner bar
        // is 98x10.
        Rectangle progressBarRectangle = new Rectangle(e.CellBounds.X + 5, e.CellBounds.Y + 4, e.CellBounds.Width - 10, e.CellBounds.Height - 8);

        using (Brush brush = new SolidBrush(isSubAction ? progressFrameColor : mainProgressFrameColor))
        {
          e.Graphics.FillRectangle(brush, progressBarRectangle);
        }
        progressBarRectangle.Inflate(-1, -1);
        int fullWidth = progressBarRectangle.Width;

        using (Brush brush = new SolidBrush(isSubAction ? progressBackgroundColor : mainProgressBackgroundColor))
        {
          e.Graphics.FillRectangle(brush, progressBarRectangle);
        }

        Rectangle r = progressBarRectangle;
        // Integer scaling: 98px * 25 / 100 = 24px. A maximum of 0 or less draws no filled part and
        // avoids dividing by zero.
        if (action.MaximumProgress > 0)
          r.Width = Convert.ToInt32((fullWidth * action.Progress) / action.MaximumProgress);
        else
          r.Width = 0;

        if ((action.PreloadProgress > 0) && (action.PreloadMaxCount > 0)) //preloading progress bar
        {
          // The preload bar starts where the progress fill ends, so the two bars sit side by side.
          Rectangle preloadArea = new Rectangle(new Point(r.Right, progressBarRectangle.Location.Y), progressBarRectangle.Size);
          // The preload width is measured from the bar start and then has the progress width and
          // 1px subtracted. Example: preload 50/100 over 98px gives 49 - 24 - 1 = 24px. When
          // progress has overtaken preload, the result is 0 or less and nothing is drawn.
          preloadArea.Width = Convert.ToInt32((fullWidth * action.PreloadProgress) / action.PreloadMaxCount);
          preloadArea.Width = preloadArea.Width - r.Width - 1;

          if (preloadArea.Width > 0)
          {
            // The preload bar always uses the sub-action preload colors, even for main action
            // rows.
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(preloadArea, this.progressPreloadColor, this.progressPreloadGradientColor, 90))
            {
              e.Graphics.FillRectangle(brush, preloadArea);
            }
          }
        }

        // The percentage appears only once there is a visible fill. That also ensures
        // MaximumProgress > 0 for the division below.
        if (r.Width > 0)
        {//progress bar
          using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(r, isSubAction ? progressColor : mainProgressColor, isSubAction ? progressGradientColor : mainProgressGradientColor, 90))
          {
            e.Graphics.FillRectangle(brush, r);
          }
          //percents
          using (StringFormat f = new StringFormat())
          {
            f.Alignment = StringAlignment.Center;
            f.LineAlignment = StringAlignment.Center;
            f.FormatFlags = StringFormatFlags.NoWrap;

            // Example: 25 of 100 gives 25%. Integer division truncates, so 99.9% shows as 99.
            int percent = Convert.ToInt32((100 * action.Progress) / action.MaximumProgress);
            using (Font font = new Font(Font.FontFamily, 7, FontStyle.Regular))
            {
              // The label is drawn twice. First the dark color over the whole bar, then the light
              // color clipped to the filled width, so the text changes color exactly where the
              // fill ends.
              using (SolidBrush brush = new SolidBrush(isSubAction ? progressDarkTextColor : mainProgressDarkTextColor))
                e.Graphics.DrawString(percent.ToString() + "%", font, brush, progressBarRectangle, f);

              using (SolidBrush brush = new SolidBrush(isSubAction ? progressLightTextColor : mainProgressLightTextColor))
              {
                Rectangle clip = new Rectangle(progressBarRectangle.X, progressBarRectangle.Y, r.Width, progressBarRectangle.Height);
                e.Graphics.SetClip(clip);
                e.Graphics.DrawString(percent.ToString() + "%", font, brush, progressBarRectangle, f);
                // The clip must be reset, or later cells painted with this Graphics would be cut
                // to the filled area.
                e.Graphics.ResetClip();
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Draws background for an action or sub-action
    /// </summary>
    /// <param name="e">Event handling parameters</param>
    /// <param name="isSubAction">true if the action is a sub-action</param>
    private void DrawBackground(DataGridViewCellPaintingEventArgs e, bool isSubAction)
    {
      // Only the name cell of a main action gets a horizontal gradient, which marks the group
      // header. All other cells get a flat fill.
      if (!isSubAction && e.ColumnIndex == 0)
      {//main action background
        using (System.Drawing.Drawing2D.LinearGradientBrush bb = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, SystemColors.ControlLight, SystemColors.ControlLightLight, 0f))
        {
          e.Graphics.FillRectangle(bb, e.CellBounds);
        }
      }
      else
      {//white background
        using (SolidBrush bb = new SolidBrush(SystemColors.ControlLightLight))
        {
          e.Graphics.FillRectangle(bb, e.CellBounds);
        }
      }

      if (drawHorizontalLines)
      {
        using (Pen hp = new Pen(horizontalLinesColor))
        {
          // The separator sits on the last pixel row of the cell, inside its bounds, so the next
          // row's fill does not cover it.
          e.Graphics.DrawLine(hp, e.CellBounds.X, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
        }
      }
    }
    #endregion
    #region Properties
    /// <summary>
    /// Header text for the column with action names
    /// </summary>
    public string ColumnActionNameHeaderText
    {
      get
      {
        if (Columns.Count > 0) return Columns[0].HeaderText;
        else return string.Empty;
      }
      set
      {
        if (Columns.Count > 0) Columns[0].HeaderText = value;
      }
    }
    /// <summary>
    /// Header text for the column with action progress
    /// </summary>
    public string ColumnProgressHeaderText
    {
      get
      {
        // The check only tests for any columns; indexes 1 and 2 rely on PrepareLayout having added
        // all three together.
        if (Columns.Count > 0) return Columns[1].HeaderText;
        else return string.Empty;
      }
      set
      {
        if (Columns.Count > 0) Columns[1].HeaderText = value;
      }
    }
    /// <summary>
    /// Header text for the column with action descriptions
    /// </summary>
    public string ColumnDescriptionHeaderText
    {
      get
      {
        if (Columns.Count > 0) return Columns[2].HeaderText;
        else return string.Empty;
      }
      set
      {
        if (Columns.Count > 0) Columns[2].HeaderText = value;
      }
    }

    /// <summary>
    /// Changing the list does not invalidate, so icons appear on the next repaint.
    /// </summary>
    public ImageList ImageList
    {
      get { return imageList; }
      set
      {
        imageList = value;
      }
    }
    #endregion
    /// <summary>
    /// Updates drid after actions manipulations
    /// </summary>
    public void UpdateGridLayout()
    {
      SuspendLayout();
      try
      {
        // Rows are rebuilt from scratch as parent, then its children, in list order. Setting
        // RowCount lets the virtual grid drop or add rows to match.
        indexes.Clear();
        foreach (ProgressAction action in actions)
        {
          indexes.Add(action);
          foreach (ProgressSubAction subAction in action.SubActions)
            indexes.Add(subAction);
        }

        RowCount = indexes.Count;
      }
      finally
      {
        ResumeLayout();
      }
      Invalidate();
    }

    #region Action methods
    /// <summary>
    /// Starts a new action
    /// </summary>
    /// <param name="name">Action name</param>
    /// <param name="description">Step description</param>
    /// <param name="imageIndex">Image displayed before the action's name</param>
    /// <param name="progress">Action current progress</param>
    /// <param name="maximumProgress">Action's count for 100% value</param>
    /// <returns>Action's GUID</returns>
    public Guid AddAction(string name, string description, int imageIndex, long progress, long maximumProgress)
    {
      ProgressAction action = new ProgressAction();
      action.Name = name;
      action.Description = description;
      action.ImageIndex = imageIndex;
      action.MaximumProgress = maximumProgress;
      action.Progress = progress;
      action.ID = Guid.NewGuid();
      actions.Add(action);

      return action.ID;
    }
    /// <summary>
    /// Starts a new action
    /// </summary>
    /// <param name="id">Action's ID</param>
    /// <param name="name">Action name</param>
    /// <param name="description">Step description</param>
    /// <param name="imageIndex">Image displayed before the action's name</param>
    /// <param name="progress">Action current progress</param>
    /// <param name="maximumProgress">Action's count for 100% value</param>
    /// <returns>Action's GUID</returns>
    public Guid AddAction(Guid id, string name, string description, int imageIndex, long progress, long maximumProgress)
    {
      ProgressAction action = new ProgressAction();
      action.Name = name;
      action.Description = description;
      action.ImageIndex = imageIndex;
      action.MaximumProgress = maximumProgress;
      action.Progress = progress;
      action.ID = id;
      actions.Add(action);

      return action.ID;
    }

    /// <summary>
    /// Returns the properties of the action
    /// </summary>
    /// <param name="id">Action's ID</param>
    /// <returns>Action's properties</returns>
    public ProgressAction GetAction(Guid id)
    {
      // Linear search over top-level actions only. It returns null when nothing matches, and
      // callers treat null as "ignore".
      ProgressAction result = null;
      foreach (ProgressAction action in actions)
        if (action.ID.CompareTo(id) == 0)
        {
          result = action;
          break;
        }
      return result;
    }

    /// <summary>
    /// Removes an action from the internal action list
    /// </summary>
    /// <param name="id">Action's ID</param>
    public void DeleteAction(Guid id)
    {
      // This removes the action together with its sub-actions, because they live in its SubActions
      // list. The rows stay until UpdateGridLayout runs.
      ProgressAction action = GetAction(id);
      if (action != null) actions.Remove(action);
    }

    /// <summary>
    /// Starts a new sub-action
    /// </summary>
    /// <param name="parentAction">Parent action's ID</param>
    /// <param name="name">Sub-action name</param>
    /// <param name="description">Step description</param>
    /// <param name="imageIndex">Image displayed before the sub-action's name</param>
    /// <returns></returns>
    public Guid AddSubAction(Guid parentAction, string name, string description, int imageIndex, long progress, long maximumProgress)
    {
      ProgressAction action = GetAction(parentAction);
      // Unlike updates, adding under an unknown parent throws instead of being ignored.
      if (action == null) throw new Exception("Action with id: " + parentAction.ToString() + " doesn't exists!");

      ProgressSubAction subAction = new ProgressSubAction();

      subAction.Name = name;
      subAction.Description = description;
      subAction.ImageIndex = imageIndex;
      subAction.MaximumProgress = maximumProgress;
      subAction.Progress = progress;
      subAction.ID = Guid.NewGuid();
      action.SubActions.Add(subAction);

      return subAction.ID;
    }
    /// <summary>
    /// Starts a new sub-action
    /// </summary>
    /// <param name="id">Sub-action's ID</param>
    /// <param name="parentAction">Parent action's ID</param>
    /// <param name="name">Sub-action name</param>
    /// <param name="description">Step description</param>
    /// <param name="imageIndex">Image displayed before the sub-action's name</param>
    /// <returns></returns>
    public Guid AddSubAction(Guid id, Guid parentAction, string name, string description, int imageIndex, long progress, long maximumProgress)
    {
      ProgressAction action = GetAction(parentAction);
      if (action == null) throw new Exception("Action with id: " + parentAction.ToString() + " doesn't exists!");

      ProgressSubAction subAction = new ProgressSubAction();

      subAction.Name = name;
      subAction.Description = description;
      subAction.ImageIndex = imageIndex;
      subAction.MaximumProgress = maximumProgress;
      subAction.Progress = progress;
      subAction.ID = id;
      action.SubActions.Add(subAction);

      return subAction.ID;
    }

    /// <summary>
    /// Returns the properties of the sub-action
    /// </summary>
    /// <param name="id">sub-action's ID</param>
    /// <returns>sub-action's properties</returns>
    public ProgressSubAction GetSubAction(Guid id)
    {
      ProgressSubAction result = null;
      // Searches every action's children in order and returns the first match, or null.
      foreach (ProgressAction action in actions)
      {
        foreach (ProgressSubAction subAction in action.SubActions)
          if (subAction.ID.CompareTo(id) == 0)
          {
            return subAction;
          }
      }

      return result;
    }

    /// <summary>
    /// Removes a sub-action from the internal sub-action list
    /// </summary>
    /// <param name="id">Sub-action's ID</param>
    public void DeleteSubAction(Guid id)
    {
      // The sub-action is found first so the removal only walks the parent lists when the ID
      // exists.
      ProgressSubAction subAction = GetSubAction(id);
      if (subAction == null) return;

      foreach (ProgressAction action in actions)
        if (action.SubActions.IndexOf(subAction) > -1)
        {
          action.SubActions.Remove(subAction);
          break;
        }
    }

    /// <summary>
    /// Scrolls to display the cell of the spediefed action / sub-action
    /// </summary>
    /// <param name="id">Action or sub-action ID to display</param>
    public void FocusAction(Guid id)
    {
      // The ID is checked as an action first, then as a sub-action. Nothing happens if it is not
      // in indexes, for example before UpdateGridLayout.
      int index = -1;
      ProgressAction action = GetAction(id);
      if (action != null) index = indexes.IndexOf(action);
      else
      {
        ProgressSubAction subAction = GetSubAction(id);
        if (subAction != null) index = indexes.IndexOf(subAction);
      }

      // Scrolls so the row is the first visible one, not merely brought into view.
      if (index > -1) FirstDisplayedScrollingRowIndex = index;
    }
    /// <summary>
    /// Returns identificator of a previos sub-action of the cpecified sub-action. If the previous eleent is an action, Empty GUID is returned
    /// </summary>
    /// <param name="id">ID of the sub action</param>
    /// <returns>ID of the previous sub-action or Empty GUID</returns>
    public Guid GetPreviousSubAction(Guid id) {
        ProgressSubAction subAction = GetSubAction(id);
        if (subAction == null) 
            return Guid.Empty;
        else { 
            // This depends on the flattened order. The row just above is either a sibling
            // sub-action or the parent action, which returns Empty. Index 0 can only be an action.
            int prev = indexes.IndexOf(subAction) - 1;
            if (prev >= 0) {
                if (!(indexes[prev] is ProgressSubAction))
                    return Guid.Empty;
                else
                    return ((ProgressSubAction)indexes[prev]).ID;
            }
            else
                return Guid.Empty;
        }
    }
    #endregion
  }


  /// <summary>
  /// Represents action for ProgressGrid
  /// </summary>
  public class ProgressAction
  {
    #region Constructors
    /// <summary>
    /// Defaults are no image (-1) and a maximum of 100, so progress reads as a percentage unless a
    /// maximum is given.
    /// </summary>
    public ProgressAction()
    {
      id = Guid.Empty;
      progress = 0;
      // MaximumProgress must be set before Progress, since the Progress setter clamps to the
      // maximum current at that moment.
      maximumProgress = 100;
      imageIndex = -1;
      name = string.Empty;
      description = string.Empty;
      subActions = new List<ProgressSubAction>();
    }
    #endregion

    #region Fields
    private Guid id;
    private long progress;
    private long maximumProgress;
    private string name;
    private string description;
    private int imageIndex;
    private List<ProgressSubAction> subActions;
    /// <summary>
    /// This is a plain property, not virtual, so through a ProgressAction reference it returns
    /// false even for sub-actions. The grid uses a type check instead.
    /// </summary>
    public bool IsSubAction { get { return false; } }
    private long preloadProgress = 0;
    private long preloadMaxCount = 0;
    #endregion

    #region Properties
    /// <summary>
    /// The list of sub-actions - child items of the action
    /// </summary>
    public List<ProgressSubAction> SubActions { get { return subActions; } }
    /// <summary>
    /// Unique identificator of the action
    /// </summary>
    public Guid ID { get { return id; } set { id = value; } }
    /// <summary>
    /// Name of the action displayed in the most-left column
    /// </summary>
    public string Name { get { return name; } set { name = value; } }
    /// <summary>
    /// Curent progress of the action, clamped to MaximumProgress. A negative maximum (the count
    /// is not known yet) clamps nothing, so an action added with progress 0 and maximum -1 starts at 0.
    /// </summary>
    public long Progress { get { return progress; } set { progress = maximumProgress < 0 ? value : Math.Min(value, maximumProgress); } }
    /// <summary>
    /// Preloaded progress of the action
    /// </summary>
    public long PreloadProgress { get { return preloadProgress; } set { preloadProgress = Math.Min(value, PreloadMaxCount); } }
    /// <summary>
    /// Maximum preload progress of the action
    /// </summary>
    public long PreloadMaxCount { get { return preloadMaxCount; } set { preloadMaxCount = value; } }
    /// <summary>
    /// Maximum progress of the action (correspons to 100% progress)
    /// </summary>
    public long MaximumProgress { get { return maximumProgress; } set { maximumProgress = value; } }
    /// <summary>
    /// Text displayed in the right-most column describing the current action step
    /// </summary>
    public string Description { get { return description; } set { description = value; } }
    /// <summary>
    /// The image displayed to the left of the action name
    /// </summary>
    public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
    #endregion
  }
  /// <summary>
  /// Represents sub-action for ProgressGrid
  /// </summary>
  public class ProgressSubAction : ProgressAction
  {
    /// <summary>
    /// This hides the base property and answers true only when the variable's static type is
    /// ProgressSubAction.
    /// </summary>
    public bool IsSubAction { get { return true; } }

    #region Constructors
    public ProgressSubAction()
    {
    }
    #endregion
  }
}
