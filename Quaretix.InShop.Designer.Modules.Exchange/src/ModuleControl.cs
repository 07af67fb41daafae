/*
 * Shows the state of data exchange with the configured shop server, and starts, tracks and
 * finishes those exchanges. The constructor builds the controls, fills their texts and reads the
 * automatic-exchange settings. When automatic mode is on, a one-second timer counts down the
 * configured interval. Once the licence check passes, it launches an exchange with settings read
 * from configuration. Manual exchanges come from buttons or public entry points that collect
 * settings through a dialog. Each exchange runs in a single ExchangeForm held in a field and
 * guarded by a running flag; its completion callback maps the result to a last-exchange status,
 * tears the form down, informs the user or another module, and re-arms the countdown.
 */
#region Using

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Exchange.Properties;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Global;

#endregion

namespace Quaretix.InShop.Designer.Modules.Exchange {
    /// <summary>
    /// The control holds at most one ExchangeForm reference at a time in exchangeForm.
    /// PrepareExchangeForm and UploadStoreToServer both assign a new form to that field.
    /// DisposeExchangeForm is the routine that closes it, disposes it, nulls the field and clears
    /// the running flag.
    /// </summary>
    public class ModuleControl : UserControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Key of the web address inside the per-warehouse "Shop.Connection.&lt;index&gt;" config
        /// section. CheckCommunicationSettings uses it to validate the settings, and the progress
        /// and result captions use it to show which shop is being served.
        /// </summary>
        private const string WWW_ADDRESS = "WWWAddress";

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlClientArea;
        /// <summary>
        /// Thick title bar; UpdateGUI replaces its design-time text with the localized
        /// data-transfer caption.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Label lblStatus;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlDescription;
        /// <summary>
        /// Thin subtitle bar under the title; UpdateGUI sets its text with a leading space as
        /// padding.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimMain;
        /// <summary>
        /// Countdown panel, visible only when the control is idle and automatic mode is on;
        /// UpdateStatusGUI decides this.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlOnLineExchange;
        private System.Windows.Forms.Button btnStartOnLineExchange;
        private System.Windows.Forms.Label lblOnLineExchangeStopWatch;
        private System.Windows.Forms.Label lblOnLineExhangeStopWatchInfo;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlLastExchangeStatus;
        private System.Windows.Forms.Label lblLastExchangeStatus;
        private System.Windows.Forms.PictureBox pbLastExchangeStatus;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlSpacer;
        /// <summary>
        /// Shown instead of pnlOnLineExchange when automatic mode is off and no exchange is
        /// running.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlOffLineExchange;
        /// <summary>
        /// Wired to the same click handler as btnStartOnLineExchange, so both panels offer the same
        /// manual start.
        /// </summary>
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Hidden by UpdateLastExchangeStatusGUI while no earlier exchange result is known, either
        /// from this session or from the database.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlLastExchange;
        /// <summary>
        /// Ticks every 1000 ms and serves two jobs. While Waiting it decrements the countdown, and
        /// while Active it polls exchange progress.
        /// </summary>
        private System.Windows.Forms.Timer tmStopWatch;
        /// <summary>
        /// Visible only while status is Active or TestingConnection; it then replaces both the
        /// online and offline start panels.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlTransferProgress;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.Label lblExchangeState;
        private System.Windows.Forms.Button btnCancelSync;
        private System.Windows.Forms.Button btnProtocol;
        /// <summary>
        /// Starts hidden. tmStopWatch_Tick shows it when the licence restriction check fails, and
        /// StartWaiting hides it again.
        /// </summary>
        private System.Windows.Forms.Label lblLicenceInformation;
        /// <summary>
        /// Lets the user re-arm the countdown after a failed licence check stopped the timer.
        /// </summary>
        private System.Windows.Forms.Button btnRestart;

        #region Designer methods

        /// <summary>
        /// The components container owns tmStopWatch, because the timer was created with
        /// this.components, so disposing it stops and releases the timer. The child controls are
        /// released by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlClientArea = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlLastExchange = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlLastExchangeStatus = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnProtocol = new System.Windows.Forms.Button();
            this.lblLastExchangeStatus = new System.Windows.Forms.Label();
            this.pbLastExchangeStatus = new System.Windows.Forms.PictureBox();
            this.pnlSpacer = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlTransferProgress = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnCancelSync = new System.Windows.Forms.Button();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lblExchangeState = new System.Windows.Forms.Label();
            this.pnlOffLineExchange = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.pnlOnLineExchange = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnStartOnLineExchange = new System.Windows.Forms.Button();
            this.lblOnLineExchangeStopWatch = new System.Windows.Forms.Label();
            this.lblOnLineExhangeStopWatchInfo = new System.Windows.Forms.Label();
            this.pnlDescription = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.tpSlimMain = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.tmStopWatch = new System.Windows.Forms.Timer(this.components);
            this.lblLicenceInformation = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlClientArea.SuspendLayout();
            this.pnlLastExchange.SuspendLayout();
            this.pnlLastExchangeStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLastExchangeStatus)).BeginInit();
            this.pnlTransferProgress.SuspendLayout();
            this.pnlOffLineExchange.SuspendLayout();
            this.pnlOnLineExchange.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(773, 473);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.pnlClientArea);
            this.panel2.Controls.Add(this.tpSlimMain);
            this.panel2.Controls.Add(this.tpMain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(771, 471);
            this.panel2.TabIndex = 0;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Controls.Add(this.pnlLastExchange);
            this.pnlClientArea.Controls.Add(this.pnlSpacer);
            this.pnlClientArea.Controls.Add(this.pnlTransferProgress);
            this.pnlClientArea.Controls.Add(this.pnlOffLineExchange);
            this.pnlClientArea.Controls.Add(this.pnlOnLineExchange);
            this.pnlClientArea.Controls.Add(this.pnlDescription);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(0, 44);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Padding = new System.Windows.Forms.Padding(10);
            this.pnlClientArea.Size = new System.Drawing.Size(771, 427);
            this.pnlClientArea.TabIndex = 2;
            this.pnlClientArea.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);
            // 
            // pnlLastExchange
            // 
            this.pnlLastExchange.BackColor = System.Drawing.Color.Transparent;
            this.pnlLastExchange.Controls.Add(this.pnlLastExchangeStatus);
            this.pnlLastExchange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLastExchange.Location = new System.Drawing.Point(10, 261);
            this.pnlLastExchange.Name = "pnlLastExchange";
            this.pnlLastExchange.Size = new System.Drawing.Size(751, 156);
            this.pnlLastExchange.TabIndex = 9;
            // 
            // pnlLastExchangeStatus
            // 
            this.pnlLastExchangeStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlLastExchangeStatus.Controls.Add(this.btnProtocol);
            this.pnlLastExchangeStatus.Controls.Add(this.lblLastExchangeStatus);
            this.pnlLastExchangeStatus.Controls.Add(this.pbLastExchangeStatus);
            this.pnlLastExchangeStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLastExchangeStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlLastExchangeStatus.Name = "pnlLastExchangeStatus";
            this.pnlLastExchangeStatus.Size = new System.Drawing.Size(751, 32);
            this.pnlLastExchangeStatus.TabIndex = 8;
            this.pnlLastExchangeStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDescription_Paint);
            // 
            // btnProtocol
            // 
            this.btnProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProtocol.Location = new System.Drawing.Point(630, 3);
            this.btnProtocol.Name = "btnProtocol";
            this.btnProtocol.Size = new System.Drawing.Size(118, 21);
            this.btnProtocol.TabIndex = 9;
            this.btnProtocol.Text = "Přenosový protokol";
            this.btnProtocol.UseVisualStyleBackColor = true;
            this.btnProtocol.Click += new System.EventHandler(this.btnShowProtocol_Click);
            // 
            // lblLastExchangeStatus
            // 
            this.lblLastExchangeStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblLastExchangeStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLastExchangeStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLastExchangeStatus.Location = new System.Drawing.Point(32, 0);
            this.lblLastExchangeStatus.Name = "lblLastExchangeStatus";
            this.lblLastExchangeStatus.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblLastExchangeStatus.Size = new System.Drawing.Size(719, 32);
            this.lblLastExchangeStatus.TabIndex = 3;
            this.lblLastExchangeStatus.Text = "lblTabDesc";
            this.lblLastExchangeStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbLastExchangeStatus
            // 
            this.pbLastExchangeStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbLastExchangeStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbLastExchangeStatus.Location = new System.Drawing.Point(0, 0);
            this.pbLastExchangeStatus.Name = "pbLastExchangeStatus";
            this.pbLastExchangeStatus.Size = new System.Drawing.Size(32, 32);
            this.pbLastExchangeStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbLastExchangeStatus.TabIndex = 2;
            this.pbLastExchangeStatus.TabStop = false;
            // 
            // pnlSpacer
            // 
            this.pnlSpacer.BackColor = System.Drawing.Color.Transparent;
            this.pnlSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpacer.Location = new System.Drawing.Point(10, 237);
            this.pnlSpacer.Name = "pnlSpacer";
            this.pnlSpacer.Size = new System.Drawing.Size(751, 24);
            this.pnlSpacer.TabIndex = 7;
            // 
            // pnlTransferProgress
            // 
            this.pnlTransferProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlTransferProgress.Controls.Add(this.btnCancelSync);
            this.pnlTransferProgress.Controls.Add(this.pbProgress);
            this.pnlTransferProgress.Controls.Add(this.lblExchangeState);
            this.pnlTransferProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTransferProgress.Location = new System.Drawing.Point(10, 182);
            this.pnlTransferProgress.Name = "pnlTransferProgress";
            this.pnlTransferProgress.Size = new System.Drawing.Size(751, 55);
            this.pnlTransferProgress.TabIndex = 10;
            // 
            // btnCancelSync
            // 
            this.btnCancelSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelSync.Location = new System.Drawing.Point(630, 30);
            this.btnCancelSync.Name = "btnCancelSync";
            this.btnCancelSync.Size = new System.Drawing.Size(118, 21);
            this.btnCancelSync.TabIndex = 3;
            this.btnCancelSync.Text = "Přerušit";
            this.btnCancelSync.UseVisualStyleBackColor = true;
            this.btnCancelSync.Click += new System.EventHandler(this.btnCancelSync_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProgress.Location = new System.Drawing.Point(12, 31);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(610, 18);
            this.pbProgress.TabIndex = 2;
            // 
            // lblExchangeState
            // 
            this.lblExchangeState.AutoSize = true;
            this.lblExchangeState.Location = new System.Drawing.Point(12, 15);
            this.lblExchangeState.Name = "lblExchangeState";
            this.lblExchangeState.Size = new System.Drawing.Size(89, 13);
            this.lblExchangeState.TabIndex = 1;
            this.lblExchangeState.Text = "Stav výměny dat";
            // 
            // pnlOffLineExchange
            // 
            this.pnlOffLineExchange.BackColor = System.Drawing.Color.Transparent;
            this.pnlOffLineExchange.Controls.Add(this.button1);
            this.pnlOffLineExchange.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOffLineExchange.Location = new System.Drawing.Point(10, 127);
            this.pnlOffLineExchange.Name = "pnlOffLineExchange";
            this.pnlOffLineExchange.Size = new System.Drawing.Size(751, 55);
            this.pnlOffLineExchange.TabIndex = 6;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(9, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(230, 21);
            this.button1.TabIndex = 2;
            this.button1.Text = "Okamžitě spustit výměnu dat";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnStartOnLineExchange_Click);
            // 
            // pnlOnLineExchange
            // 
            this.pnlOnLineExchange.BackColor = System.Drawing.Color.Transparent;
            this.pnlOnLineExchange.Controls.Add(this.btnRestart);
            this.pnlOnLineExchange.Controls.Add(this.lblLicenceInformation);
            this.pnlOnLineExchange.Controls.Add(this.btnStartOnLineExchange);
            this.pnlOnLineExchange.Controls.Add(this.lblOnLineExchangeStopWatch);
            this.pnlOnLineExchange.Controls.Add(this.lblOnLineExhangeStopWatchInfo);
            this.pnlOnLineExchange.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOnLineExchange.Location = new System.Drawing.Point(10, 42);
            this.pnlOnLineExchange.Name = "pnlOnLineExchange";
            this.pnlOnLineExchange.Size = new System.Drawing.Size(751, 85);
            this.pnlOnLineExchange.TabIndex = 5;
            // 
            // btnStartOnLineExchange
            // 
            this.btnStartOnLineExchange.Location = new System.Drawing.Point(246, 12);
            this.btnStartOnLineExchange.Name = "btnStartOnLineExchange";
            this.btnStartOnLineExchange.Size = new System.Drawing.Size(220, 21);
            this.btnStartOnLineExchange.TabIndex = 2;
            this.btnStartOnLineExchange.Text = "Okamžitě spustit výměnu dat";
            this.btnStartOnLineExchange.UseVisualStyleBackColor = true;
            this.btnStartOnLineExchange.Click += new System.EventHandler(this.btnStartOnLineExchange_Click);
            // 
            // lblOnLineExchangeStopWatch
            // 
            this.lblOnLineExchangeStopWatch.AutoSize = true;
            this.lblOnLineExchangeStopWatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOnLineExchangeStopWatch.Location = new System.Drawing.Point(177, 15);
            this.lblOnLineExchangeStopWatch.Name = "lblOnLineExchangeStopWatch";
            this.lblOnLineExchangeStopWatch.Size = new System.Drawing.Size(47, 13);
            this.lblOnLineExchangeStopWatch.TabIndex = 1;
            this.lblOnLineExchangeStopWatch.Text = "0m 30s";
            // 
            // lblOnLineExhangeStopWatchInfo
            // 
            this.lblOnLineExhangeStopWatchInfo.AutoSize = true;
            this.lblOnLineExhangeStopWatchInfo.Location = new System.Drawing.Point(12, 15);
            this.lblOnLineExhangeStopWatchInfo.Name = "lblOnLineExhangeStopWatchInfo";
            this.lblOnLineExhangeStopWatchInfo.Size = new System.Drawing.Size(152, 13);
            this.lblOnLineExhangeStopWatchInfo.TabIndex = 0;
            this.lblOnLineExhangeStopWatchInfo.Text = "Další výměna dat proběhne za";
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblStatus);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(10, 10);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Size = new System.Drawing.Size(751, 32);
            this.pnlDescription.TabIndex = 4;
            this.pnlDescription.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDescription_Paint);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblStatus.Location = new System.Drawing.Point(32, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblStatus.Size = new System.Drawing.Size(719, 32);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "lblTabDesc";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // tpSlimMain
            // 
            this.tpSlimMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpSlimMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpSlimMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpSlimMain.DoubleBufferedEnabled = true;
            this.tpSlimMain.DrawBottomLine = true;
            this.tpSlimMain.DrawGradient = true;
            this.tpSlimMain.DrawLeftLine = false;
            this.tpSlimMain.DrawRightLine = false;
            this.tpSlimMain.DrawTopLine = true;
            this.tpSlimMain.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimMain.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimMain.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpSlimMain.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpSlimMain.GradientAngle = 90F;
            this.tpSlimMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpSlimMain.Image = null;
            this.tpSlimMain.ImageXPos = 4;
            this.tpSlimMain.ImageYPos = 3;
            this.tpSlimMain.Location = new System.Drawing.Point(0, 25);
            this.tpSlimMain.Name = "tpSlimMain";
            this.tpSlimMain.Size = new System.Drawing.Size(771, 19);
            this.tpSlimMain.TabIndex = 3;
            this.tpSlimMain.Text = "avThinPanel1";
            this.tpSlimMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(771, 25);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tmStopWatch
            // 
            this.tmStopWatch.Interval = 1000;
            this.tmStopWatch.Tick += new System.EventHandler(this.tmStopWatch_Tick);
            // 
            // lblLicenceInformation
            // 
            this.lblLicenceInformation.AutoSize = true;
            this.lblLicenceInformation.BackColor = System.Drawing.Color.LightYellow;
            this.lblLicenceInformation.Location = new System.Drawing.Point(12, 36);
            this.lblLicenceInformation.Name = "lblLicenceInformation";
            this.lblLicenceInformation.Size = new System.Drawing.Size(342, 39);
            this.lblLicenceInformation.TabIndex = 3;
            this.lblLicenceInformation.Text = "Nelze provest datovou vymenu. \r\nVase soucasne nastaveni obchodu nesplnuje licencni" +
                " podminky. \r\nVice informaci ziskate v menu Licence > Zkontrolovat licencni omez" +
                "eni.";
            this.lblLicenceInformation.Visible = false;
            // 
            // btnRestart
            // 
            this.btnRestart.Location = new System.Drawing.Point(472, 12);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(88, 21);
            this.btnRestart.TabIndex = 4;
            this.btnRestart.Text = "restart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(773, 473);
            this.Resize += new System.EventHandler(this.ModuleControl_Resize);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlClientArea.ResumeLayout(false);
            this.pnlLastExchange.ResumeLayout(false);
            this.pnlLastExchangeStatus.ResumeLayout(false);
            this.pnlLastExchangeStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLastExchangeStatus)).EndInit();
            this.pnlTransferProgress.ResumeLayout(false);
            this.pnlTransferProgress.PerformLayout();
            this.pnlOffLineExchange.ResumeLayout(false);
            this.pnlOnLineExchange.ResumeLayout(false);
            this.pnlOnLineExchange.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Status of data transfer
        /// </summary>
        private TransferStatus status = TransferStatus.Stopped;

        /// <summary>
        /// Current status of data transfer
        /// </summary>
        public TransferStatus Status {
            // Read-only outside the class. It is changed only by StartWaiting, StartExchange,
            // ExchangeCompleted and tmStopWatch_Tick.
            get { return status; }
        }

        /// <summary>
        /// Last transfer status
        /// </summary>
        private TransferStatus lastTransferStatus = TransferStatus.NotTransferredYet;

        /// <summary>
        /// Indicates if we are using on-line data transfer
        /// </summary>
        private bool isOnLineTransferMode = false;

        /// <summary>
        /// StopWatch for online data transfer
        /// </summary>
        private int onLineStopWatch = 0;

        /// <summary>
        /// STopwatch timeout
        /// </summary>
        private int onLineStopWatchTimeOut = 300;

        /// <summary>
        /// Our external exchange GUI
        /// </summary>
        private ExchangeForm exchangeForm = null;

        /// <summary>
        /// User control constructor.
        /// </summary>
        public ModuleControl() {
            // Must run first, because UpdateGUI and LoadSettings write to the controls it creates.
            InitializeComponent();

            //Do double-buffering
            this.DoubleBuffered = true;

            // UpdateGUI runs while isOnLineTransferMode still has its default false, so the
            // offline panel is laid out first. LoadSettings then calls StartWaiting, which
            // refreshes the panels for the real mode.
            UpdateGUI();
            LoadSettings();
        }

        /// <summary>
        /// Records whether the current exchange was started by the countdown. ExchangeCompleted
        /// reads it to skip the result dialog for automatic runs.
        /// </summary>
        private bool _Autosync = false;

        /// <summary>
        /// Reload settings for data transfer
        /// </summary>
        public void LoadSettings() {
            // Both settings are read from the "Modules.Settings" section. SynchInterval is stored
            // in minutes and converted to timer ticks of one second: a value of 5 gives 300, and a
            // missing value gives 1800, which is 30 minutes. A non-numeric value makes
            // Convert.ToInt32 throw FormatException out of this method.
            string Section = string.Format("Modules.{0}", "Settings");

            //Are we using on-line data transfer?
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "AutomaticSynchEnabled"))
                isOnLineTransferMode = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(Section, "AutomaticSynchEnabled");
            else
                isOnLineTransferMode = false;

            //Load on-line data transfer interval
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchInterval"))
                onLineStopWatchTimeOut = Convert.ToInt32(InstanceInfo.Infrastructure.SQLConfig.ReadValue(Section, "SynchInterval")) * 60;
            else
                onLineStopWatchTimeOut = 1800;

            // StartWaiting re-arms only when the timer is not already running. A settings reload
            // during a countdown therefore keeps the current count, and a new interval takes
            // effect on the next cycle.
            StartWaiting();
        }

        /// <summary>
        /// Save our settings
        /// </summary>
        public void SaveSettings() {
        }

        /// <summary>
        /// Update GUI (strings, images, ...)
        /// </summary>
        private void UpdateGUI() {
            //Set form caption strings
            tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransfer);
            tpSlimMain.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferStatus);

            //Online data transfer strings
            lblOnLineExhangeStopWatchInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferNextTime);
            lblExchangeState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeProgress);
            btnStartOnLineExchange.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferSynchronizeNow);

            //Licece strings
            lblLicenceInformation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferLicenceInformation);

            //Restart button strings
            btnRestart.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.BtnRestart);

            //Update Status GUI
            UpdateStatusGUI();

            //Update Last Exchange status GUI
            UpdateLastExchangeStatusGUI();

            // Theme colours are applied after all texts are set, so the whole control tree,
            // including the labels filled above, is themed in one pass.
            ThemeColorManager.ThemeForm(this);

            // Assigns a static property, so every ProtocolSender user in the process gets this
            // infrastructure each time UpdateGUI runs.
            Quaretix.InShop.Designer.Codebooks.ProtocolSender.Infrastructure = InstanceInfo.Infrastructure;
        }

        /// <summary>
        /// Update status GUI
        /// </summary>
        private void UpdateStatusGUI() {
            // The Suspend/Resume pair batches the visibility changes below, so the docked panels
            // are laid out once rather than once per change.
            pnlClientArea.SuspendLayout();

            //Update image and status
            pbImage.Image = GetTranferStatusImage(status);
            // The header icon and text follow the same status-to-resource mappings used for the
            // last-exchange row.
            lblStatus.Text = GetTranferStatusText(status);

            //SHow/Hide status controls
            if ((status == TransferStatus.Active) || (status == TransferStatus.TestingConnection)) {
                // During a transfer or a connection test, both start panels are hidden and only
                // the progress panel shows.
                pnlOnLineExchange.Visible = pnlOffLineExchange.Visible = false;
                pnlTransferProgress.Visible = true;
            } else {
                // When idle, exactly one start panel is visible: the countdown panel in automatic
                // mode, the plain start button otherwise.
                if (isOnLineTransferMode) {
                    pnlOnLineExchange.Visible = true;
                    pnlOffLineExchange.Visible = false;
                } else {
                    pnlOnLineExchange.Visible = false;
                    pnlOffLineExchange.Visible = true;
                }
                pnlTransferProgress.Visible = false;
            }

            pnlClientArea.ResumeLayout();

            // Pumps the message queue so the new layout paints at once, even when called from a
            // longer sequence. It can also run other queued handlers in between, including
            // tmStopWatch_Tick.
            Application.DoEvents();
        }

        /// <summary>
        /// Update stopwatch GUI
        /// </summary>
        private void UpdateStopWatch() {
            // Splits the remaining seconds with integer division. For example, 125 gives 125/60 =
            // 2 and 125%60 = 5, formatted with the minutes-and-seconds string. A value of 45 gives
            // 0 minutes, so only the seconds string is used with 45.
            if (onLineStopWatch / 60 > 0)
                lblOnLineExchangeStopWatch.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MinutesAndSeconds), onLineStopWatch / 60, onLineStopWatch % 60);
            else
                lblOnLineExchangeStopWatch.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Seconds), onLineStopWatch % 60);
        }

        /// <summary>
        /// Update last exchange status GUI
        /// </summary>
        private void UpdateLastExchangeStatusGUI() {
            //If last exchange hasn't been performed yet, try to find it in the database
            if (lastTransferStatus == TransferStatus.NotTransferredYet)
                lastTransferStatus = GetLastTransferFromDB(lastTransferStatus);

            //If last exchange hasn't been performed again, we hide this status 
            if (lastTransferStatus == TransferStatus.NotTransferredYet)
                pnlLastExchange.Visible = false;
            else {
                //Update image and status
                pbLastExchangeStatus.Image = GetTranferStatusImage(lastTransferStatus);
                // This branch is reached once a status is known, either from ExchangeCompleted or
                // from the database lookup just above. That lookup repeats on every call for as
                // long as the status is still NotTransferredYet.
                lblLastExchangeStatus.Text = GetTranferStatusText(lastTransferStatus);

                // The panel is made visible only after its image and text are set, so it never
                // appears with the designer placeholder text.
                pnlLastExchange.Visible = true;
            }
        }


        /// <summary>
        /// Holds the readable list of broken licence restrictions from the latest CheckRestrictions
        /// call. It is reset to empty at the start of each check, and tmStopWatch_Tick appends it
        /// to the licence dialog.
        /// </summary>
        string brokenRestrictions = string.Empty;


        /// <summary>
        /// Returns true for a demo licence and true when no restriction is broken. It returns false
        /// only when the checker reports at least one invalid restriction.
        /// </summary>
        private bool CheckRestrictions() {
            // Starts as true, so an exception thrown before a broken restriction is found still
            // lets the exchange proceed. An exception thrown after result became false keeps
            // false.
            bool result = true;

            try {
                brokenRestrictions = string.Empty;

                // Restriction data is loaded before IsDemo is read, because the demo flag comes
                // from that data.
                MSRestrictions.Instance.TryLoadData();
                if (MSRestrictions.Instance.IsDemo) {
                    result = true;
                } else {
                    // The restrictions are evaluated against the current database engine, so they
                    // reflect the shop data as it is stored now.
                    RestrictionsInfo ri = RestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure.DbEngine);

                    if (ri.InvalidRestrictions != null && ri.InvalidRestrictions.Count > 0) {
                        result = false;

                        // The infrastructure is assigned lazily, just before
                        // GetBrokenRestrictionsText, and only when none is set yet.
                        if (MSRestrictions.Instance.Infrastructure == null)
                            MSRestrictions.Instance.Infrastructure = InstanceInfo.Infrastructure;

                        brokenRestrictions = MSRestrictions.Instance.GetBrokenRestrictionsText(ri.InvalidRestrictions);

                    } else result = true;
                }
            } catch (Exception e) {
                // Exceptions are logged and swallowed; the caller only sees the boolean result.
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
            return result;
        }

        /// <summary>
        /// Update progress status for online data transfer
        /// </summary>
        private void UpdateProgressStatus() {
            // Does nothing when no exchange form exists, for example after a completion has
            // already disposed it.
            if (exchangeForm != null) {
                // The window title is rebuilt from scratch on every tick from the Files format
                // string and the current ProgressState, so the address suffix below is appended
                // only once per rebuild.
                exchangeForm.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Files), exchangeForm.ExchangeClientControl.ProgressState);

                // The config section is keyed by warehouse index; for example, index 3 gives
                // "Shop.Connection.3".
                var result = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();

                if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(result)) {
                    exchangeForm.Text += " - " + InstanceInfo.Infrastructure.ConfigManager.ReadValue(result, WWW_ADDRESS);
                }
                // pbProgress keeps the default ProgressBar range of 0 to 100. A ProgressState
                // outside that range makes the setter throw ArgumentOutOfRangeException, which
                // tmStopWatch_Tick catches and logs.
                pbProgress.Value = exchangeForm.ExchangeClientControl.ProgressState;
                System.Windows.Forms.Application.DoEvents();

            }
        }

        /// <summary>
        /// Set transfer status to stopped
        /// </summary>
        private void StartWaiting() {
            // In automatic mode the control enters Waiting and arms the countdown; otherwise it
            // only shows the idle NotTransferredYet state and leaves the timer alone.
            if (isOnLineTransferMode) {
                // When the timer is already enabled, nothing changes, so callers that want a fresh
                // countdown must stop the timer first. ExchangeCompleted does this before calling
                // here.
                if (!tmStopWatch.Enabled) {
                    status = TransferStatus.Waiting;
                    UpdateStatusGUI();
                    lblLicenceInformation.Visible = false;
                    // The countdown restarts from the full interval, for example 1800 ticks with
                    // default settings.
                    onLineStopWatch = onLineStopWatchTimeOut;
                    tmStopWatch.Enabled = true;
                }
            } else {
                status = TransferStatus.NotTransferredYet;
                UpdateStatusGUI();
            }
        }

        /// <summary>
        /// Guards against starting a second local exchange. ExchangeInit sets it, CheckExchange
        /// tests it, and the teardown and completion paths clear it.
        /// </summary>
        private bool _ExchangeRunning = false;

        /// <summary>
        /// Called right before an exchange form is shown, so CheckExchange rejects any start that
        /// follows until the flag is cleared.
        /// </summary>
        internal void ExchangeInit() {
            _ExchangeRunning = true;
        }

        internal void CheckExchange() {
            // Thrown rather than returned, so callers stop their start sequence through their
            // ELocalExchangeRunning handlers.
            if (_ExchangeRunning)
                throw new ELocalExchangeRunning(Texts.OtherStrings[1]);
        }

        /// <summary>
        /// Checks if communication params seems valid 
        /// </summary>
        /// <returns></returns>
        public bool CheckCommunicationSettings() {
            // Returns false when the warehouse's connection section is missing, and true only when
            // all six connection values are non-empty.
            bool result = false;

            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists("Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex)) {
                //Load data
                Hashtable settings = InstanceInfo.Infrastructure.ConfigManager.ReadValues("Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex);
                string FtpServer = ((string)settings["FtpAddress"]).StartsWith("ftp://") ? ((string)settings["FtpAddress"] + "/inshop") : ("ftp://" + ((string)settings["FtpAddress"]) + "/inshop");
                string FtpUser = (string)settings["FtpUser"];
                string FtpPassword = (string)settings["FtpPassword"];

                string WebServerAddress = ((string)settings[WWW_ADDRESS]).StartsWith("http://")
                    ? ((string)settings[WWW_ADDRESS])
                    : ("http://" + ((string)settings[WWW_ADDRESS]));

                string WebServerPassword = (string)settings["ServerPassword"];
                string WebServerUser = (string)settings["ServerUser"];

                result = !string.IsNullOrEmpty(FtpServer) && !string.IsNullOrEmpty(FtpUser) && !string.IsNullOrEmpty(FtpPassword) && !string.IsNullOrEmpty(WebServerAddress)
                            && !string.IsNullOrEmpty(WebServerPassword) && !string.IsNullOrEmpty(WebServerUser);
            }

            return result;
        }

        /// <summary>
        /// Starts data exchande from the Agend
        /// </summary>
        /// <param name="AutoSync">Indicates if this is only an automatic exchange</param>
        /// <param name="preExchange">Exchange settings, replaced by the configured ones for an automatic exchange</param>
        private void StartExchange(bool AutoSync, PreExchange preExchange) {
            // Exits before any state changes, so status, timer and flags stay as they were when
            // the configuration is incomplete.
            if (!CheckCommunicationSettings()) {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SynchronizeImpossibleDueToMissingConfig), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _Autosync = AutoSync;
            // Keeps the timer running during the exchange, so each tick reaches
            // UpdateProgressStatus while status is Active.
            tmStopWatch.Enabled = true;

            //Set transfer status to active
            status = TransferStatus.Active;

            // The outer try handles ELocalExchangeRunning; other exceptions go to the caller, such
            // as tmStopWatch_Tick, which logs them.
            try {
                //Update GUI to active state
                UpdateStatusGUI();

                //Prepare and run exchange form

                PrepareExchangeForm(AutoSync, preExchange);
                try {
                    // The running flag is set before the form is shown, so a second start
                    // attempted while this one runs fails in CheckExchange.
                    ExchangeInit();
                    // Automatic runs open minimized so the countdown cycle does not interrupt the
                    // user; manual runs open normally with the client control filling the form.
                    if (AutoSync)
                        exchangeForm.WindowState = FormWindowState.Minimized;
                    else {
                        exchangeForm.WindowState = FormWindowState.Normal;
                        exchangeForm.ExchangeClientControl.Dock = DockStyle.Fill;
                        exchangeForm.Refresh();
                    }
                    exchangeForm.ExchangeClientControl.ConfigManager = InstanceInfo.Infrastructure.ConfigManager;
                    // Shown non-modally and owned by the parent form. RunActionAsync returns at
                    // once, and the result arrives later through ExchangeCompleted.
                    exchangeForm.Show(this.ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                } catch (ERemoteExchangeRunning ex) {
                    DisposeExchangeForm();
                    _ExchangeRunning = false;

                    MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Codebooks.StringId.MessageCaptionError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } catch (ELocalExchangeRunning ex) {
                DisposeExchangeForm();
                _ExchangeRunning = false;

                MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Codebooks.StringId.MessageCaptionError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Public access to the local running flag; StartExchangeFromAgend reads it to refuse a
        /// second start.
        /// </summary>
        public bool ExchangeRunning {
            get { return _ExchangeRunning; }
            set {
                _ExchangeRunning = value;
            }
        }

        /// <summary>
        /// Prepare exchange form
        /// </summary>
        /// <param name="AutoSync">Indicates if this is only an automatic exchange</param>
        /// <param name="preExchange">Exchange settings, replaced by the configured ones for an automatic exchange</param>
        private void PrepareExchangeForm(bool AutoSync, PreExchange preExchange) {
            // A fresh form is created for every exchange, and the field now refers to it.
            exchangeForm = new ExchangeForm();

            //Set OnCompleted action
            exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);

            //Set protocol path
            exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");

            // Automatic runs ignore the passed preExchange, which is null when called from the
            // timer, and build one from configuration instead.
            if (AutoSync) {
                preExchange = ReadSettingForAutoSync();
            } else {
                // Manual runs point ExchangeDir at the ExchangeClient folder next to the
                // executable's folder, then PrepareExchange runs before the values below are
                // copied onto the client control.
                preExchange.ExchangeDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"..\ExchangeClient");
                preExchange.PrepareExchange();
            }
            exchangeForm.ExchangeClientControl.SendNewsLetter = preExchange.SendNewsLetter;
            exchangeForm.ExchangeClientControl.ShowMailingPreview = preExchange.ShowPreview;
            exchangeForm.ExchangeClientControl.ImportXmlSchema = preExchange.ImportTemplate;
            exchangeForm.ExchangeClientControl.ExportXmlSchema = preExchange.ExportTemplate;
            exchangeForm.ExchangeClientControl.ExchangeMethod = preExchange.ExchangeMethod;
            exchangeForm.ExchangeClientControl.ExchangeMode = preExchange.ExchangeMode;
            // DateFrom is copied only for ExchangeMode 2; in other modes the client control keeps
            // its own value.
            if (preExchange.ExchangeMode == 2)
                exchangeForm.ExchangeClientControl.DateFrom = preExchange.DateFrom;
            exchangeForm.ExchangeClientControl.ExchangeType = preExchange.ExchangeType;
            exchangeForm.ExchangeClientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
            exchangeForm.ExchangeClientControl.WithFiles = preExchange.WithFiles;

            switch (preExchange.ExchangeMethod) {
                case EnumExchangeMethod.TESTCONNECTION:
                    return;
                case EnumExchangeMethod.UPLOADTOSERVERFROMDB:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Dispose exchange form, asking the user first if the transfer is still running
        /// </summary>
        private void DisposeExchangeForm() {
            //Check form instance
            if (exchangeForm != null) {
                // The finish state is saved to a field before the form can be disposed, so
                // ShowExchangeResult can still read it afterwards.
                exchangeFormfinishState = exchangeForm.finishState;
                // If an exchange is still running and was not cancelled, the user must confirm
                // stopping it. Answering No leaves the form, the field and the running flag
                // untouched.
                if (exchangeForm.ExchangeClientControl.ActionRunning && exchangeForm.finishState != EnumFinishState.CANCELLED) {
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeInProgressSuspend), MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        try {
                            // The client core is shut down before the form closes. An exception
                            // from DeInitCore or Close skips the flag reset, but the finally block
                            // still disposes the form and clears the field.
                            exchangeForm.ExchangeClientControl.DeInitCore();
                            exchangeForm.Close();
                            _ExchangeRunning = false;
                        } catch (Exception) { }
                        finally {
                            exchangeForm.Dispose();
                            exchangeForm = null;
                        }
                    }
                } else {
                    // When the action has finished or was cancelled, teardown proceeds without
                    // asking.
                    try {
                        exchangeForm.ExchangeClientControl.DeInitCore();
                        exchangeForm.Close();
                        _ExchangeRunning = false;
                    } catch (Exception) { }
                    finally {
                        exchangeForm.Dispose();
                        exchangeForm = null;
                    }
                }
            }
        }

        /// <summary>
        /// OnCompleted action
        /// </summary>
        /// <param name="Args">Result args</param>
        private void ExchangeCompleted(ResultData Args) {
            // The running flag is cleared first, so a new exchange can start as soon as this
            // callback runs.
            ExchangeRunning = false;
            // Completions that arrive after the form was already disposed are ignored.
            if (exchangeForm != null) {
                // The result is stored on the form first, so the copy taken here and by
                // DisposeExchangeForm agree.
                exchangeForm.finishState = Args.Result;
                exchangeFormfinishState = exchangeForm.finishState;

                //Set transfer status
                switch (Args.Result) {
                    // Cancellation is kept as Cancelled, which later makes ShowExchangeResult stay
                    // silent.
                    case EnumFinishState.CANCELLED:
                        try {
                            lastTransferStatus = TransferStatus.Cancelled;
                            _ExchangeRunning = false;
                        } catch (Exception ex) {
                            ProtocolSender.Instance.LogException(ex);
                        }
                        break;
                    case EnumFinishState.SUCCESS:
                        lastTransferStatus = TransferStatus.OK;
                        break;
                    case EnumFinishState.WITHERRORS:
                        lastTransferStatus = TransferStatus.Warning;
                        break;
                    // ABORT is kept distinct from generic errors; any finish state not listed
                    // becomes Error.
                    case EnumFinishState.ABORT:
                        lastTransferStatus = TransferStatus.Aborted;
                        break;
                    default:
                        lastTransferStatus = TransferStatus.Error;
                        break;
                }

                //Get exchange method for check
                EnumExchangeMethod exchangeMethod = exchangeForm.ExchangeClientControl.ExchangeMethod;
                // The exchange method is read above because this call nulls exchangeForm. It can
                // also prompt the user if the client still reports a running action.
                DisposeExchangeForm();

                //Inform testing connection
                if (exchangeMethod == EnumExchangeMethod.TESTCONNECTION) {
                    // The receiving module gets two booleans: whether the test succeeded and
                    // whether it was cancelled.
                    object[] args = new object[] { lastTransferStatus == TransferStatus.OK, lastTransferStatus == TransferStatus.Cancelled };

                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(
                        new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"),
                        "ShowTestConnectionResult",
                        args);
                } else {

                    // Notifikace o vysledku exchange
                    if (!_Autosync && (exchangeMethod == EnumExchangeMethod.UPLOADTOSERVERFROMDB || exchangeMethod == EnumExchangeMethod.DOWNLOADFROMSERVERTODB || exchangeMethod == EnumExchangeMethod.SYNCHRONISATION || exchangeMethod == EnumExchangeMethod.UPLOAD_STORE)) {
                        // Result dialogs appear only for manual runs and only for the four listed
                        // exchange methods; automatic runs finish silently.
                        ShowExchangeResult(lastTransferStatus == TransferStatus.OK, lastTransferStatus == TransferStatus.Cancelled);
                    }
                }

                //Update next action time
                if (isOnLineTransferMode) {
                    // The timer must be disabled first, because StartWaiting skips re-arming while
                    // it is enabled and StartExchange left it on.
                    tmStopWatch.Enabled = false;
                    StartWaiting();
                } else
                    status = TransferStatus.NotTransferredYet;


                //Update GUI
                UpdateStatusGUI();

                //Update last exchange status GUI
                UpdateLastExchangeStatusGUI();

                // Cached data is dropped because the exchange may have changed the database.
                InstanceInfo.Infrastructure.CacheManager.ClearCache();

                if (InstanceInfo.Instance != null) {
                    // After a real exchange, all modules are told to reload data and then redraw;
                    // a connection test skips this because it changes no data.
                    if (exchangeMethod != EnumExchangeMethod.TESTCONNECTION) {
                        InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "RefreshData");
                        InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "Refresh");
                    }
                }
            }
        }

        /// <summary>
        /// Cancellation is judged from the saved exchangeFormfinishState field, not from the
        /// parameters, so a user cancel suppresses every dialog below.
        /// </summary>
        public void ShowExchangeResult(bool Completed, bool Cancel) {
            string WarningMessage = string.Empty;

            // The caption gets " - " plus the shop's web address when the warehouse connection
            // section exists.
            string CaptionAdd = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionExchange);
            var result = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();

            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(result)) {
                CaptionAdd += " - " + InstanceInfo.Infrastructure.ConfigManager.ReadValue(result, WWW_ADDRESS);
            }

            // Results are suppressed after a user cancel.
            if (exchangeFormfinishState != DataExchange.EnumFinishState.CANCELLED) // don't show when exchange was cancelled by the user.
            {
                // For example, Completed true gives a plain success message, while Completed false
                // and Cancel false gives an error message with Yes/No. Answering Yes opens the
                // protocol through another module.
                if (Completed) {
                    WarningMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful);
                    StandardHTMLDialog.Show(CaptionAdd, WarningMessage, MessageBoxButtons.OK, MessageBoxIcon.None);
                } else {
                    if (Cancel) {
                        WarningMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeInterrupted);
                        StandardHTMLDialog.Show(CaptionAdd, WarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } else {
                        WarningMessage = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeFailedShowProtocol);
                        if (StandardHTMLDialog.Show(CaptionAdd, WarningMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ShowProtocol");
                    }
                }
            }
        }

        /// <summary>
        /// Holds the enum's default value until DisposeExchangeForm or ExchangeCompleted first
        /// writes it.
        /// </summary>
        DataExchange.EnumFinishState exchangeFormfinishState;

        /// <summary>
        /// Starts data exchange from the AgendModule
        /// </summary>
        /// <param name="preInitExchange"></param>
        public void StartExchangeFromAgend(PreExchange preInitExchange) {
            // Refuses immediately while the local running flag is set, before any dialog opens.
            if (ExchangeRunning) {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeInProgress), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //Show exchange props
            ExchangeProps exchangeProps = new ExchangeProps();
            // The dialog is pre-filled from the caller's settings; Cancel or close ends the method
            // without starting anything.
            exchangeProps.InitForm(preInitExchange);
            DialogResult result = exchangeProps.ShowDialog(this);
            //if OK pressed then start exchange
            if (result == DialogResult.OK) {
                PreExchange saveExchangeValues = exchangeProps.SaveSettings();
                try {
                    // StartExchange handles most start failures itself. These handlers catch only
                    // what escapes it, such as an ERemoteExchangeRunning raised before its inner
                    // try.
                    StartExchange(false, saveExchangeValues);
                } catch (ERemoteExchangeRunning) {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeInProgress), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DisposeExchangeForm();
                    _ExchangeRunning = false;
                } catch (ELocalExchangeRunning) {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeInProgress), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    DisposeExchangeForm();
                    _ExchangeRunning = false;
                }
            }
        }

        /// <summary>
        /// Testing connection to the server
        /// </summary>
        public void TestConnectionToServer() {
            // A bare PreExchange with only the method set. PrepareExchangeForm still runs
            // PrepareExchange on it, and ExchangeCompleted forwards the outcome to the testing
            // module instead of showing a dialog.
            PreExchange preTest = new PreExchange();
            preTest.ExchangeMethod = EnumExchangeMethod.TESTCONNECTION;
            StartExchange(false, preTest);
        }

        /// <summary>
        /// Uploads store structure to web
        /// </summary>
        public void UploadStoreToServer() {
            // This path skips CheckCommunicationSettings, the status change and the timer, so the
            // header and progress panel keep showing the idle state while the upload runs.
            exchangeForm = new ExchangeForm();

            //Set OnCompleted action
            exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);

            //Set protocol path
            exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");

            //Set other params
            string ExportXmlSchema = "uploadstore_cfg.xml";
            string ExchangeFiles = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            ExportXmlSchema = Path.Combine(ExchangeFiles, "uploadstore_cfg.xml");

            exchangeForm.ExchangeClientControl.SendNewsLetter = false;
            exchangeForm.ExchangeClientControl.ShowMailingPreview = false;
            exchangeForm.ExchangeClientControl.ExportXmlSchema = ExportXmlSchema;
            exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.UPLOAD_STORE;
            exchangeForm.ExchangeClientControl.ExchangeMode = 1;
            exchangeForm.ExchangeClientControl.ExchangeType = "STORE";
            exchangeForm.ExchangeClientControl.WithFiles = false;

            //Run exchange form
            try {
                // The running flag is set here too, and ExchangeCompleted decides whether to show
                // a result from _Autosync, which keeps whatever value the previous exchange set.
                ExchangeInit();
                exchangeForm.WindowState = FormWindowState.Normal;
                exchangeForm.ExchangeClientControl.Dock = DockStyle.Fill;
                exchangeForm.Refresh();
                exchangeForm.ExchangeClientControl.ConfigManager = InstanceInfo.Infrastructure.ConfigManager;
                exchangeForm.Show(this.ParentForm);
                exchangeForm.ExchangeClientControl.RunActionAsync();
            } catch (ERemoteExchangeRunning ex) {
                DisposeExchangeForm();
                _ExchangeRunning = false;

                MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Codebooks.StringId.MessageCaptionError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Settings changed, reload signalized
        /// </summary>
        public void OnSettingsChanged() {
            // A countdown already in progress keeps its current count, because StartWaiting only
            // re-arms a stopped timer.
            LoadSettings();
        }

        /// <summary>
        /// Shows protocol
        /// </summary>
        public void ShowProtocol() {
            // Reuses the button handler, so the local-file-first lookup and error logging are the
            // same for callers and for the button.
            this.btnShowProtocol_Click(this, new EventArgs());
        }

        #region Helpers

        /// <summary>
        /// Returs last tranfer status
        /// </summary>
        /// <param name="ActiveStatus">Current status</param>
        /// <returns></returns>
        private TransferStatus GetLastTransferFromDB(TransferStatus ActiveStatus) {
            // Reads the finish state of the last logged exchange as an integer and maps it onto
            // the panel's own status values. Any value not listed returns ActiveStatus unchanged. When ActiveStatus is NotTransferredYet,
            // the last-exchange panel therefore stays hidden.
            int lastProtocolStatus = Convert.ToInt32(InstanceInfo.Infrastructure.DbEngine.ExecuteScalar(CommandType.StoredProcedure, "sp_Exch__getlastprotocolstatus"));
            switch (lastProtocolStatus) {
                case (int)Quaretix.InShop.DataExchange.EnumFinishState.ABORT:
                    // Unlike ExchangeCompleted, which maps ABORT to Aborted, a database ABORT
                    // shows as Error after a reload.
                    return TransferStatus.Error;
                case (int)Quaretix.InShop.DataExchange.EnumFinishState.CANCELLED:
                    // A cancelled exchange read back from the database shows the "ended" status,
                    // not the Cancelled text used within a session.
                    return TransferStatus.Stopped;
                case (int)Quaretix.InShop.DataExchange.EnumFinishState.WITHERRORS:
                    return TransferStatus.Warning;
                case (int)Quaretix.InShop.DataExchange.EnumFinishState.SUCCESS:
                    return TransferStatus.OK;
                default:
                    return ActiveStatus;
            }
        }


        /// <summary>
        /// Returns custom image for the given transfer status
        /// </summary>
        /// <param name="status">Transfer status</param>
        /// <returns></returns>
        private Image GetTranferStatusImage(TransferStatus status) {
            // Several states share icons: Warning uses the stopped icon, TestingConnection uses
            // the active icon, and Error shares the off icon with every unlisted state such as
            // Cancelled, Aborted and NotTransferredYet.
            switch (status) {
                case TransferStatus.Stopped:
                    return Resources.stav_datove_vymeny_stopped_nadpis;
                case TransferStatus.Active:
                    return Resources.stav_datove_vymeny_active_nadpis;
                case TransferStatus.Error:
                    return Resources.stav_datove_vymeny_off_nadpis;
                case TransferStatus.Warning:
                    return Resources.stav_datove_vymeny_stopped_nadpis;
                case TransferStatus.OK:
                    return Resources.stav_datove_vymeny_nadpis;
                case TransferStatus.Waiting:
                    return Resources.stav_datove_vymeny_waiting_nadpis;
                case TransferStatus.TestingConnection:
                    return Resources.stav_datove_vymeny_active_nadpis;
                default:
                    return Resources.stav_datove_vymeny_off_nadpis;
            }
        }

        /// <summary>
        /// Returns custom description for the given transfer status
        /// </summary>
        /// <param name="status">Transfer status</param>
        /// <returns></returns>
        private string GetTranferStatusText(TransferStatus status) {
            switch (status) {
                case TransferStatus.Active:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferInProgress);
                case TransferStatus.Stopped:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferStatusEnded);
                case TransferStatus.Error:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferStatusError);
                case TransferStatus.Warning:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferStatusWarning);
                case TransferStatus.OK:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferStatusSuccesful);
                case TransferStatus.Waiting:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferWaiting);
                case TransferStatus.TestingConnection:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.TestingInProgress);
                case TransferStatus.Cancelled:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeCanceled);
                case TransferStatus.Aborted:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeAborted);
                case TransferStatus.NotTransferredYet:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeNotYet);
                default:
                    // Any status value not listed above gets this literal text instead of a
                    // localized string.
                    return "<unknown>";
            }
        }

        #endregion

        #region GUI event handlers

        private void pnlClientArea_Paint(object sender, PaintEventArgs e) {
            try {
                // The gradient colours and angle come from the current theme, so the background
                // follows theme changes on the next repaint.
                ColorElementData colorData = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);
                // Uses the sender's client rectangle, so the brush spans the whole panel at its
                // current size.
                using (LinearGradientBrush br = new LinearGradientBrush(((Panel)sender).ClientRectangle, colorData.FirstColor, colorData.SecondColor, colorData.GradientAngle)) {
                    e.Graphics.FillRectangle(br, ((Panel)sender).ClientRectangle);
                }
            } catch (Exception ex) {
                // Paint errors are logged and swallowed, so a theme problem leaves the panel
                // unpainted instead of ending the paint cycle with an exception.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The handler is shared with pnlLastExchangeStatus but always uses pnlDescription's
        /// rectangle. Both panels are 32 pixels high and docked Top in containers of the same
        /// width, so the fade lines up on both.
        /// </summary>
        private void pnlDescription_Paint(object sender, PaintEventArgs e) {
            try {
                // Angle 0 makes a horizontal fade from a lightened ControlLight on the left to
                // transparent on the right.
                using (LinearGradientBrush br = new LinearGradientBrush(pnlDescription.ClientRectangle, ControlPaint.LightLight(SystemColors.ControlLight), Color.Transparent, 0.0F)) {
                    e.Graphics.FillRectangle(br, pnlDescription.ClientRectangle);
                }
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        private void tmStopWatch_Tick(object sender, EventArgs e) {
            try {
                // In automatic mode an idle NotTransferredYet status is promoted to Waiting, so
                // the countdown below starts counting.
                if (status == TransferStatus.NotTransferredYet)
                    if (isOnLineTransferMode)
                        status = TransferStatus.Waiting;

                if (status == TransferStatus.Waiting) {
                    if (isOnLineTransferMode) {
                        // One second per tick, so the default 1800 reaches zero after about 30
                        // minutes.
                        onLineStopWatch--;

                        //If count down is done, launch exchange
                        if (onLineStopWatch <= 0) {
                            // The licence restrictions are checked at launch time, so a licence
                            // change during the countdown is honoured.
                            if (CheckRestrictions()) {
                                lblLicenceInformation.Visible = false;
                                // Passing null is fine here, because with AutoSync set
                                // PrepareExchangeForm replaces the settings with ones read from
                                // configuration.
                                StartExchange(true, null);
                            } else {
                                // The timer is stopped before the modal dialog, so later ticks
                                // cannot pile up repeated dialogs while it is open.
                                if (tmStopWatch.Enabled) {
                                    tmStopWatch.Stop();

                                    lblLicenceInformation.Visible = true;
                                    // Re-enables the restart button, whose handler calls
                                    // StartWaiting; that re-arms the countdown because the timer
                                    // is now stopped.
                                    btnRestart.Enabled = true;

                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTranferLicenceOverdraftMessage) + "<BR><BR>" + InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTransferLicenceContact) + "<BR>" + brokenRestrictions, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }

                        }
                        // The label is refreshed on every Waiting tick, including the tick that
                        // launched an exchange or stopped on the licence check.
                        UpdateStopWatch();
                    } else {
                        // Waiting without automatic mode means the mode was switched off, so the
                        // control resets to the idle state and refreshes all texts and panels.
                        status = TransferStatus.NotTransferredYet;
                        UpdateGUI();
                    }
                } else {
                    if (status == TransferStatus.Active) {
                        // While an exchange runs, each tick refreshes the form title and progress
                        // bar.
                        UpdateProgressStatus();
                    }
                }
            } catch (Exception ex) {
                // Errors in a tick, including ones from StartExchange, are logged so the timer
                // keeps running.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnShowProtocol_Click(object sender, EventArgs e) {
            try {
                string prota = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                string protb = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol_sec.xml");
                string protocol = string.Empty;
                string protocolSec = string.Empty;

                // The local protocol files written by the exchange client come first, and the
                // secondary file is read only when the primary exists. The database is used only
                // when no primary file is present.
                if (File.Exists(prota)) {
                    protocol = File.ReadAllText(prota);
                    if (File.Exists(protb))
                        protocolSec = File.ReadAllText(protb);
                } else {
                    // Only the first row returned is read; a NULL column leaves that protocol text
                    // empty.
                    using (SqlDataReader dr = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.StoredProcedure, "sp_Exch_Get_Last_protocol")) {
                        if (dr.Read()) {
                            int ixProtocol = dr.GetOrdinal("strProtocol");
                            if (!dr.IsDBNull(ixProtocol))
                                protocol = dr.GetString(ixProtocol);

                            ixProtocol = dr.GetOrdinal("strProtocolSec");
                            if (!dr.IsDBNull(ixProtocol))
                                protocolSec = dr.GetString(ixProtocol);
                        }
                    }
                }
                // The protocol dialog is modal and shows whatever was found, including two empty
                // texts when neither source had data.
                ProtocolForm pf = new ProtocolForm();
                pf.Protocol = protocol;
                pf.ProtocolSec = protocolSec;
                pf.ShowDialog(this);
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void ModuleControl_Resize(object sender, EventArgs e) {
            try {
                // Repaints the control and all its children, so the gradient backgrounds stretch
                // to the new size instead of leaving stale strips.
                this.Invalidate(true);
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void button2_Click(object sender, EventArgs e) {
            try {
                ExportData exprtData = new ExportData();
                exprtData.ExportName = "ORDER";
                exprtData.ExportXmlSchema = new XmlDocument();
                XmlNode exprtNode = exprtData.ExportXmlSchema.CreateElement("EXPORT");
                exprtData.ExportXmlSchema.AppendChild(exprtNode);

                FormList lstForm = new FormList(exprtData);

                ExportForm2 exForm2 = new ExportForm2();
                exForm2.PreviousEnabled = false;
                lstForm.Add(exForm2);

                ExportForm1 exForm1 = new ExportForm1();
                lstForm.Add(exForm1);

                ExportForm3 exForm3 = new ExportForm3();
                exForm3.PreviousEnabled = false;
                exForm3.NextEnabled = false;
                lstForm.Add(exForm3);

                lstForm.ProcessWizzard();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void Test_Click(object sender, EventArgs e) {
            try {
                WizzForm wf = new WizzForm();
                wf.ExchangeDirect = EnumExchangeDirect.IMPORT;
                wf.ImportData.ExchangeName = "PRODUCT";
                wf.ImportData.ImportFileType = DataExchange.EnumExchangeFile.CSV;
                wf.Initialize();
                wf.ShowDialog();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

        }

        private void button2_Click_1(object sender, EventArgs e) {
            try {
                WizzForm wf = new WizzForm();
                wf.ExchangeDirect = EnumExchangeDirect.IMPORT;
                wf.ImportData.ExchangeName = "PRODUCT";
                wf.ImportData.ImportFileType = DataExchange.EnumExchangeFile.XML;
                wf.Initialize();
                wf.ShowDialog();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        /// <summary>
        /// Shared by button1 and btnStartOnLineExchange. Unlike StartExchangeFromAgend, the
        /// settings dialog opens without pre-filled values.
        /// </summary>
        private void btnStartOnLineExchange_Click(object sender, EventArgs e) {
            try {
                ExchangeProps exchangeProps = new ExchangeProps();
                DialogResult result = exchangeProps.ShowDialog(this);

                PreExchange saveExchangeValues;
                if (result == DialogResult.OK) {
                    // Only EXPORT and SYNC exchanges need the licence check. Other types pass
                    // through the short-circuit without calling CheckRestrictions.
                    if ((exchangeProps.SelectedExchangeType != ExchangeProps.EnumDataExchangeType.EXPORT && exchangeProps.SelectedExchangeType != ExchangeProps.EnumDataExchangeType.SYNC)
                        || CheckRestrictions())
                    {
                        saveExchangeValues = exchangeProps.SaveSettings();

                        try {
                            // Rejects the start before StartExchange when a local exchange is
                            // already marked as running.
                            CheckExchange();
                            StartExchange(false, saveExchangeValues);
                        } catch (ELocalExchangeRunning ex) {
                            MessageBox.Show(ex.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(Quaretix.InShop.Designer.Codebooks.StringId.MessageCaptionError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    } else {
                        // This licence message omits the broken-restriction details that the
                        // automatic path appends.
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MessageCaptionDialog), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DataTranferLicenceOverdraftMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnCancelSync_Click(object sender, EventArgs e) {
            try {
                // Forwards the cancel to the exchange client; the form is not disposed here, so
                // teardown still goes through the completion callback.
                if (exchangeForm != null)
                    exchangeForm.ExchangeClientControl.btnCancel_Click(new EventArgs());
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion


        private void btnRestart_Click(object sender, EventArgs e) {
            try {
                // The button is disabled first so repeated clicks cannot re-arm the countdown
                // twice.
                btnRestart.Enabled = false;
                StartWaiting();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #region other private voids
        private PreExchange ReadSettingForAutoSync() {
            PreExchange preExchange = new PreExchange();
            string Section = string.Format("Modules.{0}", "Settings");
            // Every automatic-exchange option has a fallback when its key is absent: 7 for
            // SynchAgends, files on, store count and multi-site off, and 0 for the three numeric
            // choices.
            preExchange.SyncAgend = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchAgends") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(Section, "SynchAgends") : 7;
            preExchange.UpdateStoreCount = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchCountOnStoreEnabled") ? InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(Section, "SynchCountOnStoreEnabled") : false;
            preExchange.WithFiles = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchFilesEnabled") ? InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(Section, "SynchFilesEnabled") : true;
            preExchange.MultiSiteSync = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchMultiSiteEnabled") ? InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(Section, "SynchMultiSiteEnabled") : false;
            preExchange.CheckImportCustAndOrders = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchCheckCustomers") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(Section, "SynchCheckCustomers") : 0;
            preExchange.MultiSiteExportType = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchMultiSiteExport") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(Section, "SynchMultiSiteExport") : 0;
            preExchange.MultiSiteImportType = InstanceInfo.Infrastructure.SQLConfig.ValueExists(Section, "SynchMultiSiteImport") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(Section, "SynchMultiSiteImport") : 0;
            // Uses the same ExchangeClient folder next to the executable as manual runs;
            // PrepareExchangeForAutoSync then runs on the fully populated settings.
            preExchange.ExchangeDir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"..\ExchangeClient");
            preExchange.PrepareExchangeForAutoSync();
            return preExchange;
        }
        #endregion
}
}
