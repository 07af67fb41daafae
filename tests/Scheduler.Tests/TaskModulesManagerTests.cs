using System;
using System.IO;
using System.Linq;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// TaskModulesManager loads ..\Modules\ExchangeTasks.dll from the current folder, as the service has it (its
	/// program folder): here the sample plug-in of this test's Modules folder, from a bin folder beside it.
	/// </summary>
	public class TaskModulesManagerTests
	{
		[Fact]
		public void TaskIsFoundInThePluginByItsNameAndItsExecutorByTheClassNamedAfterIt()
		{
			string current = Environment.CurrentDirectory;
			Directory.CreateDirectory(Path.Combine(SchedulerDatabase.TestDir, "bin"));
			Environment.CurrentDirectory = Path.Combine(SchedulerDatabase.TestDir, "bin");
			try
			{
				TaskModule module = TaskModulesManager.Instance.findModuleForTask("refreshorders");

				Assert.Equal("ExchangeTasks", module.ModuleName);
				Assert.Equal("RefreshOrdersTask", module.getTaskExecutor("RefreshOrders").GetType().Name);
				Assert.Equal("Sample refresh", TaskModulesManager.Instance.getTaskInfos("cs-CZ").Single(t => t.TaskIdent == "RefreshOrders").Label);
				// A task the module names but the plug-in has no executor for, and a name no module has.
				Assert.Null(TaskModulesManager.Instance.findModuleForTask("ESExchange").getTaskExecutor("ESExchange"));
				Assert.Null(TaskModulesManager.Instance.findModuleForTask("Unknown"));
			}
			finally
			{
				TaskModulesManager.Dispose();
				Environment.CurrentDirectory = current;
			}
		}
	}
}
