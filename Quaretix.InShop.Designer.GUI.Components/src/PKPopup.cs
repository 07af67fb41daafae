/*
 * Hosts any control in a borderless drop-down. PKPopup wraps the control in a
 * ToolStripControlHost, keeps host and content sized to its client area, and disposes itself when
 * the content is disposed. A nesting counter lets callers hold the popup open against outside
 * clicks. When Resizable is on, WndProc answers non-client hit tests using the edge and corner
 * rectangles from GripBounds, so Windows carries out the drag resize itself. NativeMethods
 * supplies the message and hit-test constants.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Drop-down window that shows one control (PictureList, the watermark setting panels). The
    /// content keeps its size; Show(control) places the popup under a control. With Resizable set,
    /// its edges can be dragged (content that handles WM_NCHITTEST itself answers HTTRANSPARENT
    /// there, see GripBounds). DisableClose keeps the popup open while the content shows a dialog.
    /// </summary>
    public class PKPopup : ToolStripDropDown
    {
        private Control content;
        private ToolStripControlHost host;
        private bool resizable = false;
        /// <summary>
        /// Number of DisableClose calls not yet matched by EnableClose; user actions can close the
        /// popup only at zero.
        /// </summary>
        private int closeDisabled = 0;

        public PKPopup(Control content)
        {
            if (content == null)
                throw new ArgumentNullException("content");
            this.content = content;
            // Auto-sizing, padding and margins are turned off so the client area equals the
            // content's size, with nothing around the single item.
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Padding = Padding.Empty;
            host.Margin = Padding.Empty;
            Items.Add(host);
            // Setting Size raises OnSizeChanged, which then sizes host and content to the same
            // client area.
            Size = content.Size;
            MinimumSize = content.MinimumSize;
            MaximumSize = content.MaximumSize;
            content.Location = Point.Empty;
            // When the content is disposed, the popup disposes itself too; see content_Disposed.
            content.Disposed += new EventHandler(content_Disposed);
        }

        public Control Content
        {
            get { return content; }
        }

        /// <summary>
        /// Whether the user can resize the popup by its edges.
        /// </summary>
        public bool Resizable
        {
            get { return resizable; }
            set { resizable = value; }
        }

        /// <summary>
        /// Keeps the popup open (e.g. while the content shows a dialog); calls nest.
        /// </summary>
        public void DisableClose()
        {
            closeDisabled++;
        }

        public void EnableClose()
        {
            // Extra EnableClose calls are ignored, so the counter never goes below zero.
            if (closeDisabled > 0)
                closeDisabled--;
        }

        /// <summary>
        /// Shows the popup under the control, left-aligned with it.
        /// </summary>
        public void Show(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            // The point is in the control's coordinates, so (0, Height) is just below its
            // bottom-left corner.
            Show(control, new Point(0, control.Height));
        }

        protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
        {
            // A popup whose content is disposed or being disposed refuses to open.
            if (content.IsDisposed || content.Disposing)
            {
                e.Cancel = true;
                return;
            }
            base.OnOpening(e);
        }

        protected override void OnOpened(EventArgs e)
        {
            // Focus moves to the content so it receives keyboard input at once.
            content.Focus();
            base.OnOpened(e);
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            // Only closes from user actions or focus changes are cancelled; an explicit Close()
            // always goes through, even while closing is disabled.
            if (closeDisabled > 0 && e.CloseReason != ToolStripDropDownCloseReason.CloseCalled)
                e.Cancel = true;
            base.OnClosing(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // host is still null for any size change raised before the constructor creates it.
            if (host != null)
            {
                host.Size = ClientSize;
                content.Size = ClientSize;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Only hit tests on a resizable popup are examined. All other messages, and hit tests
            // outside every grip, go to the base handler.
            if (resizable && m.Msg == NativeMethods.WM_NCHITTEST && onNcHitTest(ref m))
                return;
            base.WndProc(ref m);
        }

        private bool onNcHitTest(ref Message m)
        {
            // Cursor.Position is in screen coordinates, so it is converted to client coordinates
            // before it is compared with the grips.
            Point pt = PointToClient(Cursor.Position);
            GripBounds grips = new GripBounds(ClientRectangle);
            // Corners are tested before edges because each corner rectangle overlaps two edge
            // strips. In a 200x100 client area the bottom-right corner spans x 189 to 200 and y 89
            // to 100, so a point at (195, 97) reports HTBOTTOMRIGHT rather than HTBOTTOM.
            if (grips.BottomRight.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTBOTTOMRIGHT);
            else if (grips.BottomLeft.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTBOTTOMLEFT);
            else if (grips.TopRight.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTTOPRIGHT);
            else if (grips.TopLeft.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTTOPLEFT);
            else if (grips.Bottom.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTBOTTOM);
            else if (grips.Top.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTTOP);
            else if (grips.Right.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTRIGHT);
            else if (grips.Left.Contains(pt))
                m.Result = new IntPtr(NativeMethods.HTLEFT);
            else
                return false;
            // Setting m.Result and skipping the base handler makes Windows treat that spot as a
            // sizing border.
            return true;
        }

        private void content_Disposed(object sender, EventArgs e)
        {
            // The reference is dropped before the popup disposes itself.
            content = null;
            Dispose(true);
        }
    }

    /// <summary>
    /// The resize grips along the edges and in the corners of a rectangle: edges GripSize pixels
    /// wide, corners twice that.
    /// </summary>
    public struct GripBounds
    {
        private const int GripSize = 6;
        /// <summary>
        /// 12 pixels, twice GripSize.
        /// </summary>
        private const int CornerGripSize = GripSize << 1;

        private Rectangle clientRectangle;

        public GripBounds(Rectangle clientRectangle)
        {
            this.clientRectangle = clientRectangle;
        }

        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
        }

        public Rectangle Bottom
        {
            get
            {
                // Rectangle is a struct, so each getter changes a copy and the stored rectangle
                // stays the same.
                Rectangle rect = clientRectangle;
                // With Bottom at 100, the strip starts at y 95 and is 6 pixels high.
                rect.Y = rect.Bottom - GripSize + 1;
                rect.Height = GripSize;
                return rect;
            }
        }

        public Rectangle BottomRight
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Y = rect.Bottom - CornerGripSize + 1;
                rect.Height = CornerGripSize;
                // For a client rectangle 200 wide, X becomes 189.
                rect.X = rect.Width - CornerGripSize + 1;
                rect.Width = CornerGripSize;
                return rect;
            }
        }

        public Rectangle Top
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Height = GripSize;
                return rect;
            }
        }

        public Rectangle TopRight
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Height = CornerGripSize;
                rect.X = rect.Width - CornerGripSize + 1;
                rect.Width = CornerGripSize;
                return rect;
            }
        }

        public Rectangle Left
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Width = GripSize;
                return rect;
            }
        }

        public Rectangle BottomLeft
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Width = CornerGripSize;
                // A height of 100 puts this corner's top at y 89.
                rect.Y = rect.Height - CornerGripSize + 1;
                rect.Height = CornerGripSize;
                return rect;
            }
        }

        public Rectangle Right
        {
            get
            {
                Rectangle rect = clientRectangle;
                // A width of 200 gives a strip starting at x 195.
                rect.X = rect.Right - GripSize + 1;
                rect.Width = GripSize;
                return rect;
            }
        }

        public Rectangle TopLeft
        {
            get
            {
                Rectangle rect = clientRectangle;
                rect.Width = CornerGripSize;
                rect.Height = CornerGripSize;
                return rect;
            }
        }
    }

    /// <summary>
    /// Window messages, hit-test codes and the MINMAXINFO structure used by the resizable popups.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Standard Win32 message numbers, and the hit-test codes a WM_NCHITTEST handler returns in
        /// the message result.
        /// </summary>
        public const int WM_GETMINMAXINFO = 0x0024;
        public const int WM_NCHITTEST = 0x0084;

        /// <summary>
        /// HTTRANSPARENT passes the hit test on to the window beneath.
        /// </summary>
        public const int HTTRANSPARENT = -1;
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so the struct can be marshalled
        /// to the native MINMAXINFO layout of five point-sized pairs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public Point reserved;
            public Size maxSize;
            public Point maxPosition;
            public Size minTrackSize;
            public Size maxTrackSize;
        }
    }
}
