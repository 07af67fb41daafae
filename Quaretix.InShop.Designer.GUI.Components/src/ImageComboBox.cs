using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Owner-drawn combo box that shows an image before each item's text. The image comes from the
    /// NeedBitmap event (index and item of the row being drawn); with no image only the text is
    /// drawn. The owner sets DrawMode to an owner-draw mode.
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        public delegate void OnNeedBitmap(object sender, int index, object listItem, ref Image image);

        public event OnNeedBitmap NeedBitmap;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Image image = null;
                if (NeedBitmap != null)
                    NeedBitmap(this, e.Index, item, ref image);

                int textLeft = e.Bounds.Left + 2;
                if (image != null)
                {
                    int size = e.Bounds.Height - 2;
                    e.Graphics.DrawImage(image, new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 1, size, size));
                    textLeft += size + 3;
                }
                Rectangle textBounds = new Rectangle(textLeft, e.Bounds.Top, e.Bounds.Right - textLeft, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, textBounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
