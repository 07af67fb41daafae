namespace Quaretix.InShop.Designer.UrlReferences
{
	partial class OtherUrlReferences
	{
		/// <summary> 
		/// Variable nastavuje návrháře.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Uvolněte všechny používané prostředky.
		/// </summary>
		/// <param name="disposing">true když se mají spravované prostředky uvolnit; jinak false.</param>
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
		/// Metoda vyžadovaná pro podporu návrháře - neupravovat
		/// obsah této metody v editoru kódu.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherUrlReferences));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsAdd = new System.Windows.Forms.ToolStripButton();
			this.tsEdit = new System.Windows.Forms.ToolStripButton();
			this.tsDelete = new System.Windows.Forms.ToolStripButton();
			this.tsAddImages = new System.Windows.Forms.ToolStripButton();
			this.tsUp = new System.Windows.Forms.ToolStripButton();
			this.tsDown = new System.Windows.Forms.ToolStripButton();
			this.tsShowFile = new System.Windows.Forms.ToolStripButton();
			this.dgReferences = new Quaretix.InShop.Designer.GUI.Components.AVDataGrid();
			this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Link = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgReferences)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.dgReferences);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(3);
			this.panel1.Size = new System.Drawing.Size(502, 352);
			this.panel1.TabIndex = 1;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAdd,
            this.tsEdit,
            this.tsDelete,
            this.tsAddImages,
            this.tsUp,
            this.tsDown,
            this.tsShowFile});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(502, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsAdd
			// 
			this.tsAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsAdd.Image")));
			this.tsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsAdd.Name = "tsAdd";
			this.tsAdd.Size = new System.Drawing.Size(92, 22);
			this.tsAdd.Text = "Přidat odkaz";
			this.tsAdd.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// tsEdit
			// 
			this.tsEdit.Image = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.folder_edit;
			this.tsEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsEdit.Name = "tsEdit";
			this.tsEdit.Size = new System.Drawing.Size(99, 22);
			this.tsEdit.Text = "Změnit odkaz";
			this.tsEdit.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// tsDelete
			// 
			this.tsDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsDelete.Image")));
			this.tsDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsDelete.Name = "tsDelete";
			this.tsDelete.Size = new System.Drawing.Size(99, 22);
			this.tsDelete.Text = "Smazat odkaz";
			this.tsDelete.Click += new System.EventHandler(this.toolStripButton3_Click);
			// 
			// tsAddImages
			// 
			this.tsAddImages.Image = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.folder_picture;
			this.tsAddImages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsAddImages.Name = "tsAddImages";
			this.tsAddImages.Size = new System.Drawing.Size(171, 22);
			this.tsAddImages.Text = "Hromadně přidat obrázky...";
			this.tsAddImages.Click += new System.EventHandler(this.tsAddImages_Click);
			// 
			// tsUp
			// 
			this.tsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsUp.Image = ((System.Drawing.Image)(resources.GetObject("tsUp.Image")));
			this.tsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsUp.Name = "tsUp";
			this.tsUp.Size = new System.Drawing.Size(23, 20);
			this.tsUp.Text = "Posunout nahoru";
			this.tsUp.Click += new System.EventHandler(this.toolStripButton1_Click_1);
			// 
			// tsDown
			// 
			this.tsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsDown.Image = ((System.Drawing.Image)(resources.GetObject("tsDown.Image")));
			this.tsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsDown.Name = "tsDown";
			this.tsDown.Size = new System.Drawing.Size(23, 20);
			this.tsDown.Text = "Posunout dolu";
			this.tsDown.Click += new System.EventHandler(this.toolStripButton2_Click_1);
			// 
			// tsShowFile
			// 
			this.tsShowFile.Image = ((System.Drawing.Image)(resources.GetObject("tsShowFile.Image")));
			this.tsShowFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsShowFile.Name = "tsShowFile";
			this.tsShowFile.Size = new System.Drawing.Size(110, 20);
			this.tsShowFile.Text = "Zobrazit soubor";
			this.tsShowFile.Click += new System.EventHandler(this.tsShowFile_Click);
			// 
			// dgReferences
			// 
			this.dgReferences.AllowDrop = true;
			this.dgReferences.AllowUserToAddRows = false;
			this.dgReferences.AllowUserToDeleteRows = false;
			this.dgReferences.AllowUserToOrderColumns = true;
			this.dgReferences.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.dgReferences.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dgReferences.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgReferences.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgReferences.Collection = null;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgReferences.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgReferences.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgReferences.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.Link,
            this.FileType});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgReferences.DefaultCellStyle = dataGridViewCellStyle3;
			this.dgReferences.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgReferences.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgReferences.EnableSorting = true;
			this.dgReferences.Location = new System.Drawing.Point(3, 3);
			this.dgReferences.MultiSelect = false;
			this.dgReferences.Name = "dgReferences";
			this.dgReferences.PageSize = 5000;
			this.dgReferences.ReadOnly = true;
			this.dgReferences.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dgReferences.RowHeadersVisible = false;
			this.dgReferences.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgReferences.ShowEditingIcon = false;
			this.dgReferences.Size = new System.Drawing.Size(496, 346);
			this.dgReferences.SortDirection = Quaretix.InShop.Designer.GUI.Components.SortDirection.Ascending;
			this.dgReferences.SortedColumn = -1;
			this.dgReferences.TabIndex = 0;
			this.dgReferences.VirtualMode = true;
			this.dgReferences.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgReferences_CellContentClick);
			this.dgReferences.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgReferences_CellDoubleClick);
			this.dgReferences.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgReferences_CellValueNeeded);
			this.dgReferences.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgReferences_DragDrop);
			this.dgReferences.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgReferences_DragEnter);
			this.dgReferences.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgReferences_KeyDown);
			// 
			// Description
			// 
			this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Description.DefaultCellStyle = dataGridViewCellStyle4;
			this.Description.FillWeight = 200F;
			this.Description.HeaderText = "Popis odkazu";
			this.Description.MinimumWidth = 200;
			this.Description.Name = "Description";
			this.Description.ReadOnly = true;
			this.Description.Width = 200;
			// 
			// Link
			// 
			this.Link.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Link.FillWeight = 50F;
			this.Link.HeaderText = "Odkaz";
			this.Link.Name = "Link";
			this.Link.ReadOnly = true;
			// 
			// FileType
			// 
			this.FileType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.FileType.HeaderText = "Typ souboru";
			this.FileType.Name = "FileType";
			this.FileType.ReadOnly = true;
			this.FileType.Width = 102;
			// 
			// OtherUrlReferences
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "OtherUrlReferences";
			this.Size = new System.Drawing.Size(502, 377);
			this.DoubleClick += new System.EventHandler(this.OtherUrlReferences_DoubleClick);
			this.panel1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgReferences)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStripButton tsAdd;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private GUI.Components.AVDataGrid dgReferences;
		private System.Windows.Forms.ToolStripButton tsEdit;
		private System.Windows.Forms.ToolStripButton tsDelete;
		private System.Windows.Forms.ToolStripButton tsUp;
		private System.Windows.Forms.ToolStripButton tsDown;
		private System.Windows.Forms.DataGridViewTextBoxColumn Description;
		private System.Windows.Forms.DataGridViewTextBoxColumn Link;
		private System.Windows.Forms.DataGridViewTextBoxColumn FileType;
		private System.Windows.Forms.ToolStripButton tsShowFile;
		private System.Windows.Forms.ToolStripButton tsAddImages;
	}
}
