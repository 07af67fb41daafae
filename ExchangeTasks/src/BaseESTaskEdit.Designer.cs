namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    partial class BaseESTaskEdit
    {
        /// <summary> 
        /// Variable nstiview chanonho designru.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Vyist vempory kad pouvan.
        /// </summary>
        /// <param name="disposing">iTrue pokud me mal vyist vechny spravovan prost zdroje; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kd vygenerovan pomoc Kodovho Editoru Windows Form

        /// <summary> 
        /// Metoda vyadovan pro podporu Kodovho editoru - neupravujte 
        /// jej obsah v editu kdu.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.pMain = new System.Windows.Forms.Panel();
            this.comboMode = new System.Windows.Forms.ComboBox();
            this.rbExport = new System.Windows.Forms.RadioButton();
            this.rbImport = new System.Windows.Forms.RadioButton();
            this.panelImport = new System.Windows.Forms.Panel();
            this.checkWithFiles = new System.Windows.Forms.CheckBox();
            this.checkMirror = new System.Windows.Forms.CheckBox();
            this.checkImportStore = new System.Windows.Forms.CheckBox();
            this.checkImportOrders = new System.Windows.Forms.CheckBox();
            this.checkImportCustomers = new System.Windows.Forms.CheckBox();
            this.checkImportCatalogue = new System.Windows.Forms.CheckBox();
            this.panelExport = new System.Windows.Forms.Panel();
            this.checkExportOrders = new System.Windows.Forms.CheckBox();
            this.checkExportCustomers = new System.Windows.Forms.CheckBox();
            this.pMain.SuspendLayout();
            this.panelImport.SuspendLayout();
            this.panelExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.Location = new System.Drawing.Point(25, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(41, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            // 
            // pMain
            // 
            this.pMain.Controls.Add(this.comboMode);
            this.pMain.Controls.Add(this.rbExport);
            this.pMain.Controls.Add(this.rbImport);
            this.pMain.Controls.Add(this.panelExport);
            this.pMain.Controls.Add(this.panelImport);
            this.pMain.Location = new System.Drawing.Point(3, 28);
            this.pMain.Name = "pMain";
            this.pMain.Size = new System.Drawing.Size(430, 151);
            this.pMain.TabIndex = 6;
            // 
            // comboMode
            // 
            this.comboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMode.FormattingEnabled = true;
            this.comboMode.Items.AddRange(new object[] {
            "modeChanges",
            "modeAll"});
            this.comboMode.Location = new System.Drawing.Point(241, 7);
            this.comboMode.Name = "comboMode";
            this.comboMode.Size = new System.Drawing.Size(156, 21);
            this.comboMode.TabIndex = 9;
            this.comboMode.SelectedIndexChanged += new System.EventHandler(this.comboMode_SelectedIndexChanged);
            // 
            // rbExport
            // 
            this.rbExport.AutoSize = true;
            this.rbExport.Location = new System.Drawing.Point(28, 31);
            this.rbExport.Name = "rbExport";
            this.rbExport.Size = new System.Drawing.Size(64, 17);
            this.rbExport.TabIndex = 7;
            this.rbExport.TabStop = true;
            this.rbExport.Text = "rbExport";
            this.rbExport.UseVisualStyleBackColor = true;
            this.rbExport.CheckedChanged += new System.EventHandler(this.rbExport_CheckedChanged);
            // 
            // rbImport
            // 
            this.rbImport.AutoSize = true;
            this.rbImport.Location = new System.Drawing.Point(28, 8);
            this.rbImport.Name = "rbImport";
            this.rbImport.Size = new System.Drawing.Size(63, 17);
            this.rbImport.TabIndex = 6;
            this.rbImport.TabStop = true;
            this.rbImport.Text = "rbImport";
            this.rbImport.UseVisualStyleBackColor = true;
            this.rbImport.CheckedChanged += new System.EventHandler(this.rbImport_CheckedChanged);
            // 
            // panelImport
            // 
            this.panelImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImport.Controls.Add(this.checkWithFiles);
            this.panelImport.Controls.Add(this.checkMirror);
            this.panelImport.Controls.Add(this.checkImportStore);
            this.panelImport.Controls.Add(this.checkImportOrders);
            this.panelImport.Controls.Add(this.checkImportCustomers);
            this.panelImport.Controls.Add(this.checkImportCatalogue);
            this.panelImport.Location = new System.Drawing.Point(3, 54);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new System.Drawing.Size(424, 89);
            this.panelImport.TabIndex = 8;
            // 
            // checkWithFiles
            // 
            this.checkWithFiles.AutoSize = true;
            this.checkWithFiles.Location = new System.Drawing.Point(144, 54);
            this.checkWithFiles.Name = "checkWithFiles";
            this.checkWithFiles.Size = new System.Drawing.Size(66, 17);
            this.checkWithFiles.TabIndex = 5;
            this.checkWithFiles.Text = "with files";
            this.checkWithFiles.UseVisualStyleBackColor = true;
            this.checkWithFiles.CheckedChanged += new System.EventHandler(this.chkWithFiles_CheckedChanged);
            // 
            // checkMirror
            // 
            this.checkMirror.AutoSize = true;
            this.checkMirror.Location = new System.Drawing.Point(144, 32);
            this.checkMirror.Name = "checkMirror";
            this.checkMirror.Size = new System.Drawing.Size(41, 17);
            this.checkMirror.TabIndex = 4;
            this.checkMirror.Text = "1:1";
            this.checkMirror.UseVisualStyleBackColor = true;
            this.checkMirror.CheckedChanged += new System.EventHandler(this.chkMirror_CheckedChanged);
            // 
            // checkImportStore
            // 
            this.checkImportStore.AutoSize = true;
            this.checkImportStore.Location = new System.Drawing.Point(144, 10);
            this.checkImportStore.Name = "checkImportStore";
            this.checkImportStore.Size = new System.Drawing.Size(73, 17);
            this.checkImportStore.TabIndex = 3;
            this.checkImportStore.Text = "Only store";
            this.checkImportStore.UseVisualStyleBackColor = true;
            this.checkImportStore.CheckedChanged += new System.EventHandler(this.chkImportStore_CheckedChanged);
            // 
            // checkImportOrders
            // 
            this.checkImportOrders.AutoSize = true;
            this.checkImportOrders.Location = new System.Drawing.Point(25, 54);
            this.checkImportOrders.Name = "checkImportOrders";
            this.checkImportOrders.Size = new System.Drawing.Size(57, 17);
            this.checkImportOrders.TabIndex = 2;
            this.checkImportOrders.Text = "Orders";
            this.checkImportOrders.UseVisualStyleBackColor = true;
            this.checkImportOrders.CheckedChanged += new System.EventHandler(this.chkImportOrders_CheckedChanged);
            // 
            // checkImportCustomers
            // 
            this.checkImportCustomers.AutoSize = true;
            this.checkImportCustomers.Location = new System.Drawing.Point(25, 32);
            this.checkImportCustomers.Name = "checkImportCustomers";
            this.checkImportCustomers.Size = new System.Drawing.Size(75, 17);
            this.checkImportCustomers.TabIndex = 1;
            this.checkImportCustomers.Text = "Customers";
            this.checkImportCustomers.UseVisualStyleBackColor = true;
            this.checkImportCustomers.CheckedChanged += new System.EventHandler(this.chkImportCustomers_CheckedChanged);
            // 
            // checkImportCatalogue
            // 
            this.checkImportCatalogue.AutoSize = true;
            this.checkImportCatalogue.Location = new System.Drawing.Point(25, 10);
            this.checkImportCatalogue.Name = "checkImportCatalogue";
            this.checkImportCatalogue.Size = new System.Drawing.Size(74, 17);
            this.checkImportCatalogue.TabIndex = 0;
            this.checkImportCatalogue.Text = "Catalogue";
            this.checkImportCatalogue.UseVisualStyleBackColor = true;
            this.checkImportCatalogue.CheckedChanged += new System.EventHandler(this.chkImportCatalogue_CheckedChanged);
            // 
            // panelExport
            // 
            this.panelExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelExport.Controls.Add(this.checkExportOrders);
            this.panelExport.Controls.Add(this.checkExportCustomers);
            this.panelExport.Location = new System.Drawing.Point(6, 58);
            this.panelExport.Name = "panelExport";
            this.panelExport.Size = new System.Drawing.Size(418, 85);
            this.panelExport.TabIndex = 10;
            // 
            // checkExportOrders
            // 
            this.checkExportOrders.AutoSize = true;
            this.checkExportOrders.Location = new System.Drawing.Point(24, 40);
            this.checkExportOrders.Name = "checkExportOrders";
            this.checkExportOrders.Size = new System.Drawing.Size(57, 17);
            this.checkExportOrders.TabIndex = 2;
            this.checkExportOrders.Text = "Orders";
            this.checkExportOrders.UseVisualStyleBackColor = true;
            this.checkExportOrders.CheckedChanged += new System.EventHandler(this.chkExportOrders_CheckedChanged);
            // 
            // checkExportCustomers
            // 
            this.checkExportCustomers.AutoSize = true;
            this.checkExportCustomers.Location = new System.Drawing.Point(24, 10);
            this.checkExportCustomers.Name = "checkExportCustomers";
            this.checkExportCustomers.Size = new System.Drawing.Size(75, 17);
            this.checkExportCustomers.TabIndex = 1;
            this.checkExportCustomers.Text = "Customers";
            this.checkExportCustomers.UseVisualStyleBackColor = true;
            this.checkExportCustomers.CheckedChanged += new System.EventHandler(this.chkExportCustomers_CheckedChanged);
            // 
            // BaseESTaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pMain);
            this.Controls.Add(this.lblTitle);
            this.MinimumSize = new System.Drawing.Size(210, 200);
            this.Name = "BaseESTaskEdit";
            this.Size = new System.Drawing.Size(433, 200);
            this.Load += new System.EventHandler(this.TaskBaseEdit_Load);
            this.pMain.ResumeLayout(false);
            this.pMain.PerformLayout();
            this.panelImport.ResumeLayout(false);
            this.panelImport.PerformLayout();
            this.panelExport.ResumeLayout(false);
            this.panelExport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pMain;
        private System.Windows.Forms.ComboBox comboMode;
        private System.Windows.Forms.RadioButton rbExport;
        private System.Windows.Forms.RadioButton rbImport;
        private System.Windows.Forms.Panel panelExport;
        private System.Windows.Forms.CheckBox checkExportOrders;
        private System.Windows.Forms.CheckBox checkExportCustomers;
        private System.Windows.Forms.Panel panelImport;
        private System.Windows.Forms.CheckBox checkWithFiles;
        private System.Windows.Forms.CheckBox checkMirror;
        private System.Windows.Forms.CheckBox checkImportStore;
        private System.Windows.Forms.CheckBox checkImportOrders;
        private System.Windows.Forms.CheckBox checkImportCustomers;
        private System.Windows.Forms.CheckBox checkImportCatalogue;
    }
}
