namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    partial class EnquiryCodebookEdit
    {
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
            this.gbAnswers = new System.Windows.Forms.GroupBox();
            this.dgwAnswers = new System.Windows.Forms.DataGridView();
            this.colIDAnswer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnswer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.leAnswers = new System.Windows.Forms.Label();
            this.leQuestion = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.cePeriod = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lePeriod = new System.Windows.Forms.Label();
            this.leCaptcha = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.leTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbEnable = new System.Windows.Forms.GroupBox();
            this.leTo = new System.Windows.Forms.Label();
            this.leFrom = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.rbShowDisabledDates = new System.Windows.Forms.RadioButton();
            this.rbShowDisabled = new System.Windows.Forms.RadioButton();
            this.rbShow = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbAnswers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwAnswers)).BeginInit();
            this.gbSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbEnable.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAnswers
            // 
            this.gbAnswers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAnswers.Controls.Add(this.dgwAnswers);
            this.gbAnswers.Controls.Add(this.leAnswers);
            this.gbAnswers.Controls.Add(this.leQuestion);
            this.gbAnswers.Location = new System.Drawing.Point(14, 76);
            this.gbAnswers.Name = "gbAnswers";
            this.gbAnswers.Size = new System.Drawing.Size(410, 301);
            this.gbAnswers.TabIndex = 2;
            this.gbAnswers.TabStop = false;
            this.gbAnswers.Text = "Definice anketní otázky";
            // 
            // dgwAnswers
            // 
            this.dgwAnswers.AllowUserToAddRows = false;
            this.dgwAnswers.AllowUserToDeleteRows = false;
            this.dgwAnswers.AllowUserToResizeRows = false;
            this.dgwAnswers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgwAnswers.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgwAnswers.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgwAnswers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgwAnswers.ColumnHeadersVisible = false;
            this.dgwAnswers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIDAnswer,
            this.colAnswer});
            this.dgwAnswers.Location = new System.Drawing.Point(11, 134);
            this.dgwAnswers.MultiSelect = false;
            this.dgwAnswers.Name = "dgwAnswers";
            this.dgwAnswers.RowHeadersVisible = false;
            this.dgwAnswers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgwAnswers.Size = new System.Drawing.Size(393, 150);
            this.dgwAnswers.TabIndex = 1;
            this.dgwAnswers.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwAnswers_CellValueChanged);
            this.dgwAnswers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgwAnswers_KeyDown);
            // 
            // colIDAnswer
            // 
            this.colIDAnswer.FillWeight = 30F;
            this.colIDAnswer.HeaderText = "Column1";
            this.colIDAnswer.Name = "colIDAnswer";
            this.colIDAnswer.ReadOnly = true;
            this.colIDAnswer.Width = 30;
            // 
            // colAnswer
            // 
            this.colAnswer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAnswer.HeaderText = "Column1";
            this.colAnswer.Name = "colAnswer";
            // 
            // leAnswers
            // 
            this.leAnswers.AutoSize = true;
            this.leAnswers.Location = new System.Drawing.Point(8, 118);
            this.leAnswers.Name = "leAnswers";
            this.leAnswers.Size = new System.Drawing.Size(181, 13);
            this.leAnswers.TabIndex = 8;
            this.leAnswers.Text = "Možné odpovědi (max. 10 odpovědí)";
            // 
            // leQuestion
            // 
            this.leQuestion.AcceptsReturn = true;
            this.leQuestion.AcceptsTab = true;
            this.leQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leQuestion.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leQuestion.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leQuestion.LabelSpacing = 3;
            this.leQuestion.LabelText = "AVLabeledEdit";
            this.leQuestion.Location = new System.Drawing.Point(11, 37);
            this.leQuestion.Multiline = true;
            this.leQuestion.Name = "leQuestion";
            this.leQuestion.Size = new System.Drawing.Size(393, 68);
            this.leQuestion.TabIndex = 0;
            this.leQuestion.Text = "Anketní otázka";
            this.leQuestion.TextChanged += new System.EventHandler(this.leQuestion_TextChanged);
            // 
            // gbSettings
            // 
            this.gbSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbSettings.Controls.Add(this.cePeriod);
            this.gbSettings.Controls.Add(this.lePeriod);
            this.gbSettings.Controls.Add(this.leCaptcha);
            this.gbSettings.Location = new System.Drawing.Point(430, 246);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(252, 131);
            this.gbSettings.TabIndex = 4;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Další nastavení";
            // 
            // cePeriod
            // 
            this.cePeriod.CurrencyFormat = "{0}";
            this.cePeriod.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePeriod.IgnoreDecimalSeparator = false;
            this.cePeriod.Location = new System.Drawing.Point(153, 19);
            this.cePeriod.MaxLength = 7;
            this.cePeriod.MinusValueEnabled = false;
            this.cePeriod.Name = "cePeriod";
            this.cePeriod.NullString = "(nezadáno)";
            this.cePeriod.NumberFormat = "#,##0.00";
            this.cePeriod.Size = new System.Drawing.Size(85, 20);
            this.cePeriod.TabIndex = 1;
            this.cePeriod.Text = "(nezadáno)    ";
            this.cePeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePeriod.TruncateNumberFormat = "#,##0.";
            this.cePeriod.Value = -2147483648D;
            this.cePeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cePeriod_KeyPress);
            this.cePeriod.TextChanged += new System.EventHandler(this.cePeriod_TextChanged);
            // 
            // lePeriod
            // 
            this.lePeriod.AutoSize = true;
            this.lePeriod.Location = new System.Drawing.Point(16, 22);
            this.lePeriod.Name = "lePeriod";
            this.lePeriod.Size = new System.Drawing.Size(130, 13);
            this.lePeriod.TabIndex = 0;
            this.lePeriod.Text = "Platnost hlasu (ve dnech):";
            // 
            // leCaptcha
            // 
            this.leCaptcha.AutoSize = true;
            this.leCaptcha.Location = new System.Drawing.Point(19, 45);
            this.leCaptcha.Name = "leCaptcha";
            this.leCaptcha.Size = new System.Drawing.Size(179, 17);
            this.leCaptcha.TabIndex = 2;
            this.leCaptcha.Text = "Antispamová kontrola  (captcha)";
            this.leCaptcha.UseVisualStyleBackColor = true;
            this.leCaptcha.CheckedChanged += new System.EventHandler(this.leCaptcha_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.leTitle);
            this.groupBox3.Location = new System.Drawing.Point(14, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(668, 67);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // leTitle
            // 
            this.leTitle.AcceptsReturn = true;
            this.leTitle.AcceptsTab = true;
            this.leTitle.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leTitle.LabelSpacing = 3;
            this.leTitle.LabelText = "Titulek ankety";
            this.leTitle.Location = new System.Drawing.Point(6, 30);
            this.leTitle.Name = "leTitle";
            this.leTitle.Size = new System.Drawing.Size(473, 20);
            this.leTitle.TabIndex = 0;
            this.leTitle.TextChanged += new System.EventHandler(this.leTitle_TextChanged);
            // 
            // gbEnable
            // 
            this.gbEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEnable.Controls.Add(this.leTo);
            this.gbEnable.Controls.Add(this.leFrom);
            this.gbEnable.Controls.Add(this.dtpTo);
            this.gbEnable.Controls.Add(this.dtpFrom);
            this.gbEnable.Controls.Add(this.rbShowDisabledDates);
            this.gbEnable.Controls.Add(this.rbShowDisabled);
            this.gbEnable.Controls.Add(this.rbShow);
            this.gbEnable.Location = new System.Drawing.Point(430, 76);
            this.gbEnable.Name = "gbEnable";
            this.gbEnable.Size = new System.Drawing.Size(252, 164);
            this.gbEnable.TabIndex = 3;
            this.gbEnable.TabStop = false;
            this.gbEnable.Text = "Platnost ankety";
            // 
            // leTo
            // 
            this.leTo.AutoSize = true;
            this.leTo.Location = new System.Drawing.Point(59, 118);
            this.leTo.Name = "leTo";
            this.leTo.Size = new System.Drawing.Size(22, 13);
            this.leTo.TabIndex = 10;
            this.leTo.Text = "do:";
            this.leTo.Click += new System.EventHandler(this.label4_Click);
            // 
            // leFrom
            // 
            this.leFrom.AutoSize = true;
            this.leFrom.Location = new System.Drawing.Point(59, 92);
            this.leFrom.Name = "leFrom";
            this.leFrom.Size = new System.Drawing.Size(22, 13);
            this.leFrom.TabIndex = 9;
            this.leFrom.Text = "od:";
            this.leFrom.Click += new System.EventHandler(this.label3_Click);
            // 
            // dtpTo
            // 
            this.dtpTo.Location = new System.Drawing.Point(89, 114);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(127, 20);
            this.dtpTo.TabIndex = 4;
            this.dtpTo.ValueChanged += new System.EventHandler(this.dtpTo_ValueChanged);
            // 
            // dtpFrom
            // 
            this.dtpFrom.Location = new System.Drawing.Point(89, 88);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(127, 20);
            this.dtpFrom.TabIndex = 3;
            this.dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
            // 
            // rbShowDisabledDates
            // 
            this.rbShowDisabledDates.AutoSize = true;
            this.rbShowDisabledDates.Location = new System.Drawing.Point(19, 65);
            this.rbShowDisabledDates.Name = "rbShowDisabledDates";
            this.rbShowDisabledDates.Size = new System.Drawing.Size(147, 17);
            this.rbShowDisabledDates.TabIndex = 2;
            this.rbShowDisabledDates.TabStop = true;
            this.rbShowDisabledDates.Text = "Zobrazovat jen v termínu ";
            this.rbShowDisabledDates.UseVisualStyleBackColor = true;
            this.rbShowDisabledDates.CheckedChanged += new System.EventHandler(this.rbShowDisabledDates_CheckedChanged);
            // 
            // rbShowDisabled
            // 
            this.rbShowDisabled.AutoSize = true;
            this.rbShowDisabled.Location = new System.Drawing.Point(19, 42);
            this.rbShowDisabled.Name = "rbShowDisabled";
            this.rbShowDisabled.Size = new System.Drawing.Size(123, 17);
            this.rbShowDisabled.TabIndex = 2;
            this.rbShowDisabled.TabStop = true;
            this.rbShowDisabled.Text = "Zobrazení zakázáno";
            this.rbShowDisabled.UseVisualStyleBackColor = true;
            this.rbShowDisabled.CheckedChanged += new System.EventHandler(this.rbShowDisabledDates_CheckedChanged);
            // 
            // rbShow
            // 
            this.rbShow.AutoSize = true;
            this.rbShow.Location = new System.Drawing.Point(19, 19);
            this.rbShow.Name = "rbShow";
            this.rbShow.Size = new System.Drawing.Size(79, 17);
            this.rbShow.TabIndex = 2;
            this.rbShow.TabStop = true;
            this.rbShow.Text = "Zobrazovat";
            this.rbShow.UseVisualStyleBackColor = true;
            this.rbShow.CheckedChanged += new System.EventHandler(this.rbShowDisabledDates_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAnswers);
            this.panel1.Controls.Add(this.gbEnable);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.gbSettings);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(690, 389);
            this.panel1.TabIndex = 8;
            // 
            // EnquiryCodebookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "EnquiryCodebookEdit";
            this.Size = new System.Drawing.Size(690, 389);
            this.gbAnswers.ResumeLayout(false);
            this.gbAnswers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgwAnswers)).EndInit();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbEnable.ResumeLayout(false);
            this.gbEnable.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leTitle;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leQuestion;
        private System.Windows.Forms.GroupBox gbAnswers;
        private System.Windows.Forms.Label leAnswers;
        private System.Windows.Forms.GroupBox gbSettings;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePeriod;
        private System.Windows.Forms.Label lePeriod;
        private System.Windows.Forms.CheckBox leCaptcha;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox gbEnable;
        private System.Windows.Forms.Label leTo;
        private System.Windows.Forms.Label leFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.RadioButton rbShowDisabledDates;
        private System.Windows.Forms.RadioButton rbShowDisabled;
        private System.Windows.Forms.RadioButton rbShow;
        private System.Windows.Forms.DataGridView dgwAnswers;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIDAnswer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAnswer;
        private System.Windows.Forms.Panel panel1;
    }
}
