namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class UserExport1
    {
        private System.ComponentModel.IContainer components = null;

        #region metody vygenerované Component Designerem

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

        private void InitializeComponent()
        {
            this.lFieldName = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lTreeFieldName = new System.Windows.Forms.Label();
            this.lblArray = new System.Windows.Forms.Label();
            this.lNodeDescript = new System.Windows.Forms.Label();
            this.lblDocumentName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSelectExportSchema = new System.Windows.Forms.Label();
            this.btnDeleteSchema = new System.Windows.Forms.Button();
            this.btnSaveSchema = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.cbTemplates = new System.Windows.Forms.ComboBox();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lFieldName
            // 
            this.lFieldName.AutoSize = true;
            this.lFieldName.Location = new System.Drawing.Point(130, 25);
            this.lFieldName.Name = "lFieldName";
            this.lFieldName.Size = new System.Drawing.Size(70, 13);
            this.lFieldName.TabIndex = 5;
            this.lFieldName.Text = "                     ";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lTreeFieldName);
            this.panel4.Controls.Add(this.lblArray);
            this.panel4.Controls.Add(this.lNodeDescript);
            this.panel4.Controls.Add(this.lblDocumentName);
            this.panel4.Controls.Add(this.lblDescription);
            this.panel4.Controls.Add(this.lFieldName);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 417);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(476, 62);
            this.panel4.TabIndex = 7;
            // 
            // lTreeFieldName
            // 
            this.lTreeFieldName.AutoSize = true;
            this.lTreeFieldName.Location = new System.Drawing.Point(130, 3);
            this.lTreeFieldName.Name = "lTreeFieldName";
            this.lTreeFieldName.Size = new System.Drawing.Size(67, 13);
            this.lTreeFieldName.TabIndex = 9;
            this.lTreeFieldName.Text = "                    ";
            // 
            // lblArray
            // 
            this.lblArray.AutoSize = true;
            this.lblArray.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblArray.Location = new System.Drawing.Point(0, 3);
            this.lblArray.Name = "lblArray";
            this.lblArray.Size = new System.Drawing.Size(36, 13);
            this.lblArray.TabIndex = 8;
            this.lblArray.Text = "Pole:";
            // 
            // lNodeDescript
            // 
            this.lNodeDescript.AutoSize = true;
            this.lNodeDescript.Location = new System.Drawing.Point(130, 44);
            this.lNodeDescript.Name = "lNodeDescript";
            this.lNodeDescript.Size = new System.Drawing.Size(49, 13);
            this.lNodeDescript.TabIndex = 0;
            this.lNodeDescript.Text = "              ";
            // 
            // lblDocumentName
            // 
            this.lblDocumentName.AutoSize = true;
            this.lblDocumentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDocumentName.Location = new System.Drawing.Point(0, 25);
            this.lblDocumentName.Name = "lblDocumentName";
            this.lblDocumentName.Size = new System.Drawing.Size(124, 13);
            this.lblDocumentName.TabIndex = 7;
            this.lblDocumentName.Text = "Název v dokumentu:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDescription.Location = new System.Drawing.Point(0, 44);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(42, 13);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Popis:";
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 74);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(476, 343);
            this.treeView1.TabIndex = 9;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.lblSelectExportSchema);
            this.panel3.Controls.Add(this.btnDeleteSchema);
            this.panel3.Controls.Add(this.btnSaveSchema);
            this.panel3.Controls.Add(this.btnSaveAs);
            this.panel3.Controls.Add(this.cbTemplates);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(476, 74);
            this.panel3.TabIndex = 9;
            // 
            // lblSelectExportSchema
            // 
            this.lblSelectExportSchema.AutoSize = true;
            this.lblSelectExportSchema.Location = new System.Drawing.Point(3, 0);
            this.lblSelectExportSchema.Name = "lblSelectExportSchema";
            this.lblSelectExportSchema.Size = new System.Drawing.Size(121, 13);
            this.lblSelectExportSchema.TabIndex = 5;
            this.lblSelectExportSchema.Text = "Vyberte schéma exportu";
            // 
            // btnDeleteSchema
            // 
            this.btnDeleteSchema.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.delete;
            this.btnDeleteSchema.Location = new System.Drawing.Point(138, 46);
            this.btnDeleteSchema.Name = "btnDeleteSchema";
            this.btnDeleteSchema.Size = new System.Drawing.Size(67, 23);
            this.btnDeleteSchema.TabIndex = 4;
            this.btnDeleteSchema.Text = "Smazat";
            this.btnDeleteSchema.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDeleteSchema.UseVisualStyleBackColor = true;
            this.btnDeleteSchema.Click += new System.EventHandler(this.btnDeleteSchema_Click);
            // 
            // btnSaveSchema
            // 
            this.btnSaveSchema.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.save;
            this.btnSaveSchema.Location = new System.Drawing.Point(3, 46);
            this.btnSaveSchema.Name = "btnSaveSchema";
            this.btnSaveSchema.Size = new System.Drawing.Size(62, 23);
            this.btnSaveSchema.TabIndex = 3;
            this.btnSaveSchema.Text = "Uložit";
            this.btnSaveSchema.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveSchema.UseVisualStyleBackColor = true;
            this.btnSaveSchema.Click += new System.EventHandler(this.btnSaveSchema_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnSaveAs.Location = new System.Drawing.Point(64, 46);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAs.TabIndex = 2;
            this.btnSaveAs.Text = "Uložit jako...";
            this.btnSaveAs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveAs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbTemplates
            // 
            this.cbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplates.FormattingEnabled = true;
            this.cbTemplates.Location = new System.Drawing.Point(3, 19);
            this.cbTemplates.Name = "cbTemplates";
            this.cbTemplates.Size = new System.Drawing.Size(221, 21);
            this.cbTemplates.TabIndex = 1;
            this.cbTemplates.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // UserExport1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Name = "UserExport1";
            this.Size = new System.Drawing.Size(476, 479);
            this.Load += new System.EventHandler(this.UserExport1_Load);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lFieldName;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cbTemplates;
        private System.Windows.Forms.Label lNodeDescript;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblArray;
        private System.Windows.Forms.Label lblDocumentName;
        private System.Windows.Forms.Button btnDeleteSchema;
        private System.Windows.Forms.Label lTreeFieldName;
        private System.Windows.Forms.Button btnSaveSchema;
        private System.Windows.Forms.Label lblSelectExportSchema;
    }
}
