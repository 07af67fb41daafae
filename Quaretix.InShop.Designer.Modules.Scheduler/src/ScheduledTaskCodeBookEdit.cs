/*
 * Edits one ScheduledTask inside MasterEditForm: its name, its task type (TaskInfo from the task
 * modules), that type's own parameter editor shown in a panel, and its timing in a
 * TimerEditControl. UpdateGUI sets texts and loads the task types once. LoadData selects the
 * task's type and builds its editor. Changing the type builds a new editor. CheckData requires a
 * name and a type, and StoreData writes the name, type, editor parameters and timing back to
 * ActualTask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Scheduler.Controls;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	/// <summary>
	/// Editace naplanovane ulohy v MasterEditFormu: nazev, druh ulohy (TaskInfo modulu uloh), vlastni
	/// editor parametru ulohy (TaskInfo.EditControlType, ITaskBaseEdit) a nacasovani.
	/// </summary>
	public class ScheduledTaskCodeBookEdit : CodebookEditControl
	{
		/// <summary>
		/// Text number passed to RefuseEmpty when the name is empty.
		/// </summary>
		private const int TEXT_NAME = 742;

		private AVLabeledEdit leName;
		private ComboBox cbTaskType;
		private Label lblTaskType;
		private Panel pnlTaskEdit;
		private Label lblNoParameters;
		private TimerEditControl timerEdit;
		private ITaskBaseEdit taskEdit;
		private List<TaskInfo> taskInfos;

		public ScheduledTaskCodeBookEdit()
		{
			leName = AddTextField("leName", 0, 400);
			cbTaskType = AddComboBox("cbTaskType", 1, 400);
			cbTaskType.SelectedIndexChanged += new EventHandler(cbTaskType_SelectedIndexChanged);
			lblTaskType = AddLabel(cbTaskType, string.Empty);

			pnlTaskEdit = new Panel();
			pnlTaskEdit.Name = "pnlTaskEdit";
			// The panel sits below the two field rows, and the timer control is placed below the
			// panel.
			pnlTaskEdit.Location = new Point(FIELD_LEFT, 18 + 2 * ROW_HEIGHT);
			pnlTaskEdit.Size = new Size(420, 200);
			pnlTaskEdit.AutoScroll = true;
			pnlTaskEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			lblNoParameters = new Label();
			lblNoParameters.AutoSize = true;
			lblNoParameters.Location = new Point(0, 4);
			pnlTaskEdit.Controls.Add(lblNoParameters);

			timerEdit = new TimerEditControl();
			timerEdit.Name = "timerEdit";
			timerEdit.Location = new Point(FIELD_LEFT, pnlTaskEdit.Bottom + 8);
			timerEdit.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
			timerEdit.Changed += new EventHandler(OnFieldChanged);

			// velikost pred pridanim: ukotvene dole si pamatuji odstup od spodniho okraje rodice pri pridani
			Size = new Size(444, timerEdit.Bottom + 8);
			Controls.Add(pnlTaskEdit);
			Controls.Add(timerEdit);
		}

		public ScheduledTask ActualTask
		{
			get { return ActualItem as ScheduledTask; }
		}

		private string getText(string key)
		{
			return Infrastructure.LanguageManager.GetString("ScheduledTasks", key);
		}

		public override void UpdateGUI()
		{
			leName.LabelText = getText("CodeBookEdit.lbTaskName");
			lblTaskType.Text = getText("CodeBookEdit.SelectTaskType");
			lblNoParameters.Text = getText("CodeBookEdit.taskHasNotAnyParameters");
			timerEdit.Localize(Infrastructure.LanguageManager);
			// Task types are loaded only once; loading keeps the type handler from reacting while
			// the combo is filled.
			if (taskInfos == null)
			{
				taskInfos = ScheduledTaskCodeBook.GetTaskInfos(Infrastructure);
				loading = true;
				try
				{
					cbTaskType.Items.Clear();
					foreach (TaskInfo info in taskInfos)
						cbTaskType.Items.Add(info);
				}
				finally
				{
					loading = false;
				}
			}
		}

		public override BaseBusinessObject CreateNewItem()
		{
			// New tasks start as a one-time, enabled timing at the current time, with a period of
			// 1 Day ready in case repeating is turned on.
			ScheduledTask task = new ScheduledTask(Infrastructure.BusinessCore);
			TaskTiming timing = new TaskTiming(Infrastructure.BusinessCore);
			timing.TimingType = TimingTypeEnum.OnceOnly;
			timing.BaseDateTime = DateTime.Now;
			timing.Period = 1;
			timing.PeriodUnit = PeriodUnitEnum.Day;
			timing.Enabled = true;
			task.TaskTiming = timing;
			return task;
		}

		protected override void LoadData()
		{
			leName.Text = ActualTask.Name;
			int index = -1;
			// Matching ignores case and the last match wins; with no match the index stays -1, so
			// no type is selected and no editor is built.
			for (int i = 0; i < taskInfos.Count; i++)
				if (string.Equals(taskInfos[i].TaskIdent, ActualTask.TaskIdent, StringComparison.OrdinalIgnoreCase))
					index = i;
			cbTaskType.SelectedIndex = index;
			// druh ulohy ulozene ulohy se nemeni (jeji parametry patri k jejimu druhu)
			cbTaskType.Enabled = ActualTask.PrimaryKey <= 0;
			showTaskEdit();
			if (ActualTask.TaskTiming != null)
				timerEdit.ShowTiming(ActualTask.TaskTiming);
		}

		void cbTaskType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (loading || ActualTask == null)
				return;
			TaskInfo info = cbTaskType.SelectedItem as TaskInfo;
			if (info != null)
			{
				ActualTask.TaskIdent = info.TaskIdent;
				// The type's label fills the name only when the name is still empty.
				if (leName.Text.Trim().Length == 0)
					leName.Text = info.Label;
			}
			showTaskEdit();
		}

		/// <summary>
		/// Editor parametru zvoleneho druhu ulohy; druh bez editoru ma jen text, ze nema parametry.
		/// </summary>
		private void showTaskEdit()
		{
			// The old editor is unhooked, removed and disposed first, so the panel holds only one
			// editor and its events no longer mark this form as changed.
			if (taskEdit != null)
			{
				taskEdit.DataChanged -= new EventHandler(OnFieldChanged);
				pnlTaskEdit.Controls.Remove((Control)taskEdit);
				((Control)taskEdit).Dispose();
				taskEdit = null;
			}
			TaskInfo info = cbTaskType.SelectedItem as TaskInfo;
			if (info != null && info.EditControlType != null)
				taskEdit = Activator.CreateInstance(info.EditControlType) as ITaskBaseEdit;
			// The "no parameters" text shows only when a type is chosen that has no editor; with
			// no type, the panel stays empty.
			lblNoParameters.Visible = info != null && taskEdit == null;
			if (taskEdit == null)
				return;

			Control control = (Control)taskEdit;
			control.Location = new Point(0, 0);
			pnlTaskEdit.Controls.Add(control);
			// The editor is set up fully and shows the task before DataChanged is hooked, so
			// loading the task does not count as a change.
			taskEdit.Init(Infrastructure);
			taskEdit.TaskInfo = info;
			taskEdit.EditorMode = ActualTask.PrimaryKey > 0 ? EditorModes.Edit : EditorModes.Add;
			taskEdit.TitleVisible = false;
			taskEdit.Task = ActualTask.TaskBase;
			taskEdit.ShowTask();
			taskEdit.DataChanged += new EventHandler(OnFieldChanged);
		}

		protected override bool CheckData(bool showMessage)
		{
			if (leName.Text.Trim().Length == 0)
				return RefuseEmpty(showMessage, leName, TEXT_NAME);
			if (cbTaskType.SelectedItem == null)
			{
				if (showMessage)
					MessageBox.Show(getText("CodeBookEdit.SelectTaskType"), ParentForm != null ? ParentForm.Text : string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				cbTaskType.Focus();
				return false;
			}
			return true;
		}

		protected override void StoreData()
		{
			ActualTask.Name = leName.Text.Trim();
			// Relies on CheckData having rejected a missing type.
			ActualTask.TaskIdent = ((TaskInfo)cbTaskType.SelectedItem).TaskIdent;
			if (taskEdit != null)
			{
				// Task is assigned again before UpdateTask so the editor writes into the current
				// TaskBase.
				taskEdit.Task = ActualTask.TaskBase;
				taskEdit.UpdateTask();
			}
			timerEdit.UpdateTiming(ActualTask.TaskTiming);
		}

		public override string CurrentWindowText
		{
			// New tasks, with PrimaryKey <= 0, get no window text.
			get { return ActualTask != null && ActualTask.PrimaryKey > 0 ? ActualTask.Name : string.Empty; }
		}
	}
}
