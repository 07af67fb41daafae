namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class csvmapping
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDeleteSchema = new System.Windows.Forms.Button();
            this.btnSaveSchema = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.cbTemplates = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dgwCSVImport = new System.Windows.Forms.DataGridView();
            this.chbImportEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cReferBind = new System.Windows.Forms.DataGridViewImageColumn();
            this.strSourceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strDestColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnChange = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cmsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdGridFields = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwCSVImport)).BeginInit();
            this.cmsGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDeleteSchema);
            this.panel1.Controls.Add(this.btnSaveSchema);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.cbTemplates);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(540, 42);
            this.panel1.TabIndex = 0;
            // 
            // btnDeleteSchema
            // 
            this.btnDeleteSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteSchema.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.delete;
            this.btnDeleteSchema.Location = new System.Drawing.Point(468, 3);
            this.btnDeleteSchema.Name = "btnDeleteSchema";
            this.btnDeleteSchema.Size = new System.Drawing.Size(68, 23);
            this.btnDeleteSchema.TabIndex = 10;
            this.btnDeleteSchema.Text = "Smazat";
            this.btnDeleteSchema.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDeleteSchema.UseVisualStyleBackColor = true;
            this.btnDeleteSchema.Click += new System.EventHandler(this.btnDeleteSchema_Click);
            // 
            // btnSaveSchema
            // 
            this.btnSaveSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveSchema.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.save;
            this.btnSaveSchema.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveSchema.Location = new System.Drawing.Point(403, 3);
            this.btnSaveSchema.Name = "btnSaveSchema";
            this.btnSaveSchema.Size = new System.Drawing.Size(59, 23);
            this.btnSaveSchema.TabIndex = 9;
            this.btnSaveSchema.Text = "Uložit";
            this.btnSaveSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveSchema.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveSchema.UseVisualStyleBackColor = true;
            this.btnSaveSchema.Click += new System.EventHandler(this.btnSaveSchema_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(322, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Uložit jako...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbTemplates
            // 
            this.cbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplates.FormattingEnabled = true;
            this.cbTemplates.Location = new System.Drawing.Point(135, 5);
            this.cbTemplates.Name = "cbTemplates";
            this.cbTemplates.Size = new System.Drawing.Size(181, 21);
            this.cbTemplates.TabIndex = 7;
            this.cbTemplates.SelectedIndexChanged += new System.EventHandler(this.cbTemplates_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Aplikovat šablonu importu";
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 225);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(540, 38);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dgwCSVImport);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 42);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(540, 183);
            this.panel3.TabIndex = 3;
            // 
            // dgwCSVImport
            // 
            this.dgwCSVImport.AllowUserToAddRows = false;
            this.dgwCSVImport.AllowUserToDeleteRows = false;
            this.dgwCSVImport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwCSVImport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chbImportEnabled,
            this.cReferBind,
            this.strSourceColumn,
            this.strDestColumn,
            this.btnChange});
            this.dgwCSVImport.ContextMenuStrip = this.cmsGrid;
            this.dgwCSVImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgwCSVImport.Location = new System.Drawing.Point(0, 0);
            this.dgwCSVImport.Name = "dgwCSVImport";
            this.dgwCSVImport.RowHeadersVisible = false;
            this.dgwCSVImport.Size = new System.Drawing.Size(540, 183);
            this.dgwCSVImport.TabIndex = 2;
            this.dgwCSVImport.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwCSVImport_CellValueChanged_1);
            this.dgwCSVImport.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwCSVImport_CellLeave);
            this.dgwCSVImport.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgwCSVImport_CellMouseDown);
            this.dgwCSVImport.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgwCSVImport_CellValueNeeded);
            this.dgwCSVImport.MouseHover += new System.EventHandler(this.dgwCSVImport_MouseHover);
            this.dgwCSVImport.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwCSVImport_CellEndEdit);
            this.dgwCSVImport.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwCSVImport_CellClick_1);
            this.dgwCSVImport.CurrentCellChanged += new System.EventHandler(this.dgwCSVImport_CurrentCellChanged);
            this.dgwCSVImport.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgwCSVImport_CurrentCellDirtyStateChanged);
            this.dgwCSVImport.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwCSVImport_CellContentClick_1);
            // 
            // chbImportEnabled
            // 
            this.chbImportEnabled.FalseValue = "false";
            this.chbImportEnabled.Frozen = true;
            this.chbImportEnabled.HeaderText = "Importovat";
            this.chbImportEnabled.Name = "chbImportEnabled";
            this.chbImportEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.chbImportEnabled.TrueValue = "true";
            this.chbImportEnabled.Width = 20;
            // 
            // cReferBind
            // 
            this.cReferBind.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.cReferBind.Frozen = true;
            this.cReferBind.HeaderText = "";
            this.cReferBind.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.delete;
            this.cReferBind.Name = "cReferBind";
            this.cReferBind.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.cReferBind.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cReferBind.Width = 5;
            // 
            // strSourceColumn
            // 
            this.strSourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.strSourceColumn.HeaderText = "Zdrojová data";
            this.strSourceColumn.Name = "strSourceColumn";
            this.strSourceColumn.ReadOnly = true;
            this.strSourceColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.strSourceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.strSourceColumn.Width = 79;
            // 
            // strDestColumn
            // 
            this.strDestColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.strDestColumn.FillWeight = 50F;
            this.strDestColumn.HeaderText = "Cílová data";
            this.strDestColumn.Name = "strDestColumn";
            this.strDestColumn.ReadOnly = true;
            this.strDestColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // btnChange
            // 
            this.btnChange.HeaderText = "";
            this.btnChange.Name = "btnChange";
            this.btnChange.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnChange.Text = "...";
            this.btnChange.Width = 30;
            // 
            // cmsGrid
            // 
            this.cmsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsLabel,
            this.cmdGridFields,
            this.tsSep1});
            this.cmsGrid.Name = "cmsGrid";
            this.cmsGrid.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cmsGrid.ShowCheckMargin = true;
            this.cmsGrid.Size = new System.Drawing.Size(257, 54);
            this.cmsGrid.VisibleChanged += new System.EventHandler(this.cmsGrid_VisibleChanged);
            this.cmsGrid.Opened += new System.EventHandler(this.cmsGrid_Opened);
            this.cmsGrid.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmsGrid_Closed);
            this.cmsGrid.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsGrid_ItemClicked);
            this.cmsGrid.Opening += new System.ComponentModel.CancelEventHandler(this.cmsGrid_Opening);
            this.cmsGrid.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.cmsGrid_Closing);
            // 
            // cmsLabel
            // 
            this.cmsLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.cmsLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmsLabel.Enabled = false;
            this.cmsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.cmsLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.cmsLabel.Name = "cmsLabel";
            this.cmsLabel.Size = new System.Drawing.Size(256, 22);
            this.cmsLabel.Text = "toolStripMenuItem1";
            this.cmsLabel.EnabledChanged += new System.EventHandler(this.cmsLabel_EnabledChanged);
            this.cmsLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.cmsLabel_Paint);
            this.cmsLabel.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsLabel_DropDownItemClicked);
            // 
            // cmdGridFields
            // 
            this.cmdGridFields.BackColor = System.Drawing.SystemColors.Control;
            this.cmdGridFields.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdGridFields.Name = "cmdGridFields";
            this.cmdGridFields.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.cmdGridFields.Size = new System.Drawing.Size(256, 22);
            this.cmdGridFields.Text = "Pole {0} svázat s parametrem...";
            this.cmdGridFields.DoubleClick += new System.EventHandler(this.cmdGridFields_DoubleClick);
            this.cmdGridFields.Click += new System.EventHandler(this.cmdGridFields_Click);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(253, 6);
            // 
            // csvmapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "csvmapping";
            this.Size = new System.Drawing.Size(540, 263);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgwCSVImport)).EndInit();
            this.cmsGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnDeleteSchema;
        private System.Windows.Forms.Button btnSaveSchema;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox cbTemplates;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dgwCSVImport;
        private System.Windows.Forms.DataGridViewCheckBoxColumn chbImportEnabled;
        private System.Windows.Forms.DataGridViewImageColumn cReferBind;
        private System.Windows.Forms.DataGridViewTextBoxColumn strSourceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn strDestColumn;
        private System.Windows.Forms.DataGridViewButtonColumn btnChange;
        private System.Windows.Forms.ContextMenuStrip cmsGrid;
        private System.Windows.Forms.ToolStripMenuItem cmdGridFields;
        private System.Windows.Forms.ToolStripMenuItem cmsLabel;
        private System.Windows.Forms.ToolStripSeparator tsSep1;
    }
}
