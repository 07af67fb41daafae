namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    partial class TagCombineForm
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
            this.lblDescription = new System.Windows.Forms.Label();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpTags = new System.Windows.Forms.TabPage();
            this.tagControl = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.tcMain.SuspendLayout();
            this.tpTags.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Location = new System.Drawing.Point(0, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(6);
            this.lblDescription.Size = new System.Drawing.Size(684, 48);
            this.lblDescription.TabIndex = 0;
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpTags);
            this.tcMain.Controls.Add(this.tpTexts);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 48);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(684, 424);
            this.tcMain.TabIndex = 1;
            // 
            // tpTags
            // 
            this.tpTags.Controls.Add(this.tagControl);
            this.tpTags.Location = new System.Drawing.Point(4, 22);
            this.tpTags.Name = "tpTags";
            this.tpTags.Size = new System.Drawing.Size(676, 398);
            this.tpTags.TabIndex = 0;
            this.tpTags.Text = "Nastavení";
            this.tpTags.UseVisualStyleBackColor = true;
            // 
            // tagControl
            // 
            this.tagControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagControl.Location = new System.Drawing.Point(0, 0);
            this.tagControl.Name = "tagControl";
            this.tagControl.Size = new System.Drawing.Size(676, 398);
            this.tagControl.TabIndex = 0;
            // 
            // tpTexts
            // 
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Size = new System.Drawing.Size(676, 398);
            this.tpTexts.TabIndex = 1;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 472);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(684, 40);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(597, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // TagCombineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(684, 512);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "TagCombineForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tcMain.ResumeLayout(false);
            this.tpTags.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpTags;
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl tagControl;
        private System.Windows.Forms.TabPage tpTexts;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnClose;
    }
}
