namespace Quaretix.InShop.Designer.Modules.Orders
{
    partial class OrdersWidgetControl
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
            this.pNewOrdersLabel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pNewOrders = new System.Windows.Forms.Panel();
            this.pToDayOrdersLabel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.ptoDayOrders = new System.Windows.Forms.Panel();
            this.pMonthOrdersLabel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pMonthOrders = new System.Windows.Forms.Panel();
            this.MonthCountLabel = new System.Windows.Forms.Label();
            this.NewCountLabel = new System.Windows.Forms.Label();
            this.TodayCountLabel = new System.Windows.Forms.Label();
            this.lNewCount = new System.Windows.Forms.Label();
            this.lTodayCount = new System.Windows.Forms.Label();
            this.lMonthCount = new System.Windows.Forms.Label();
            this.NewPrice = new System.Windows.Forms.Label();
            this.NewPriceLabel = new System.Windows.Forms.Label();
            this.NewPriceWithVat = new System.Windows.Forms.Label();
            this.NewPriceWithVatLabel = new System.Windows.Forms.Label();
            this.TodayPriceWithVat = new System.Windows.Forms.Label();
            this.TodayPriceWithVatLabel = new System.Windows.Forms.Label();
            this.TodayPrice = new System.Windows.Forms.Label();
            this.TodayPriceLabel = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.MonthPriceWithVat = new System.Windows.Forms.Label();
            this.MonthPriceWithVatLabel = new System.Windows.Forms.Label();
            this.MonthPrice = new System.Windows.Forms.Label();
            this.MonthPriceLabel = new System.Windows.Forms.Label();
            this.pNewOrders.SuspendLayout();
            this.ptoDayOrders.SuspendLayout();
            this.pMonthOrders.SuspendLayout();
            this.SuspendLayout();
            // 
            // pNewOrdersLabel
            // 
            this.pNewOrdersLabel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pNewOrdersLabel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pNewOrdersLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pNewOrdersLabel.DoubleBufferedEnabled = true;
            this.pNewOrdersLabel.DrawBottomLine = true;
            this.pNewOrdersLabel.DrawGradient = true;
            this.pNewOrdersLabel.DrawLeftLine = true;
            this.pNewOrdersLabel.DrawRightLine = true;
            this.pNewOrdersLabel.DrawTopLine = true;
            this.pNewOrdersLabel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pNewOrdersLabel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pNewOrdersLabel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pNewOrdersLabel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.pNewOrdersLabel.GradientAngle = 90F;
            this.pNewOrdersLabel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pNewOrdersLabel.Image = null;
            this.pNewOrdersLabel.ImageXPos = 4;
            this.pNewOrdersLabel.ImageYPos = 3;
            this.pNewOrdersLabel.Location = new System.Drawing.Point(0, 0);
            this.pNewOrdersLabel.Name = "pNewOrdersLabel";
            this.pNewOrdersLabel.Size = new System.Drawing.Size(330, 19);
            this.pNewOrdersLabel.TabIndex = 0;
            this.pNewOrdersLabel.Text = "Nestažené objednávky";
            this.pNewOrdersLabel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pNewOrders
            // 
            this.pNewOrders.Controls.Add(this.linkLabel1);
            this.pNewOrders.Controls.Add(this.NewPriceWithVat);
            this.pNewOrders.Controls.Add(this.NewPriceWithVatLabel);
            this.pNewOrders.Controls.Add(this.NewPrice);
            this.pNewOrders.Controls.Add(this.NewPriceLabel);
            this.pNewOrders.Controls.Add(this.lNewCount);
            this.pNewOrders.Controls.Add(this.NewCountLabel);
            this.pNewOrders.Dock = System.Windows.Forms.DockStyle.Top;
            this.pNewOrders.Location = new System.Drawing.Point(0, 19);
            this.pNewOrders.Name = "pNewOrders";
            this.pNewOrders.Size = new System.Drawing.Size(330, 89);
            this.pNewOrders.TabIndex = 1;
            // 
            // pToDayOrdersLabel
            // 
            this.pToDayOrdersLabel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pToDayOrdersLabel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pToDayOrdersLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pToDayOrdersLabel.DoubleBufferedEnabled = true;
            this.pToDayOrdersLabel.DrawBottomLine = true;
            this.pToDayOrdersLabel.DrawGradient = true;
            this.pToDayOrdersLabel.DrawLeftLine = true;
            this.pToDayOrdersLabel.DrawRightLine = true;
            this.pToDayOrdersLabel.DrawTopLine = true;
            this.pToDayOrdersLabel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pToDayOrdersLabel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pToDayOrdersLabel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pToDayOrdersLabel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.pToDayOrdersLabel.GradientAngle = 90F;
            this.pToDayOrdersLabel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pToDayOrdersLabel.Image = null;
            this.pToDayOrdersLabel.ImageXPos = 4;
            this.pToDayOrdersLabel.ImageYPos = 3;
            this.pToDayOrdersLabel.Location = new System.Drawing.Point(0, 108);
            this.pToDayOrdersLabel.Name = "pToDayOrdersLabel";
            this.pToDayOrdersLabel.Size = new System.Drawing.Size(330, 19);
            this.pToDayOrdersLabel.TabIndex = 2;
            this.pToDayOrdersLabel.Text = "Dnešní objednávky";
            this.pToDayOrdersLabel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ptoDayOrders
            // 
            this.ptoDayOrders.Controls.Add(this.TodayPriceWithVat);
            this.ptoDayOrders.Controls.Add(this.TodayPriceWithVatLabel);
            this.ptoDayOrders.Controls.Add(this.TodayPrice);
            this.ptoDayOrders.Controls.Add(this.TodayPriceLabel);
            this.ptoDayOrders.Controls.Add(this.lTodayCount);
            this.ptoDayOrders.Controls.Add(this.TodayCountLabel);
            this.ptoDayOrders.Dock = System.Windows.Forms.DockStyle.Top;
            this.ptoDayOrders.Location = new System.Drawing.Point(0, 127);
            this.ptoDayOrders.Name = "ptoDayOrders";
            this.ptoDayOrders.Size = new System.Drawing.Size(330, 112);
            this.ptoDayOrders.TabIndex = 3;
            // 
            // pMonthOrdersLabel
            // 
            this.pMonthOrdersLabel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pMonthOrdersLabel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pMonthOrdersLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pMonthOrdersLabel.DoubleBufferedEnabled = true;
            this.pMonthOrdersLabel.DrawBottomLine = true;
            this.pMonthOrdersLabel.DrawGradient = true;
            this.pMonthOrdersLabel.DrawLeftLine = true;
            this.pMonthOrdersLabel.DrawRightLine = true;
            this.pMonthOrdersLabel.DrawTopLine = true;
            this.pMonthOrdersLabel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pMonthOrdersLabel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pMonthOrdersLabel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pMonthOrdersLabel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.pMonthOrdersLabel.GradientAngle = 90F;
            this.pMonthOrdersLabel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pMonthOrdersLabel.Image = null;
            this.pMonthOrdersLabel.ImageXPos = 4;
            this.pMonthOrdersLabel.ImageYPos = 3;
            this.pMonthOrdersLabel.Location = new System.Drawing.Point(0, 239);
            this.pMonthOrdersLabel.Name = "pMonthOrdersLabel";
            this.pMonthOrdersLabel.Size = new System.Drawing.Size(330, 19);
            this.pMonthOrdersLabel.TabIndex = 4;
            this.pMonthOrdersLabel.Text = "Objednávky v tomto měsíci";
            this.pMonthOrdersLabel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pMonthOrders
            // 
            this.pMonthOrders.Controls.Add(this.MonthPriceWithVat);
            this.pMonthOrders.Controls.Add(this.MonthPriceWithVatLabel);
            this.pMonthOrders.Controls.Add(this.MonthPrice);
            this.pMonthOrders.Controls.Add(this.MonthPriceLabel);
            this.pMonthOrders.Controls.Add(this.lMonthCount);
            this.pMonthOrders.Controls.Add(this.MonthCountLabel);
            this.pMonthOrders.Dock = System.Windows.Forms.DockStyle.Top;
            this.pMonthOrders.Location = new System.Drawing.Point(0, 258);
            this.pMonthOrders.Name = "pMonthOrders";
            this.pMonthOrders.Size = new System.Drawing.Size(330, 100);
            this.pMonthOrders.TabIndex = 5;
            // 
            // MonthCountLabel
            // 
            this.MonthCountLabel.AutoSize = true;
            this.MonthCountLabel.Location = new System.Drawing.Point(3, 13);
            this.MonthCountLabel.Name = "MonthCountLabel";
            this.MonthCountLabel.Size = new System.Drawing.Size(97, 13);
            this.MonthCountLabel.TabIndex = 1;
            this.MonthCountLabel.Text = "Počet objednávek:";
            // 
            // NewCountLabel
            // 
            this.NewCountLabel.AutoSize = true;
            this.NewCountLabel.Location = new System.Drawing.Point(3, 23);
            this.NewCountLabel.Name = "NewCountLabel";
            this.NewCountLabel.Size = new System.Drawing.Size(97, 13);
            this.NewCountLabel.TabIndex = 0;
            this.NewCountLabel.Text = "Počet objednávek:";
            // 
            // TodayCountLabel
            // 
            this.TodayCountLabel.AutoSize = true;
            this.TodayCountLabel.Location = new System.Drawing.Point(3, 13);
            this.TodayCountLabel.Name = "TodayCountLabel";
            this.TodayCountLabel.Size = new System.Drawing.Size(97, 13);
            this.TodayCountLabel.TabIndex = 1;
            this.TodayCountLabel.Text = "Počet objednávek:";
            // 
            // lNewCount
            // 
            this.lNewCount.AutoSize = true;
            this.lNewCount.Location = new System.Drawing.Point(117, 23);
            this.lNewCount.Name = "lNewCount";
            this.lNewCount.Size = new System.Drawing.Size(13, 13);
            this.lNewCount.TabIndex = 1;
            this.lNewCount.Text = "0";
            // 
            // lTodayCount
            // 
            this.lTodayCount.AutoSize = true;
            this.lTodayCount.Location = new System.Drawing.Point(106, 13);
            this.lTodayCount.Name = "lTodayCount";
            this.lTodayCount.Size = new System.Drawing.Size(13, 13);
            this.lTodayCount.TabIndex = 2;
            this.lTodayCount.Text = "0";
            // 
            // lMonthCount
            // 
            this.lMonthCount.AutoSize = true;
            this.lMonthCount.Location = new System.Drawing.Point(117, 13);
            this.lMonthCount.Name = "lMonthCount";
            this.lMonthCount.Size = new System.Drawing.Size(13, 13);
            this.lMonthCount.TabIndex = 3;
            this.lMonthCount.Text = "0";
            // 
            // NewPrice
            // 
            this.NewPrice.AutoSize = true;
            this.NewPrice.Location = new System.Drawing.Point(117, 47);
            this.NewPrice.Name = "NewPrice";
            this.NewPrice.Size = new System.Drawing.Size(13, 13);
            this.NewPrice.TabIndex = 3;
            this.NewPrice.Text = "0";
            // 
            // NewPriceLabel
            // 
            this.NewPriceLabel.AutoSize = true;
            this.NewPriceLabel.Location = new System.Drawing.Point(3, 47);
            this.NewPriceLabel.Name = "NewPriceLabel";
            this.NewPriceLabel.Size = new System.Drawing.Size(81, 13);
            this.NewPriceLabel.TabIndex = 2;
            this.NewPriceLabel.Text = "Cena bez DPH:";
            // 
            // NewPriceWithVat
            // 
            this.NewPriceWithVat.AutoSize = true;
            this.NewPriceWithVat.Location = new System.Drawing.Point(117, 73);
            this.NewPriceWithVat.Name = "NewPriceWithVat";
            this.NewPriceWithVat.Size = new System.Drawing.Size(13, 13);
            this.NewPriceWithVat.TabIndex = 5;
            this.NewPriceWithVat.Text = "0";
            // 
            // NewPriceWithVatLabel
            // 
            this.NewPriceWithVatLabel.AutoSize = true;
            this.NewPriceWithVatLabel.Location = new System.Drawing.Point(3, 73);
            this.NewPriceWithVatLabel.Name = "NewPriceWithVatLabel";
            this.NewPriceWithVatLabel.Size = new System.Drawing.Size(97, 13);
            this.NewPriceWithVatLabel.TabIndex = 4;
            this.NewPriceWithVatLabel.Text = "Počet objednávek:";
            // 
            // TodayPriceWithVat
            // 
            this.TodayPriceWithVat.AutoSize = true;
            this.TodayPriceWithVat.Location = new System.Drawing.Point(106, 62);
            this.TodayPriceWithVat.Name = "TodayPriceWithVat";
            this.TodayPriceWithVat.Size = new System.Drawing.Size(13, 13);
            this.TodayPriceWithVat.TabIndex = 9;
            this.TodayPriceWithVat.Text = "0";
            // 
            // TodayPriceWithVatLabel
            // 
            this.TodayPriceWithVatLabel.AutoSize = true;
            this.TodayPriceWithVatLabel.Location = new System.Drawing.Point(3, 62);
            this.TodayPriceWithVatLabel.Name = "TodayPriceWithVatLabel";
            this.TodayPriceWithVatLabel.Size = new System.Drawing.Size(97, 13);
            this.TodayPriceWithVatLabel.TabIndex = 8;
            this.TodayPriceWithVatLabel.Text = "Počet objednávek:";
            // 
            // TodayPrice
            // 
            this.TodayPrice.AutoSize = true;
            this.TodayPrice.Location = new System.Drawing.Point(106, 36);
            this.TodayPrice.Name = "TodayPrice";
            this.TodayPrice.Size = new System.Drawing.Size(13, 13);
            this.TodayPrice.TabIndex = 7;
            this.TodayPrice.Text = "0";
            // 
            // TodayPriceLabel
            // 
            this.TodayPriceLabel.AutoSize = true;
            this.TodayPriceLabel.Location = new System.Drawing.Point(3, 36);
            this.TodayPriceLabel.Name = "TodayPriceLabel";
            this.TodayPriceLabel.Size = new System.Drawing.Size(81, 13);
            this.TodayPriceLabel.TabIndex = 6;
            this.TodayPriceLabel.Text = "Cena bez DPH:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(163, 70);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(50, 13);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Stáhnout";
            // 
            // MonthPriceWithVat
            // 
            this.MonthPriceWithVat.AutoSize = true;
            this.MonthPriceWithVat.Location = new System.Drawing.Point(117, 66);
            this.MonthPriceWithVat.Name = "MonthPriceWithVat";
            this.MonthPriceWithVat.Size = new System.Drawing.Size(13, 13);
            this.MonthPriceWithVat.TabIndex = 13;
            this.MonthPriceWithVat.Text = "0";
            // 
            // MonthPriceWithVatLabel
            // 
            this.MonthPriceWithVatLabel.AutoSize = true;
            this.MonthPriceWithVatLabel.Location = new System.Drawing.Point(3, 66);
            this.MonthPriceWithVatLabel.Name = "MonthPriceWithVatLabel";
            this.MonthPriceWithVatLabel.Size = new System.Drawing.Size(97, 13);
            this.MonthPriceWithVatLabel.TabIndex = 12;
            this.MonthPriceWithVatLabel.Text = "Počet objednávek:";
            // 
            // MonthPrice
            // 
            this.MonthPrice.AutoSize = true;
            this.MonthPrice.Location = new System.Drawing.Point(117, 40);
            this.MonthPrice.Name = "MonthPrice";
            this.MonthPrice.Size = new System.Drawing.Size(13, 13);
            this.MonthPrice.TabIndex = 11;
            this.MonthPrice.Text = "0";
            // 
            // MonthPriceLabel
            // 
            this.MonthPriceLabel.AutoSize = true;
            this.MonthPriceLabel.Location = new System.Drawing.Point(3, 40);
            this.MonthPriceLabel.Name = "MonthPriceLabel";
            this.MonthPriceLabel.Size = new System.Drawing.Size(81, 13);
            this.MonthPriceLabel.TabIndex = 10;
            this.MonthPriceLabel.Text = "Cena bez DPH:";
            // 
            // OrdersWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pMonthOrders);
            this.Controls.Add(this.pMonthOrdersLabel);
            this.Controls.Add(this.ptoDayOrders);
            this.Controls.Add(this.pToDayOrdersLabel);
            this.Controls.Add(this.pNewOrders);
            this.Controls.Add(this.pNewOrdersLabel);
            this.Name = "OrdersWidgetControl";
            this.Size = new System.Drawing.Size(330, 400);
            this.pNewOrders.ResumeLayout(false);
            this.pNewOrders.PerformLayout();
            this.ptoDayOrders.ResumeLayout(false);
            this.ptoDayOrders.PerformLayout();
            this.pMonthOrders.ResumeLayout(false);
            this.pMonthOrders.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pNewOrdersLabel;
        private System.Windows.Forms.Panel pNewOrders;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label NewPriceWithVat;
        private System.Windows.Forms.Label NewPriceWithVatLabel;
        private System.Windows.Forms.Label NewPrice;
        private System.Windows.Forms.Label NewPriceLabel;
        private System.Windows.Forms.Label lNewCount;
        private System.Windows.Forms.Label NewCountLabel;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pToDayOrdersLabel;
        private System.Windows.Forms.Panel ptoDayOrders;
        private System.Windows.Forms.Label TodayPriceWithVat;
        private System.Windows.Forms.Label TodayPriceWithVatLabel;
        private System.Windows.Forms.Label TodayPrice;
        private System.Windows.Forms.Label TodayPriceLabel;
        private System.Windows.Forms.Label lTodayCount;
        private System.Windows.Forms.Label TodayCountLabel;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pMonthOrdersLabel;
        private System.Windows.Forms.Panel pMonthOrders;
        private System.Windows.Forms.Label MonthPriceWithVat;
        private System.Windows.Forms.Label MonthPriceWithVatLabel;
        private System.Windows.Forms.Label MonthPrice;
        private System.Windows.Forms.Label MonthPriceLabel;
        private System.Windows.Forms.Label lMonthCount;
        private System.Windows.Forms.Label MonthCountLabel;
    }
}
