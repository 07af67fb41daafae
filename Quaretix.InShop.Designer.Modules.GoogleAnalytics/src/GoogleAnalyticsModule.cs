/*
 * Plugs the Google Analytics settings into the designer. The host calls InitInfrastructure, which
 * stores the infrastructure, invoker and module instance in the static InstanceInfo.
 * CreateTreeItems then adds one localized tree node. CreatingInstance creates the shared
 * ModuleControl lazily, Show docks it, and DisposingInstance disposes it and clears the reference.
 * Calls made by name are passed through InvokeMethod to MethodInvoker.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.GoogleAnalytics
{
	/// <summary>
	/// Statický stav sdílený modulem a jeho ovládacím prvkem; InitInfrastructure musí proběhnout před vytvořením ModuleControl.
	/// </summary>
	internal class InstanceInfo
	{
		/// <summary>
		/// Null until CreatingInstance runs and again after DisposingInstance, so ClientInstance
		/// and Show depend on that order.
		/// </summary>
		public static ModuleControl Instance = null;
		public static InterModuleMethodInvoker Invoker = null;
		public static DesignerInfrastructure Infrastructure = null;
		public static IDesignerModule ModuleInstance = null;
	}

	/// <summary>
	/// Modul nastavení Google Analytics: jedna položka ve stromu pod nastavením aplikace, ovládací prvek v klientské ploše.
	/// </summary>
	public class GoogleAnalyticsModule : IDesignerModule
	{
		public const int TREEITEM_GOOGLEANALYTICS = 21150;

		public Guid ModuleUniqueID
		{
			// A fixed GUID, parsed on each read; the tree item is tagged with it.
			get { return new Guid("{4DBC5695-874A-48D4-8299-655512FD827B}"); }
		}

		public string ModuleName
		{
			// Uses the runtime type name, so a subclass would report its own name.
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
			string[] keywords = null;
			// Keywords may be separated by commas, with or without a space, or by semicolons; for
			// example, "a, b,c" becomes "a;b;c" and then ["a","b","c"]. An empty string leaves
			// keywords null.
			string kwp = InstanceInfo.Infrastructure.LanguageManager.GetString("GoogleAnalyticsModule.Keywords");
			if (!String.IsNullOrEmpty(kwp))
				keywords = kwp.Replace(", ", ";").Replace(",", ";").Split(';');

			// pod "Nastavení aplikace" (100001)
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, TREEITEM_GOOGLEANALYTICS, 100001, 77,
				InstanceInfo.Infrastructure.LanguageManager.GetString(3120),
				InstanceInfo.Infrastructure.LanguageManager.GetString("GoogleAnalyticsModule.AgendTreeItem1.ToolTip"),
				keywords, Properties.Resources.google_strom));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		public bool CreatingInstance()
		{
			// A second call reuses the existing control rather than creating another one.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();
			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			// Assumes CreatingInstance has already run, since Instance is dereferenced without a
			// check.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				// The control is disposed and then its reference is cleared, so the next
				// CreatingInstance builds a fresh one.
				InstanceInfo.Instance.Dispose();
				InstanceInfo.Instance = null;
			}
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// A new MethodInvoker is made for each call, so nothing is kept between invocations.
			return new MethodInvoker().InvokeMethod(methodName, parameters);
		}
	}

	/// <summary>
	/// Created per call by GoogleAnalyticsModule.InvokeMethod.
	/// </summary>
	public class MethodInvoker : Actions.ModuleMethodInvoker
	{
		/// <summary>
		/// Modul má jedinou položku stromu, její výběr jen zobrazí ovládací prvek.
		/// </summary>
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
		{
		}
	}
}
