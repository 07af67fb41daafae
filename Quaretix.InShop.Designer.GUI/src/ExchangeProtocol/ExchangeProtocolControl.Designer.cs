namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
	partial class ExchangeProtocolControl
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpSummary;
		private System.Windows.Forms.TabPage tpSource;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private ListViewEmbeddedControls.ListViewEx listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.Label lblActionResult;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panelTip;
		private System.Windows.Forms.Label lblTip;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExchangeProtocolControl));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpSummary = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.panelTip = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblTip = new System.Windows.Forms.Label();
			this.listView1 = new ListViewEmbeddedControls.ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.lblAction = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblActionResult = new System.Windows.Forms.Label();
			this.tpSource = new System.Windows.Forms.TabPage();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.tabControl1.SuspendLayout();
			this.tpSummary.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelTip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tpSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpSummary);
			this.tabControl1.Controls.Add(this.tpSource);
			this.tabControl1.Location = new System.Drawing.Point(3, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(588, 412);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
			// 
			// tpSummary
			// 
			this.tpSummary.Controls.Add(this.splitContainer1);
			this.tpSummary.Location = new System.Drawing.Point(4, 22);
			this.tpSummary.Name = "tpSummary";
			this.tpSummary.Padding = new System.Windows.Forms.Padding(3);
			this.tpSummary.Size = new System.Drawing.Size(580, 386);
			this.tpSummary.TabIndex = 0;
			this.tpSummary.Text = "Souhrn";
			this.tpSummary.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.panelTip);
			this.splitContainer1.Panel1.Controls.Add(this.listView1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.lblAction);
			this.splitContainer1.Panel2.Controls.Add(this.treeView1);
			this.splitContainer1.Panel2.Controls.Add(this.lblActionResult);
			this.splitContainer1.Size = new System.Drawing.Size(574, 380);
			this.splitContainer1.SplitterDistance = 197;
			this.splitContainer1.TabIndex = 0;
			// 
			// panelTip
			// 
			this.panelTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelTip.Controls.Add(this.pictureBox1);
			this.panelTip.Controls.Add(this.lblTip);
			this.panelTip.Location = new System.Drawing.Point(0, 151);
			this.panelTip.Name = "panelTip";
			this.panelTip.Size = new System.Drawing.Size(567, 44);
			this.panelTip.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(5, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(35, 40);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// lblTip
			// 
			this.lblTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTip.Location = new System.Drawing.Point(45, 0);
			this.lblTip.Margin = new System.Windows.Forms.Padding(3);
			this.lblTip.Name = "lblTip";
			this.lblTip.Size = new System.Drawing.Size(515, 41);
			this.lblTip.TabIndex = 0;
			this.lblTip.Text = "Tip - dlouhý vysvětlující text se spoustou dalších slov, abc defgadůfjaů dfkjaů jůadjsf ůkladsůfjiadfjvyůc vjjkyh j asdůfljaůs fjcuiovyotzolsjcnycxjhvůjk ůsdf asl  dfhyhjcv hlyhx vl";
			// 
			// listView1
			// 
			this.listView1.AllowDrop = true;
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader4});
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(567, 145);
			this.listView1.TabIndex = 3;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView1_DragDrop);
			this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
			this.listView1.DragOver += new System.Windows.Forms.DragEventHandler(this.listView1_DragOver);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
			this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Titulek";
			this.columnHeader1.Width = 209;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Text";
			this.columnHeader2.Width = 277;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "";
			this.columnHeader4.Width = 33;
			// 
			// lblAction
			// 
			this.lblAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblAction.AutoSize = true;
			this.lblAction.Location = new System.Drawing.Point(8, 161);
			this.lblAction.Name = "lblAction";
			this.lblAction.Size = new System.Drawing.Size(32, 13);
			this.lblAction.TabIndex = 4;
			this.lblAction.Text = "Akce";
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(567, 158);
			this.treeView1.TabIndex = 2;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "_ok.png");
			this.imageList1.Images.SetKeyName(1, "_warning_without_frame.png");
			this.imageList1.Images.SetKeyName(2, "_error.png");
			this.imageList1.Images.SetKeyName(3, "Stop_20x20.png");
			this.imageList1.Images.SetKeyName(4, "_pending.png");
			// 
			// lblActionResult
			// 
			this.lblActionResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblActionResult.Location = new System.Drawing.Point(357, 161);
			this.lblActionResult.Name = "lblActionResult";
			this.lblActionResult.Size = new System.Drawing.Size(214, 18);
			this.lblActionResult.TabIndex = 5;
			this.lblActionResult.Text = "Výsledek akce a další texty";
			this.lblActionResult.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tpSource
			// 
			this.tpSource.Controls.Add(this.webBrowser1);
			this.tpSource.Location = new System.Drawing.Point(4, 22);
			this.tpSource.Name = "tpSource";
			this.tpSource.Padding = new System.Windows.Forms.Padding(3);
			this.tpSource.Size = new System.Drawing.Size(580, 386);
			this.tpSource.TabIndex = 1;
			this.tpSource.Text = "XML tvar";
			this.tpSource.UseVisualStyleBackColor = true;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowser1.Location = new System.Drawing.Point(0, 3);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(580, 380);
			this.webBrowser1.TabIndex = 0;
			// 
			// ExchangeProtocolControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Name = "ExchangeProtocolControl";
			this.Size = new System.Drawing.Size(594, 415);
			this.tabControl1.ResumeLayout(false);
			this.tpSummary.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.panelTip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tpSource.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
