/*
 * Acts as a test module that the ModuleManager loads from the test Modules folder. It adds tree
 * items, builds a plain UserControl as its client instance when asked, and logs each
 * ContentTreeNodeSelected call it is sent into a static list. The list is static so that every
 * Invoker reads and clears the same record, even one made afresh for each InvokeMethod call. Tests
 * read the record through GetCalls and reset it with ClearCalls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace InShop.Tests.CoreModules.AgendaModule
{
	/// <summary>
	/// An agenda module shown in the client area, as the catalogue or order modules are: it gives the
	/// ContentPanel's tree a branch with two agendas and a second top-level agenda, and search keywords
	/// for the module and for one item. Calls it receives are read through "GetCalls".
	/// </summary>
	public class Agendas : IDesignerModuleEx
	{
		public static readonly Guid ID = new Guid("{8C2E5A10-4F3B-4D6E-9A71-0B5C3D2E1F40}");
		/// <summary>
		/// Shared by all instances and invokers and never cleared by itself, so a test must call
		/// ClearCalls before the calls it means to check.
		/// </summary>
		static readonly List<string> calls = new List<string>();
		UserControl instance;

		public Guid ModuleUniqueID { get { return ID; } }
		public string ModuleName { get { return "Agendas"; } }
		public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.SingleMode; } }
		public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.ClientArea; } }
		public UserControl ClientInstance { get { return instance; } }
		public bool CanDispose { get { return true; } }

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker) { }
		public void CreateMenuItems(MenuItems menuItems) { }
		public void CreateToolBars(ToolBars toolBars) { }

		public void CreateTreeItems(TreeItems treeItems)
		{
			// Items 101 and 102 give 100 as their parent, while 100 and 200 give -1 and stand at
			// top level: one branch holding two agendas, and a second top-level agenda.
			treeItems.Items.Add(new TreeItemInfo(ID, 100, -1, 1, "Katalog", "Katalog zboží", null));
			treeItems.Items.Add(new TreeItemInfo(ID, 101, 100, 3, "Ceník", "Ceny zboží", null));
			treeItems.Items.Add(new TreeItemInfo(ID, 102, 100, 2, "Zboží", "Položky katalogu", null));
			// Only this item uses the overload with an extra string array, which holds one search
			// keyword for the item.
			treeItems.Items.Add(new TreeItemInfo(ID, 200, -1, 4, "Objednávky", "Přijaté objednávky", new string[] { "faktury" }, null));
		}

		public bool CreatingInstance()
		{
			// The control is made only here, so ClientInstance is null until the manager calls
			// CreatingInstance and is null again after DisposingInstance.
			instance = new UserControl();
			instance.Name = ModuleName;
			return true;
		}

		public bool Show(ScrollableControl clientArea)
		{
			// Show only sets the docking and returns true; it does not add the control to
			// clientArea itself.
			instance.Dock = DockStyle.Fill;
			return true;
		}

		public bool DisposingInstance()
		{
			instance.Dispose();
			instance = null;
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// A new Invoker per call is enough, because the call record lives in the static list.
			return new Invoker().InvokeMethod(methodName, parameters);
		}

		public List<ToolStripButton> CreateUnDockedButtons() { return null; }
		public string[] GetKeywords() { return new string[] { "sklad" }; }
		public event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;

		public class Invoker : ModuleMethodInvoker
		{
			public string GetCalls() { return string.Join("|", calls.ToArray()); }
			public void ClearCalls() { calls.Clear(); }
			/// <summary>
			/// Records the item's ID, for example "ContentTreeNodeSelected:101", which GetCalls
			/// joins to the others with "|".
			/// </summary>
			public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo) { calls.Add("ContentTreeNodeSelected:" + treeItemInfo.ItemID); }
		}
	}
}
