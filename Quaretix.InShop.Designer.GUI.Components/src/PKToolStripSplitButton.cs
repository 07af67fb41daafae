using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Split button that can stay pressed like a checked ToolStripButton: while Checked its button
    /// part is drawn highlighted with a frame.
    /// </summary>
    public class PKToolStripSplitButton : ToolStripSplitButton
    {
        private bool _checked = false;

        public PKToolStripSplitButton()
            : base()
        {
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                Invalidate();
            }
        }

        private ContextMenuStrip _contextMenuStrip;

        /// <summary>
        /// Menu shown when the button is right-clicked (a ToolStripItem has no ContextMenuStrip of its own).
        /// </summary>
        public ContextMenuStrip ContextMenuStrip
        {
            get { return _contextMenuStrip; }
            set { _contextMenuStrip = value; }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && _contextMenuStrip != null && Owner != null)
                _contextMenuStrip.Show(Owner, new Point(Bounds.Left + e.X, Bounds.Top + e.Y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_checked)
            {
                Rectangle bounds = ButtonBounds;
                bounds.Width -= 1;
                bounds.Height -= 1;
                using (SolidBrush brush = new SolidBrush(SystemColors.GradientInactiveCaption))
                    e.Graphics.FillRectangle(brush, bounds);
                using (Pen pen = new Pen(SystemColors.Highlight))
                    e.Graphics.DrawRectangle(pen, bounds);
            }
            base.OnPaint(e);
        }
    }
}
