namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    partial class ESReportTaskEdit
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
            this.comboES = new System.Windows.Forms.ComboBox();
            this.lblTaskTitle = new System.Windows.Forms.Label();
            this.rbOneTask = new System.Windows.Forms.RadioButton();
            this.comboOneTask = new System.Windows.Forms.ComboBox();
            this.rbOneES = new System.Windows.Forms.RadioButton();
            this.rbAllTasks = new System.Windows.Forms.RadioButton();
            this.comboAgend = new System.Windows.Forms.ComboBox();
            this.lblAgend = new System.Windows.Forms.Label();
            this.lblLastPeriod = new System.Windows.Forms.Label();
            this.comboPeriod = new System.Windows.Forms.ComboBox();
            this.lblLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboES
            // 
            this.comboES.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboES.FormattingEnabled = true;
            this.comboES.Items.AddRange(new object[] {
            "Money S3",
            "Money S4/S5",
            "Pohoda"});
            this.comboES.Location = new System.Drawing.Point(143, 143);
            this.comboES.Name = "comboES";
            this.comboES.Size = new System.Drawing.Size(221, 21);
            this.comboES.TabIndex = 0;
            this.comboES.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lblTaskTitle
            // 
            this.lblTaskTitle.AutoSize = true;
            this.lblTaskTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTaskTitle.Location = new System.Drawing.Point(11, 8);
            this.lblTaskTitle.Name = "lblTaskTitle";
            this.lblTaskTitle.Size = new System.Drawing.Size(216, 13);
            this.lblTaskTitle.TabIndex = 5;
            this.lblTaskTitle.Text = "Poslat zprávu o vykonaných úkolech";
            this.lblTaskTitle.Click += new System.EventHandler(this.label4_Click);
            // 
            // rbOneTask
            // 
            this.rbOneTask.AutoSize = true;
            this.rbOneTask.Location = new System.Drawing.Point(14, 110);
            this.rbOneTask.Name = "rbOneTask";
            this.rbOneTask.Size = new System.Drawing.Size(123, 17);
            this.rbOneTask.TabIndex = 6;
            this.rbOneTask.TabStop = true;
            this.rbOneTask.Text = "jen pro vybraný úkol:";
            this.rbOneTask.UseVisualStyleBackColor = true;
            this.rbOneTask.CheckedChanged += new System.EventHandler(this.rbOneTask_CheckedChanged);
            // 
            // comboOneTask
            // 
            this.comboOneTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOneTask.FormattingEnabled = true;
            this.comboOneTask.Location = new System.Drawing.Point(143, 110);
            this.comboOneTask.Name = "comboOneTask";
            this.comboOneTask.Size = new System.Drawing.Size(275, 21);
            this.comboOneTask.TabIndex = 7;
            this.comboOneTask.SelectedIndexChanged += new System.EventHandler(this.comboOneTask_SelectedIndexChanged);
            // 
            // rbOneES
            // 
            this.rbOneES.AutoSize = true;
            this.rbOneES.Location = new System.Drawing.Point(14, 143);
            this.rbOneES.Name = "rbOneES";
            this.rbOneES.Size = new System.Drawing.Size(117, 17);
            this.rbOneES.TabIndex = 8;
            this.rbOneES.TabStop = true;
            this.rbOneES.Text = "jen pro vybraný ES:";
            this.rbOneES.UseVisualStyleBackColor = true;
            this.rbOneES.CheckedChanged += new System.EventHandler(this.rbOneES_CheckedChanged);
            // 
            // rbAllTasks
            // 
            this.rbAllTasks.AutoSize = true;
            this.rbAllTasks.Location = new System.Drawing.Point(14, 77);
            this.rbAllTasks.Name = "rbAllTasks";
            this.rbAllTasks.Size = new System.Drawing.Size(111, 17);
            this.rbAllTasks.TabIndex = 9;
            this.rbAllTasks.TabStop = true;
            this.rbAllTasks.Text = "pro všechny úkoly";
            this.rbAllTasks.UseVisualStyleBackColor = true;
            this.rbAllTasks.CheckedChanged += new System.EventHandler(this.rbAllTasks_CheckedChanged);
            // 
            // comboAgend
            // 
            this.comboAgend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAgend.FormattingEnabled = true;
            this.comboAgend.Items.AddRange(new object[] {
            "[Pro všechny agendy]",
            "Katalog",
            "Objednávky",
            "Zákazníci"});
            this.comboAgend.Location = new System.Drawing.Point(143, 170);
            this.comboAgend.Name = "comboAgend";
            this.comboAgend.Size = new System.Drawing.Size(221, 21);
            this.comboAgend.TabIndex = 10;
            this.comboAgend.SelectedIndexChanged += new System.EventHandler(this.comboAgend_SelectedIndexChanged);
            // 
            // lblAgend
            // 
            this.lblAgend.AutoSize = true;
            this.lblAgend.Location = new System.Drawing.Point(84, 173);
            this.lblAgend.Name = "lblAgend";
            this.lblAgend.Size = new System.Drawing.Size(47, 13);
            this.lblAgend.TabIndex = 11;
            this.lblAgend.Text = "Agenda:";
            // 
            // lblLastPeriod
            // 
            this.lblLastPeriod.AutoSize = true;
            this.lblLastPeriod.Location = new System.Drawing.Point(58, 39);
            this.lblLastPeriod.Name = "lblLastPeriod";
            this.lblLastPeriod.Size = new System.Drawing.Size(67, 13);
            this.lblLastPeriod.TabIndex = 12;
            this.lblLastPeriod.Text = "Za poslední:";
            // 
            // comboPeriod
            // 
            this.comboPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPeriod.FormattingEnabled = true;
            this.comboPeriod.Items.AddRange(new object[] {
            "den",
            "týden",
            "měsíc"});
            this.comboPeriod.Location = new System.Drawing.Point(143, 36);
            this.comboPeriod.Name = "comboPeriod";
            this.comboPeriod.Size = new System.Drawing.Size(154, 21);
            this.comboPeriod.TabIndex = 13;
            this.comboPeriod.SelectedIndexChanged += new System.EventHandler(this.comboPeriod_SelectedIndexChanged);
            // 
            // lblLine
            // 
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblLine.Location = new System.Drawing.Point(14, 66);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(404, 2);
            this.lblLine.TabIndex = 14;
            this.lblLine.Text = " ";
            // 
            // ESReportTaskEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.comboPeriod);
            this.Controls.Add(this.lblLastPeriod);
            this.Controls.Add(this.lblAgend);
            this.Controls.Add(this.comboAgend);
            this.Controls.Add(this.rbAllTasks);
            this.Controls.Add(this.rbOneES);
            this.Controls.Add(this.comboOneTask);
            this.Controls.Add(this.rbOneTask);
            this.Controls.Add(this.lblTaskTitle);
            this.Controls.Add(this.comboES);
            this.Name = "ESReportTaskEdit";
            this.Size = new System.Drawing.Size(444, 226);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboES;
        private System.Windows.Forms.Label lblTaskTitle;
        private System.Windows.Forms.RadioButton rbOneTask;
        private System.Windows.Forms.ComboBox comboOneTask;
        private System.Windows.Forms.RadioButton rbOneES;
        private System.Windows.Forms.RadioButton rbAllTasks;
        private System.Windows.Forms.ComboBox comboAgend;
        private System.Windows.Forms.Label lblAgend;
        private System.Windows.Forms.Label lblLastPeriod;
        private System.Windows.Forms.ComboBox comboPeriod;
        private System.Windows.Forms.Label lblLine;
    }
}
