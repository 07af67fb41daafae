namespace Quaretix.InShop.Designer.ImageSelector
{
	partial class ImageFileControl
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
			this.components = new System.ComponentModel.Container();
			this.lblFileName = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.btnSelectFile = new System.Windows.Forms.Button();
			this.openDialog = new System.Windows.Forms.OpenFileDialog();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new System.Drawing.Point(0, 0);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(79, 13);
			this.lblFileName.TabIndex = 0;
			this.lblFileName.Text = "Nazev souboru";
			// 
			// tbFileName
			// 
			this.tbFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbFileName.Location = new System.Drawing.Point(0, 15);
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.Size = new System.Drawing.Size(279, 21);
			this.tbFileName.TabIndex = 1;
			this.tbFileName.TextChanged += new System.EventHandler(this.tbFileName_TextChanged);
			this.tbFileName.Leave += new System.EventHandler(this.tbFileName_Leave);
			// 
			// btnSelectFile
			// 
			this.btnSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectFile.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectFile.Location = new System.Drawing.Point(282, 15);
			this.btnSelectFile.Name = "btnSelectFile";
			this.btnSelectFile.Size = new System.Drawing.Size(28, 21);
			this.btnSelectFile.TabIndex = 2;
			this.btnSelectFile.Text = "...";
			this.btnSelectFile.UseVisualStyleBackColor = false;
			this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 300;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// ImageFileControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.btnSelectFile);
			this.Controls.Add(this.tbFileName);
			this.Controls.Add(this.lblFileName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ImageFileControl";
			this.Size = new System.Drawing.Size(311, 54);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox tbFileName;
		protected System.Windows.Forms.Button btnSelectFile;
		private System.Windows.Forms.OpenFileDialog openDialog;
		private System.Windows.Forms.Timer timer1;
	}
}
