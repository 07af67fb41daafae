/*
 * A ToolStripButton that shows its own ContextMenuStrip on right mouse down. When Group is
 * non-zero and the button becomes checked, it unchecks the other buttons of the same group on the
 * same ToolStrip, giving radio-style behaviour.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class PKToolStripButton : ToolStripButton
    {
        private ContextMenuStrip _contextMenuStrip;

        public PKToolStripButton(): base() { }
        public PKToolStripButton(string panelCaption, System.Drawing.Image panelImage) : base(panelCaption, panelImage) { }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return _contextMenuStrip; }
            set { _contextMenuStrip = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
          if (e.Button == MouseButtons.Right)
          {
            // Adding the item's Bounds turns the item-relative point into a ToolStrip point; for
            // example, an item at X = 40 clicked at e.X = 5 maps to 45 before PointToScreen.
            if (_contextMenuStrip != null)
              _contextMenuStrip.Show(this.Parent.PointToScreen(new System.Drawing.Point(e.X + this.Bounds.X, e.Y + this.Bounds.Y)));
          }
        }

        private int _Group = 0;

        public int Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            // Group 0 means no group; unchecking runs no sweep, which also ends the chain when the
            // loop below unchecks other buttons.
            if (_Group == 0 || !this.Checked)
                return;

            ToolStrip parent = this.GetCurrentParent();
            if (parent != null)
            {
                PKToolStripButton pkTsb;
                foreach (ToolStripItem item in parent.Items)
                {
                    if (item is PKToolStripButton && item != this)
                    {
                        pkTsb = ((PKToolStripButton)item);
                        if (pkTsb.Checked && pkTsb.Group == _Group)
                        {
                            pkTsb.Checked = false;
                        }
                    }
                }
            }
        }
    }
}
