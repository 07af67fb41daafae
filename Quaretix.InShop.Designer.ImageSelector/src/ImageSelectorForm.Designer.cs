namespace Quaretix.InShop.Designer.ImageSelector
{
	partial class ImageSelectorForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.pnlClientArea = new System.Windows.Forms.Panel();
			this.cbImageType = new System.Windows.Forms.ComboBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.avThickPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.avGradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(200, 237);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 21);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(278, 237);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 21);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// avGradientPanel1
			// 
			this.avGradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.avGradientPanel1.BackgroundImageEnabled = false;
			this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avGradientPanel1.Controls.Add(this.pnlClientArea);
			this.avGradientPanel1.Controls.Add(this.cbImageType);
			this.avGradientPanel1.Controls.Add(this.lblInfo);
			this.avGradientPanel1.Controls.Add(this.avThinPanel1);
			this.avGradientPanel1.Controls.Add(this.avThickPanel1);
			this.avGradientPanel1.DoubleBufferedEnabled = true;
			this.avGradientPanel1.DrawBottomLine = true;
			this.avGradientPanel1.DrawGradient = true;
			this.avGradientPanel1.DrawLeftLine = true;
			this.avGradientPanel1.DrawRightLine = true;
			this.avGradientPanel1.DrawTopLine = true;
			this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.GradientAngle = 90F;
			this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.avGradientPanel1.Image = null;
			this.avGradientPanel1.ImageXPos = 4;
			this.avGradientPanel1.ImageYPos = 3;
			this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel1.Location = new System.Drawing.Point(6, 9);
			this.avGradientPanel1.Name = "avGradientPanel1";
			this.avGradientPanel1.Size = new System.Drawing.Size(347, 219);
			this.avGradientPanel1.TabIndex = 0;
			this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel1.ThemesEnabled = true;
			this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlClientArea
			// 
			this.pnlClientArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlClientArea.BackColor = System.Drawing.Color.Transparent;
			this.pnlClientArea.Location = new System.Drawing.Point(18, 102);
			this.pnlClientArea.Name = "pnlClientArea";
			this.pnlClientArea.Size = new System.Drawing.Size(310, 104);
			this.pnlClientArea.TabIndex = 4;
			// 
			// cbImageType
			// 
			this.cbImageType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cbImageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImageType.FormattingEnabled = true;
			this.cbImageType.Items.AddRange(new object[] {
			"Soubor",
			"Odkaz na obrazek"});
			this.cbImageType.Location = new System.Drawing.Point(18, 72);
			this.cbImageType.Name = "cbImageType";
			this.cbImageType.Size = new System.Drawing.Size(311, 21);
			this.cbImageType.TabIndex = 3;
			this.cbImageType.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblInfo.Location = new System.Drawing.Point(15, 57);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(82, 13);
			this.lblInfo.TabIndex = 2;
			this.lblInfo.Text = "Format obrazku";
			// 
			// avThinPanel1
			// 
			this.avThinPanel1.BackgroundImageEnabled = false;
			this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avThinPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.avThinPanel1.DoubleBufferedEnabled = true;
			this.avThinPanel1.DrawBottomLine = true;
			this.avThinPanel1.DrawGradient = true;
			this.avThinPanel1.DrawLeftLine = true;
			this.avThinPanel1.DrawRightLine = true;
			this.avThinPanel1.DrawTopLine = true;
			this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
			this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
			this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
			this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
			this.avThinPanel1.GradientAngle = 90F;
			this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.avThinPanel1.Image = null;
			this.avThinPanel1.ImageXPos = 4;
			this.avThinPanel1.ImageYPos = 3;
			this.avThinPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avThinPanel1.Location = new System.Drawing.Point(0, 25);
			this.avThinPanel1.Name = "avThinPanel1";
			this.avThinPanel1.Size = new System.Drawing.Size(347, 19);
			this.avThinPanel1.TabIndex = 1;
			this.avThinPanel1.Text = "avThinPanel1";
			this.avThinPanel1.TextMargin = new System.Windows.Forms.Padding(0);
			this.avThinPanel1.ThemesEnabled = true;
			this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// avThickPanel1
			// 
			this.avThickPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.avThickPanel1.BackgroundImageEnabled = false;
			this.avThickPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avThickPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avThickPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.avThickPanel1.DoubleBufferedEnabled = true;
			this.avThickPanel1.DrawBottomLine = true;
			this.avThickPanel1.DrawGradient = false;
			this.avThickPanel1.DrawLeftLine = true;
			this.avThickPanel1.DrawRightLine = true;
			this.avThickPanel1.DrawTopLine = true;
			this.avThickPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.avThickPanel1.ForeColor = System.Drawing.Color.White;
			this.avThickPanel1.FrameBottomColor = System.Drawing.Color.Gray;
			this.avThickPanel1.FrameLeftColor = System.Drawing.Color.Gray;
			this.avThickPanel1.FrameRightColor = System.Drawing.Color.Gray;
			this.avThickPanel1.FrameTopColor = System.Drawing.Color.Gray;
			this.avThickPanel1.GradientAngle = 90F;
			this.avThickPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.avThickPanel1.Image = null;
			this.avThickPanel1.ImageXPos = 4;
			this.avThickPanel1.ImageYPos = 3;
			this.avThickPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avThickPanel1.Location = new System.Drawing.Point(0, 0);
			this.avThickPanel1.Name = "avThickPanel1";
			this.avThickPanel1.Size = new System.Drawing.Size(347, 25);
			this.avThickPanel1.TabIndex = 0;
			this.avThickPanel1.Text = "avThickPanel1";
			this.avThickPanel1.TextMargin = new System.Windows.Forms.Padding(0);
			this.avThickPanel1.ThemesEnabled = true;
			this.avThickPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// ImageSelectorForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 268);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.avGradientPanel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.MinimumSize = new System.Drawing.Size(300, 290);
			this.Name = "ImageSelectorForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "ImageSelectorForm";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImageSelectorForm_FormClosed);
			this.avGradientPanel1.ResumeLayout(false);
			this.avGradientPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel1;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel avThickPanel1;
		private System.Windows.Forms.ComboBox cbImageType;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Panel pnlClientArea;
		private ImageFileControl fileControl;
		private ImageURLControl urlControl;
		private SkinImageControl skinImageControl;
	}
}
