#pragma warning disable 1591

namespace Quaretix.InShop.Designer.GUI.Components
{
    partial class LogProtocolExplorer
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary> 
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogProtocolExplorer));
            this.cmsFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aktualizovatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trvDateFolder = new System.Windows.Forms.TreeView();
            this.logProtocolViewer1 = new LogProtocolViewer();
            this.cmsFolder.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsFolder
            // 
            this.cmsFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aktualizovatToolStripMenuItem,
            this.tmiDelete});
            this.cmsFolder.Name = "cmsFolder";
            this.cmsFolder.Size = new System.Drawing.Size(158, 48);
            this.cmsFolder.Opening += new System.ComponentModel.CancelEventHandler(this.cmsFolder_Opening);
            // 
            // aktualizovatToolStripMenuItem
            // 
            this.aktualizovatToolStripMenuItem.Name = "aktualizovatToolStripMenuItem";
            this.aktualizovatToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.aktualizovatToolStripMenuItem.Text = "Aktualizovat";
            this.aktualizovatToolStripMenuItem.Click += new System.EventHandler(this.aktualizovatToolStripMenuItem_Click);
            // 
            // tmiDelete
            // 
            this.tmiDelete.Name = "tmiDelete";
            this.tmiDelete.Size = new System.Drawing.Size(157, 22);
            this.tmiDelete.Text = "Smazat vybrané";
            this.tmiDelete.Click += new System.EventHandler(this.tmiDelete_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "status_unknown.png");
            this.imageList1.Images.SetKeyName(1, "ok_16x16_greencheck.png");
            this.imageList1.Images.SetKeyName(2, "error_16x16_red.png");
            this.imageList1.Images.SetKeyName(3, "status_warning.png");
            this.imageList1.Images.SetKeyName(4, "Warning_16x16.png");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trvDateFolder);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.logProtocolViewer1);
            this.splitContainer1.Size = new System.Drawing.Size(764, 415);
            this.splitContainer1.SplitterDistance = 247;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 3;
            // 
            // trvDateFolder
            // 
            this.trvDateFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvDateFolder.ContextMenuStrip = this.cmsFolder;
            this.trvDateFolder.HideSelection = false;
            this.trvDateFolder.HotTracking = true;
            this.trvDateFolder.Location = new System.Drawing.Point(3, 3);
            this.trvDateFolder.Name = "trvDateFolder";
            this.trvDateFolder.Size = new System.Drawing.Size(241, 409);
            this.trvDateFolder.StateImageList = this.imageList1;
            this.trvDateFolder.TabIndex = 2;
            this.trvDateFolder.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvDateFolder_BeforeExpand);
            this.trvDateFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvDateFolder_AfterSelect);
            this.trvDateFolder.Click += new System.EventHandler(this.trvDateFolder_Click);
            this.trvDateFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvDateFolder_KeyDown);
            this.trvDateFolder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trvDateFolder_MouseDoubleClick);
            // 
            // logProtocolViewer1
            // 
            this.logProtocolViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logProtocolViewer1.Enabled = false;
            this.logProtocolViewer1.LanguageManager = null;
            this.logProtocolViewer1.Location = new System.Drawing.Point(13, 3);
            this.logProtocolViewer1.MainTitle = null;
            this.logProtocolViewer1.Name = "logProtocolViewer1";
            this.logProtocolViewer1.Size = new System.Drawing.Size(501, 409);
            this.logProtocolViewer1.TabIndex = 3;
            // 
            // LogProtocolExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "LogProtocolExplorer";
            this.Size = new System.Drawing.Size(767, 421);
            this.Load += new System.EventHandler(this.LogProtocolExplorer_Load);
            this.cmsFolder.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cmsFolder;
        private System.Windows.Forms.ToolStripMenuItem aktualizovatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tmiDelete;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView trvDateFolder;
        private LogProtocolViewer logProtocolViewer1;

    }
}

#pragma warning restore 1591
