/*
 * Extends CheckedListBox with owner-drawn items. Items can be highlighted by index with a
 * horizontal gradient and their own font style, and the check box toggles on the first click into
 * it even when CheckOnClick is off. OnSelectedIndexChanged and OnMouseClick share _prevSelected to
 * tell whether a mouse click just changed the selection. OnMouseClick hit-tests the same 13-pixel
 * box that OnDrawItem paints. A CustomDrawItem handler, if attached, draws the area right of the
 * check box; otherwise each item's ToString text passes through OnFormat and is drawn in one line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class AVCheckedListBox : CheckedListBox
    {
        public AVCheckedListBox() : base()
        {
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Default highlight runs left to right (angle 0 in OnDrawItem), from red at alpha 70 to
        /// red at alpha 10.
        /// </summary>
        private Color hightlightStartColor = Color.FromArgb(70, 255, 0, 0);
        private Color hightlightEndColor = Color.FromArgb(10, 255, 0, 0);
        /// <summary>
        /// Indexes of highlighted items; OnDrawItem only asks whether its index is present, so
        /// duplicates add nothing.
        /// </summary>
        private List<int> highlightedItems = new List<int>();
        /// <summary>
        /// Selection index as last recorded by a keyboard or code change, or after a mouse click;
        /// -1 means no selection.
        /// </summary>
        private int _prevSelected = -1;
        private FontStyle _HightlightFontStyle = FontStyle.Bold;

        /// <summary>
        /// Returns the live list, so callers can add several indexes, but changing it does not
        /// repaint; call Invalidate afterwards.
        /// </summary>
        public List<int> HighlightedItems
        {
            get { return highlightedItems; }
        }

        public int HighlightedItem
        {
            // Gives the first highlighted index, or -1 when the list is empty.
            get
            {
                if (highlightedItems.Count == 0)
                    return -1;
                else
                    return highlightedItems[0];
            }
            // Replaces every highlight with this one index and repaints; assigning -1 stores -1,
            // which matches no drawn item.
            set
            {
                highlightedItems.Clear();
                highlightedItems.Add(value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter does not repaint; a new style shows on the next redraw of the highlighted
        /// items.
        /// </summary>
        public FontStyle HightlightFontStyle
        {
            get { return _HightlightFontStyle; }
            set { _HightlightFontStyle = value; }
        }

        public Color HightlightStartColor
        {
            get { return hightlightStartColor; }
            set
            {
                if (hightlightStartColor != value)
                {
                    hightlightStartColor = value;
                    this.Invalidate();
                }
            }
        }

        public Color HightlightEndColor
        {
            get { return hightlightEndColor; }
            set
            {
                if (hightlightEndColor != value)
                {
                    hightlightEndColor = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Records the index only when no mouse button is held, meaning keyboard or programmatic
        /// changes; mouse-driven changes are compared later in OnMouseClick.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (Control.MouseButtons == MouseButtons.None)
                _prevSelected = this.SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Acts only when this click changed the selection and CheckOnClick is off; with
            // CheckOnClick on, the base control toggles the item itself.
            if (_prevSelected != this.SelectedIndex && this.SelectedIndex != -1 && !CheckOnClick)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Rectangle bounds = this.GetItemRectangle(this.SelectedIndex);
                    if (bounds.Contains(e.Location))
                    {
                        // Must match the box OnDrawItem paints at X+1, vertically centred.
                        // Example: a 17-pixel item gives dy = 2, so the box covers X+1..X+13 and
                        // Y+2..Y+14.
                        int checkSize = 13;
                        int dy = (bounds.Height - checkSize) / 2;

                        Rectangle checkBoxBounds = new Rectangle(bounds.X + 1, bounds.Y + dy, checkSize, checkSize);
                        if (checkBoxBounds.Contains(e.Location))
                        {
                            bool isChecked = this.GetItemChecked(this.SelectedIndex);
                            this.SetItemChecked(this.SelectedIndex, !isChecked);
                        }
                    }
                }
            }

            // Updated after every click, so a second click on the same item is left to the base
            // control's own toggling.
            _prevSelected = this.SelectedIndex;
        }

        public delegate void OnCustomDrawItem(object sender, DrawItemEventArgs e);
        public event OnCustomDrawItem CustomDrawItem;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // In the designer the base control paints instead.
            if (this.DesignMode == false)
            {
                // Index -1 arrives when the list is empty; nothing is drawn.
                if (e.Index == -1)
                {
                    return;
                }

                e.DrawBackground();

                int checkSize = 13;
                int dy = (e.Bounds.Height - checkSize) / 2;
                ButtonState state = this.GetItemChecked(e.Index) ? ButtonState.Checked : ButtonState.Normal;
                // The flat style is added unless ThreeDCheckBoxes is set.
                ControlPaint.DrawCheckBox(e.Graphics, e.Bounds.X + 1, e.Bounds.Y + dy, checkSize, checkSize, this.ThreeDCheckBoxes ? state : state | ButtonState.Flat);

                FontStyle style = FontStyle.Regular;

                if (highlightedItems.IndexOf(e.Index) > -1)
                {
                    // Selected items keep the system selection background; the gradient goes only
                    // on unselected highlighted items, though both get the highlight font.
                    if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                    {
                        using (LinearGradientBrush backBrush = new LinearGradientBrush(e.Bounds, hightlightStartColor, hightlightEndColor, 0.0f))
                        {
                            e.Graphics.FillRectangle(backBrush, e.Bounds);
                        }
                    }
                    style = _HightlightFontStyle;
                }

                if (CustomDrawItem != null)
                {
                    Rectangle checkBoxBounds = e.Bounds;
                    // Shifts the area 17 pixels right (13-pixel box plus 4 margin); the width is
                    // left as given.
                    checkBoxBounds.X += checkSize + 4; // +margin
                    // The handler draws the text; this branch does not call DrawFocusRectangle.
                    CustomDrawItem(this, new DrawItemEventArgs(e.Graphics, e.Font, checkBoxBounds, e.Index, e.State, e.ForeColor, e.BackColor));
                }
                else
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Trimming = StringTrimming.None;
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        using (SolidBrush sb = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : this.ForeColor))
                        using (Font f = new Font(this.Font, style))
                        {
                            Rectangle checkBoxBounds = e.Bounds;
                            checkBoxBounds.X += checkSize + 4; // +margin

                            // OnFormat raises the Format event, so handlers can replace the
                            // ToString text before it is drawn.
                            ListControlConvertEventArgs ccea = new ListControlConvertEventArgs(this, typeof(string), this.Items[e.Index]);
                            ccea.Value = this.Items[e.Index].ToString();
                            this.OnFormat(ccea);

                            e.Graphics.DrawString(ccea.Value.ToString(), f, sb, checkBoxBounds, sf);
                        }
                    }
                    e.DrawFocusRectangle();
                }
            }
            else
                base.OnDrawItem(e);
        }
    }
}
