namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class ServerComunicationSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerComunicationSettings));
            this.lblServerComunicationSettings = new System.Windows.Forms.Label();
            this.btnInsertReport = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.leServerPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leServerUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leWWWAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPPWD = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leFTPAddress = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpInsertReport = new System.Windows.Forms.PictureBox();
            this.hlpTestConnection = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.hlpInsertReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpTestConnection)).BeginInit();
            this.SuspendLayout();
            // 
            // lblServerComunicationSettings
            // 
            this.lblServerComunicationSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblServerComunicationSettings.Location = new System.Drawing.Point(6, 27);
            this.lblServerComunicationSettings.Name = "lblServerComunicationSettings";
            this.lblServerComunicationSettings.Size = new System.Drawing.Size(586, 52);
            this.lblServerComunicationSettings.TabIndex = 50;
            this.lblServerComunicationSettings.Text = "Popis pruvodce";
            // 
            // btnInsertReport
            // 
            this.btnInsertReport.Image = global::WizardModule.Properties.Resources.arrow_right;
            this.btnInsertReport.Location = new System.Drawing.Point(166, 267);
            this.btnInsertReport.Name = "btnInsertReport";
            this.btnInsertReport.Size = new System.Drawing.Size(155, 24);
            this.btnInsertReport.TabIndex = 57;
            this.btnInsertReport.Text = "Vložit závěrečnou zprávu";
            this.btnInsertReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnInsertReport.UseVisualStyleBackColor = true;
            this.btnInsertReport.Click += new System.EventHandler(this.btnInsertReport_Click);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Image = global::WizardModule.Properties.Resources.stranky_produktu;
            this.btnTestConnection.Location = new System.Drawing.Point(362, 267);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnTestConnection.Size = new System.Drawing.Size(170, 24);
            this.btnTestConnection.TabIndex = 7;
            this.btnTestConnection.Text = "Overit spojeni se serverem";
            this.btnTestConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            this.btnTestConnection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            // 
            // leServerPWD
            // 
            this.leServerPWD.AcceptsReturn = true;
            this.leServerPWD.AcceptsTab = true;
            this.leServerPWD.BackColor = System.Drawing.Color.LightSalmon;
            this.leServerPWD.EmptyText = "";
            this.leServerPWD.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leServerPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leServerPWD.LabelSpacing = 8;
            this.leServerPWD.LabelText = "Heslo";
            this.leServerPWD.Location = new System.Drawing.Point(245, 222);
            this.leServerPWD.Name = "leServerPWD";
            this.leServerPWD.PasswordChar = '●';
            this.leServerPWD.Size = new System.Drawing.Size(141, 20);
            this.leServerPWD.TabIndex = 6;
            this.leServerPWD.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leServerPWD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            this.leServerPWD.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // leServerUID
            // 
            this.leServerUID.AcceptsReturn = true;
            this.leServerUID.AcceptsTab = true;
            this.leServerUID.BackColor = System.Drawing.Color.LightSalmon;
            this.leServerUID.EmptyText = "";
            this.leServerUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leServerUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leServerUID.LabelSpacing = 8;
            this.leServerUID.LabelText = "Prihlasovaci jmeno k serveru";
            this.leServerUID.Location = new System.Drawing.Point(245, 198);
            this.leServerUID.Name = "leServerUID";
            this.leServerUID.Size = new System.Drawing.Size(141, 20);
            this.leServerUID.TabIndex = 5;
            this.leServerUID.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leServerUID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            this.leServerUID.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // leWWWAddress
            // 
            this.leWWWAddress.AcceptsReturn = true;
            this.leWWWAddress.AcceptsTab = true;
            this.leWWWAddress.BackColor = System.Drawing.Color.LightSalmon;
            this.leWWWAddress.EmptyText = "";
            this.leWWWAddress.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leWWWAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leWWWAddress.LabelSpacing = 8;
            this.leWWWAddress.LabelText = "WWW adresa   http://";
            this.leWWWAddress.Location = new System.Drawing.Point(245, 156);
            this.leWWWAddress.Name = "leWWWAddress";
            this.leWWWAddress.Size = new System.Drawing.Size(238, 20);
            this.leWWWAddress.TabIndex = 4;
            this.leWWWAddress.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leWWWAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            this.leWWWAddress.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // leFTPPWD
            // 
            this.leFTPPWD.AcceptsReturn = true;
            this.leFTPPWD.AcceptsTab = true;
            this.leFTPPWD.BackColor = System.Drawing.Color.LightSalmon;
            this.leFTPPWD.EmptyText = "";
            this.leFTPPWD.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leFTPPWD.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPPWD.LabelSpacing = 8;
            this.leFTPPWD.LabelText = "Heslo";
            this.leFTPPWD.Location = new System.Drawing.Point(245, 129);
            this.leFTPPWD.Name = "leFTPPWD";
            this.leFTPPWD.PasswordChar = '●';
            this.leFTPPWD.Size = new System.Drawing.Size(141, 20);
            this.leFTPPWD.TabIndex = 3;
            this.leFTPPWD.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leFTPPWD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            // 
            // leFTPUID
            // 
            this.leFTPUID.AcceptsReturn = true;
            this.leFTPUID.AcceptsTab = true;
            this.leFTPUID.BackColor = System.Drawing.Color.LightSalmon;
            this.leFTPUID.EmptyText = "";
            this.leFTPUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leFTPUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPUID.LabelSpacing = 8;
            this.leFTPUID.LabelText = "Prihlasovaci jmeno";
            this.leFTPUID.Location = new System.Drawing.Point(245, 105);
            this.leFTPUID.Name = "leFTPUID";
            this.leFTPUID.Size = new System.Drawing.Size(141, 20);
            this.leFTPUID.TabIndex = 2;
            this.leFTPUID.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leFTPUID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            this.leFTPUID.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // leFTPAddress
            // 
            this.leFTPAddress.AcceptsReturn = true;
            this.leFTPAddress.AcceptsTab = true;
            this.leFTPAddress.BackColor = System.Drawing.Color.LightSalmon;
            this.leFTPAddress.EmptyText = "";
            this.leFTPAddress.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leFTPAddress.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFTPAddress.LabelSpacing = 8;
            this.leFTPAddress.LabelText = "Adresa FTP serveru   ftp://";
            this.leFTPAddress.Location = new System.Drawing.Point(245, 81);
            this.leFTPAddress.Name = "leFTPAddress";
            this.leFTPAddress.Size = new System.Drawing.Size(238, 20);
            this.leFTPAddress.TabIndex = 1;
            this.leFTPAddress.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.leFTPAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            this.leFTPAddress.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.DoubleBufferedEnabled = true;
            this.avGradientPanel2.DrawBottomLine = false;
            this.avGradientPanel2.DrawGradient = true;
            this.avGradientPanel2.DrawLeftLine = false;
            this.avGradientPanel2.DrawRightLine = false;
            this.avGradientPanel2.DrawTopLine = false;
            this.avGradientPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.GradientAngle = 90F;
            this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 4;
            this.avGradientPanel2.ImageYPos = 3;
            this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.Location = new System.Drawing.Point(6, 3);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Size = new System.Drawing.Size(553, 21);
            this.avGradientPanel2.TabIndex = 71;
            this.avGradientPanel2.Text = "Nastavení komunikace se serverem:";
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = true;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpInsertReport
            // 
            this.hlpInsertReport.Image = ((System.Drawing.Image)(resources.GetObject("hlpInsertReport.Image")));
            this.hlpInsertReport.Location = new System.Drawing.Point(328, 267);
            this.hlpInsertReport.Margin = new System.Windows.Forms.Padding(0);
            this.hlpInsertReport.Name = "hlpInsertReport";
            this.hlpInsertReport.Size = new System.Drawing.Size(14, 14);
            this.hlpInsertReport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpInsertReport.TabIndex = 78;
            this.hlpInsertReport.TabStop = false;
            this.hlpInsertReport.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpInsertReport.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // hlpTestConnection
            // 
            this.hlpTestConnection.Image = ((System.Drawing.Image)(resources.GetObject("hlpTestConnection.Image")));
            this.hlpTestConnection.Location = new System.Drawing.Point(539, 267);
            this.hlpTestConnection.Margin = new System.Windows.Forms.Padding(0);
            this.hlpTestConnection.Name = "hlpTestConnection";
            this.hlpTestConnection.Size = new System.Drawing.Size(14, 14);
            this.hlpTestConnection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpTestConnection.TabIndex = 85;
            this.hlpTestConnection.TabStop = false;
            this.hlpTestConnection.MouseLeave += new System.EventHandler(this.hlpName_MouseLeave);
            this.hlpTestConnection.MouseHover += new System.EventHandler(this.hlpName_MouseHover);
            // 
            // ServerComunicationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hlpTestConnection);
            this.Controls.Add(this.hlpInsertReport);
            this.Controls.Add(this.avGradientPanel2);
            this.Controls.Add(this.btnInsertReport);
            this.Controls.Add(this.lblServerComunicationSettings);
            this.Controls.Add(this.leServerPWD);
            this.Controls.Add(this.leServerUID);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.leWWWAddress);
            this.Controls.Add(this.leFTPPWD);
            this.Controls.Add(this.leFTPUID);
            this.Controls.Add(this.leFTPAddress);
            this.Name = "ServerComunicationSettings";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.ServerComunicationSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SeCoSettings_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.hlpInsertReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpTestConnection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblServerComunicationSettings;
        private GUI.Components.AVLabeledEdit leFTPAddress;
        private GUI.Components.AVLabeledEdit leFTPUID;
        private GUI.Components.AVLabeledEdit leFTPPWD;
        private GUI.Components.AVLabeledEdit leWWWAddress;
        private System.Windows.Forms.Button btnTestConnection;
        private GUI.Components.AVLabeledEdit leServerPWD;
        private GUI.Components.AVLabeledEdit leServerUID;
        private System.Windows.Forms.Button btnInsertReport;
        private GUI.Components.AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.PictureBox hlpInsertReport;
        private System.Windows.Forms.PictureBox hlpTestConnection;
    }
}
