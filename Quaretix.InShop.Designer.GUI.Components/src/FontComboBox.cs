/*
 * An owner-drawn drop-down list of installed font families. InsertFontList fills the list with an
 * empty placeholder at index 0, shown as nothingString, followed by each family that has a regular
 * style, and sets the column and drop-down widths from measured names. The SelectedItem setter
 * selects a name case-insensitively or appends an unknown one, and records in the itemsFlag array,
 * kept parallel to Items, which entries were appended this way. OnDrawItem uses the index and that
 * flag to draw the placeholder, an installed font with a preview in its own typeface, or an
 * appended name without a preview.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.GUI.Components.Properties;

namespace Quaretix.InShop.Designer.GUI.Components {
  public class FontComboBox : ComboBox {

    public FontComboBox() {

      DoubleBuffered = true;
      // DropDownList allows only listed entries to be chosen, and OwnerDrawFixed sends every row
      // through OnDrawItem.
      DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      DropDownHeight = 300;
    }

    /// <summary>
    /// Holds the widest family name in the control font and never shrinks between calls;
    /// InsertFontList caps it at firstColMaxWidth only after using the full width to size the
    /// drop-down.
    /// </summary>
    int firstColWidth               = 0;
    int firstColMaxWidth            = 160;
    string nothingString            = "(Není vybráno)";

    /// <summary>
    /// Runs parallel to Items: true marks an entry appended by the SelectedItem setter instead of
    /// taken from the installed list.
    /// </summary>
    bool[] itemsFlag;

    public void InsertFontList() {
      // Skips enumerating fonts while the control is in the designer.
      if(DesignMode)
        return;

      // EndUpdate runs in the finally block, so painting resumes even if measuring fails.
      BeginUpdate();
      try {
        Items.Clear();
        // The placeholder at index 0; the SelectedItem search starts at 1, so it can never match.
        Items.Add(string.Empty);

        using(Graphics g = Graphics.FromHwnd(this.Handle)) {
          int currFirstColWidth;
          int DropDownMaxWidth = 0;
          int currDropDownMaxWidth;

          FontFamily newFamily;
          Font testFont;

          foreach(FontFamily newFontFamily in FontFamily.Families) {
            // Only families with a regular style are listed, because the preview Font created
            // below uses the regular style.
            if(newFontFamily.IsStyleAvailable(FontStyle.Regular)) {
              currFirstColWidth = (int)g.MeasureString(newFontFamily.Name, this.Font).Width;
              if(currFirstColWidth > firstColWidth)
                firstColWidth = currFirstColWidth;

              // Measures each name in its own typeface to size the preview column; the font is
              // disposed in the finally block.
              testFont = new Font(newFontFamily, this.Font.Size);
              try {
                currDropDownMaxWidth = (int)g.MeasureString(newFontFamily.Name, testFont).Width;
                if(currDropDownMaxWidth > DropDownMaxWidth)
                  DropDownMaxWidth = currDropDownMaxWidth;
              }
              finally {
                if(testFont != null)
                  testFont.Dispose();
              }
              Items.Add(newFontFamily.Name);
            }
          }
          // Every flag starts false, because each entry here comes from the installed list.
          itemsFlag = new bool[Items.Count];

          // The drop-down width is the widest name in the control font plus the widest name in its
          // own font. For example, 210 + 250 gives 460; the first column is then capped at 160, so
          // the preview column gets the remaining room.
          DropDownWidth = firstColWidth + DropDownMaxWidth;
          firstColWidth = Math.Min(firstColMaxWidth, firstColWidth);
        }
        // Starts on the placeholder.
        SelectedIndex = 0;
      }
      finally {
        EndUpdate();
      }
    }

    public object SelectedItem {
      get {
        if(SelectedIndex >= 0)
          return Items[SelectedIndex];
        else
          return null;
      }
      set {
        // Null clears the selection instead of selecting the placeholder.
        if(value == null) {
          SelectedIndex = -1;
          return;
        }
        // Case-insensitive match on the text of each entry, skipping the placeholder.
        for(int i = 1; i <= Items.Count - 1; i++) {
          if(string.Compare(Items[i].ToString(), value.ToString(), true) == 0) {
            SelectedIndex = i;
            return;
          }
        }
        // An unknown name is appended, and its flag is set so it is drawn as a missing font.
        // Calling this before InsertFontList starts a new itemsFlag.
        Items.Add(value);
        // Grows the flag array by one, copies the old flags and marks only the new last entry.
        bool[] newItemsFlag = new bool[Items.Count];
        for(int i = 0; itemsFlag != null && i <= itemsFlag.Length - 1; i++) {
          newItemsFlag[i] = itemsFlag[i];
        }
        newItemsFlag[Items.Count - 1] = true;
        itemsFlag = newItemsFlag;
        SelectedIndex = Items.Count - 1;
      }
    }

    public string NothingString {
      get { return nothingString; }
      set { nothingString = value; Invalidate(); }
    }

    protected override void OnDrawItem(DrawItemEventArgs e) {
      e.DrawBackground();

      // Index -1 gets just the background.
      if(e.Index == -1)
        return;

      // The closed box shows nothingString while the placeholder is selected, and otherwise the
      // item's text.
      if((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit) {
        using(StringFormat stringFormat = new StringFormat()) {
          stringFormat.Alignment = StringAlignment.Near;
          stringFormat.LineAlignment = StringAlignment.Center;
          stringFormat.Trimming = StringTrimming.EllipsisCharacter;
          stringFormat.FormatFlags = StringFormatFlags.NoWrap;

          e.Graphics.DrawString(
              (SelectedIndex == 0 ? nothingString : Items[e.Index].ToString()), this.Font,
              ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText),
              e.Bounds,
              stringFormat);
        }
      }
      else {
        // font name column
        Rectangle recFont = new Rectangle(e.Bounds.X, e.Bounds.Y, firstColWidth, e.Bounds.Height);
        // font preview column
        Rectangle recCandidate = new Rectangle(e.Bounds.X + firstColWidth, e.Bounds.Y, e.Bounds.Width - firstColWidth, e.Bounds.Height);
        // font name text next to the icon
        Rectangle recText = new Rectangle(e.Bounds.X + 16, e.Bounds.Y, firstColWidth - 16, e.Bounds.Height);

        // The placeholder is handled first and returns early, so itemsFlag is never read for index
        // 0 and no focus rectangle is drawn on this row.
        if(e.Index == 0) {
          // Nothing item
          using(Font boldFont = new Font(this.Font, FontStyle.Bold)) {
            using(StringFormat stringFormat = new StringFormat()) {
              stringFormat.Alignment = StringAlignment.Near;
              stringFormat.LineAlignment = StringAlignment.Center;
              stringFormat.Trimming = StringTrimming.EllipsisCharacter;
              stringFormat.FormatFlags = StringFormatFlags.NoWrap;

              // Each gradient is painted only on unselected rows, so the selection highlight from
              // DrawBackground stays visible.
              if(!((e.State & DrawItemState.Selected) == DrawItemState.Selected)) {
                using(LinearGradientBrush linGrBrush = new LinearGradientBrush(recFont, Color.FromArgb(255, 220, 220), SystemColors.ControlLightLight, 0f))
                  e.Graphics.FillRectangle(linGrBrush, recFont);
              }
              e.Graphics.DrawString(
                  nothingString, boldFont,
                  ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText), recText, stringFormat);
              e.Graphics.DrawImage(Resources.red_cube, e.Bounds.X, e.Bounds.Y, 16, 16);
            }
          }
          return;
        }

        // An installed font shows its name in the control font on the left and the same name in
        // its own typeface in the right column.
        if(!itemsFlag[e.Index]) {
          // installed font item
          using(Font testFont = new Font(Items[e.Index].ToString(), this.Font.Size)) {
            using(StringFormat stringFormat = new StringFormat()) {
              stringFormat.Alignment = StringAlignment.Near;
              stringFormat.LineAlignment = StringAlignment.Center;
              stringFormat.Trimming = StringTrimming.EllipsisCharacter;
              stringFormat.FormatFlags = StringFormatFlags.NoWrap;

              if(!((e.State & DrawItemState.Selected) == DrawItemState.Selected)) {
                using(LinearGradientBrush linGrBrush = new LinearGradientBrush(recFont, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0f))
                  e.Graphics.FillRectangle(linGrBrush, recFont);
              }
              e.Graphics.DrawString(
                  Items[e.Index].ToString(), this.Font,
                  ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText), recText, stringFormat);
              e.Graphics.DrawString(
                  Items[e.Index].ToString(), testFont,
                  ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText), recCandidate, stringFormat);
              e.Graphics.DrawImage(Resources.yellow_cube, e.Bounds.X, e.Bounds.Y, 16, 16);
            }
          }
        }
        else {
          // font added by selection, not in the installed list
          using(Font normalFont = new Font(this.Font, FontStyle.Regular)) {
            using(StringFormat stringFormat = new StringFormat()) {
              stringFormat.Alignment = StringAlignment.Near;
              stringFormat.LineAlignment = StringAlignment.Center;
              stringFormat.Trimming = StringTrimming.EllipsisCharacter;
              stringFormat.FormatFlags = StringFormatFlags.NoWrap;

              // Appended names get a different tint, a red cube and no preview column.
              if(!((e.State & DrawItemState.Selected) == DrawItemState.Selected)) {
                using(LinearGradientBrush linGrBrush = new LinearGradientBrush(recFont, Color.FromArgb(255, 255, 220), SystemColors.ControlLightLight, 0f))
                  e.Graphics.FillRectangle(linGrBrush, recFont);
              }
              e.Graphics.DrawString(
                  Items[e.Index].ToString(), normalFont,
                  ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText), recText, stringFormat);
              e.Graphics.DrawImage(Resources.red_cube, e.Bounds.X, e.Bounds.Y, 16, 16);
            }
          }
        }
      }
      e.DrawFocusRectangle();
    }
  }
}
