/*
 * ImageListBox subclass that owns a component container, disposed together with the control, and
 * sets a default name and a 316x229 size.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class MkFileListBox : ImageListBox
    {
        private System.ComponentModel.IContainer components = null;

        public MkFileListBox()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MkFileListBox
            // 
            this.Name = "MkFileListBox";
            this.Size = new System.Drawing.Size(316, 229);
            this.ResumeLayout(false);

        }
    }
}
