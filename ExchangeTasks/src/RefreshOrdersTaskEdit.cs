/*
 * Editor control for the RefreshOrders task, whose one option is stored as bit 1 of Task.Num1.
 * ShowTask copies that bit into the checkbox and sets the title label, and UpdateTask writes the
 * checkbox back unless the editor is read-only. Checkbox changes raise DataChanged while no event
 * lock is held. Task must be assigned before ShowTask or UpdateTask is called.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public partial class RefreshOrdersTaskEdit : UserControl, ITaskBaseEdit
	{
		private TaskBase _task;
		private TaskInfo _taskInfo;
		private DesignerInfrastructure _infrastructure;
		private EditorModes _EditorMode;
		protected string _defTaskIdent;
		private bool _ReadOnly = false;
		/// <summary>
		/// The constructor replaces this with the runtime type name, so a derived editor looks up
		/// texts under its own name.
		/// </summary>
		protected string _textKey = "RefreshOrdersTaskEdit";
		/// <summary>
		/// Nesting counter for lockEvents and unlockEvents. DataChanged fires only at zero, and
		/// unlockEvents never takes it below zero.
		/// </summary>
		private int _eventLock = 0;

		public event EventHandler DataChanged;

		public RefreshOrdersTaskEdit()
		{
			InitializeComponent();
			TitleVisible = true;
			_textKey = this.GetType().Name;
		}

		public string DefTaskIdent
		{
			get { return _defTaskIdent; }
			set { _defTaskIdent = value; }
		}

		private void lockEvents()
		{
			_eventLock++;
		}

		private void unlockEvents()
		{
			if (_eventLock > 0)
				_eventLock--;
		}

		/// <summary>
		/// Returns def when there is no infrastructure, no language manager, or an empty lookup
		/// result.
		/// </summary>
		private string getText(string key, string def)
		{
			if (_infrastructure != null && _infrastructure.LanguageManager != null)
			{
				string text = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
				if (string.IsNullOrEmpty(text))
					return def;
				return text;
			}
			return def;
		}

		public TaskBase Task
		{
			get { return _task; }
			set { _task = value; }
		}

		public TaskInfo TaskInfo
		{
			set { _taskInfo = value; }
		}

		public EditorModes EditorMode
		{
			set { _EditorMode = value; }
		}

		public bool ReadOnly
		{
			get { return _ReadOnly; }
			set { _ReadOnly = value; }
		}

		public bool TitleVisible { get; set; }

		public void Init(DesignerInfrastructure infrastructure)
		{
			_infrastructure = infrastructure;
		}

		/// <summary>
		/// The title shows TaskInfo's label when one was supplied, otherwise the raw task ident.
		/// </summary>
		public void ShowTask()
		{
			checkBox1.Checked = ESTaskData.getBitOption(_task.Num1, 1);
			checkBox1.Enabled = !ReadOnly;
			if (TitleVisible)
			{
				label1.Text = _task.TaskIdent;
				if (_taskInfo != null)
					label1.Text = _taskInfo.Label;
			}
			label1.Visible = TitleVisible;
		}

		/// <summary>
		/// In read-only mode Num1 keeps its stored value whatever the checkbox shows.
		/// </summary>
		public void UpdateTask()
		{
			if (!ReadOnly)
				_task.Num1 = ESTaskData.setBitOption(checkBox1.Checked, 1, _task.Num1);
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			RaiseDataChanged();
		}

		/// <summary>
		/// The handler is copied to a local before the null check, so an unsubscribe between the
		/// check and the call cannot leave a null delegate.
		/// </summary>
		private void RaiseDataChanged()
		{
			if (_eventLock == 0)
			{
				EventHandler handler = DataChanged;
				if (handler != null)
					handler(this, new EventArgs());
			}
		}
	}
}
