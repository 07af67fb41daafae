using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks {
	public class ClearExchangeDataTaskEdit : UserControl, ITaskBaseEdit
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ClearExchangeDataTaskEdit()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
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

		private void InitializeComponent() {
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblTaskTitle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            "vše",
            "Money S3",
            "Money S5",
            "Pohoda"});
			this.comboBox1.Location = new System.Drawing.Point(138, 35);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(195, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Pro ekon. systém";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(138, 74);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(70, 20);
			this.numericUpDown1.TabIndex = 2;
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Starší než";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(214, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(25, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "dnů";
			// 
			// lblTaskTitle
			// 
			this.lblTaskTitle.AutoSize = true;
			this.lblTaskTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblTaskTitle.Location = new System.Drawing.Point(11, 8);
			this.lblTaskTitle.Name = "lblTaskTitle";
			this.lblTaskTitle.Size = new System.Drawing.Size(141, 13);
			this.lblTaskTitle.TabIndex = 5;
			this.lblTaskTitle.Text = "Smazat přenosová data";
			this.lblTaskTitle.Click += new System.EventHandler(this.label4_Click);
			// 
			// ClearExchangeDataTaskEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblTaskTitle);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Name = "ClearExchangeDataTaskEdit";
			this.Size = new System.Drawing.Size(348, 123);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region ITaskBaseEdit
        Quaretix.InShop.Modules.Scheduler.TaskBase _task;
        public Quaretix.InShop.Modules.Scheduler.TaskBase Task
        {
            get { return _task; }
            set { _task = value; }
        }

        Quaretix.InShop.Modules.Scheduler.TaskInfo _taskInfo;
        public Quaretix.InShop.Modules.Scheduler.TaskInfo TaskInfo
        {
            set { _taskInfo = value; }
        }


        DesignerInfrastructure _infrastructure;
        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            UpdateGUI();
        }

        private EditorModes _EditorMode;
        public EditorModes EditorMode
        {
            set { _EditorMode = value; }
        }

        private bool _ReadOnly = false;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        private bool m_TitleVisible;
        public bool TitleVisible {
            get => m_TitleVisible;
            set => m_TitleVisible = value;
        }

        public void ShowTask()
        {
            showValues();
        }

        public void UpdateTask()
        {
            acceptValues();
        }
        #endregion // ITaskBaseEdit

        protected string _textKey = "ClearExchangeDataTaskEdit";
        // GUI events
        public event EventHandler DataChanged;

        #region Helpers
        int _eventLock = 0;
        void lockEvents()
        {
            _eventLock++;
        }
        void unlockEvents()
        {
            if (_eventLock > 0) _eventLock--;
        }

        string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string ret = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
                if (string.IsNullOrEmpty(ret))
                    return def;
                else
                    return ret;
            }
            else
                return def;
        }

        void UpdateGUI()
        {
            lblTaskTitle.Text = getText("lblTaskTitle", "Smazat přenosová data");
            label1.Text = getText("captionESCombo", "Pro ekon. systém");
            label2.Text = getText("captionOnlyOlder", "Jen starší než");
            label3.Text = getText("captionInDays", "dnů");
        }

        void showValues()
        {
            lblTaskTitle.Visible = TitleVisible;
                lockEvents();
                try
                {
                    if(_task != null)
                        comboBox1.SelectedIndex = getESComboIndex(_task.Str1);
                    else
                    comboBox1.SelectedIndex = -1;
                    comboBox1.Enabled = !ReadOnly;
                    if(_task != null && Task.Num1 > 0)
                        numericUpDown1.Value = Task.Num1;
                    else
                        numericUpDown1.Value = 5;
                    numericUpDown1.Enabled = !ReadOnly;
                }
                finally
                {
                    unlockEvents();
                }
        }

        void acceptValues()
        {
            if (!ReadOnly)
            {
                Task.Str1 = getESConnectorName(comboBox1.SelectedIndex);
                Task.Num1 = (int)numericUpDown1.Value;
            }
        }

        protected string _defTaskIdent;
        string getESConnectorName(int index) {
            switch (index) {
                case 0:
                    return string.Empty;
                case 1:
                    return "MoneyS3";
                case 2:
                    return "MoneyS5";
                case 3:
                    return "Pohoda";
                default:
                    return string.Empty;
            }
        }
        int getESComboIndex(string esName) {
            switch ((esName ?? string.Empty).ToLower()) {
                case "":
                    return 0;
                case "money":
                case "moneys3":
                case "moneyconnector":
                case "moneys3connector":
                    return 1;
                case "moneys5":
                case "moneys5exchange":
                case "moneys5connector":
                    return 2;
                case "pohoda":
                case "pohodaconnector":
                case "pohodaexchange":
                    return 3;
                default:
                    return 0;
            }
        }

        void RaiseDataChanged()
        {
            if(_eventLock == 0 && !ReadOnly)
                if (DataChanged != null)
                    DataChanged(this, new EventArgs());
        }

        #endregion // Helpers

        private ESTaskData _esTask;

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private ComboBox comboBox1;
        private Label label1;
        private NumericUpDown numericUpDown1;
        private Label label2;
        private Label label3;
        private Label lblTaskTitle;

        private void label4_Click(object sender, EventArgs e)
        {
            
        }

	}
}
