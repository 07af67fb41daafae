/*
 * Lets the user edit the settings of an ESReportTaskSetting built around the current Task. Init
 * stores the infrastructure, localizes the captions and fills the task list from every scheduled
 * task except those with ident "ESReport". ShowTask builds a fresh setting from Task and loads it
 * into the controls while events are locked. UpdateTask writes the controls back into that same
 * setting object unless ReadOnly is set. The call order must be Init, then ShowTask, then
 * UpdateTask, because the task list and _taskSetting are created by the earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Modules;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Uživatelský ovládací prvek pro nastavení úlohy typu ESReportTask
    /// </summary>
    public partial class ESReportTaskEdit : UserControl, ITaskBaseEdit
    {
        /// <summary>
        /// The task being edited; showValues wraps it in a new ESReportTaskSetting each time it
        /// runs.
        /// </summary>
        private Quaretix.InShop.Modules.Scheduler.TaskBase _task = null;
        private Quaretix.InShop.Modules.Scheduler.TaskInfo _taskInfo = null;
        private DesignerInfrastructure _infrastructure = null;
        private EditorModes _EditorMode;
        /// <summary>
        /// Null until showValues creates it, so acceptValues relies on ShowTask having run first.
        /// </summary>
        private ESReportTaskSetting _taskSetting = null;

        protected string _defTaskIdent = null;

        private bool _ReadOnly = false;

        /// <summary>
        /// Pairs a scheduled task with its display name; ToString returns the name so the ComboBox
        /// shows it.
        /// </summary>
        private class ScheduledTaskItem
        {
            public Quaretix.InShop.Modules.Scheduler.ScheduledTask task;
            public string Name;

            public ScheduledTaskItem(Quaretix.InShop.Modules.Scheduler.ScheduledTask task, string name)
            {
                this.Name = name;
                this.task = task;
            }
            public override string ToString()
            {
                return this.Name;
            }
        }


        /// <summary>
        /// Prefix for language keys, e.g. getText("radioOneES", ...) looks up
        /// "ReportESTaskEdit.radioOneES" in the "ScheduledTasks" section.
        /// </summary>
        protected string _textKey = "ReportESTaskEdit";

        /// <summary>
        /// Nesting counter; while it is above zero RaiseDataChanged stays silent, and unlockEvents
        /// never lets it drop below zero.
        /// </summary>
        private int _eventLock = 0;

        public ESReportTaskEdit()
        {
            InitializeComponent();
        }


         #region každý takový control musí implementovat

        public Quaretix.InShop.Modules.Scheduler.TaskBase Task
        {
            get { return _task; }
            set { _task = value; }
        }

        public Quaretix.InShop.Modules.Scheduler.TaskInfo TaskInfo
        {
            set { this._taskInfo = value; }
        }


        public EditorModes EditorMode
        {
            set { this._EditorMode = value; }
        }


        /// <summary>
        /// Raised only for changes the user makes, through RaiseDataChanged, and never while events
        /// are locked or the control is ReadOnly.
        /// </summary>
        public event EventHandler DataChanged;

        private void lockEvents()
        {
            _eventLock++;
        }
        private void unlockEvents()
        {
            if (_eventLock > 0) _eventLock--;
        }

        private bool _titleVisible;


        /// <summary>
        /// Read by showValues, acceptValues and RaiseDataChanged; changing it does not refresh the
        /// controls until the next ShowTask.
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        /// <summary>
        /// Applied to lblTaskTitle only when showValues runs.
        /// </summary>
        public bool TitleVisible
        {
            get
            {
                return this._titleVisible;
            }
            set
            {
                this._titleVisible = value;
            }
        }

        /// <summary>
        /// Falls back to def when there is no infrastructure or language manager, or when the
        /// lookup returns null or empty.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string tx = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
                if (String.IsNullOrEmpty(tx)) return def;
                else return tx;
            }
            else return def;
        }



        /// <summary>
        /// getText tolerates a null infrastructure, but fillComboTasks reads its BusinessCore, so a
        /// non-null one is needed here.
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            UpdateGUI();

        }


        public void ShowTask()
        {
            showValues();
        }
        public void UpdateTask()
        {
            acceptValues();
        }

        private void UpdateGUI() 
        {
            this.lblTaskTitle.Text = this.getText("lblTaskTitle", "Poslat zprávu o vykonaných úlohách");
            this.lblAgend.Text = this.getText("captionComboAgend", "Agenda");
            this.lblLastPeriod.Text = this.getText("captionLastPeriod", "Za poslední");
            this.rbAllTasks.Text = this.getText("radioAllTasks", "pro všechny úkoly");
            this.rbOneTask.Text = this.getText("radioOneTask", "jen pro vybraný úkol");
            this.rbOneES.Text = this.getText("radioOneES", "jen pro vybraný ES");

            this.fillComboTasks();
        }

        /// <summary>
        /// Prefers the task's own name and otherwise asks ExchangeTasksModule for a description
        /// built from its TaskBase.
        /// </summary>
        private string getTaskName(Quaretix.InShop.Modules.Scheduler.ScheduledTask scheduledTask)
        {
            if (!String.IsNullOrEmpty(scheduledTask.Name)) return scheduledTask.Name;
            return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, this._infrastructure.LanguageManager);
        }


        /// <summary>
        /// Clears the list first so repeated calls do not duplicate entries, then adds tasks in
        /// collection order. ESReport tasks are skipped, so a report cannot target another report
        /// task.
        /// </summary>
        private void fillComboTasks()
        {
            this.comboOneTask.Items.Clear();
            Quaretix.InShop.Modules.Scheduler.ScheduledTaskCollection sc = new Quaretix.InShop.Modules.Scheduler.ScheduledTaskCollection(this._infrastructure.BusinessCore, "AllScheduledTasks");
            List<ScheduledTaskItem> items = new List<ScheduledTaskItem>();
            for (int i = 0; i < sc.Count; i++)
            {
                Quaretix.InShop.Modules.Scheduler.ScheduledTask iItem = sc[i] as Quaretix.InShop.Modules.Scheduler.ScheduledTask;
                if (iItem.TaskIdent != "ESReport") //pro report vybrat nejde
                    items.Add(new ScheduledTaskItem(iItem, getTaskName(iItem)));
            }
            this.comboOneTask.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Each call rebuilds _taskSetting from _task, which discards any edits not yet written
        /// back. Events are locked so that setting the controls from code does not raise
        /// DataChanged.
        /// </summary>
        private void showValues()
        {
            _taskSetting = new ESReportTaskSetting(_task);
            lblTaskTitle.Visible = this.TitleVisible;
            lockEvents();
            try
            {
                // The enum value is used directly as the combo position (den, týden, měsíc), so
                // the enum order must match the item order.
                this.comboPeriod.SelectedIndex = (int)_taskSetting.Period;
                this.comboPeriod.Enabled = !ReadOnly;
                // A positive task id selects one-task mode even if a connector name is also set.
                // With id 0 and connector "Pohoda" the one-ES option is chosen, and with id 0 and
                // no connector the all-tasks option is chosen.
                this.rbAllTasks.Checked = _taskSetting.IDScheduledTask <= 0 && String.IsNullOrEmpty(_taskSetting.ConnectorName);
                this.rbOneTask.Checked = _taskSetting.IDScheduledTask > 0;
                this.rbOneES.Checked = _taskSetting.IDScheduledTask <= 0 && !String.IsNullOrEmpty(_taskSetting.ConnectorName);

                // In ReadOnly mode only the checked radio button stays enabled.
                this.rbAllTasks.Enabled = !ReadOnly || this.rbAllTasks.Checked;
                this.rbOneTask.Enabled = !ReadOnly || this.rbOneTask.Checked;
                this.rbOneES.Enabled = !ReadOnly || this.rbOneES.Checked;

                // Connector names the lookup does not know return -1, which leaves the combo
                // empty.
                if (rbOneES.Checked) this.comboES.SelectedIndex = getESComboIndex(_taskSetting.ConnectorName);
                else this.comboES.SelectedIndex = -1;
                this.comboES.Enabled = !ReadOnly;

                // A task id that is no longer in the list gives -1, so nothing is selected.
                if (rbOneTask.Checked) this.comboOneTask.SelectedIndex = getComboOneTaskIndex(_taskSetting.IDScheduledTask);
                else this.comboOneTask.SelectedIndex = -1;
                this.comboOneTask.Enabled = !ReadOnly;

                this.comboAgend.SelectedIndex = getComboAgendIndex(_taskSetting.Agends);
                // The agenda combo is editable only in one-ES mode; rbOneES_CheckedChanged applies
                // the same rule while the user edits.
                this.comboAgend.Enabled = !ReadOnly && this.rbOneES.Checked;
            }
            finally
            {
                unlockEvents();
            }

        }

        /// <summary>
        /// Linear search that returns the first item whose IDScheduledTask matches, or -1 if none
        /// does.
        /// </summary>
        private int getComboOneTaskIndex(int IDScheduledTask)
        {
            for (int i = 0; i < this.comboOneTask.Items.Count; i++)
            {
                if (this.comboOneTask.Items[i] is ScheduledTaskItem)
                {
                    ScheduledTaskItem iTaskItem = this.comboOneTask.Items[i] as ScheduledTaskItem;
                    if (iTaskItem.task.IDScheduledTask == IDScheduledTask) return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// Does nothing in ReadOnly mode, so the setting keeps the values it was loaded with.
        /// </summary>
        private void acceptValues()
        {
            if (!ReadOnly)
            {
                _taskSetting.Period = (ESReportTaskSetting.PeriodEnum)this.comboPeriod.SelectedIndex;
                // With no task selected while rbOneTask is checked, no task id is stored.
                ScheduledTaskItem selTaskItem = this.comboOneTask.SelectedItem as ScheduledTaskItem;
                if (this.rbOneTask.Checked && selTaskItem != null) _taskSetting.IDScheduledTask = selTaskItem.task.IDScheduledTask;
                else _taskSetting.IDScheduledTask = 0;

                // The connector is cleared outside one-ES mode so that showValues can tell the
                // modes apart the next time it loads.
                if (this.rbOneES.Checked)
                {
                    _taskSetting.ConnectorName = getESConnectorName(this.comboES.SelectedIndex);
                }
                else
                {
                    _taskSetting.ConnectorName = String.Empty;
                }
                // Agends is saved from the combo whatever mode is selected.
                _taskSetting.Agends = getSelectedAgend(this.comboAgend.SelectedIndex);
            }
        }

        /// <summary>
        /// Position 0 ("[Pro všechny agendy]") and no selection both map to an empty string.
        /// </summary>
        private string getSelectedAgend(int index)
        {
            switch (index)
            { 
                case -1:
                case 0:
                    return String.Empty;
                case 1:
                    return "catalog";
                case 2:
                    return "orders";
                case 3:
                    return "customers";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Substring tests run in a fixed order and the first hit wins, e.g. "orders,customers"
        /// gives 2. An empty value gives -1, not 0, so a saved "all agendas" reloads with the combo
        /// blank.
        /// </summary>
        private int getComboAgendIndex(string agends)
        {
            agends = agends.ToLower();
            if (agends.Contains("catalog")) return 1;
            else if (agends.Contains("order")) return 2;
            else if (agends.Contains("customer")) return 3;
            else return -1;
        }



        /// <summary>
        /// Maps combo positions to stored names: 0 is MoneyS3, 1 is MoneyS5, 2 is Pohoda; anything
        /// else gives an empty string.
        /// </summary>
        private string getESConnectorName(int index)
        {
            switch (index)
            {
                case -1:
                    return String.Empty;
                case 0:
                    return "MoneyS3";
                case 1:
                    return "MoneyS5";
                case 2:
                    return "Pohoda";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Accepts several aliases without regard to case, so every name from getESConnectorName
        /// comes back to its own position, e.g. "MoneyS5" becomes "moneys5", which gives 1.
        /// </summary>
        private int getESComboIndex(string esName)
        {
            switch (esName.ToLower())
            {
                case "money":
                case "moneys3":
                case "moneyconnector":
                case "moneys3connector":
                    return 0;
                case "moneys5":
                case "moneys5exchange":
                case "moneys5connector":
                    return 1;
                case "pohoda":
                case "pohodaconnector":
                case "pohodaexchange":
                    return 2;
                default:
                    return -1;
            }
        }




        #endregion

        /// <summary>
        /// Shared by the control handlers; it checks the lock and ReadOnly before notifying
        /// subscribers.
        /// </summary>
        private void RaiseDataChanged()
        {
            if (_eventLock == 0 && !ReadOnly)
            {
                if (DataChanged != null)
                {
                    DataChanged(this, new EventArgs());
                }
            }
        }


        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void comboPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void rbAllTasks_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void rbOneTask_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        /// <summary>
        /// Updates the agenda combo as soon as the mode changes, using the same rule as showValues.
        /// </summary>
        private void rbOneES_CheckedChanged(object sender, EventArgs e)
        {
            this.comboAgend.Enabled = !ReadOnly && this.rbOneES.Checked;
            RaiseDataChanged();
        }

        private void comboOneTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        private void comboAgend_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }
    }
}
