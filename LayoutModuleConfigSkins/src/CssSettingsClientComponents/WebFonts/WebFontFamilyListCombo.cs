/*
 * Owner-drawn drop-down list of web font families that keeps its own list and copies it into the
 * base ComboBox items, optionally prefixed by a blank row at index 0 that means nothing is chosen.
 * Setting Items or EmptyEnabled rebuilds the base items through fillCombo, and the shadowing
 * SelectedIndex and SelectedItem convert between that offset list and the caller's view.
 * OnDrawItem paints each open row with the caption in a 140-pixel left column and, when present,
 * the short description to its right in a font built from the caption's family name. The closed
 * box shows only the caption or the not-selected text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    public class WebFontFamilyListCombo : System.Windows.Forms.ComboBox
    {
        public WebFontFamilyListCombo()
        {
            InitializeComponent();
            // Text painted for the blank row at index 0, and in the closed box while that row is
            // selected.
            this.FontNotSelectedText = " nevybráno ";
            this.DoubleBuffered = true;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Owner draw with a fixed row height sends every row through OnDrawItem, and
            // DropDownList stops the user from typing a value that is not in the list.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 300;
        }

        /// <summary>
        /// Caller's list without the blank row; base.Items is rebuilt from it and can be one entry
        /// longer.
        /// </summary>
        private List<WebFontFamilyList> _items;
        /// <summary>
        /// Hides ComboBox.Items, so code holding this control as a plain ComboBox still sees
        /// base.Items with the blank row. Assigning rebuilds the base items at once, and later
        /// changes to the kept list reference are not shown until fillCombo runs again.
        /// </summary>
        public new List<WebFontFamilyList> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                this.fillCombo();
            }
        }

        /// <summary>
        /// Gives an index into Items rather than base.Items: with the blank row on, base index 3
        /// becomes 2, the blank row gives -1, and no selection gives -2.
        /// </summary>
        public new int SelectedIndex
        {
            get
            {
                if (EmptyEnabled) return base.SelectedIndex - 1;
                else return base.SelectedIndex;
            }
        }

        private string notSelectedText;
        public string FontNotSelectedText { get { return notSelectedText; } set { notSelectedText = value; } }

        /// <summary>
        /// Defaults to true, so a blank row is inserted unless callers turn it off.
        /// </summary>
        private bool emptyEnabled = true;
        public bool EmptyEnabled
        {
            get { return emptyEnabled; }
            set
            {
                emptyEnabled = value;
                // The rebuild clears the base items and does not restore the current selection.
                fillCombo();
            }
        }

        public new WebFontFamilyList SelectedItem
        {
            get
            {
                // Raw base index, which still counts the blank row.
                int ndx = base.SelectedIndex;
                if (ndx >= 0 || (ndx == 0 && !EmptyEnabled))
                {
                    // With the blank row on, index 0 holds String.Empty, so the as cast yields
                    // null; -1 also returns null.
                    if (ndx < base.Items.Count && ndx > -1) return base.Items[ndx] as WebFontFamilyList;
                } // if (ndx >= 0)

                return null;
            }
            set
            {
                // Null selects index 0, which is the blank row when EmptyEnabled is set and
                // otherwise the first font; an empty list clears the selection.
                if (value == null)
                {
                    if (base.Items.Count > 0) base.SelectedIndex = 0;
                    else base.SelectedIndex = -1;
                }
                else
                {
                    // Starts past the blank row so it can never match.
                    int start = 0;
                    if (EmptyEnabled) start = 1;

                    for (int i = start; i <= base.Items.Count - 1; i++)
                    {
                        // Matches by ToString, ignoring case, so a different instance naming the
                        // same font selects the existing row instead of adding a duplicate.
                        if (String.Compare(base.Items[i].ToString(), value.ToString(), true) == 0)
                        {
                            base.SelectedIndex = i;
                            return;
                        } // if
                    } // for

                    // An unknown font is appended to both lists and selected, which keeps base
                    // index equal to list index plus one while the blank row is on.
                    if (this._items == null) this._items = new List<WebFontFamilyList>();
                    this._items.Add(value);
                    base.Items.Add(value);
                    base.SelectedIndex = base.Items.Count - 1;
                } // else
            }
        }
     
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (this.DesignMode) e.DrawBackground();

            // Caption column width in pixels; the description fills the rest. For bounds 300 wide
            // at X=0, the caption spans 16 to 140 (124 wide) and the description spans 140 to 300
            // (160 wide).
            const int left = 140;
            string sNone = this.FontNotSelectedText;
            e.DrawBackground();

            // The cast reaches the base ComboBox members, so combo.SelectedIndex and combo.Items
            // below use raw indices that include the blank row.
            System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)this;
            string caption = string.Empty;
            string desc = string.Empty;
            // Only real font rows fill caption and desc; the blank row and index -1 leave both
            // empty.
            if (e.Index > 0 || (e.Index == 0 && !emptyEnabled))
            {
                WebFontFamilyList item = combo.Items[e.Index] as WebFontFamilyList;
                if (item != null)
                {
                    caption = item.Title;
                    desc = item.ShortDescription;
                }
            }

            // ComboBoxEdit marks painting of the closed box's edit area, which gets one line of
            // text with no columns or gradient.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags = StringFormatFlags.NoWrap;

                    // A raw SelectedIndex of 0 with the blank row on means nothing is chosen, so
                    // the not-selected text replaces the empty caption.
                    e.Graphics.DrawString(((combo.SelectedIndex == 0 && emptyEnabled) ? sNone : caption),
                    combo.Font, ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                    SystemBrushes.HighlightText : System.Drawing.SystemBrushes.ControlText, e.Bounds, format);
                } // using
            }
            else
            {


                Rectangle back = new Rectangle(e.Bounds.X, e.Bounds.Y,
                    left, e.Bounds.Height);

                Rectangle point = new Rectangle(e.Bounds.X + left, e.Bounds.Y,
                    e.Bounds.Width - left, e.Bounds.Height);

                Rectangle textRect = new Rectangle(e.Bounds.X + 16, e.Bounds.Y,
                    left - 16, e.Bounds.Height);

                // Blank row in the open list: bold not-selected text over a horizontal gradient in
                // the caption column.
                if (e.Index == 0 && emptyEnabled)
                {
                    using (Font fontBold = new Font(combo.Font, FontStyle.Bold))
                    {
                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Center;
                            format.Trimming = StringTrimming.EllipsisCharacter;
                            format.FormatFlags = StringFormatFlags.NoWrap;

                            // Selected rows keep the highlight background from DrawBackground, so
                            // the gradient is painted only on unselected rows.
                            if (!((e.State & DrawItemState.Selected) == DrawItemState.Selected))
                            {
                                using (LinearGradientBrush backFill = new LinearGradientBrush(back, System.Drawing.Color.FromArgb(255, 220, 220), System.Drawing.SystemColors.ControlLightLight, 0f))
                                {
                                    e.Graphics.FillRectangle(backFill, back);
                                } // using
                            }

                            e.Graphics.DrawString(sNone,
                            fontBold, ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                            SystemBrushes.HighlightText : System.Drawing.SystemBrushes.ControlText, textRect, format);
                        } // using
                    } // using
                } // if
                else
                {
                    // Uses the caption as a family name so the description below previews the
                    // font, while the caption itself stays in the control font.
                    using (Font font = new Font(caption, this.Font.Size))
                    {
                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Center;
                            format.Trimming = StringTrimming.EllipsisCharacter;
                            format.FormatFlags = StringFormatFlags.NoWrap;

                            if (!((e.State & DrawItemState.Selected) == DrawItemState.Selected))
                            {
                                using (LinearGradientBrush backFill = new LinearGradientBrush(back, ControlPaint.LightLight(SystemColors.ControlLight),
                                    SystemColors.ControlLightLight, 0f))
                                {
                                    e.Graphics.FillRectangle(backFill, back);
                                } // using
                            }

                            e.Graphics.DrawString(caption,
                                combo.Font, ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                SystemBrushes.HighlightText : System.Drawing.SystemBrushes.ControlText, textRect, format);

                            // Rows without a short description show only the caption column.
                            if (!String.IsNullOrEmpty(desc))
                                e.Graphics.DrawString(desc,
                                font, ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                SystemBrushes.HighlightText : System.Drawing.SystemBrushes.ControlText, point, format);
                            
                        } // using
                    } // using
                } // else
            } // else
          

            // Drawn last so it sits over the gradient and the text.
            e.DrawFocusRectangle();
        }

        private void fillCombo()
        {
            // In design mode the base items are left untouched.
            if (this.DesignMode) return;

            // BeginUpdate holds off repaints during the rebuild, and the finally runs EndUpdate
            // even on the early return for a null list, which leaves the box empty.
            this.BeginUpdate();
            try
            {
                base.Items.Clear();
                if (this._items == null) return;

                if (this.EmptyEnabled)
                {
                    // Placeholder at index 0; SelectedIndex, SelectedItem and OnDrawItem all rely
                    // on this offset.
                    base.Items.Add(String.Empty);
                }

                for (int i = 0; i < this._items.Count; i++)
                {
                    base.Items.Add(this._items[i]);
                }
            }
            finally { this.EndUpdate(); }
        }
#region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal; base.Dispose runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

#endregion


 
    }
}
