using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages
{
    partial class WizardPage4
{
    /// <summary> 
        /// Required designer variable.
    /// </summary>
    private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardPage4));
            this.tbBrowse = new System.Windows.Forms.Button();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chState = new System.Windows.Forms.ColumnHeader();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.lblBackups = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbBrowse
            // 
            this.tbBrowse.Location = new System.Drawing.Point(322, 20);
            this.tbBrowse.Name = "tbBrowse";
            this.tbBrowse.Size = new System.Drawing.Size(24, 21);
            this.tbBrowse.TabIndex = 5;
            this.tbBrowse.Text = "…";
            this.tbBrowse.UseVisualStyleBackColor = true;
            this.tbBrowse.Click += new System.EventHandler(this.tbBrowse_Click);
            // 
            // tbFolder
            // 
            this.tbFolder.Location = new System.Drawing.Point(6, 20);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(310, 21);
            this.tbFolder.TabIndex = 4;
            this.tbFolder.TextChanged += new System.EventHandler(this.tbFolder_TextChanged);
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(6, 4);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(37, 13);
            this.lblFolder.TabIndex = 3;
            this.lblFolder.Text = "Folder";
            // 
            // lvFiles
            // 
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chState});
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(6, 68);
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.ShowGroups = false;
            this.lvFiles.Size = new System.Drawing.Size(340, 128);
            this.lvFiles.SmallImageList = this.ilImages;
            this.lvFiles.TabIndex = 6;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.SelectedIndexChanged += new System.EventHandler(this.lvFiles_SelectedIndexChanged);
            // 
            // chName
            // 
            this.chName.Text = "Nazev";
            this.chName.Width = 207;
            // 
            // chState
            // 
            this.chState.Text = "Stav";
            this.chState.Width = 128;
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "kostka.gif");
            this.ilImages.Images.SetKeyName(1, "kostka_bw.png");
            this.ilImages.Images.SetKeyName(2, "kostka_dark_green.png");
            this.ilImages.Images.SetKeyName(3, "kostka_orange.png");
            // 
            // lblBackups
            // 
            this.lblBackups.AutoSize = true;
            this.lblBackups.Location = new System.Drawing.Point(6, 53);
            this.lblBackups.Name = "lblBackups";
            this.lblBackups.Size = new System.Drawing.Size(39, 13);
            this.lblBackups.TabIndex = 7;
            this.lblBackups.Text = "Zalohy";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 203);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(98, 13);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "Informace o zaloze";
            // 
            // tbInfo
            // 
            this.tbInfo.BackColor = System.Drawing.SystemColors.Window;
            this.tbInfo.Location = new System.Drawing.Point(6, 220);
            this.tbInfo.Multiline = true;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbInfo.Size = new System.Drawing.Size(340, 93);
            this.tbInfo.TabIndex = 9;
            // 
            // WizardPage4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.tbInfo);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.tbBrowse);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.lblBackups);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage4";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

        private Button tbBrowse;
        private TextBox tbFolder;
        private Label lblFolder;
        public ListView lvFiles;
        private Label lblBackups;
        private Label lblInfo;
        private TextBox tbInfo;
        private ColumnHeader chName;
        private ColumnHeader chState;
        private ImageList ilImages;
    }
}
