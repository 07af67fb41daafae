using Quaretix.InShop.Designer.GUI.Components.Properties;
namespace Quaretix.InShop.Designer.GUI.Components
{
    public class LogProtocolViewer : System.Windows.Forms.UserControl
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbcLogTabs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgwTransfromLog = new System.Windows.Forms.DataGridView();
            this.clmType = new System.Windows.Forms.DataGridViewImageColumn();
            this.clmText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmDataFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmSourceFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.otevřítDatovýSouborToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otevřítZdrojovýSouborToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zobrazitŠablonuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgwDataProviderLog = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMessage2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dgvConnectorLog = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.colMessage3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chckError = new System.Windows.Forms.CheckBox();
            this.chckWarning = new System.Windows.Forms.CheckBox();
            this.chckInfo = new System.Windows.Forms.CheckBox();
            this.pnlCommunication = new System.Windows.Forms.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.grHeader = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnLogService = new System.Windows.Forms.Button();
            this.tbProtocolPath = new System.Windows.Forms.TextBox();
            this.imgStatus = new System.Windows.Forms.PictureBox();
            this.openDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tbcLogTabs.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwTransfromLog)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwDataProviderLog)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectorLog)).BeginInit();
            this.pnlCommunication.SuspendLayout();
            this.grHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // tbcLogTabs
            // 
            this.tbcLogTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcLogTabs.Controls.Add(this.tabPage1);
            this.tbcLogTabs.Controls.Add(this.tabPage2);
            this.tbcLogTabs.Controls.Add(this.tabPage3);
            this.tbcLogTabs.Location = new System.Drawing.Point(0, 86);
            this.tbcLogTabs.Multiline = true;
            this.tbcLogTabs.Name = "tbcLogTabs";
            this.tbcLogTabs.SelectedIndex = 0;
            this.tbcLogTabs.Size = new System.Drawing.Size(651, 327);
            this.tbcLogTabs.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgwTransfromLog);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(643, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Transformace";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgwTransfromLog
            // 
            this.dgwTransfromLog.AllowUserToAddRows = false;
            this.dgwTransfromLog.AllowUserToDeleteRows = false;
            this.dgwTransfromLog.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgwTransfromLog.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgwTransfromLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgwTransfromLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwTransfromLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmType,
            this.clmText,
            this.clmDataFile,
            this.clmSourceFile,
            this.clmTemplate});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgwTransfromLog.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgwTransfromLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgwTransfromLog.Location = new System.Drawing.Point(3, 3);
            this.dgwTransfromLog.MultiSelect = false;
            this.dgwTransfromLog.Name = "dgwTransfromLog";
            this.dgwTransfromLog.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgwTransfromLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgwTransfromLog.RowHeadersVisible = false;
            this.dgwTransfromLog.RowTemplate.ContextMenuStrip = this.contextMenuStrip1;
            this.dgwTransfromLog.ShowEditingIcon = false;
            this.dgwTransfromLog.Size = new System.Drawing.Size(637, 295);
            this.dgwTransfromLog.TabIndex = 6;
            this.dgwTransfromLog.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgwTransfromLog_CellMouseDoubleClick);
            // 
            // clmType
            // 
            this.clmType.DataPropertyName = "Icon";
            this.clmType.HeaderText = "";
            this.clmType.Name = "clmType";
            this.clmType.ReadOnly = true;
            this.clmType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmType.Width = 19;
            // 
            // clmText
            // 
            this.clmText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.clmText.DataPropertyName = "Text";
            this.clmText.DividerWidth = 1;
            this.clmText.HeaderText = "Zpráva";
            this.clmText.Name = "clmText";
            this.clmText.ReadOnly = true;
            this.clmText.Width = 67;
            // 
            // clmDataFile
            // 
            this.clmDataFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.clmDataFile.DataPropertyName = "TargetFile";
            this.clmDataFile.DividerWidth = 1;
            this.clmDataFile.HeaderText = "Datový soubor";
            this.clmDataFile.Name = "clmDataFile";
            this.clmDataFile.ReadOnly = true;
            this.clmDataFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmDataFile.Width = 102;
            // 
            // clmSourceFile
            // 
            this.clmSourceFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.clmSourceFile.DataPropertyName = "SourceFile";
            this.clmSourceFile.DividerWidth = 1;
            this.clmSourceFile.HeaderText = "Zdrojový soubor";
            this.clmSourceFile.Name = "clmSourceFile";
            this.clmSourceFile.ReadOnly = true;
            this.clmSourceFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmSourceFile.Width = 109;
            // 
            // clmTemplate
            // 
            this.clmTemplate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmTemplate.DataPropertyName = "Stylesheet";
            this.clmTemplate.DividerWidth = 1;
            this.clmTemplate.HeaderText = "Šablona";
            this.clmTemplate.Name = "clmTemplate";
            this.clmTemplate.ReadOnly = true;
            this.clmTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otevřítDatovýSouborToolStripMenuItem,
            this.otevřítZdrojovýSouborToolStripMenuItem,
            this.zobrazitŠablonuToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(206, 70);
            // 
            // otevřítDatovýSouborToolStripMenuItem
            // 
            this.otevřítDatovýSouborToolStripMenuItem.Name = "otevřítDatovýSouborToolStripMenuItem";
            this.otevřítDatovýSouborToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.otevřítDatovýSouborToolStripMenuItem.Tag = "targetfile";
            this.otevřítDatovýSouborToolStripMenuItem.Text = "Zobrazit datový soubor";
            this.otevřítDatovýSouborToolStripMenuItem.Click += new System.EventHandler(this.contextMenu_Click);
            // 
            // otevřítZdrojovýSouborToolStripMenuItem
            // 
            this.otevřítZdrojovýSouborToolStripMenuItem.Name = "otevřítZdrojovýSouborToolStripMenuItem";
            this.otevřítZdrojovýSouborToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.otevřítZdrojovýSouborToolStripMenuItem.Tag = "sourcefile";
            this.otevřítZdrojovýSouborToolStripMenuItem.Text = "Zobrazit zdrojový soubor";
            this.otevřítZdrojovýSouborToolStripMenuItem.Click += new System.EventHandler(this.contextMenu_Click);
            // 
            // zobrazitŠablonuToolStripMenuItem
            // 
            this.zobrazitŠablonuToolStripMenuItem.Name = "zobrazitŠablonuToolStripMenuItem";
            this.zobrazitŠablonuToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.zobrazitŠablonuToolStripMenuItem.Tag = "stylesheet";
            this.zobrazitŠablonuToolStripMenuItem.Text = "Zobrazit šablonu";
            this.zobrazitŠablonuToolStripMenuItem.Click += new System.EventHandler(this.contextMenu_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgwDataProviderLog);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(643, 301);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Datový zdroj";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dgwDataProviderLog
            // 
            this.dgwDataProviderLog.AllowUserToAddRows = false;
            this.dgwDataProviderLog.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgwDataProviderLog.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgwDataProviderLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgwDataProviderLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwDataProviderLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.colMessage2});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgwDataProviderLog.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgwDataProviderLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgwDataProviderLog.Location = new System.Drawing.Point(3, 3);
            this.dgwDataProviderLog.Name = "dgwDataProviderLog";
            this.dgwDataProviderLog.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgwDataProviderLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgwDataProviderLog.RowHeadersVisible = false;
            this.dgwDataProviderLog.Size = new System.Drawing.Size(637, 295);
            this.dgwDataProviderLog.TabIndex = 6;
            this.dgwDataProviderLog.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgwTransfromLog_CellMouseDoubleClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Icon";
            this.dataGridViewTextBoxColumn1.DividerWidth = 1;
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewTextBoxColumn1.Width = 20;
            // 
            // colMessage2
            // 
            this.colMessage2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMessage2.DataPropertyName = "Text";
            this.colMessage2.DividerWidth = 1;
            this.colMessage2.HeaderText = "Zpráva";
            this.colMessage2.Name = "colMessage2";
            this.colMessage2.ReadOnly = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dgvConnectorLog);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(643, 301);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Konektor";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dgvConnectorLog
            // 
            this.dgvConnectorLog.AllowUserToAddRows = false;
            this.dgvConnectorLog.AllowUserToDeleteRows = false;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgvConnectorLog.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConnectorLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvConnectorLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnectorLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.colMessage3});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvConnectorLog.DefaultCellStyle = dataGridViewCellStyle8;
            this.dgvConnectorLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConnectorLog.Location = new System.Drawing.Point(3, 3);
            this.dgvConnectorLog.Name = "dgvConnectorLog";
            this.dgvConnectorLog.ReadOnly = true;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConnectorLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvConnectorLog.RowHeadersVisible = false;
            this.dgvConnectorLog.Size = new System.Drawing.Size(637, 295);
            this.dgvConnectorLog.TabIndex = 7;
            this.dgvConnectorLog.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgwTransfromLog_CellMouseDoubleClick);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Icon";
            this.dataGridViewTextBoxColumn3.DividerWidth = 1;
            this.dataGridViewTextBoxColumn3.HeaderText = "";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewTextBoxColumn3.Width = 20;
            // 
            // colMessage3
            // 
            this.colMessage3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMessage3.DataPropertyName = "Text";
            this.colMessage3.DividerWidth = 1;
            this.colMessage3.HeaderText = "Zpráva";
            this.colMessage3.Name = "colMessage3";
            this.colMessage3.ReadOnly = true;
            // 
            // chckError
            // 
            this.chckError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckError.AutoSize = true;
            this.chckError.Checked = true;
            this.chckError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckError.Location = new System.Drawing.Point(587, 36);
            this.chckError.Name = "chckError";
            this.chckError.Size = new System.Drawing.Size(56, 17);
            this.chckError.TabIndex = 13;
            this.chckError.Tag = "Error";
            this.chckError.Text = "Chyba";
            this.chckError.UseVisualStyleBackColor = true;
            this.chckError.CheckedChanged += new System.EventHandler(this.chck_CheckedChanged);
            // 
            // chckWarning
            // 
            this.chckWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckWarning.AutoSize = true;
            this.chckWarning.Checked = true;
            this.chckWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckWarning.Location = new System.Drawing.Point(511, 36);
            this.chckWarning.Name = "chckWarning";
            this.chckWarning.Size = new System.Drawing.Size(70, 17);
            this.chckWarning.TabIndex = 12;
            this.chckWarning.Tag = "Warning";
            this.chckWarning.Text = "Varování";
            this.chckWarning.UseVisualStyleBackColor = true;
            this.chckWarning.CheckedChanged += new System.EventHandler(this.chck_CheckedChanged);
            // 
            // chckInfo
            // 
            this.chckInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckInfo.AutoSize = true;
            this.chckInfo.Location = new System.Drawing.Point(442, 36);
            this.chckInfo.Name = "chckInfo";
            this.chckInfo.Size = new System.Drawing.Size(63, 17);
            this.chckInfo.TabIndex = 11;
            this.chckInfo.Tag = "Info";
            this.chckInfo.Text = "Hlášení";
            this.chckInfo.UseVisualStyleBackColor = true;
            this.chckInfo.CheckedChanged += new System.EventHandler(this.chck_CheckedChanged);
            // 
            // pnlCommunication
            // 
            this.pnlCommunication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCommunication.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommunication.Controls.Add(this.lblTime);
            this.pnlCommunication.Controls.Add(this.lblResult);
            this.pnlCommunication.Controls.Add(this.lblType);
            this.pnlCommunication.Controls.Add(this.grHeader);
            this.pnlCommunication.Controls.Add(this.chckWarning);
            this.pnlCommunication.Controls.Add(this.chckError);
            this.pnlCommunication.Controls.Add(this.chckInfo);
            this.pnlCommunication.Controls.Add(this.imgStatus);
            this.pnlCommunication.Location = new System.Drawing.Point(3, 3);
            this.pnlCommunication.Name = "pnlCommunication";
            this.pnlCommunication.Size = new System.Drawing.Size(648, 75);
            this.pnlCommunication.TabIndex = 53;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(246, 53);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(40, 13);
            this.lblTime.TabIndex = 16;
            this.lblTime.Text = "lblTime";
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(36, 53);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 15;
            this.lblResult.Text = "lblResult";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(36, 37);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(35, 13);
            this.lblType.TabIndex = 14;
            this.lblType.Text = "label1";
            // 
            // grHeader
            // 
            this.grHeader.BackColor = System.Drawing.Color.Transparent;
            this.grHeader.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grHeader.Controls.Add(this.btnLogService);
            this.grHeader.Controls.Add(this.tbProtocolPath);
            this.grHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grHeader.DoubleBufferedEnabled = true;
            this.grHeader.DrawBottomLine = false;
            this.grHeader.DrawGradient = true;
            this.grHeader.DrawLeftLine = false;
            this.grHeader.DrawRightLine = false;
            this.grHeader.DrawTopLine = false;
            this.grHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.grHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.grHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.grHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.grHeader.GradientAngle = 0F;
            this.grHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grHeader.Image = null;
            this.grHeader.ImageXPos = 1;
            this.grHeader.ImageYPos = 0;
            this.grHeader.Location = new System.Drawing.Point(0, 0);
            this.grHeader.Name = "grHeader";
            this.grHeader.Size = new System.Drawing.Size(648, 28);
            this.grHeader.TabIndex = 0;
            this.grHeader.Text = "Log viewer";
            this.grHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnLogService
            // 
            this.btnLogService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogService.Location = new System.Drawing.Point(613, 4);
            this.btnLogService.Name = "btnLogService";
            this.btnLogService.Size = new System.Drawing.Size(28, 21);
            this.btnLogService.TabIndex = 10;
            this.btnLogService.Text = "...";
            this.btnLogService.UseVisualStyleBackColor = true;
            this.btnLogService.Click += new System.EventHandler(this.btnLogService_Click);
            // 
            // tbProtocolPath
            // 
            this.tbProtocolPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProtocolPath.BackColor = System.Drawing.SystemColors.Control;
            this.tbProtocolPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbProtocolPath.Location = new System.Drawing.Point(191, 4);
            this.tbProtocolPath.Name = "tbProtocolPath";
            this.tbProtocolPath.Size = new System.Drawing.Size(422, 21);
            this.tbProtocolPath.TabIndex = 11;
            this.tbProtocolPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbProtocolPath_KeyDown);
            // 
            // imgStatus
            // 
            this.imgStatus.Image = Resources.criticalError_36x36;
            this.imgStatus.Location = new System.Drawing.Point(0, 31);
            this.imgStatus.Name = "imgStatus";
            this.imgStatus.Size = new System.Drawing.Size(41, 37);
            this.imgStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgStatus.TabIndex = 17;
            this.imgStatus.TabStop = false;
            // 
            // LogProtocolViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCommunication);
            this.Controls.Add(this.tbcLogTabs);
            this.Name = "LogProtocolViewer";
            this.Size = new System.Drawing.Size(654, 414);
            this.EnabledChanged += new System.EventHandler(this.LogProtocolViewer_EnabledChanged);
            this.tbcLogTabs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgwTransfromLog)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgwDataProviderLog)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectorLog)).EndInit();
            this.pnlCommunication.ResumeLayout(false);
            this.pnlCommunication.PerformLayout();
            this.grHeader.ResumeLayout(false);
            this.grHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tbcLogTabs;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dgwTransfromLog;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dgwDataProviderLog;
        private System.Windows.Forms.CheckBox chckError;
        private System.Windows.Forms.CheckBox chckWarning;
        private System.Windows.Forms.CheckBox chckInfo;
        public System.Windows.Forms.Button btnLogService;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView dgvConnectorLog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem otevřítDatovýSouborToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otevřítZdrojovýSouborToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zobrazitŠablonuToolStripMenuItem;
        private System.Windows.Forms.Panel pnlCommunication;
        private AVGradientPanel grHeader;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.PictureBox imgStatus;
        private System.Windows.Forms.TextBox tbProtocolPath;


        private System.Collections.Generic.List<UIItemTransform> transfromMessages = new System.Collections.Generic.List<UIItemTransform>();
        private System.Collections.Generic.List<UIItem> dataProviderMessages = new System.Collections.Generic.List<UIItem>();
        private System.Collections.Generic.List<UIItem> connectorMessages = new System.Collections.Generic.List<UIItem>();
        private System.Windows.Forms.DataGridViewImageColumn clmType;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmText;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDataFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmSourceFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTemplate;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMessage2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMessage3;
        /// <summary>
        /// Filled with default labels in the constructor and overwritten by UpdateTexts; it is also
        /// exposed through StateLabel, so callers can change it.
        /// </summary>
        private System.Collections.Generic.Dictionary<Quaretix.InShop.DataConnectors.States, string> _stateLabel = new System.Collections.Generic.Dictionary<Quaretix.InShop.DataConnectors.States, string>();
        private System.Windows.Forms.FolderBrowserDialog openDialog1;


        #region Log service
        #region constructor
        /// <summary>
        /// LogService constructor
        /// </summary>
        public LogProtocolViewer()
        {
            InitializeComponent();
            // Starts disabled so the tabs stay hidden until a log folder loads.
            this.Enabled = false;
            _exchangeProtocolTabs = new System.Collections.Generic.List<System.Windows.Forms.TabPage>();

            lblType.Text = string.Empty;
            lblResult.Text = string.Empty;
            lblTime.Text = string.Empty;

            _stateLabel[Quaretix.InShop.DataConnectors.States.Failed] = "Přenos selhal";
            _stateLabel[Quaretix.InShop.DataConnectors.States.Success] = "Dokončeno úspěšně";
            _stateLabel[Quaretix.InShop.DataConnectors.States.SuccessWithWarnings] = "Dokončeno s varováním";
            _stateLabel[Quaretix.InShop.DataConnectors.States.WithErrors] = "Některé položky nebyly importovány!";
            _stateLabel[Quaretix.InShop.DataConnectors.States.Uknow] = "Stav neznámý";
            _stateLabel[Quaretix.InShop.DataConnectors.States.Undefine] = "Stav nedefinován";
            _stateLabel[Quaretix.InShop.DataConnectors.States.Ignored] = "Ignorováno";
        }
        #endregion

        /// <summary>
        /// Načte a zobrazí data posledního logu.
        /// </summary>
        /// <param name="logRootFolder">Kořenový logovací adresář</param>
        public void ShowLastLogFolder(string logRootFolder)
        {
            // Null or empty is treated as "no log", and the viewer is cleared and disabled.
            if (string.IsNullOrEmpty(logRootFolder))
            {
                ShowSelectedLogFolder(string.Empty);
                return;
            }
            System.IO.DirectoryInfo latestFolder = null;
            // The newest subfolder is chosen by creation time, not by name. With no subfolders the
            // viewer is cleared. A root folder that does not exist makes GetDirectories throw.
            foreach (System.IO.DirectoryInfo item in new System.IO.DirectoryInfo(logRootFolder).GetDirectories())
            {
                if (latestFolder == null || latestFolder.CreationTime < item.CreationTime)
                    latestFolder = item;
            }
            ShowSelectedLogFolder(latestFolder != null ? latestFolder.FullName : string.Empty);
        }
        /// <summary>
        /// Načte a zobrazí data log z určené logovací složky.
        /// </summary>
        /// <param name="logServiceFolder">Cesta ke složce s logovacími daty</param>
        public void ShowSelectedLogFolder(string logServiceFolder)
        {
            // New lists instead of Clear, so grids still bound to the old lists are never changed
            // under them; BoundDataGrids rebinds to these.
            transfromMessages = new System.Collections.Generic.List<UIItemTransform>();
            dataProviderMessages = new System.Collections.Generic.List<UIItem>();
            connectorMessages = new System.Collections.Generic.List<UIItem>();

            if (string.IsNullOrEmpty(logServiceFolder))
            {
                Enabled = false;
                BoundDataGrids();
            }
            else
            {
                // Stored before the existence check, so the folder button and the backup file
                // paths refer to this folder even when it does not exist; the button handler
                // checks existence itself.
                this.logServiceFolder = logServiceFolder;
                if (System.IO.Directory.Exists(logServiceFolder))
                {
                    Enabled = true;
                    string fileName = System.IO.Path.Combine(logServiceFolder, "LogProtocol.xml");
                    // Undefine until the file is read, so a folder without LogProtocol.xml reports
                    // an undefined state unless protocol files change it.
                    Quaretix.InShop.DataConnectors.States resultState = Quaretix.InShop.DataConnectors.States.Undefine;
                    if (System.IO.File.Exists(fileName))
                    {
                        Quaretix.InShop.DataConnectors.Log.File.LogProtocol logProtocol = Quaretix.InShop.DataConnectors.Log.LogManager.Load(fileName);
                        tbProtocolPath.Text = fileName;

                        // MainTitle, when set, replaces the header text, including a localized one
                        // set by UpdateTexts.
                        if (!string.IsNullOrEmpty(MainTitle))
                            grHeader.Text = " " + MainTitle;
                        if (_LanguageManager != null)
                            lblType.Text = logProtocol.Header.Action.ToString() + "  " + logProtocol.Header.getEntityDescription(_LanguageManager.GetString, true);
                        else
                            lblType.Text = logProtocol.Header.Action.ToString() + "  " + logProtocol.Header.getEntityDescription(null, true);

                        resultState = logProtocol.Header.ResultState;
                        // Shows the start date only, so a run that passes midnight shows an end
                        // time earlier than its start time.
                        lblTime.Text = string.Format("{0} ({1}-{2})", logProtocol.Header.Start.ToShortDateString(), logProtocol.Header.Start.ToShortTimeString(), logProtocol.Header.End.ToShortTimeString());

                        foreach (Quaretix.InShop.DataConnectors.Log.File.TransformSection item in logProtocol.TransformSection)
                        {
                            foreach (Quaretix.InShop.DataConnectors.Log.File.Message message in item.Messages)
                            {
                                transfromMessages.Add(new UIItemTransform(message, item));
                            }
                        }

                        foreach (Quaretix.InShop.DataConnectors.Log.File.Message message in logProtocol.DataProviderSection.Messages)
                        {
                            dataProviderMessages.Add(new UIItem(message));
                        }

                        foreach (Quaretix.InShop.DataConnectors.Log.File.TransferRecordTable transferRecordTable in logProtocol.Header.TransferRecordTables)
                        {
                            foreach (Quaretix.InShop.DataConnectors.DataExchangeLayer.TransferRecord transferRecord in transferRecordTable.TransferRecords)
                            {
                                // Only failed transfer records become connector messages, always
                                // as errors, and they come before the header messages.
                                if (transferRecord.TransferState == Quaretix.InShop.DataConnectors.States.Failed)
                                {
                                    string textMessage;
                                    // Table names are compared exactly, case included. Customers
                                    // without a name fall back to their InShopID. Other tables use
                                    // the raw table name and no space after the colon.
                                    if (transferRecord.Table == "Orders")
                                        textMessage = getText("OrdersTableItemName") + " " + transferRecord.Name + ": " + transferRecord.Message;
                                    else if (transferRecord.Table == "Customers")
                                    {
                                        textMessage = getText("CustomersTableItemName") + " ";
                                        if (!string.IsNullOrEmpty(transferRecord.Name))
                                            textMessage += transferRecord.Name + ": " + transferRecord.Message;
                                        else
                                            textMessage += transferRecord.InShopID + ": " + transferRecord.Message;
                                    }
                                    else
                                        textMessage = transferRecord.Table + " " + transferRecord.Name + ":" + transferRecord.Message;

                                    connectorMessages.Add(new UIItem(Quaretix.InShop.DataConnectors.Log.MessageType.Error, textMessage));
                                }
                            }
                        }
                        foreach (Quaretix.InShop.DataConnectors.Log.File.Message message in logProtocol.Header.Messages)
                        {
                            connectorMessages.Add(new UIItem(message));
                        }

                        BoundDataGrids();
                    }
                    else
                    {
                        tbProtocolPath.Text = logServiceFolder;
                        lblType.Text = string.Empty;
                        lblTime.Text = string.Empty;
                        BoundDataGrids();
                    }

                    // Runs even when LogProtocol.xml is missing, so exchange protocol tabs can
                    // appear on their own. A run without the backup subfolder has no tabs.
                    System.Collections.Generic.List<Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl> protocols = showExchangeProtocols();
                    // Exchange protocol files can only worsen a success-like state; Failed,
                    // WithErrors, Undefine and the rest are kept as read. Undefine stays when
                    // LogProtocol.xml is missing, so the icon then falls to the question mark.
                    if (resultState == Quaretix.InShop.DataConnectors.States.Success || resultState == Quaretix.InShop.DataConnectors.States.SuccessWithWarnings || resultState == Quaretix.InShop.DataConnectors.States.Uknow)
                    {
                        if (protocols.Count > 0)
                        {
                            // Only controls that reported an error, error items or cancellation
                            // are in this list. WasError wins and stops the scan, but a later
                            // WithErrorItems or Cancelled control overwrites an earlier one, so
                            // with no WasError the last control in file order decides.
                            foreach (Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl item in protocols)
                            {
                                if (item.WasError)
                                {
                                    resultState = Quaretix.InShop.DataConnectors.States.Failed;
                                    break;
                                }
                                else if (item.WithErrorItems)
                                    resultState = Quaretix.InShop.DataConnectors.States.WithErrors;
                                else if (item.Cancelled)
                                    resultState = Quaretix.InShop.DataConnectors.States.Cancelled;

                            }
                        }
                    }
                    lblResult.Text = getResultStateDescription(resultState);
                    showImageStatus(resultState);

                }
                else
                {
                    Enabled = false;
                }

                // Runs after the grids and protocol tabs are rebuilt, because it reads their
                // current data sources. When the folder does not exist the grids still hold the
                // previous data, so that older data decides the page.
                System.Windows.Forms.TabPage page = getFirstNotEmptyPage();
                tbcLogTabs.SelectedTab = page;
            }
        }

        /// <summary>
        /// Priority: transform, then data source, then connector messages as currently filtered,
        /// then the first protocol tab with an error, then the first protocol tab. With nothing
        /// anywhere it falls back to the transform tab.
        /// </summary>
        private System.Windows.Forms.TabPage getFirstNotEmptyPage()
        {
            if (!isEmpty(dgwTransfromLog.DataSource))
                return tabPage1;
            else if (!isEmpty(dgwDataProviderLog.DataSource))
                return tabPage2;
            else if (!isEmpty(dgvConnectorLog.DataSource))
                return tabPage3;
            else if (_exchangeProtocolTabs != null && _exchangeProtocolTabs.Count > 0)
            {
                foreach (System.Windows.Forms.TabPage page in _exchangeProtocolTabs)
                {
                    if (page.Tag is Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl)
                    {
                        Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl control = page.Tag as Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl;
                        if (control.WasError || control.WithErrorItems)
                            return page;
                    }
                }
                return _exchangeProtocolTabs[0];
            }
            return tabPage1;
        }

        /// <summary>
        /// Any source that is not an IList, null included, counts as empty, so an unbound grid is
        /// skipped.
        /// </summary>
        private bool isEmpty(object datasource)
        {
            if (datasource is System.Collections.IList)
            {
                System.Collections.IList list = datasource as System.Collections.IList;
                return list.Count == 0;
            }
            return true;
        }
        private System.Collections.Generic.List<System.Windows.Forms.TabPage> _exchangeProtocolTabs;
        private System.Collections.Generic.List<Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl> showExchangeProtocols()
        {
            System.Collections.Generic.List<Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl> returnValue = new System.Collections.Generic.List<Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl>();
            // Old protocol tabs are removed first so repeated loads never pile up tabs from
            // earlier folders.
            removeExchangeProtocolTabs();
            string backupFolder = System.IO.Path.Combine(logServiceFolder, Quaretix.InShop.DataConnectors.Log.BackupFolder.Miscellaneously.ToString());
            string[] exchangeProtocolFiles = System.IO.Directory.Exists(backupFolder) ? System.IO.Directory.GetFiles(backupFolder, "Protocol*.xml") : new string[0];
            foreach (string fileName in exchangeProtocolFiles)
            {
                System.Windows.Forms.TabPage newPage = new System.Windows.Forms.TabPage();
                string rootNodeName = "Manager";
                // The match is case-insensitive and "-upload" is tested before "-download"; any
                // other name gets the "Manager" tab text key. Example: "Protocol-Upload-1.xml"
                // gives key "UploadTab".
                if (fileName.ToLower().Contains("-upload"))
                    rootNodeName = "Upload";
                else if (fileName.ToLower().Contains("-download"))
                    rootNodeName = "Download";
                newPage.Text = getText(rootNodeName + "Tab");

                Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl protocolControl = new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocolControl();
                protocolControl.LanguageManager = _LanguageManager;
                // Sized to the new page's client area before the page is added, and anchored on
                // all sides so it follows the page once the tab control lays it out.
                protocolControl.Size = newPage.ClientSize;
                protocolControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                protocolControl.FileName = fileName;
                // Only loaded files feed the result state, but every matching file still gets its
                // own tab, including ones that failed to load.
                if (protocolControl.Loaded)
                {
                    if (protocolControl.WasError || protocolControl.WithErrorItems || protocolControl.Cancelled)
                    {
                        returnValue.Add(protocolControl);
                    }
                }
                newPage.Controls.Add(protocolControl);
                newPage.Tag = protocolControl;
                tbcLogTabs.TabPages.Add(newPage);
                _exchangeProtocolTabs.Add(newPage);

            }
            return returnValue;
        }
        private void removeExchangeProtocolTabs()
        {
            if (_exchangeProtocolTabs != null)
            {
                foreach (System.Windows.Forms.TabPage item in _exchangeProtocolTabs)
                {
                    tbcLogTabs.TabPages.Remove(item);
                }
                _exchangeProtocolTabs.Clear();
            }
        }
        private string logServiceFolder;

        /// <summary>
        /// Získá popisek stavu z UI (v závislosti na např. LanguageManager, který tím ovlivňuje vykreslování i v jiných metodách)
        /// </summary>
        public System.Collections.Generic.Dictionary<Quaretix.InShop.DataConnectors.States, string> StateLabel { get { return _stateLabel; } }


        private string getResultStateDescription(Quaretix.InShop.DataConnectors.States states)
        {
            string description;
            if (StateLabel.TryGetValue(states, out description))
                return description;
            return string.Empty;
        }

        private void showImageStatus(Quaretix.InShop.DataConnectors.States state)
        {
            System.Drawing.Image img = null;
            switch (state)
            {
                case Quaretix.InShop.DataConnectors.States.Failed:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.criticalError_36x36;
                    break;
                case Quaretix.InShop.DataConnectors.States.SuccessWithWarnings:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.warning_29x27;
                    break;
                case Quaretix.InShop.DataConnectors.States.WithErrors:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.WithErrors_25x25;
                    break;
                case Quaretix.InShop.DataConnectors.States.Success:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.success_36x36;
                    break;
                case Quaretix.InShop.DataConnectors.States.Cancelled:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.Stop_30x30;
                    break;
                default:
                    img = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.QuestionMark_27x27;
                    break;
            }
            imgStatus.Image = img;
        }

        /// <summary>
        /// Obsluha události Click.
        /// Zobrazí aktuální logovací složku v průzkumníku.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void btnLogService_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(logServiceFolder) && System.IO.Directory.Exists(logServiceFolder))
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = logServiceFolder;
                System.Diagnostics.Process.Start(startInfo);
            }
        }
        /// <summary>
        /// Obsluha události CheckedChanged na CheckBoxech.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void chck_CheckedChanged(object sender, System.EventArgs e)
        {
            BoundDataGrids();
        }
        /// <summary>
        /// Provede vázání k DataGridu.
        /// </summary>
        private void BoundDataGrids()
        {
            // Turned off so only the designer columns show; each binds by DataPropertyName to
            // properties of the item type.
            dgwTransfromLog.AutoGenerateColumns = false;
            dgwDataProviderLog.AutoGenerateColumns = false;
            dgvConnectorLog.AutoGenerateColumns = false;
            if (isFilterActive())
            {
                dgwTransfromLog.DataSource = FilterMessagesByType<UIItemTransform>(transfromMessages);
                dgwDataProviderLog.DataSource = FilterMessagesByType<UIItem>(dataProviderMessages);
                dgvConnectorLog.DataSource = FilterMessagesByType<UIItem>(connectorMessages);
            }
            else
            {
                dgwTransfromLog.DataSource = transfromMessages;
                dgwDataProviderLog.DataSource = dataProviderMessages;
                dgvConnectorLog.DataSource = connectorMessages;
            }
        }
        /// <summary>
        /// Zjistí, zda je aktivní některý z filtrů.
        /// </summary>
        /// <returns></returns>
        private bool isFilterActive()
        {
            // The filter is off only when all three boxes are checked, so the grids are then bound
            // straight to the source lists. Info starts unchecked, so the first load is already
            // filtered.
            if ((chckInfo.Checked && chckWarning.Checked && chckError.Checked))
                return false;
            else
                return true;
        }
        /// <summary>
        /// Filtruje zprávy podle typu.
        /// </summary>
        /// <typeparam name="T">Typ entity</typeparam>
        /// <param name="source">Zdroj dat, ze kterého se provede výběr entit</param>
        /// <returns>Vrací seznam entit vyhovující filtru</returns>
        private System.Collections.Generic.List<T> FilterMessagesByType<T>(System.Collections.Generic.List<T> source) where T : UIItem
        {
            // Only Info, Warning and Error are tested; items of any other type are dropped
            // whenever a filter is active.
            System.Collections.Generic.List<T> returnValue = new System.Collections.Generic.List<T>();
            foreach (T item in source)
            {
                if (item.Type == Quaretix.InShop.DataConnectors.Log.MessageType.Info && chckInfo.Checked)
                    returnValue.Add(item);
                if (item.Type == Quaretix.InShop.DataConnectors.Log.MessageType.Warning && chckWarning.Checked)
                    returnValue.Add(item);
                if (item.Type == Quaretix.InShop.DataConnectors.Log.MessageType.Error && chckError.Checked)
                    returnValue.Add(item);
            }
            return returnValue;
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Obsluha události Click nabídky ContextMenu.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void contextMenu_Click(object sender, System.EventArgs e)
        {
            if (dgwTransfromLog.CurrentRow != null)
            {
                string tag = ((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString();
                // The context menu exists only on the transform grid, so its bound items are
                // always UIItemTransform.
                UIItemTransform item = (UIItemTransform)dgwTransfromLog.CurrentRow.DataBoundItem;
                string fileName = null;
                if (tag == "stylesheet" && !string.IsNullOrEmpty(item.Stylesheet))
                    fileName = System.IO.Path.Combine(System.IO.Path.Combine(logServiceFolder, Quaretix.InShop.DataConnectors.Log.BackupFolder.StyleSheet.ToString()), item.Stylesheet);
                else if (tag == "targetfile" && !string.IsNullOrEmpty(item.TargetFile))
                    fileName = System.IO.Path.Combine(System.IO.Path.Combine(logServiceFolder, Quaretix.InShop.DataConnectors.Log.BackupFolder.TargetFiles.ToString()), item.TargetFile);
                else if (!string.IsNullOrEmpty(item.SourceFile))
                    fileName = System.IO.Path.Combine(System.IO.Path.Combine(logServiceFolder, Quaretix.InShop.DataConnectors.Log.BackupFolder.SourceFiles.ToString()), item.SourceFile);

                // Missing backups are skipped without a message; the file then opens with the
                // shell's default program for its type.
                if (!string.IsNullOrEmpty(fileName) && System.IO.File.Exists(fileName))
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.FileName = fileName;
                    System.Diagnostics.Process.Start(startInfo);
                }
            }
        }

        /// <summary>
        /// Zobrazí zprávu.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void dgwTransfromLog_CellMouseDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            System.Windows.Forms.DataGridViewRow currentRow = ((System.Windows.Forms.DataGridView)sender).CurrentRow;
            if (currentRow == null)
                return;
            // Shared by all three grids; only the UIItem base is used, so it also works for
            // transform rows.
            UIItem item = (UIItem)currentRow.DataBoundItem;
            System.Windows.Forms.MessageBox.Show(item.Text);
        }

        /// <summary>
        /// Při povolení komponenty zobrazí i obsah.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void LogProtocolViewer_EnabledChanged(object sender, System.EventArgs e)
        {
            // Disabling hides all tabs, so a viewer without a loaded folder shows only the header
            // panel.
            tbcLogTabs.Visible = Enabled;
        }

        /// <summary>
        /// Otevře složku s log daty.
        /// </summary>
        /// <param name="sender">Objekt odesílající událost</param>
        /// <param name="e">Obsahuje argumenty události</param>
        private void tbProtocolPath_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+O in the path box opens the folder picker. The path box holds the
            // LogProtocol.xml path, so the dialog starts from that path.
            if (e.Control == true && e.KeyCode == System.Windows.Forms.Keys.O)
            {
                openDialog1.ShowNewFolderButton = false;
                openDialog1.Description = "Vyberte existující logovací složku";
                openDialog1.SelectedPath = tbProtocolPath.Text;
                System.Windows.Forms.DialogResult result = openDialog1.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    string newFolder = openDialog1.SelectedPath;
                    ShowSelectedLogFolder(newFolder);
                }
            }
        }

        /// <summary>
        /// UI - jazyk {Exchanges}
        /// </summary>
        public string MainTitle { get; set; }

        private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;
        /// <summary>
        /// Správce jazykových nastavení
        /// </summary>
        public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager
        {
            get { return _LanguageManager; }
            // Setting the manager relocalizes the texts right away; assigning null keeps the
            // current texts.
            set
            {
                _LanguageManager = value;
                UpdateTexts();
            }
        }
        private void UpdateTexts()
        {
            if (_LanguageManager != null)
            {
                // LocalizeControl runs first, and the explicit assignments below then overwrite
                // what it set for the same controls.
                _LanguageManager.LocalizeControl("Exchanges", this);
                grHeader.Text = " " + getText("grheader");
                _stateLabel[Quaretix.InShop.DataConnectors.States.Failed] = getText("transferstatus_failed");
                _stateLabel[Quaretix.InShop.DataConnectors.States.Success] = getText("transferstatus_success");
                _stateLabel[Quaretix.InShop.DataConnectors.States.SuccessWithWarnings] = getText("transferstatus_successwithwarnings");
                _stateLabel[Quaretix.InShop.DataConnectors.States.WithErrors] = getText("transferstatus_witherrors");
                _stateLabel[Quaretix.InShop.DataConnectors.States.Uknow] = getText("transferstatus_unknown");
                _stateLabel[Quaretix.InShop.DataConnectors.States.Undefine] = getText("transferstatus_undefine");
                _stateLabel[Quaretix.InShop.DataConnectors.States.Ignored] = getText("transferstatus_ignored");
                // Cancelled gets a label only here; without a manager getResultStateDescription
                // returns an empty string for it.
                _stateLabel[Quaretix.InShop.DataConnectors.States.Cancelled] = getText("transferstatus_cancelled");

                chckInfo.Text = getText("chckInfo");
                chckWarning.Text = getText("chckWarning");
                chckError.Text = getText("chckError");
                tabPage1.Text = getText("TransformTab");
                tabPage2.Text = getText("DatasourceTab");
                tabPage3.Text = getText("ConnectorTab");
                clmText.HeaderText = getText("colMessageHeader");
                clmDataFile.HeaderText = getText("colDataFileHeader");
                clmSourceFile.HeaderText = getText("colSourceFileHeader");
                clmTemplate.HeaderText = getText("colTemplateHeader");
                colMessage2.HeaderText = getText("colMessageHeader");
                colMessage3.HeaderText = getText("colMessageHeader");
            }
        }
        #endregion

        #region support methods

        /// <summary>
        /// Keys are prefixed with "logprotocolviewer." in the "Exchanges" section. Without a
        /// manager every text, tab names included, is empty.
        /// </summary>
        private string getText(string key)
        {
            if (_LanguageManager != null)
                return _LanguageManager.GetString("Exchanges", "logprotocolviewer." + key);
            return string.Empty;
        }
        #endregion
    }
}
