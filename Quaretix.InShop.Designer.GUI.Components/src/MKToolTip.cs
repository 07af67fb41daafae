/*
 * Extends the WinForms tool tip so that, in owner-draw mode, it sizes and paints its own box. The
 * Popup handler measures the title, the text and Image stacked vertically, and the Draw handler
 * paints them in the same order and at the same offsets. The two handlers must agree on that
 * layout, because the size Popup sets is the whole area Draw paints into.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Tool tip that can show a picture. With OwnerDraw set it draws itself: the title in bold, the
    /// text, and Image under them; without OwnerDraw it is a plain ToolTip and Image is not shown.
    /// </summary>
    public class MKToolTip : ToolTip
    {
        /// <summary>
        /// Blank space in pixels around the content, and also the gap between the text and the
        /// image.
        /// </summary>
        private const int Margin = 4;
        private Image image;

        public MKToolTip()
        {
            this.Popup += new PopupEventHandler(toolTip_Popup);
            this.Draw += new DrawToolTipEventHandler(toolTip_Draw);
        }

        /// <summary>
        /// Picture shown under the text when OwnerDraw is set; null for none.
        /// </summary>
        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Returns a new bold font that the caller must dispose; both handlers wrap it in a using
        /// block.
        /// </summary>
        private Font titleFont(Font font)
        {
            return new Font(font, FontStyle.Bold);
        }

        /// <summary>
        /// Widths take the maximum and heights add up. For example, a 50x15 title, 80x13 text and a
        /// 32x32 image give 80x64, and adding margins on every side gives 88x72.
        /// </summary>
        private void toolTip_Popup(object sender, PopupEventArgs e)
        {
            if (!OwnerDraw)
                return;
            string text = GetToolTip(e.AssociatedControl);
            Font font = SystemFonts.StatusFont;
            Size size = Size.Empty;
            if (!String.IsNullOrEmpty(ToolTipTitle))
            {
                using (Font bold = titleFont(font))
                    size = TextRenderer.MeasureText(ToolTipTitle, bold);
            }
            if (!String.IsNullOrEmpty(text))
            {
                Size textSize = TextRenderer.MeasureText(text, font);
                size = new Size(Math.Max(size.Width, textSize.Width), size.Height + textSize.Height);
            }
            if (image != null)
                size = new Size(Math.Max(size.Width, image.Width), size.Height + image.Height + Margin);
            e.ToolTipSize = new Size(size.Width + 2 * Margin, size.Height + 2 * Margin);
        }

        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            Font font = SystemFonts.StatusFont;
            // y advances by each measured height, so every row lands in the space Popup reserved
            // for it.
            int y = e.Bounds.Top + Margin;
            if (!String.IsNullOrEmpty(ToolTipTitle))
            {
                using (Font bold = titleFont(font))
                {
                    TextRenderer.DrawText(e.Graphics, ToolTipTitle, bold, new Point(e.Bounds.Left + Margin, y), SystemColors.InfoText);
                    y += TextRenderer.MeasureText(ToolTipTitle, bold).Height;
                }
            }
            if (!String.IsNullOrEmpty(e.ToolTipText))
            {
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, font, new Point(e.Bounds.Left + Margin, y), SystemColors.InfoText);
                y += TextRenderer.MeasureText(e.ToolTipText, font).Height;
            }
            if (image != null)
                e.Graphics.DrawImage(image, e.Bounds.Left + Margin, y + Margin, image.Width, image.Height);
        }
    }
}
