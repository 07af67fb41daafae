/*
 * Registers the mailing agenda in the designer tree and hosts its single ModuleControl in the
 * client area. InitInfrastructure stores the infrastructure and invoker in the static
 * InstanceInfo, which CreateTreeItems needs for its texts. CreatingInstance builds the control
 * once, Show docks it, and DisposingInstance disposes and clears it without saving anything first.
 * Calls from other modules are passed on to a MethodInvoker.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
	/// <summary>
	/// Modul rozesilani e-mailu (novinky odberatelum): polozka ve strome agend (100001),
	/// klientska cast ModuleControl.
	/// </summary>
	public class Mailing : IDesignerModule
	{
		/// <summary>
		/// Tree item identifier, passed to TreeItemInfo together with the module GUID.
		/// </summary>
		public const int TREEITEM_MAILING = 21180;

		public Guid ModuleUniqueID
		{
			get { return new Guid("{B3E58D27-6C41-4A9F-9D02-7F1E4C8A5B63}"); }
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
			// The item has no keywords (null). Its caption uses a numeric text key, while the
			// tooltip uses a string key.
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_MAILING, 100001, 78,
				InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.TabMailing),
				InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModule.AgendTreeItem1.ToolTip"),
				null, Properties.Resources.email_edit));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		public bool CreatingInstance()
		{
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
				InstanceInfo.Instance = null;
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// A fresh MethodInvoker handles each call; this class does no dispatching of its own.
			return new MethodInvoker().InvokeMethod(methodName, parameters);
		}
	}
}
