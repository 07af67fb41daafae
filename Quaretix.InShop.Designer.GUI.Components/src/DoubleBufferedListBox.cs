using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// this is a bufferer listbox.
    /// </summary>
    public class DoubleBufferedListBox : ListBox
    {

        public const int WM_PAINT = 0xF;
        public const int WM_PRINT = 0x0317;
        public const int WM_PRINTCLIENT = 0x0318;
        public const int WM_ERASEBKGND = 0x14;

        //use this bitmap to draw each to in
        private Bitmap bufferBmp = null;

        //Calculate the area where the listbox is currently
        //visible and cache this bitmap for the future
        protected Bitmap GetBitmap(Graphics g)
        {
            // The cached bitmap is rebuilt only when none exists yet or the client area has
            // changed size, so after a resize it always matches the visible area.
            if (bufferBmp == null || bufferBmp.Size != ClientRectangle.Size)
            {
                bufferBmp = new Bitmap(ClientRectangle.Width,
                                           ClientRectangle.Height, g);
            }

            return bufferBmp;
        }

        public DoubleBufferedListBox()
        {
            DoubleBuffered = true;
            // Background erasing and drawing happen in one paint pass, and with the buffering
            // styles below this removes flicker. ResizeRedraw repaints the whole control on each
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }

}
