/*
 * Registers the XML feed settings as a Designer module whose client area is a single ModuleControl
 * kept in the static InstanceInfo. InitInfrastructure must run first, since CreateTreeItems reads
 * the language manager from InstanceInfo. The host has to call CreatingInstance before Show,
 * because Show and ClientInstance use the instance it creates. DisposingInstance lets the control
 * save, disposes it and clears it, so the next CreatingInstance builds a fresh one.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
	/// <summary>
	/// Modul nastaveni XML feedu (seznamy zbozi pro vyhledavace zbozi): jedna polozka ve strome agend,
	/// klientska cast ModuleControl.
	/// </summary>
	public class XMLFeeds : IDesignerModule
	{
		/// <summary>
		/// Tree item number given to TreeItemInfo; being public, it lets other code refer to the
		/// same item.
		/// </summary>
		public const int TREEITEM_XMLFEEDS = 21108;

		public Guid ModuleUniqueID
		{
			get { return new Guid("{5B0E7C52-3D1A-4F9B-8E26-7A4C1D9F0E35}"); }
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
			// pod "Nastaveni aplikace" (100001) vedle SEO, OpenSearch a RSS
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_XMLFEEDS, 100001, 70,
				InstanceInfo.Infrastructure.LanguageManager.GetString("XMLFeeds", "XMLFeedsModule.TreeMenuName"),
				InstanceInfo.Infrastructure.LanguageManager.GetString("XMLFeeds", "XMLFeedsModule.TreeMenuItem.ToolTip"),
				Properties.Resources.xmlfeeds_strom));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		public bool CreatingInstance()
		{
			// Creates the control only once; later calls reuse the existing instance.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			// Only docks the control; clientArea itself isn't touched here.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				// Locking the instance keeps any other code that locks the same object from
				// running while the control is saved and disposed.
				lock (InstanceInfo.Instance)
				{
					// neulozene zmeny: dotaz na ulozeni
					InstanceInfo.Instance.SaveSettings(false);
					// Saving comes first, because after Dispose the control can no longer be used.
					InstanceInfo.Instance.Dispose();
					InstanceInfo.Instance = null;
				}
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			MethodInvoker invoker = new MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}
	}
}
