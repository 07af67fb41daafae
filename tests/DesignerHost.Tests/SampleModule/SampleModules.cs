/*
 * Plug-in assembly that the host tests load as a module: three concrete modules over an abstract
 * base, one each for the client area, a left dock panel and a separate window. Each module appends
 * every creation, disposal and received call to the static CallLog, which the three share, so the
 * tests read or clear it through any one of them. InvokeMethod builds a new Invoker named after
 * the module, and the ModuleMethodInvoker base turns method names such as "Echo" or "Refresh" into
 * calls on Invoker's public methods. Echo returns "<module>:<text>", which shows the tests which
 * module a routed call reached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace InShop.Tests.DesignerHost.SampleModule
{
	/// <summary>Calls the modules received, read by the tests through the "GetCalls" method.</summary>
	public static class CallLog
	{
		/// <summary>
		/// Static, so it outlives instance disposal and collects entries such as
		/// "SamplePanel.OnDockPanelShow" from all modules in one list.
		/// </summary>
		public static readonly List<string> Calls = new List<string>();
	}

	/// <summary>Common part of the two sample modules; abstract, so the loader must skip it.</summary>
	public abstract class SampleModuleBase : IDesignerModule
	{
		/// <summary>
		/// Set in InitInfrastructure; Show and the modules' own calls rely on them being set first.
		/// </summary>
		protected DesignerInfrastructure Infrastructure;
		protected InterModuleMethodInvoker Invoker;
		/// <summary>
		/// Null until CreatingInstance and again after DisposingInstance, which is what
		/// ClientInstance reports to the manager.
		/// </summary>
		protected UserControl Instance;

		public abstract Guid ModuleUniqueID { get; }
		public abstract string ModuleName { get; }
		public abstract DesignerModuleInstanceType InstanceType { get; }
		public abstract DesignerModuleLayoutType LayoutType { get; }
		public UserControl ClientInstance { get { return Instance; } }
		public bool CanDispose { get { return true; } }

		/// <summary>
		/// The moduleInstance argument is not kept; only the infrastructure and the invoker are
		/// stored.
		/// </summary>
		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			Infrastructure = infrastructure;
			Invoker = invoker;
		}

		public virtual void CreateMenuItems(MenuItems menuItems) { }
		public virtual void CreateTreeItems(TreeItems treeItems) { }
		public virtual void CreateToolBars(ToolBars toolBars) { }

		public bool CreatingInstance()
		{
			// The entry is logged before the control exists, so it appears even if creation goes
			// no further.
			CallLog.Calls.Add(ModuleName + ".CreatingInstance");
			Instance = new UserControl();
			// The tests find the control by this name, for example "SamplePanel" inside the dock
			// panel.
			Instance.Name = ModuleName;
			return true;
		}

		public abstract bool Show(ScrollableControl clientArea);

		public bool DisposingInstance()
		{
			CallLog.Calls.Add(ModuleName + ".DisposingInstance");
			Instance.Dispose();
			// Clearing the field makes ClientInstance null again, so the manager sees that no
			// instance is running.
			Instance = null;
			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// Invoker holds only the module name, so this works whether or not an instance exists.
			// The tests rely on that to read the log through modules that were never created.
			return new Invoker(ModuleName).InvokeMethod(methodName, parameters);
		}
	}

	public class Invoker : ModuleMethodInvoker
	{
		private readonly string module;
		public Invoker(string module) { this.module = module; }

		/// <summary>
		/// Each entry is prefixed with the module name, for example "SampleClient.Refresh".
		/// </summary>
		private void log(string text) { CallLog.Calls.Add(module + "." + text); }

		public string Echo(string text) { return module + ":" + text; }
		/// <summary>
		/// Entries are joined with '|', the separator the tests split on.
		/// </summary>
		public string GetCalls() { return string.Join("|", CallLog.Calls.ToArray()); }
		public void ClearCalls() { CallLog.Calls.Clear(); }
		public void Refresh() { log("Refresh"); }
		public void OnMenuItemClick(MenuItemInfo menuItemInfo) { log("OnMenuItemClick:" + menuItemInfo.MenuItemID); }
		public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo) { log("ContentTreeNodeSelected:" + treeItemInfo.ItemID); }
		public void OnDockPanelShow(DockPanelInfo dpi) { log("OnDockPanelShow"); }
		public void OnDockPanelHide(DockPanelInfo dpi) { log("OnDockPanelHide"); }
		public void OnDockPanelClosed(DockPanelInfo dpi) { log("OnDockPanelClosed"); }
		public void OnDockPanelReopened(DockPanelInfo dpi) { log("OnDockPanelReopened"); }
		public void OnDockPanelPinnedUp(DockPanelInfo dpi) { log("OnDockPanelPinnedUp"); }
	}

	/// <summary>A module shown in the client area, with its own menu and a tree item.</summary>
	public class SampleClient : SampleModuleBase
	{
		public static readonly Guid ID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B01}");

		public override Guid ModuleUniqueID { get { return ID; } }
		public override string ModuleName { get { return "SampleClient"; } }
		public override DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.SingleMode; } }
		public override DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.ClientArea; } }

		public override void CreateMenuItems(MenuItems menuItems)
		{
			// Top-level item 50000 at order 2000 with child 50001. Without a visibility argument
			// these items appear only while the module is shown.
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, 50000, -1, 2000, new ToolStripMenuItem("Sample")));
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, 50001, 50000, 1, new ToolStripMenuItem("Sample action")));
		}

		public override void CreateToolBars(ToolBars toolBars)
		{
			// Toolbar 900 is shown only while SampleClient is visible; its single button has item
			// ID 2101.
			ToolBarInfo toolBar = new ToolBarInfo(900, "Sample tools", "Tools of the sample", ModuleUniqueID, null, ToolBarVisibility.OnlyIfModuleIsVisible);
			toolBar.ToolBarItems.Items.Add(new ToolBarItemInfo(2101, new ToolStripButton("Add")));
			toolBars.Items.Add(toolBar);
		}

		public override void CreateTreeItems(TreeItems treeItems)
		{
			// Tree item 7 at top level (parent -1); selecting it reaches ContentTreeNodeSelected
			// with that ID.
			treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, 7, -1, 1, "Sample", "Sample agenda", null));
		}

		public override bool Show(ScrollableControl clientArea)
		{
			// Only docking is set here; the manager places the control in the area
			// OnClientAreaNeeded gave it.
			Instance.Dock = DockStyle.Fill;
			return true;
		}
	}

	/// <summary>A permanent module that shows itself as a dock panel through the core, like ContentPanel.</summary>
	public class SamplePanel : SampleModuleBase, IDesignerModuleEx
	{
		public static readonly Guid ID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B02}");

		public override Guid ModuleUniqueID { get { return ID; } }
		public override string ModuleName { get { return "SamplePanel"; } }
		/// <summary>
		/// Permanent and auto-loaded, so CreatePermanentModules creates and shows it at Start.
		/// </summary>
		public override DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.PermanentModeAutoLoad; } }
		public override DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.DockPanelLeft; } }

		public override void CreateMenuItems(MenuItems menuItems)
		{
			// These three items are permanent, so View is available before any module is shown.
			// The manager fills the Panels and Toolbars submenus with one entry per dock panel and
			// per toolbar.
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, 10000, -1, 1000, new ToolStripMenuItem("View"), MenuItemVisibility.Permanent));
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, int.MaxValue - 1, 10000, 10000, new ToolStripMenuItem("Panels"), MenuItemVisibility.Permanent));
			menuItems.Items.Add(new MenuItemInfo(ModuleUniqueID, int.MaxValue, 10000, 10010, new ToolStripMenuItem("Toolbars"), MenuItemVisibility.Permanent));
		}

		public override bool Show(ScrollableControl clientArea)
		{
			// The arguments follow CoreInvoker.AddDockPanel. "Panel" becomes the entry under
			// View/Panels, and ModuleName serves as the panel ID that HideDockPanel and
			// ShowDockPanel look up.
			Invoker.InvokeModuleMethod("core", "AddDockPanel", "Panel", "Sample panel", null, ModuleName, ModuleUniqueID,
				DesignerModuleLayoutType.DockPanelLeft, Instance);
			return true;
		}

		public List<ToolStripButton> CreateUnDockedButtons()
		{
			ToolStripButton favourite = new ToolStripButton("Favourite");
			// The tag lets the tests identify the button after the manager has placed it on the
			// left strip.
			favourite.Tag = 7;
			return new List<ToolStripButton> { favourite };
		}

		public string[] GetKeywords() { return new string[] { "panel" }; }

		public event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;
	}

	/// <summary>A module that is shown in its own window.</summary>
	public class SampleWindow : SampleModuleBase
	{
		public static readonly Guid ID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B03}");

		public override Guid ModuleUniqueID { get { return ID; } }
		public override string ModuleName { get { return "SampleWindow"; } }
		/// <summary>
		/// StandardMode keeps it out of CreatePermanentModules; its instance appears only when
		/// ShowModule is called.
		/// </summary>
		public override DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.StandardMode; } }
		/// <summary>
		/// With this layout the host's OnClientAreaNeeded hands out the main form, and the module
		/// ends up in a window of its own.
		/// </summary>
		public override DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.WindowsForm; } }

		public override bool Show(ScrollableControl clientArea)
		{
			Instance.Dock = DockStyle.Fill;
			return true;
		}
	}
}
