namespace Quaretix.InShop.Designer.Modules
{
    partial class LayoutForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbLayouts = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.SuspendLayout();
            // 
            // lbLayouts
            // 
            this.lbLayouts.BackColor = System.Drawing.SystemColors.Window;
            this.lbLayouts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbLayouts.ColumnWidth = 130;
            this.lbLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLayouts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbLayouts.FormattingEnabled = true;
            this.lbLayouts.IntegralHeight = false;
            this.lbLayouts.ItemHeight = 100;
            this.lbLayouts.Location = new System.Drawing.Point(0, 0);
            this.lbLayouts.MultiColumn = true;
            this.lbLayouts.Name = "lbLayouts";
            this.lbLayouts.Size = new System.Drawing.Size(658, 141);
            this.lbLayouts.TabIndex = 1;
            this.lbLayouts.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbLayouts_DrawItem);
            this.lbLayouts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbLayouts_KeyDown);
            this.lbLayouts.Click += new System.EventHandler(this.lbLayouts_SelectedIndexChanged);
            // 
            // LayoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 141);
            this.Controls.Add(this.lbLayouts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LayoutForm";
            this.ResumeLayout(false);
        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbLayouts;
        private System.Windows.Forms.ImageList images;
    }
}
