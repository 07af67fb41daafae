namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    partial class TagGroupControl
    {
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvTags = new System.Windows.Forms.TreeView();
            this.dgProps = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tsSwitch = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemChangeValue = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemYes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemNo = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tvTags);
            this.splitContainer1.Panel2.Controls.Add(this.dgProps);
            this.splitContainer1.Size = new System.Drawing.Size(439, 392);
            this.splitContainer1.SplitterDistance = 146;
            this.splitContainer1.TabIndex = 1;
            // 
            // tvTags
            // 
            this.tvTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTags.Location = new System.Drawing.Point(0, 0);
            this.tvTags.Name = "tvTags";
            this.tvTags.Size = new System.Drawing.Size(146, 392);
            this.tvTags.TabIndex = 1;
            this.tvTags.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTags_AfterSelect);
            // 
            // dgProps
            // 
            this.dgProps.AllowUserToAddRows = false;
            this.dgProps.AllowUserToDeleteRows = false;
            this.dgProps.AllowUserToResizeColumns = false;
            this.dgProps.AllowUserToResizeRows = false;
            this.dgProps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgProps.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgProps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgProps.ContextMenuStrip = this.contextMenuStrip1;
            this.dgProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProps.Location = new System.Drawing.Point(0, 0);
            this.dgProps.MultiSelect = false;
            this.dgProps.Name = "dgProps";
            this.dgProps.ReadOnly = true;
            this.dgProps.RowHeadersVisible = false;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.dgProps.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgProps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgProps.Size = new System.Drawing.Size(289, 392);
            this.dgProps.TabIndex = 7;
            this.dgProps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellClick);
            this.dgProps.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProps_CellDoubleClick);
            this.dgProps.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProps_CellMouseDown);
            this.dgProps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgProps_CellPainting);
            this.dgProps.SelectionChanged += new System.EventHandler(this.dgProps_SelectionChanged);
            this.dgProps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgProps_KeyDown);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.FillWeight = 60F;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column2.FillWeight = 40F;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column3.HeaderText = "Column3";
            this.Column3.MinimumWidth = 25;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 25;
            // 
            // tsSwitch
            // 
            this.tsSwitch.Location = new System.Drawing.Point(0, 0);
            this.tsSwitch.Name = "tsSwitch";
            this.tsSwitch.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.tsSwitch.Size = new System.Drawing.Size(439, 25);
            this.tsSwitch.TabIndex = 2;
            this.tsSwitch.Text = "toolStrip1";
            this.tsSwitch.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(439, 392);
            this.panel1.TabIndex = 3;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemChangeValue,
            this.tsMenuItemYes,
            this.tsMenuItemNo});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 92);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsMenuItemChangeValue
            // 
            this.tsMenuItemChangeValue.Name = "tsMenuItemChangeValue";
            this.tsMenuItemChangeValue.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemChangeValue.Text = "Změnit hodnotu...";
            this.tsMenuItemChangeValue.Click += new System.EventHandler(this.tsMenuItemChangeValue_Click);
            // 
            // tsMenuItemYes
            // 
            this.tsMenuItemYes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemYes.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok;
            this.tsMenuItemYes.Name = "tsMenuItemYes";
            this.tsMenuItemYes.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemYes.Text = "Ano";
            this.tsMenuItemYes.Click += new System.EventHandler(this.tsMenuItemYes_Click);
            // 
            // tsMenuItemNo
            // 
            this.tsMenuItemNo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenuItemNo.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.no;
            this.tsMenuItemNo.Name = "tsMenuItemNo";
            this.tsMenuItemNo.Size = new System.Drawing.Size(170, 22);
            this.tsMenuItemNo.Text = "Ne";
            this.tsMenuItemNo.Click += new System.EventHandler(this.tsMenuItemNo_Click);
            // 
            // TagGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsSwitch);
            this.Name = "TagGroupControl";
            this.Size = new System.Drawing.Size(439, 392);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgProps)).EndInit();
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvTags;
        private System.Windows.Forms.DataGridView dgProps;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewButtonColumn Column3;
        private System.Windows.Forms.ToolStrip tsSwitch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemChangeValue;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemYes;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemNo;
    }
}
