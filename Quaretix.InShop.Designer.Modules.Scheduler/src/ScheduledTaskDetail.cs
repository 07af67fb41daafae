/*
 * Shows one scheduled task in a hand-built panel: ShowScheduledTaskInfo fills the labels, buttons
 * and run history from the task and remembers it, and every later action works on that remembered
 * task. UpdateTaskProgress takes progress reports and applies only those for the shown task.
 * Enabling or disabling saves the task's timing, redraws the panel and raises TaskChanged.
 * Cancelling only asks for confirmation and raises TaskCancelRequested, leaving the cancel itself
 * to the handler. A double-click on a history row hands that run to the module that runs the task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	/// <summary>
	/// Detail naplanovane ulohy: popis, stav, dalsi spusteni, prubeh bezici ulohy (UpdateTaskProgress),
	/// povoleni/zakazani ulohy (TaskChanged), preruseni bezici ulohy (TaskCancelRequested) a historie spusteni.
	/// </summary>
	public class ScheduledTaskDetail : UserControl
	{
		/// <summary>
		/// Null until the first ShowScheduledTaskInfo call; every handler below returns early while
		/// it is null.
		/// </summary>
		private ScheduledTask task;

		private Label lblName;
		private Label lblDescription;
		private Label lblState;
		private Label lblNextRun;
		private Label lblProgress;
		private ProgressBar progressBar;
		private Button btnSetEnabled;
		private Button btnCancelTask;
		private DataGridView dgHistory;

		/// <summary>
		/// Uloha byla zmenena (povolena, zakazana)
		/// </summary>
		public event EventHandler TaskChanged;

		/// <summary>
		/// Pozadavek na preruseni bezici ulohy
		/// </summary>
		public event EventHandler<TaskChangedEventArgs> TaskCancelRequested;

		public ScheduledTaskDetail()
		{
			// the size the anchored controls below keep their distances to
			Size = new Size(540, 246);
			// Labels are added to Controls inside newLabel, so the AddRange at the end lists only
			// the buttons, the progress bar and the grid.
			lblName = newLabel("lblName", 8, 6);
			lblName.Font = new Font(Font, FontStyle.Bold);
			lblDescription = newLabel("lblDescription", 8, 26);
			lblDescription.AutoSize = false;
			lblDescription.AutoEllipsis = true;
			// 8 + 376 = 384 keeps a long description 8 pixels short of the grid at x 392, cut off
			// with an ellipsis.
			lblDescription.Size = new Size(376, 16);
			lblState = newLabel("lblState", 8, 46);
			lblNextRun = newLabel("lblNextRun", 8, 66);
			btnSetEnabled = new Button();
			btnSetEnabled.Name = "btnSetEnabled";
			btnSetEnabled.Location = new Point(8, 88);
			btnSetEnabled.Size = new Size(100, 23);
			btnSetEnabled.Click += new EventHandler(btnSetEnabled_Click);
			btnCancelTask = new Button();
			btnCancelTask.Name = "btnCancelTask";
			btnCancelTask.Location = new Point(116, 88);
			btnCancelTask.Size = new Size(100, 23);
			btnCancelTask.Click += new EventHandler(btnCancelTask_Click);
			progressBar = new ProgressBar();
			progressBar.Name = "progressBar";
			progressBar.Location = new Point(224, 88);
			progressBar.Size = new Size(160, 23);
			lblProgress = newLabel("lblProgress", 8, 118);
			dgHistory = new DataGridView();
			dgHistory.Name = "dgHistory";
			// the history beside the task's details, within the detail panel's height
			dgHistory.Location = new Point(392, 6);
			// Right edge 392 + 140 = 532 and bottom 6 + 232 = 238 leave 8 pixels to the 540 × 246
			// size, a margin the four-side anchor keeps when the control is resized.
			dgHistory.Size = new Size(140, 232);
			dgHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgHistory.ReadOnly = true;
			dgHistory.AllowUserToAddRows = false;
			dgHistory.AllowUserToDeleteRows = false;
			dgHistory.RowHeadersVisible = false;
			dgHistory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgHistory.CellDoubleClick += new DataGridViewCellEventHandler(dgHistory_CellDoubleClick);
			// The column names serve as headers until ShowScheduledTaskInfo replaces them with
			// localized texts; their order is the order of the values passed to Rows.Add.
			foreach (string column in new string[] { "colRunAtPc", "colRunStartAt", "colRunFinishedAt", "colDuration", "colLastPhase", "colTaskResult", "colLastErrorDesc" })
				dgHistory.Columns.Add(column, column);
			Controls.AddRange(new Control[] { btnSetEnabled, btnCancelTask, progressBar, dgHistory });
		}

		/// <summary>
		/// Creates an auto-sized label at the given position and already adds it to this control.
		/// </summary>
		private Label newLabel(string name, int left, int top)
		{
			Label label = new Label();
			label.Name = name;
			label.AutoSize = true;
			label.Location = new Point(left, top);
			Controls.Add(label);
			return label;
		}

		/// <summary>
		/// All texts come from the ScheduledTasks group of the language manager.
		/// </summary>
		private string getText(string key)
		{
			return InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", key);
		}

		/// <summary>
		/// Zobrazena uloha
		/// </summary>
		public ScheduledTask Task
		{
			get { return task; }
		}

		/// <summary>
		/// Zobrazi ulohu a historii jejich spusteni
		/// </summary>
		public void ShowScheduledTaskInfo(ScheduledTask task)
		{
			this.task = task;
			// Without a module instance there is no codebook, and the description falls back to
			// the task's TaskIdent.
			ScheduledTaskCodeBook codebook = InstanceInfo.Instance != null ? InstanceInfo.Instance.CodeBook : null;
			lblName.Text = task.Name;
			lblDescription.Text = codebook != null ? codebook.GetTaskDescription(task) : task.TaskIdent;
			TaskStateEnum state = task.TaskState;
			// The key is built from the enum name, e.g. EXECUTING gives TaskState.EXECUTING.
			lblState.Text = getText("TaskState." + state.ToString());
			// A task counts as scheduled only if it has a timing and that timing is enabled; with
			// no timing, the next run reads as not scheduled and the enable button is disabled.
			bool enabled = task.TaskTiming != null && task.TaskTiming.Enabled;
			lblNextRun.Text = getText("TimerEditControl.lblBaseTime") + ": " + (enabled ? task.NextPlannedTime.ToString("g") : getText("MainCodeBook.TaskNotScheduled"));
			btnSetEnabled.Text = getText(enabled ? "MainCodeBook.btnSetDisabled" : "MainCodeBook.btnSetEnabled");
			btnSetEnabled.Enabled = task.TaskTiming != null;
			btnCancelTask.Text = getText("MainCodeBook.btnCancelTask");
			btnCancelTask.Enabled = state == TaskStateEnum.EXECUTING;
			// Cancel and progress are offered only for a running task; the bar and text are reset
			// so nothing from the previously shown task remains.
			progressBar.Visible = lblProgress.Visible = state == TaskStateEnum.EXECUTING;
			progressBar.Value = 0;
			lblProgress.Text = string.Empty;

			foreach (DataGridViewColumn column in dgHistory.Columns)
				column.HeaderText = getText("CodeBookDetail.History." + column.Name);
			// Cleared before refilling, so the redraw after enabling or disabling does not add the
			// runs twice.
			dgHistory.Rows.Clear();
			foreach (ScheduledTaskRun run in task.Runs)
			{
				// A run whose finish equals DBEngine.DATETIME_NULL_VALUE is taken as still
				// running: finish and duration stay empty and the result column shows the
				// executing state text.
				bool finished = run.Finish != DBEngine.DATETIME_NULL_VALUE;
				int row = dgHistory.Rows.Add(run.PC_Name, run.Run.ToString("g"), finished ? run.Finish.ToString("g") : string.Empty,
					finished ? run.Duration.ToString(@"hh\:mm\:ss") : string.Empty, run.Phase,
					finished ? getText("TaskResult." + run.TaskResult.ToString()) : getText("TaskState.EXECUTING"), run.LastErrorDesc);
				// The run is kept in the row's Tag, which is what the double-click handler reads
				// back.
				dgHistory.Rows[row].Tag = run;
			}
		}

		/// <summary>
		/// Dvojklik na beh v historii: vysledek behu (log) zobrazi modul, ktery ulohu provadi
		/// </summary>
		void dgHistory_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for a double-click on the column header, which yields no run.
			ScheduledTaskRun run = e.RowIndex >= 0 ? dgHistory.Rows[e.RowIndex].Tag as ScheduledTaskRun : null;
			ScheduledTaskCodeBook codebook = InstanceInfo.Instance != null ? InstanceInfo.Instance.CodeBook : null;
			if (task == null || run == null || codebook == null)
				return;
			try
			{
				// Errors while finding the module or showing the result are logged instead of
				// escaping the event handler.
				TaskModule module = codebook.GetTaskModule(task);
				if (module != null)
					module.getModuleObject().ShowTaskRunResult(task, run.IDScheduledTaskRun, run.ResultContext);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Prubeh bezici ulohy hlaseny sluzbou planovace (jen pro zobrazenou ulohu)
		/// </summary>
		public void UpdateTaskProgress(TaskProgressChangedEventArgs args)
		{
			// Reports for other tasks, or reports arriving before any task is shown, are ignored.
			if (task == null || args.IDScheduledTask != task.IDScheduledTask)
				return;
			progressBar.Visible = lblProgress.Visible = true;
			// Clamped to 0..100, the ProgressBar's default range, outside which setting Value
			// throws; e.g. 130 shows as 100 and -5 as 0.
			progressBar.Value = Math.Max(0, Math.Min(100, args.Percentage));
			// With MainAction A and Action B the text is "A: B"; with an empty or null Action it
			// is only A.
			lblProgress.Text = string.IsNullOrEmpty(args.Action) ? args.MainAction : args.MainAction + ": " + args.Action;
			// A progress report means the task is running, so cancel is enabled even if the panel
			// was drawn in another state.
			btnCancelTask.Enabled = true;
		}

		/// <summary>
		/// Povoleni/zakazani ulohy (nacasovani)
		/// </summary>
		void btnSetEnabled_Click(object sender, EventArgs e)
		{
			if (task == null || task.TaskTiming == null)
				return;
			try
			{
				// Flipped in memory, saved, then redrawn so the button text and next run follow
				// the new state. TaskChanged is raised only after the save. If Save throws, the
				// redraw and the event are skipped and the exception is logged.
				task.TaskTiming.Enabled = !task.TaskTiming.Enabled;
				task.TaskTiming.Save();
				ShowScheduledTaskInfo(task);
				if (TaskChanged != null)
					TaskChanged(this, EventArgs.Empty);
			}
			catch (Exception exception)
			{
				ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Preruseni bezici ulohy po potvrzeni
		/// </summary>
		void btnCancelTask_Click(object sender, EventArgs e)
		{
			if (task == null)
				return;
			// The task name is passed as the first format argument of the localized question; any
			// answer but Yes stops here.
			if (MessageBox.Show(string.Format(getText("MainCodeBook.msgQueryCancelTask"), task.Name), getText("MainCodeBook.captionQueryCancelTask"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The control does not cancel anything itself; with no handler attached, a confirmed
			// cancel has no effect.
			if (TaskCancelRequested != null)
			{
				// The arguments carry the task id and the current warehouse for the handler.
				TaskChangedEventArgs args = new TaskChangedEventArgs();
				args.IDScheduledTask = task.IDScheduledTask;
				args.Warehouse = InstanceInfo.Infrastructure.WarehouseInfo;
				TaskCancelRequested(this, args);
			}
		}
	}
}
