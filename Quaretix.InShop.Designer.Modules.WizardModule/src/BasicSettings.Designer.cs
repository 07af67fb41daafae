namespace Quaretix.InShop.Designer.Modules.WizardModule
{
	partial class BasicSettings
	{
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicSettings));
			this.btnDefaultLanguage = new System.Windows.Forms.Button();
			this.hlpMerchantSender = new System.Windows.Forms.PictureBox();
			this.hlpMerchantReceiver = new System.Windows.Forms.PictureBox();
			this.hlpDefaultCurrency = new System.Windows.Forms.PictureBox();
			this.hlpDefaultLanguage = new System.Windows.Forms.PictureBox();
			this.hlpShopName = new System.Windows.Forms.PictureBox();
			this.avGradientPanel3 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.tbShopName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leDefaultLanguage = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leDefaultCurrency = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.txMerchantReceiver = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.txMerchantSender = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			((System.ComponentModel.ISupportInitialize)(this.hlpMerchantSender)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpMerchantReceiver)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpDefaultCurrency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpDefaultLanguage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpShopName)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDefaultLanguage
			// 
			this.btnDefaultLanguage.BackColor = System.Drawing.SystemColors.Control;
			this.btnDefaultLanguage.Location = new System.Drawing.Point(319, 130);
			this.btnDefaultLanguage.Name = "btnDefaultLanguage";
			this.btnDefaultLanguage.Size = new System.Drawing.Size(24, 21);
			this.btnDefaultLanguage.TabIndex = 44;
			this.btnDefaultLanguage.Text = "…";
			this.btnDefaultLanguage.UseVisualStyleBackColor = false;
			this.btnDefaultLanguage.Click += new System.EventHandler(this.btnDefaultLanguage_Click);
			// 
			// hlpMerchantSender
			// 
			this.hlpMerchantSender.Image = ((System.Drawing.Image)(resources.GetObject("hlpMerchantSender.Image")));
			this.hlpMerchantSender.Location = new System.Drawing.Point(361, 265);
			this.hlpMerchantSender.Margin = new System.Windows.Forms.Padding(0);
			this.hlpMerchantSender.Name = "hlpMerchantSender";
			this.hlpMerchantSender.Size = new System.Drawing.Size(14, 14);
			this.hlpMerchantSender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpMerchantSender.TabIndex = 72;
			this.hlpMerchantSender.TabStop = false;
			this.hlpMerchantSender.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
			this.hlpMerchantSender.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
			// 
			// hlpMerchantReceiver
			// 
			this.hlpMerchantReceiver.Image = ((System.Drawing.Image)(resources.GetObject("hlpMerchantReceiver.Image")));
			this.hlpMerchantReceiver.Location = new System.Drawing.Point(361, 239);
			this.hlpMerchantReceiver.Margin = new System.Windows.Forms.Padding(0);
			this.hlpMerchantReceiver.Name = "hlpMerchantReceiver";
			this.hlpMerchantReceiver.Size = new System.Drawing.Size(14, 14);
			this.hlpMerchantReceiver.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpMerchantReceiver.TabIndex = 71;
			this.hlpMerchantReceiver.TabStop = false;
			this.hlpMerchantReceiver.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
			this.hlpMerchantReceiver.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
			// 
			// hlpDefaultCurrency
			// 
			this.hlpDefaultCurrency.Image = ((System.Drawing.Image)(resources.GetObject("hlpDefaultCurrency.Image")));
			this.hlpDefaultCurrency.Location = new System.Drawing.Point(361, 156);
			this.hlpDefaultCurrency.Margin = new System.Windows.Forms.Padding(0);
			this.hlpDefaultCurrency.Name = "hlpDefaultCurrency";
			this.hlpDefaultCurrency.Size = new System.Drawing.Size(14, 14);
			this.hlpDefaultCurrency.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpDefaultCurrency.TabIndex = 70;
			this.hlpDefaultCurrency.TabStop = false;
			this.hlpDefaultCurrency.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
			this.hlpDefaultCurrency.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
			// 
			// hlpDefaultLanguage
			// 
			this.hlpDefaultLanguage.Image = ((System.Drawing.Image)(resources.GetObject("hlpDefaultLanguage.Image")));
			this.hlpDefaultLanguage.Location = new System.Drawing.Point(361, 130);
			this.hlpDefaultLanguage.Margin = new System.Windows.Forms.Padding(0);
			this.hlpDefaultLanguage.Name = "hlpDefaultLanguage";
			this.hlpDefaultLanguage.Size = new System.Drawing.Size(14, 14);
			this.hlpDefaultLanguage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpDefaultLanguage.TabIndex = 69;
			this.hlpDefaultLanguage.TabStop = false;
			this.hlpDefaultLanguage.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
			this.hlpDefaultLanguage.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
			// 
			// hlpShopName
			// 
			this.hlpShopName.Image = ((System.Drawing.Image)(resources.GetObject("hlpShopName.Image")));
			this.hlpShopName.Location = new System.Drawing.Point(435, 52);
			this.hlpShopName.Margin = new System.Windows.Forms.Padding(0);
			this.hlpShopName.Name = "hlpShopName";
			this.hlpShopName.Size = new System.Drawing.Size(14, 14);
			this.hlpShopName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpShopName.TabIndex = 68;
			this.hlpShopName.TabStop = false;
			this.hlpShopName.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
			this.hlpShopName.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
			// 
			// avGradientPanel3
			// 
			this.avGradientPanel3.BackColor = System.Drawing.Color.Transparent;
			this.avGradientPanel3.BackgroundImageEnabled = false;
			this.avGradientPanel3.ColorGradientEnd = System.Drawing.Color.Transparent;
			this.avGradientPanel3.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel3.DoubleBufferedEnabled = true;
			this.avGradientPanel3.DrawBottomLine = false;
			this.avGradientPanel3.DrawGradient = true;
			this.avGradientPanel3.DrawLeftLine = false;
			this.avGradientPanel3.DrawRightLine = false;
			this.avGradientPanel3.DrawTopLine = false;
			this.avGradientPanel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avGradientPanel3.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel3.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel3.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel3.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel3.GradientAngle = 0F;
			this.avGradientPanel3.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.avGradientPanel3.Image = null;
			this.avGradientPanel3.ImageXPos = 1;
			this.avGradientPanel3.ImageYPos = 0;
			this.avGradientPanel3.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel3.Location = new System.Drawing.Point(14, 15);
			this.avGradientPanel3.Name = "avGradientPanel3";
			this.avGradientPanel3.Size = new System.Drawing.Size(552, 18);
			this.avGradientPanel3.TabIndex = 62;
			this.avGradientPanel3.Text = "Prodejna";
			this.avGradientPanel3.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel3.ThemesEnabled = true;
			this.avGradientPanel3.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// avGradientPanel2
			// 
			this.avGradientPanel2.BackColor = System.Drawing.Color.Transparent;
			this.avGradientPanel2.BackgroundImageEnabled = false;
			this.avGradientPanel2.ColorGradientEnd = System.Drawing.Color.Transparent;
			this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel2.DoubleBufferedEnabled = true;
			this.avGradientPanel2.DrawBottomLine = false;
			this.avGradientPanel2.DrawGradient = true;
			this.avGradientPanel2.DrawLeftLine = false;
			this.avGradientPanel2.DrawRightLine = false;
			this.avGradientPanel2.DrawTopLine = false;
			this.avGradientPanel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.GradientAngle = 0F;
			this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.avGradientPanel2.Image = null;
			this.avGradientPanel2.ImageXPos = 1;
			this.avGradientPanel2.ImageYPos = 0;
			this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.Location = new System.Drawing.Point(14, 206);
			this.avGradientPanel2.Name = "avGradientPanel2";
			this.avGradientPanel2.Size = new System.Drawing.Size(552, 18);
			this.avGradientPanel2.TabIndex = 62;
			this.avGradientPanel2.Text = "Nastavení komunikace";
			this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.ThemesEnabled = true;
			this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// avGradientPanel1
			// 
			this.avGradientPanel1.BackColor = System.Drawing.Color.Transparent;
			this.avGradientPanel1.BackgroundImageEnabled = false;
			this.avGradientPanel1.ColorGradientEnd = System.Drawing.Color.Transparent;
			this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel1.DoubleBufferedEnabled = true;
			this.avGradientPanel1.DrawBottomLine = false;
			this.avGradientPanel1.DrawGradient = true;
			this.avGradientPanel1.DrawLeftLine = false;
			this.avGradientPanel1.DrawRightLine = false;
			this.avGradientPanel1.DrawTopLine = false;
			this.avGradientPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel1.GradientAngle = 0F;
			this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.avGradientPanel1.Image = null;
			this.avGradientPanel1.ImageXPos = 1;
			this.avGradientPanel1.ImageYPos = 0;
			this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel1.Location = new System.Drawing.Point(14, 97);
			this.avGradientPanel1.Name = "avGradientPanel1";
			this.avGradientPanel1.Size = new System.Drawing.Size(552, 18);
			this.avGradientPanel1.TabIndex = 61;
			this.avGradientPanel1.Text = "Jazyky a měny";
			this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel1.ThemesEnabled = true;
			this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tbShopName
			// 
			this.tbShopName.AcceptsReturn = true;
			this.tbShopName.AcceptsTab = true;
			this.tbShopName.BackColor = System.Drawing.Color.LightSalmon;
			this.tbShopName.EmptyText = "";
			this.tbShopName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbShopName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.tbShopName.LabelSpacing = 8;
			this.tbShopName.LabelText = "Název prodejny";
			this.tbShopName.Location = new System.Drawing.Point(152, 52);
			this.tbShopName.Name = "tbShopName";
			this.tbShopName.Size = new System.Drawing.Size(268, 20);
			this.tbShopName.TabIndex = 10;
			this.tbShopName.TextChanged += new System.EventHandler(this.avle_TextChanged);
			// 
			// leDefaultLanguage
			// 
			this.leDefaultLanguage.AcceptsReturn = true;
			this.leDefaultLanguage.AcceptsTab = true;
			this.leDefaultLanguage.BackColor = System.Drawing.Color.LightSalmon;
			this.leDefaultLanguage.EmptyText = "";
			this.leDefaultLanguage.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leDefaultLanguage.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leDefaultLanguage.LabelSpacing = 8;
			this.leDefaultLanguage.LabelText = "Hlavní jazyk";
			this.leDefaultLanguage.Location = new System.Drawing.Point(152, 130);
			this.leDefaultLanguage.Name = "leDefaultLanguage";
			this.leDefaultLanguage.ReadOnly = true;
			this.leDefaultLanguage.Size = new System.Drawing.Size(161, 20);
			this.leDefaultLanguage.TabIndex = 47;
			this.leDefaultLanguage.TabStop = false;
			this.leDefaultLanguage.TextChanged += new System.EventHandler(this.avle_TextChanged);
			// 
			// leDefaultCurrency
			// 
			this.leDefaultCurrency.AcceptsReturn = true;
			this.leDefaultCurrency.AcceptsTab = true;
			this.leDefaultCurrency.BackColor = System.Drawing.Color.LightSalmon;
			this.leDefaultCurrency.EmptyText = "";
			this.leDefaultCurrency.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leDefaultCurrency.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leDefaultCurrency.LabelSpacing = 8;
			this.leDefaultCurrency.LabelText = "Hlavní měna";
			this.leDefaultCurrency.Location = new System.Drawing.Point(152, 156);
			this.leDefaultCurrency.Name = "leDefaultCurrency";
			this.leDefaultCurrency.ReadOnly = true;
			this.leDefaultCurrency.Size = new System.Drawing.Size(161, 20);
			this.leDefaultCurrency.TabIndex = 50;
			this.leDefaultCurrency.TabStop = false;
			this.leDefaultCurrency.TextChanged += new System.EventHandler(this.avle_TextChanged);
			// 
			// txMerchantReceiver
			// 
			this.txMerchantReceiver.AcceptsReturn = true;
			this.txMerchantReceiver.AcceptsTab = true;
			this.txMerchantReceiver.BackColor = System.Drawing.Color.LightSalmon;
			this.txMerchantReceiver.EmptyText = "";
			this.txMerchantReceiver.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txMerchantReceiver.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.txMerchantReceiver.LabelSpacing = 8;
			this.txMerchantReceiver.LabelText = "Adresa příjemce";
			this.txMerchantReceiver.Location = new System.Drawing.Point(152, 239);
			this.txMerchantReceiver.Name = "txMerchantReceiver";
			this.txMerchantReceiver.Size = new System.Drawing.Size(191, 20);
			this.txMerchantReceiver.TabIndex = 45;
			this.txMerchantReceiver.TextChanged += new System.EventHandler(this.avle_TextChanged);
			// 
			// txMerchantSender
			// 
			this.txMerchantSender.AcceptsReturn = true;
			this.txMerchantSender.AcceptsTab = true;
			this.txMerchantSender.BackColor = System.Drawing.Color.LightSalmon;
			this.txMerchantSender.EmptyText = "";
			this.txMerchantSender.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txMerchantSender.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.txMerchantSender.LabelSpacing = 8;
			this.txMerchantSender.LabelText = "Adresa odesílatele";
			this.txMerchantSender.Location = new System.Drawing.Point(152, 265);
			this.txMerchantSender.Name = "txMerchantSender";
			this.txMerchantSender.Size = new System.Drawing.Size(191, 20);
			this.txMerchantSender.TabIndex = 46;
			this.txMerchantSender.TextChanged += new System.EventHandler(this.avle_TextChanged);
			// 
			// BasicSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.hlpMerchantSender);
			this.Controls.Add(this.hlpMerchantReceiver);
			this.Controls.Add(this.hlpDefaultCurrency);
			this.Controls.Add(this.hlpDefaultLanguage);
			this.Controls.Add(this.hlpShopName);
			this.Controls.Add(this.avGradientPanel3);
			this.Controls.Add(this.avGradientPanel2);
			this.Controls.Add(this.avGradientPanel1);
			this.Controls.Add(this.tbShopName);
			this.Controls.Add(this.btnDefaultLanguage);
			this.Controls.Add(this.leDefaultLanguage);
			this.Controls.Add(this.leDefaultCurrency);
			this.Controls.Add(this.txMerchantReceiver);
			this.Controls.Add(this.txMerchantSender);
			this.Name = "BasicSettings";
			this.Size = new System.Drawing.Size(592, 320);
			this.Load += new System.EventHandler(this.WizardPageStart_Load);
			((System.ComponentModel.ISupportInitialize)(this.hlpMerchantSender)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpMerchantReceiver)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpDefaultCurrency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpDefaultLanguage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hlpShopName)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbShopName;
		private System.Windows.Forms.Button btnDefaultLanguage;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel3;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultLanguage;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDefaultCurrency;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantReceiver;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txMerchantSender;
		private System.Windows.Forms.PictureBox hlpShopName;
		private System.Windows.Forms.PictureBox hlpDefaultLanguage;
		private System.Windows.Forms.PictureBox hlpDefaultCurrency;
		private System.Windows.Forms.PictureBox hlpMerchantReceiver;
		private System.Windows.Forms.PictureBox hlpMerchantSender;
	}
}
