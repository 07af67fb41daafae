namespace Quaretix.InShop.Modules.Scheduler.Service
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.picServiceStatus = new System.Windows.Forms.PictureBox();
            this.lbMainStatus = new System.Windows.Forms.Label();
            this.lbRunningTime = new System.Windows.Forms.Label();
            this.btnStartService = new System.Windows.Forms.Button();
            this.btnStopService = new System.Windows.Forms.Button();
            this.tabWarehouses = new System.Windows.Forms.TabControl();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.txInfo = new System.Windows.Forms.Label();
            this.txInfo2 = new System.Windows.Forms.Label();
            this.linkStartService = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.trayMenu.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picServiceStatus)).BeginInit();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.trayMenu;
            this.notifyIcon.Icon = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.Service_notFound;
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // trayMenu
            // 
            this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.trayMenu.Name = "trayMenu";
            this.trayMenu.Size = new System.Drawing.Size(170, 70);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.play;
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.startToolStripMenuItem.Text = "Spustit službu";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.Stop_24x24;
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.stopToolStripMenuItem.Text = "Zastavit službu...";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.closeToolStripMenuItem.Text = "Ukončit monitor";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.picServiceStatus);
            this.pnlStatus.Controls.Add(this.lbMainStatus);
            this.pnlStatus.Controls.Add(this.lbRunningTime);
            this.pnlStatus.Controls.Add(this.btnStartService);
            this.pnlStatus.Controls.Add(this.btnStopService);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(484, 52);
            this.pnlStatus.TabIndex = 0;
            // 
            // picServiceStatus
            // 
            this.picServiceStatus.Location = new System.Drawing.Point(8, 8);
            this.picServiceStatus.Name = "picServiceStatus";
            this.picServiceStatus.Size = new System.Drawing.Size(36, 36);
            this.picServiceStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picServiceStatus.TabIndex = 0;
            this.picServiceStatus.TabStop = false;
            // 
            // lbMainStatus
            // 
            this.lbMainStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbMainStatus.Location = new System.Drawing.Point(50, 8);
            this.lbMainStatus.Name = "lbMainStatus";
            this.lbMainStatus.Size = new System.Drawing.Size(250, 18);
            this.lbMainStatus.TabIndex = 1;
            // 
            // lbRunningTime
            // 
            this.lbRunningTime.Location = new System.Drawing.Point(50, 28);
            this.lbRunningTime.Name = "lbRunningTime";
            this.lbRunningTime.Size = new System.Drawing.Size(250, 16);
            this.lbRunningTime.TabIndex = 2;
            // 
            // btnStartService
            // 
            this.btnStartService.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnStartService.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.btn_play_32x32_greenDark;
            this.btnStartService.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartService.Location = new System.Drawing.Point(306, 8);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(80, 38);
            this.btnStartService.TabIndex = 3;
            this.btnStartService.Text = "Spustit";
            this.btnStartService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnStopService.Image = global::Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.btn_stop_32x32_redDark;
            this.btnStopService.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopService.Location = new System.Drawing.Point(390, 8);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(88, 38);
            this.btnStopService.TabIndex = 4;
            this.btnStopService.Text = "Zastavit službu";
            this.btnStopService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // tabWarehouses
            // 
            this.tabWarehouses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabWarehouses.Location = new System.Drawing.Point(0, 52);
            this.tabWarehouses.Name = "tabWarehouses";
            this.tabWarehouses.SelectedIndex = 0;
            this.tabWarehouses.Size = new System.Drawing.Size(484, 330);
            this.tabWarehouses.TabIndex = 1;
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.txInfo);
            this.pnlInfo.Controls.Add(this.txInfo2);
            this.pnlInfo.Controls.Add(this.linkStartService);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInfo.Location = new System.Drawing.Point(0, 52);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(484, 330);
            this.pnlInfo.TabIndex = 2;
            // 
            // txInfo
            // 
            this.txInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.txInfo.Location = new System.Drawing.Point(16, 24);
            this.txInfo.Name = "txInfo";
            this.txInfo.Size = new System.Drawing.Size(450, 18);
            this.txInfo.TabIndex = 0;
            // 
            // txInfo2
            // 
            this.txInfo2.AutoSize = true;
            this.txInfo2.Location = new System.Drawing.Point(16, 48);
            this.txInfo2.Name = "txInfo2";
            this.txInfo2.TabIndex = 1;
            // 
            // linkStartService
            // 
            this.linkStartService.AutoSize = true;
            this.linkStartService.Location = new System.Drawing.Point(16, 66);
            this.linkStartService.Name = "linkStartService";
            this.linkStartService.TabIndex = 2;
            this.linkStartService.TabStop = true;
            this.linkStartService.Text = "zde";
            this.linkStartService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStartService_LinkClicked);
            // 
            // statusTimer
            // 
            this.statusTimer.Interval = 2000;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 382);
            this.Controls.Add(this.tabWarehouses);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlStatus);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 420);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InShop plánovač úloh";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.trayMenu.ResumeLayout(false);
            this.pnlStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picServiceStatus)).EndInit();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip trayMenu;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.PictureBox picServiceStatus;
        private System.Windows.Forms.Label lbMainStatus;
        private System.Windows.Forms.Label lbRunningTime;
        private System.Windows.Forms.Button btnStartService;
        private System.Windows.Forms.Button btnStopService;
        private System.Windows.Forms.TabControl tabWarehouses;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label txInfo;
        private System.Windows.Forms.Label txInfo2;
        private System.Windows.Forms.LinkLabel linkStartService;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Timer statusTimer;
    }
}
