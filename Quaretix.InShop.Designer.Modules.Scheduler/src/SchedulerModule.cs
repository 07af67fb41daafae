/*
 * Plugs the scheduled-task module into the designer: it keeps the infrastructure, invoker and
 * module instance in the static InstanceInfo, adds one tree item, and creates, docks and disposes
 * a single ModuleControl held in InstanceInfo.Instance. CreateTreeItems reads the language manager
 * from InstanceInfo.Infrastructure, so InitInfrastructure must have run first. ClientInstance and
 * Show use the control that CreatingInstance creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	/// <summary>
	/// Modul planovanych uloh: jedna polozka ve strome agend, klientska cast ModuleControl
	/// (ciselnik naplanovanych uloh s detailem a stavem sluzby planovace).
	/// </summary>
	public class SchedulerModule : IDesignerModule
	{
		public const int TREEITEM_SCHEDULER = 21140;

		public Guid ModuleUniqueID
		{
			// Built from a constant string, so every call returns the same ID.
			get { return new Guid("{8E3B5D21-6C4A-4F17-B9D2-3A7E0C5F1B64}"); }
		}

		public string ModuleName
		{
			get { return GetType().Name; }
		}

		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.SingleMode; }
		}

		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.ClientArea; }
		}

		public UserControl ClientInstance
		{
			get { return InstanceInfo.Instance; }
		}

		public bool CanDispose
		{
			get { return true; }
		}

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		public void CreateMenuItems(MenuItems menuItems)
		{
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
			// pod "Nastaveni aplikace" (100001)
			string name = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "MainCodeBook.MainCaption");
			// The item is TREEITEM_SCHEDULER under parent 100001; caption and subtitle come from
			// the ScheduledTasks texts, and the icon is an empty 16 × 16 bitmap.
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_SCHEDULER, 100001, 80, name,
				InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "ScheduledTaskCodeBook.HeaderSubtitle"), new Bitmap(16, 16)));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		public bool CreatingInstance()
		{
			// Created only once; repeated calls keep the existing control.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.Dispose();
				// Cleared after disposal so the next CreatingInstance builds a new control.
				InstanceInfo.Instance = null;
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// Calls from other modules are passed on by name together with their parameters.
			MethodInvoker invoker = new MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}
	}
}
