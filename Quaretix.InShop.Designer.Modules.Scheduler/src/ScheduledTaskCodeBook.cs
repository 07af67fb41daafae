/*
 * A codebook of scheduled tasks. It lists each task with a description, state, next run time and
 * last result, and opens MasterEditForm with ScheduledTaskCodeBookEdit to add or edit tasks. A
 * toolbar button shows the scheduler service status reported by
 * Infrastructure.TaskServiceController. Clicks on that button are only passed on through
 * ServiceButtonClicked, and the button text follows status events. Task descriptions and the list
 * of task types come from the shared TaskModulesManager, which gets a fresh TaskInfrastructure
 * before each lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	/// <summary>
	/// Ciselnik naplanovanych uloh (ScheduledTask): seznam uloh s popisem, stavem a casem dalsiho
	/// spusteni, pridani/zmena ulohy v MasterEditFormu (ScheduledTaskCodeBookEdit), tlacitko sluzby
	/// planovace a detail ulohy v DetailClientArea.
	/// </summary>
	public class ScheduledTaskCodeBook : BaseCodebook
	{
		/// <summary>
		/// Created through Activator for every edit form, so it needs a public parameterless
		/// constructor and must be a UserControl.
		/// </summary>
		private Type CLIENT_USER_CONTROL_TYPE = typeof(ScheduledTaskCodeBookEdit);

		private ToolStripButton btnService;

		/// <summary>
		/// Zmena vyberu v gridu
		/// </summary>
		public event EventHandler OnGridSelectionChanged;

		/// <summary>
		/// Stisk tlacitka sluzby planovace (spusteni/zastaveni)
		/// </summary>
		public event EventHandler ServiceButtonClicked;

		public ScheduledTaskCodeBook()
		{
		}

		/// <summary>
		/// Stav sluzby planovace, jak ho hlasi TaskServiceController designeru
		/// </summary>
		public ServiceStatusEnum ServiceStatus
		{
			// NOTFOUND without infrastructure or a controller, which also disables the service
			// button.
			get
			{
				if (Infrastructure == null || Infrastructure.TaskServiceController == null)
					return ServiceStatusEnum.NOTFOUND;
				return Infrastructure.TaskServiceController.ServiceStatus;
			}
		}

		private string getText(string key)
		{
			// All texts come from the "ScheduledTasks" section. This needs Infrastructure, which
			// ModalWindowCaption checks for null first.
			return Infrastructure.LanguageManager.GetString("ScheduledTasks", key);
		}

		public override string ModalWindowCaption
		{
			get
			{
				if (Infrastructure != null)
					return getText("MainCodeBook.MainCaption");
				return string.Empty;
			}
		}

		public override void PrepareGUI()
		{
			base.PrepareGUI();

			HeaderText = getText("MainCodeBook.MainCaption");
			HeaderSubtitle = getText("ScheduledTaskCodeBook.HeaderSubtitle");
			InfoText = getText("ScheduledTaskCodeBook.InfoText");
			btnAdd.Text = getText("ScheduledTaskCodeBook.btnAdd");
			btnAdd.ToolTipText = getText("ScheduledTaskCodeBook.btnAdd.ToolTip");
			// Edit and delete buttons are looked up by name, and any that are missing are skipped.
			foreach (string name in new string[] { "btnEdit", "btnDelete" })
			{
				ToolStripItem button = ToolStrip.Items[name];
				if (button != null)
				{
					button.Text = getText("ScheduledTaskCodeBook." + name);
					button.ToolTipText = getText("ScheduledTaskCodeBook." + name + ".ToolTip");
				}
			}

			// PrepareGUI can run again; this check adds the separator, the button and the status
			// subscription only once.
			if (btnService == null)
			{
				ToolStripSeparator sep = new ToolStripSeparator();
				ToolStrip.Items.Add(sep);
				btnService = new ToolStripButton();
				btnService.Name = "btnService";
				btnService.DisplayStyle = ToolStripItemDisplayStyle.Text;
				btnService.Click += new EventHandler(btnService_Click);
				ToolStrip.Items.Add(btnService);
				if (Infrastructure.TaskServiceController != null)
					Infrastructure.TaskServiceController.ServiceStatusUpdated += new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
			}
			UpdateServiceButton();
		}

		void TaskServiceController_ServiceStatusUpdated(object sender, ServiceStatusEventArgs e)
		{
			if (IsDisposed)
				return;
			// Status events may arrive on another thread; BeginInvoke queues the update to the UI
			// thread without blocking the sender.
			if (InvokeRequired)
				BeginInvoke(new System.Windows.Forms.MethodInvoker(UpdateServiceButton));
			else
				UpdateServiceButton();
		}

		/// <summary>
		/// Text tlacitka sluzby podle jejiho stavu (texty monitoru planovace)
		/// </summary>
		private void UpdateServiceButton()
		{
			if (btnService == null)
				return;
			string key;
			switch (ServiceStatus)
			{
				case ServiceStatusEnum.RUNNING:
					key = "btnServiceStatus.Running";
					break;
				case ServiceStatusEnum.RUNNINGNOTCONNECTED:
					key = "btnServiceStatus.RunningNotConnected";
					break;
				case ServiceStatusEnum.STOPPED:
					key = "btnServiceStatus.Stopped";
					break;
				case ServiceStatusEnum.NOTFOUND:
					key = "btnServiceStatus.NotFound";
					break;
				default:
					key = "btnServiceStatus.Unknown";
					break;
			}
			btnService.Text = getText(key);
			// The button is enabled only for a known, present service, such as RUNNING or STOPPED.
			btnService.Enabled = ServiceStatus != ServiceStatusEnum.NOTFOUND && ServiceStatus != ServiceStatusEnum.UNKNOWN;
		}

		void btnService_Click(object sender, EventArgs e)
		{
			// Starting or stopping is left to subscribers; the button is refreshed from the
			// current status right away and again when the controller reports an update.
			if (ServiceButtonClicked != null)
				ServiceButtonClicked(this, EventArgs.Empty);
			UpdateServiceButton();
		}

		public override void PrepareData()
		{
			// Tasks are loaded into a ScheduledTaskCollection, wrapped in a SortedCollection for
			// the grid.
			DataCollection = new SortedCollection(new ScheduledTaskCollection(Infrastructure.BusinessCore, "ScheduledTasks"));
			SetColumnHeaders();
		}

		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
		{
			// Editing a task that already has an open window restores and activates that window.
			// Returning null tells the caller that no new form was made.
			if (editorMode == EditorModes.Edit)
			{
				MasterEditForm opened = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
				if (opened != null)
				{
					if (opened.WindowState == FormWindowState.Minimized)
						opened.WindowState = FormWindowState.Normal;
					opened.Activate();
					return null;
				}
			}

			MasterEditForm form = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
			form.Codebook = this;
			form.DataCollection = DataCollection;
			// In Add mode no Index is set.
			if (editorMode != EditorModes.Add)
				form.Index = index;
			form.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
			form.Text = getText(editorMode == EditorModes.Add ? "CodeBookEdit.AddNewTask" : "CodeBookEdit.EditTask");
			return form;
		}

		public override void GridSelectionChanged()
		{
			base.GridSelectionChanged();
			if (OnGridSelectionChanged != null)
				OnGridSelectionChanged(this, EventArgs.Empty);
		}

		public override void RefreshGrid()
		{
			base.RefreshGrid();
			SetColumnHeaders();
		}

		/// <summary>
		/// Nacasovani a behy uloh meni sluzba planovace: RefreshAllData je z cache odstrani a nacte znovu
		/// </summary>
		protected override Type[] getAllDataTypes()
		{
			return new Type[] { typeof(ScheduledTask), typeof(TaskTiming), typeof(ScheduledTaskRun) };
		}

		private void SetColumnHeaders()
		{
			// sloupce bez ciselneho textu: nadpis z textu planovanych uloh
			if (DataGrid.Columns.Contains("nextrun"))
				DataGrid.Columns["nextrun"].HeaderText = getText("TimerEditControl.lblBaseTime");
			if (DataGrid.Columns.Contains("lastresult"))
				DataGrid.Columns["lastresult"].HeaderText = getText("CodeBookDetail.History.colTaskResult");
		}

		protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// Rows past the end of the collection, or items that are not tasks, are handled by the
			// base class.
			ScheduledTask task = e.RowIndex < DataCollection.Count ? DataCollection[e.RowIndex] as ScheduledTask : null;
			GridColumn column = DataGrid.GridDefinition.Columns[e.ColumnIndex];
			if (task == null)
			{
				base.CellValueNeeded(sender, e);
				return;
			}
			// Column names are compared in lower case.
			switch (column.Name.ToLower())
			{
				case "task":
					e.Value = GetTaskDescription(task);
					break;
				case "state":
					// The text key is built from the enum name: a state named Running looks up
					// "TaskState.Running".
					e.Value = getText("TaskState." + task.TaskState.ToString());
					break;
				case "nextrun":
					// A task with no timing, or with a disabled timing, shows the "not scheduled"
					// text; otherwise "g" gives a short date and time in the current culture.
					if (task.TaskTiming == null || !task.TaskTiming.Enabled)
						e.Value = getText("MainCodeBook.TaskNotScheduled");
					else
						e.Value = task.NextPlannedTime.ToString("g");
					break;
				case "lastresult":
					ScheduledTaskRun run = task.LastRun;
					e.Value = run == null ? getText("MainCodeBook.NotExecuted") : getText("TaskResult." + run.TaskResult.ToString());
					break;
				default:
					base.CellValueNeeded(sender, e);
					break;
			}
		}

		/// <summary>
		/// Popis ulohy od modulu, ktery ji provadi; bez modulu jeji druh (TaskIdent).
		/// </summary>
		public string GetTaskDescription(ScheduledTask task)
		{
			try
			{
				TaskModule module = GetTaskModule(task);
				if (module != null)
				{
					// An empty description, no module or an exception (which is logged) falls back
					// to TaskIdent.
					string description = module.getTaskDescription(task.TaskBase);
					if (!string.IsNullOrEmpty(description))
						return description;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, Infrastructure);
			}
			return task.TaskIdent;
		}

		/// <summary>
		/// Modul, ktery ulohu provadi, s infrastrukturou Designeru; null, kdyz zadny
		/// </summary>
		public TaskModule GetTaskModule(ScheduledTask task)
		{
			// Sets the shared manager's Infrastructure on every call, and the found module gets
			// that same object.
			TaskModulesManager.Instance.Infrastructure = new TaskInfrastructure(Infrastructure);
			TaskModule module = TaskModulesManager.Instance.findModuleForTask(task.TaskIdent);
			if (module != null)
				module.Infrastructure = TaskModulesManager.Instance.Infrastructure;
			return module;
		}

		/// <summary>
		/// Druhy uloh, ktere lze naplanovat (moduly uloh planovace)
		/// </summary>
		public static List<TaskInfo> GetTaskInfos(DesignerInfrastructure infrastructure)
		{
			try
			{
				TaskModulesManager.Instance.Infrastructure = new TaskInfrastructure(infrastructure);
				// With no language selected, the code passed on is null.
				string langCode = infrastructure.LanguageManager.SelectedLanguage != null ? infrastructure.LanguageManager.SelectedLanguage.LanguageCode : null;
				return TaskModulesManager.Instance.getTaskInfos(langCode);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
				// On failure, an empty list means the editor offers no task types.
				return new List<TaskInfo>();
			}
		}
	}
}
