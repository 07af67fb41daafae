namespace Quaretix.InShop.Designer.ImageSelector
{
	partial class SkinImageControl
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
			if(disposing && (components != null))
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
			this.cbImages = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// cbImages
			// 
			this.cbImages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbImages.DropDownHeight = 300;
			this.cbImages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImages.FormattingEnabled = true;
			this.cbImages.IntegralHeight = false;
			this.cbImages.ItemHeight = 93;
			this.cbImages.Location = new System.Drawing.Point(0, 0);
			this.cbImages.Name = "cbImages";
			this.cbImages.Size = new System.Drawing.Size(403, 99);
			this.cbImages.TabIndex = 0;
			this.cbImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbImages_DrawItem);
			this.cbImages.SelectedIndexChanged += new System.EventHandler(this.cbImages_SelectedIndexChanged);
			// 
			// SkinImageControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.cbImages);
			this.Name = "SkinImageControl";
			this.Size = new System.Drawing.Size(403, 101);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ComboBox cbImages;
	}
}
