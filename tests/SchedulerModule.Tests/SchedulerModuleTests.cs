using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.SchedulerModule
{
	/// <summary>
	/// The scheduled tasks agenda (Quaretix.InShop.Designer.Modules.Scheduler): its tree item, the list of the shop's tasks, a task added through its edit
	/// form, and the licence gate (the shop's module scheduletasks_enabled, asked through MSServiceStatusPanel).
	/// </summary>
	[Collection("Designer")]
	public class SchedulerModuleTests
	{
		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true).Single();
		}

		internal static BaseCodebook Codebook(Control module)
		{
			return Find<Panel>(module, "pModuleContent").Controls.OfType<BaseCodebook>().Single();
		}

		static void Pump(Func<bool> until)
		{
			for (DateTime end = DateTime.Now.AddSeconds(20); !until() && DateTime.Now < end; Thread.Sleep(50))
				Application.DoEvents();
		}

		[Fact]
		public void TheAgendaOpensFromItsTreeItemAndListsTheShopsScheduledTasks()
		{
			using (Designer designer = new Designer())
			{
				TreeItemInfo item = designer.SchedulerItem();
				Assert.Equal(100001, item.ParentItemID);
				UserControl module = designer.Open(item);
				Assert.Same(designer.ClientPanel, module.Parent);

				AVDataGrid grid = Codebook(module).DataGrid;
				DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["name"].Value == ShopDatabase.SeededTask);
				Assert.Equal("Čeká", row.Cells["state"].Value);
				// switched off: not planned
				Assert.Equal("Nenaplánován", row.Cells["nextrun"].Value);
				Assert.Equal("Čas spuštění", grid.Columns["nextrun"].HeaderText);
			}
		}

		/// <summary>The chosen task's detail below the list as the agenda opens: its buttons and progress within the detail panel.</summary>
		[Fact]
		public void TheTaskDetailsButtonsLieWithinTheDetailPanelAsTheAgendaOpens()
		{
			using (Designer designer = new Designer())
			{
				Panel area = Codebook(designer.Open(designer.SchedulerItem())).DetailClientArea;
				foreach (string name in new[] { "btnSetEnabled", "btnCancelTask", "progressBar" })
				{
					Control control = Find<Control>(area, name), detail = control.Parent;
					Assert.True(area.ClientRectangle.Contains(detail.Bounds) && detail.ClientRectangle.Contains(control.Bounds),
						name + " " + control.Bounds + " in " + detail.Bounds + " in " + area.ClientRectangle);
				}
			}
		}

		[Fact]
		public void ATaskAddedInTheEditFormIsSavedWithItsTiming()
		{
			using (Designer designer = new Designer())
			{
				BaseCodebook codebook = Codebook(designer.Open(designer.SchedulerItem()));
				codebook.AddItem();
				MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
				Control edit = form.ClientUserControl;
				// the start time and the repetition below the task's parameters, within the form
				Control timing = Find<Control>(edit, "timerEdit");
				Assert.True(edit.ClientRectangle.Contains(timing.Bounds), timing.Bounds + " outside " + edit.ClientRectangle);
				ComboBox taskType = Find<ComboBox>(edit, "cbTaskType");
				// the task types of the scheduler's task plug-in (..\Modules\ExchangeTasks.dll)
				Assert.Contains("RefreshOrders", taskType.Items.Cast<TaskInfo>().Select(t => t.TaskIdent));
				taskType.SelectedItem = taskType.Items.Cast<TaskInfo>().Single(t => t.TaskIdent == "Test");
				Find<AVLabeledEdit>(edit, "leName").Text = "Zkušební úloha";
				DateTime start = new DateTime(DateTime.Now.Year + 1, 3, 4, 5, 6, 0);
				Find<DateTimePicker>(edit, "dtpBaseTime").Value = start;
				Find<CheckBox>(edit, "checkRepeat").Checked = true;
				Find<NumericUpDown>(edit, "nudPeriod").Value = 2;
				Find<ComboBox>(edit, "comboPeriodUnit").SelectedIndex = 3;
				Find<Button>(form, "btnOK").PerformClick();
				Application.DoEvents();
				form.Dispose();

				BusinessCore core = ShopDatabase.NewCore();
				core.Login("admin", "demo");
				ScheduledTaskCollection tasks = new ScheduledTaskCollection(core, "ScheduledTasks");
				ScheduledTask saved = tasks.Cast<ScheduledTask>().Single(t => t.Name == "Zkušební úloha");
				Assert.Equal("Test", saved.TaskIdent);
				Assert.Equal(start, saved.TaskTiming.BaseDateTime);
				Assert.Equal(TimingTypeEnum.Repeat, saved.TaskTiming.TimingType);
				Assert.Equal(2, saved.TaskTiming.Period);
				Assert.Equal(PeriodUnitEnum.Week, saved.TaskTiming.PeriodUnit);
				Assert.True(saved.TaskTiming.Enabled);
				// and the agenda lists it
				Assert.Contains(codebook.DataGrid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["name"].Value == "Zkušební úloha");
			}
		}

		/// <summary>A task added in the edit form with the given type, name and parameters, read back once saved.</summary>
		static ScheduledTask AddTask(string taskIdent, string name, Action<Control> parameters)
		{
			using (Designer designer = new Designer())
			{
				BaseCodebook codebook = Codebook(designer.Open(designer.SchedulerItem()));
				codebook.AddItem();
				MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
				try
				{
					Control edit = form.ClientUserControl;
					ComboBox taskType = Find<ComboBox>(edit, "cbTaskType");
					taskType.SelectedItem = taskType.Items.Cast<TaskInfo>().Single(t => t.TaskIdent == taskIdent);
					Find<AVLabeledEdit>(edit, "leName").Text = name;
					// planned a year ahead, so that the service tests do not run it
					Find<DateTimePicker>(edit, "dtpBaseTime").Value = DateTime.Now.AddYears(1);
					parameters(edit);
					Find<Button>(form, "btnOK").PerformClick();
					Application.DoEvents();
				}
				finally
				{
					// a form left open by a failed save closes without its question on the unsaved changes
					form.ForceClose();
					form.Dispose();
				}
			}
			BusinessCore core = ShopDatabase.NewCore();
			core.Login("admin", "demo");
			return new ScheduledTaskCollection(core, "ScheduledTasks").Cast<ScheduledTask>().SingleOrDefault(t => t.Name == name);
		}

		/// <summary>
		/// A Money S5 export task with orders ticked: customers are ticked with them and saved too, as the form shows a
		/// saved task exporting orders.
		/// </summary>
		[Fact]
		public void AnExportTaskWithOrdersTickedIsSavedWithItsCustomers()
		{
			ScheduledTask saved = AddTask("MoneyS5Exchange", "Export objednávek do Money S5", edit =>
			{
				Find<RadioButton>(edit, "rbExport").Checked = true;
				Find<CheckBox>(edit, "checkExportOrders").Checked = true;
				Assert.True(Find<CheckBox>(edit, "checkExportCustomers").Checked);
			});

			Assert.NotNull(saved);
			Assert.Equal(new[] { "Customers", "Orders" }, saved.TaskBase.Str2.Split(';').OrderBy(a => a).ToArray());
		}

		/// <summary>The shop's services stand-in has no scheduletasks_enabled module: the agenda stays locked.</summary>
		[Fact]
		public void TheTaskListIsDisabledWhileTheShopRefusesTheSchedulerModule()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.Open(designer.SchedulerItem());
				MSServiceStatusPanel status = Find<Panel>(module, "pModuleHeader").Controls.OfType<MSServiceStatusPanel>().Single();
				Pump(() => status.State == MSServiceStatusPanel.ServiceState.DISABLED);

				Assert.Equal(MSServiceStatusPanel.ServiceState.DISABLED, status.State);
				Assert.False(Find<Panel>(module, "pModuleContent").Enabled);
			}
		}
	}
}
