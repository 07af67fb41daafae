namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    partial class ModuleControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tsDiscussion = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.discControl = new Quaretix.InShop.Designer.Modules.DiscussionModule.DiscControl();
            this.tsDiscussion.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsDiscussion
            // 
            this.tsDiscussion.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsDiscussion.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave});
            this.tsDiscussion.Location = new System.Drawing.Point(0, 0);
            this.tsDiscussion.Name = "tsDiscussion";
            this.tsDiscussion.Size = new System.Drawing.Size(700, 25);
            this.tsDiscussion.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSave.Enabled = false;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(44, 22);
            this.btnSave.Text = "Uložit";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // discControl
            // 
            this.discControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.discControl.Location = new System.Drawing.Point(0, 25);
            this.discControl.Name = "discControl";
            this.discControl.Size = new System.Drawing.Size(700, 575);
            this.discControl.TabIndex = 1;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.discControl);
            this.Controls.Add(this.tsDiscussion);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(700, 600);
            this.tsDiscussion.ResumeLayout(false);
            this.tsDiscussion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsDiscussion;
        private System.Windows.Forms.ToolStripButton btnSave;
        private Quaretix.InShop.Designer.Modules.DiscussionModule.DiscControl discControl;
    }
}
