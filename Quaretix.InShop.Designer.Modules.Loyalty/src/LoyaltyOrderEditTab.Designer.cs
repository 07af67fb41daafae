namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    partial class LoyaltyOrderEditTab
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoyaltyOrderEditTab));
            this.helpPointsGainFromOrderPrice = new System.Windows.Forms.PictureBox();
            this.lblPriceInPoints = new System.Windows.Forms.Label();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.cePriceInPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblBuingForPointsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.ceIncommingPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCommitPoints = new System.Windows.Forms.Button();
            this.btnCancelPoints = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OldAccountValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewAccountValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Created = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Comitted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // helpPointsGainFromOrderPrice
            // 
            this.helpPointsGainFromOrderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPointsGainFromOrderPrice.Image = ((System.Drawing.Image)(resources.GetObject("helpPointsGainFromOrderPrice.Image")));
            this.helpPointsGainFromOrderPrice.Location = new System.Drawing.Point(273, 1);
            this.helpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.helpPointsGainFromOrderPrice.Name = "helpPointsGainFromOrderPrice";
            this.helpPointsGainFromOrderPrice.Size = new System.Drawing.Size(14, 14);
            this.helpPointsGainFromOrderPrice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPointsGainFromOrderPrice.TabIndex = 13;
            this.helpPointsGainFromOrderPrice.TabStop = false;
            // 
            // lblPriceInPoints
            // 
            this.lblPriceInPoints.AutoSize = true;
            this.lblPriceInPoints.Location = new System.Drawing.Point(32, 62);
            this.lblPriceInPoints.Name = "lblPriceInPoints";
            this.lblPriceInPoints.Size = new System.Drawing.Size(54, 13);
            this.lblPriceInPoints.TabIndex = 20;
            this.lblPriceInPoints.Text = "Utraceno:";
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(717, 30);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Custom;
            this.warningPanel1.TabIndex = 21;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.Visible = false;
            // 
            // cePriceInPoints
            // 
            this.cePriceInPoints.AutoUpdateInterval = 1500;
            this.cePriceInPoints.AutoUpdateValue = false;
            this.cePriceInPoints.CurrencyFormat = "{0} bodů";
            this.cePriceInPoints.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePriceInPoints.IgnoreDecimalSeparator = false;
            this.cePriceInPoints.Location = new System.Drawing.Point(92, 59);
            this.cePriceInPoints.MaxLength = 20;
            this.cePriceInPoints.MinusValueEnabled = false;
            this.cePriceInPoints.Name = "cePriceInPoints";
            this.cePriceInPoints.NullString = "(nezadáno)";
            this.cePriceInPoints.NumberFormat = "#,##0.00";
            this.cePriceInPoints.ReadOnly = true;
            this.cePriceInPoints.Size = new System.Drawing.Size(100, 20);
            this.cePriceInPoints.TabIndex = 19;
            this.cePriceInPoints.Text = "(nezadáno)       ";
            this.cePriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePriceInPoints.TruncateNumberFormat = "#,##0.";
            this.cePriceInPoints.Value = -2147483648;
            this.cePriceInPoints.TextChanged += new System.EventHandler(this.cePriceInPoints_TextChanged);
            // 
            // lblBuingForPointsTitle
            // 
            this.lblBuingForPointsTitle.BackgroundImageEnabled = false;
            this.lblBuingForPointsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblBuingForPointsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.DoubleBufferedEnabled = true;
            this.lblBuingForPointsTitle.DrawBottomLine = true;
            this.lblBuingForPointsTitle.DrawGradient = true;
            this.lblBuingForPointsTitle.DrawLeftLine = true;
            this.lblBuingForPointsTitle.DrawRightLine = false;
            this.lblBuingForPointsTitle.DrawTopLine = false;
            this.lblBuingForPointsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuingForPointsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.GradientAngle = 0F;
            this.lblBuingForPointsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblBuingForPointsTitle.Image = null;
            this.lblBuingForPointsTitle.ImageXPos = 1;
            this.lblBuingForPointsTitle.ImageYPos = 0;
            this.lblBuingForPointsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblBuingForPointsTitle.Location = new System.Drawing.Point(1, 1);
            this.lblBuingForPointsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.lblBuingForPointsTitle.Name = "lblBuingForPointsTitle";
            this.lblBuingForPointsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblBuingForPointsTitle.Size = new System.Drawing.Size(288, 16);
            this.lblBuingForPointsTitle.TabIndex = 16;
            this.lblBuingForPointsTitle.Text = "Nákup za body";
            this.lblBuingForPointsTitle.ThemesEnabled = false;
            this.lblBuingForPointsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ceIncommingPoints
            // 
            this.ceIncommingPoints.AutoUpdateInterval = 1500;
            this.ceIncommingPoints.AutoUpdateValue = false;
            this.ceIncommingPoints.CurrencyFormat = "{0} bodů";
            this.ceIncommingPoints.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceIncommingPoints.IgnoreDecimalSeparator = false;
            this.ceIncommingPoints.Location = new System.Drawing.Point(92, 33);
            this.ceIncommingPoints.MaxLength = 20;
            this.ceIncommingPoints.MinusValueEnabled = false;
            this.ceIncommingPoints.Name = "ceIncommingPoints";
            this.ceIncommingPoints.NullString = "(nezadáno)";
            this.ceIncommingPoints.NumberFormat = "#,##0.00";
            this.ceIncommingPoints.ReadOnly = true;
            this.ceIncommingPoints.Size = new System.Drawing.Size(100, 20);
            this.ceIncommingPoints.TabIndex = 22;
            this.ceIncommingPoints.Text = "(nezadáno)       ";
            this.ceIncommingPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceIncommingPoints.TruncateNumberFormat = "#,##0.";
            this.ceIncommingPoints.Value = -2147483648;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Získáno:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCommitPoints);
            this.panel1.Controls.Add(this.btnCancelPoints);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.lblBuingForPointsTitle);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cePriceInPoints);
            this.panel1.Controls.Add(this.ceIncommingPoints);
            this.panel1.Controls.Add(this.lblPriceInPoints);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(717, 100);
            this.panel1.TabIndex = 24;
            // 
            // btnCommitPoints
            // 
            this.btnCommitPoints.Location = new System.Drawing.Point(417, 16);
            this.btnCommitPoints.Name = "btnCommitPoints";
            this.btnCommitPoints.Size = new System.Drawing.Size(153, 23);
            this.btnCommitPoints.TabIndex = 54;
            this.btnCommitPoints.Text = "Potvrdit body za objednávku";
            this.btnCommitPoints.UseVisualStyleBackColor = true;
            this.btnCommitPoints.Visible = false;
            this.btnCommitPoints.Click += new System.EventHandler(this.btnCommitPoints_Click);
            // 
            // btnCancelPoints
            // 
            this.btnCancelPoints.Location = new System.Drawing.Point(417, 59);
            this.btnCancelPoints.Name = "btnCancelPoints";
            this.btnCancelPoints.Size = new System.Drawing.Size(153, 23);
            this.btnCancelPoints.TabIndex = 53;
            this.btnCancelPoints.Text = "Zrušit body za objednávku";
            this.btnCancelPoints.UseVisualStyleBackColor = true;
            this.btnCancelPoints.Visible = false;
            this.btnCancelPoints.Click += new System.EventHandler(this.btnCancelPoints_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnRefresh);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(637, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(80, 100);
            this.panel3.TabIndex = 52;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::Quaretix.InShop.Designer.Modules.Loyalty.Properties.Resources.refresh_01;
            this.btnRefresh.Location = new System.Drawing.Point(20, 50);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(39, 29);
            this.btnRefresh.TabIndex = 51;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 130);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(717, 208);
            this.panel2.TabIndex = 25;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.Value,
            this.OldAccountValue,
            this.NewAccountValue,
            this.Type,
            this.State,
            this.Created,
            this.Comitted});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(717, 208);
            this.dataGridView1.TabIndex = 2;
            // 
            // Description
            // 
            this.Description.HeaderText = "Popis";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // Value
            // 
            this.Value.HeaderText = "Hodnota";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            // 
            // OldAccountValue
            // 
            this.OldAccountValue.HeaderText = "Původní stav účtu";
            this.OldAccountValue.Name = "OldAccountValue";
            this.OldAccountValue.ReadOnly = true;
            // 
            // NewAccountValue
            // 
            this.NewAccountValue.HeaderText = "Nový stav účtu";
            this.NewAccountValue.Name = "NewAccountValue";
            this.NewAccountValue.ReadOnly = true;
            // 
            // Type
            // 
            this.Type.HeaderText = "Typ";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // State
            // 
            this.State.HeaderText = "Stav";
            this.State.Name = "State";
            this.State.ReadOnly = true;
            // 
            // Created
            // 
            this.Created.HeaderText = "Vytvořen";
            this.Created.Name = "Created";
            this.Created.ReadOnly = true;
            // 
            // Comitted
            // 
            this.Comitted.HeaderText = "Potvrzen";
            this.Comitted.Name = "Comitted";
            this.Comitted.ReadOnly = true;
            // 
            // LoyaltyOrderEditTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.warningPanel1);
            this.Name = "LoyaltyOrderEditTab";
            this.Size = new System.Drawing.Size(717, 338);
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblBuingForPointsTitle;
        private System.Windows.Forms.PictureBox helpPointsGainFromOrderPrice;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePriceInPoints;
        private System.Windows.Forms.Label lblPriceInPoints;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceIncommingPoints;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn OldAccountValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn NewAccountValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn State;
        private System.Windows.Forms.DataGridViewTextBoxColumn Created;
        private System.Windows.Forms.DataGridViewTextBoxColumn Comitted;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnCommitPoints;
        private System.Windows.Forms.Button btnCancelPoints;
    }
}
