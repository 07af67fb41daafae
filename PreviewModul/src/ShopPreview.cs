/*
 * Registers a designer module that puts one item in the agenda tree and shows a single
 * ModuleControl in the client area. State is shared through InstanceInfo. InitInfrastructure must
 * fill it before CreateTreeItems reads the language manager, CreatingInstance creates the control
 * once, and DisposingInstance saves, disposes and clears it. Calls from other modules are
 * forwarded to a new MethodInvoker each time.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;

namespace PreviewModule
{
	/// <summary>
	/// Modul nahledu obchodu na tomto pocitaci: jedna polozka ve strome agend, klientska cast ModuleControl
	/// (pri vytvoreni nainstaluje a spusti lokalni webovy server a zobrazi v nem obchod).
	/// </summary>
	public class ShopPreview : IDesignerModule
	{
		/// <summary>
		/// The item's own number, passed to TreeItemInfo in CreateTreeItems.
		/// </summary>
		public const int TREEITEM_PREVIEW = 38000;

		public Guid ModuleUniqueID
		{
			get { return new Guid("{7C3E9A14-5B2D-4F61-8E07-3A9D4C6B1F28}"); }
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
			// Uses the TreeItemInfo constructor without a keyword list, and the tooltip is empty.
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_PREVIEW, -1, 9000,
				InstanceInfo.Infrastructure.LanguageManager.GetString(3571), string.Empty,
				PreviewModul.Properties.Resources.nahled_obchodu_nadpis));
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
			// Unlike the texts module, Show loads no settings; only DisposingInstance touches
			// them, by saving.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
				InstanceInfo.Instance.Dispose();
				InstanceInfo.Instance = null;
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// No invoker is kept between calls in this class.
			MethodInvoker invoker = new MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}
	}
}
