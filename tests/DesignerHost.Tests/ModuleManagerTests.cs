/*
 * Runs the Designer's module manager end to end against the sample plug-in assembly found in the
 * Modules folder beside the test output. Each test builds a Host, which wires a form, a tool strip
 * container, a menu, side strips and the manager, and then calls Start to load modules, create the
 * permanent ones, and build menus, toolbars and toolbar settings before it shows the form. The
 * tests watch two logs. CoreCalls is filled when menus or modules reach the core through
 * CoreInvoker. The sample modules' shared call log is read and cleared through the panel module.
 * Start clears that log last, so each test sees only the calls it caused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.DesignerHost
{
	/// <summary>
	/// The Designer's module host as frmMain sets it up (CreateInfrastructure, CreateUI, DisposeAllModules),
	/// with the sample plug-in (SampleModule/) loaded from this test's Modules folder.
	/// </summary>
	public class ModuleManagerTests
	{
		/// <summary>
		/// CodeBase is the file URI the assembly was loaded from, and unlike Location it does not
		/// point into a shadow copy. Converting it through Uri.LocalPath therefore finds the build
		/// output, where the Modules folder and the copied DLLs really are.
		/// </summary>
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ModuleManagerTests).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// The manager scans this folder; the first test also copies SampleModule.dll out of it
		/// into an empty temporary folder.
		/// </summary>
		static readonly string ModulesDir = Path.Combine(TestDir, "Modules");
		// The build's layout: out/tests/DesignerHost.Tests/ next to out/Languages/.
		static readonly string LanguagesDir = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));

		/// <summary>
		/// Menu items owned by this ID, and calls made to this ID, are handed to
		/// OnCoreActionArrived rather than to a loaded module.
		/// </summary>
		static readonly Guid CoreID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");
		/// <summary>
		/// These three must equal the ID properties of SampleClient, SamplePanel and SampleWindow
		/// in the plug-in, because the tests reach those modules only through these values.
		/// </summary>
		static readonly Guid ClientID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B01}");
		static readonly Guid PanelID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B02}");
		static readonly Guid WindowID = new Guid("{5A3F1C2E-0B7D-4E8A-9C61-2D4F8E9A1B03}");

		/// <summary>The main window's parts and the module manager wired the way frmMain does it.</summary>
		public class Host : IDisposable
		{
			public readonly Form Form = new Form();
			public readonly ToolStripContainer Container = new ToolStripContainer();
			public readonly MenuStrip Menu = new MenuStrip();
			public readonly ToolStrip Left = new ToolStrip(), Right = new ToolStrip(), Bottom = new ToolStrip();
			public readonly Panel ClientPanel = new Panel();
			/// <summary>
			/// A single manager per Host; Start can run on it again after the Remove and Dispose
			/// calls, as the last test does.
			/// </summary>
			public readonly ModuleManager Manager = new ModuleManager();
			/// <summary>
			/// Assigned once in the constructor, after the manager exists, because the
			/// infrastructure and the manager refer to each other.
			/// </summary>
			public readonly DesignerInfrastructure Infrastructure;
			/// <summary>
			/// Method calls that reached CoreInvoker, in arrival order, as
			/// "OnMenuItemClick:&lt;id&gt;" with ":panel" added for dock panel items.
			/// </summary>
			public readonly List<string> CoreCalls = new List<string>();

			public Host()
			{
				Container.Dock = DockStyle.Fill;
				// Toolbars built later land in the same top panel, which is where the tests look
				// up the "Sample tools" strip.
				Container.TopToolStripPanel.Controls.Add(Menu);
				// frmMain keeps the side strips in the container's side panels; Mono crashes showing a vertical
				// ToolStripPanel whose strip has no shown item, so here they stay outside the window.
				ClientPanel.Dock = DockStyle.Fill;
				// Client-area modules are placed in ClientPanel, and dock panels are added as
				// siblings in ContentPanel, where the tests find the AVDockPanel.
				Container.ContentPanel.Controls.Add(ClientPanel);
				Form.Controls.Add(Container);
				// The strips start hidden; the dock panel test expects Left to become visible once
				// an unpinned panel leaves its buttons there.
				Left.Visible = Right.Visible = Bottom.Visible = false;

				LanguageManager languages = new LanguageManager();
				languages.LanguageDirectory = LanguagesDir;
				languages.LoadLanguages();
				languages.SelectLanguage("cs-CZ");
				DesignerPaths paths = new DesignerPaths();
				paths.Modules = ModulesDir;
				paths.Languages = LanguagesDir;
				// This is the settings store that LoadToolBarSettings reads through the
				// infrastructure; the toolbar test writes into it before Start.
				SQLConfig sqlConfig = new SQLConfig(new DBEngine(string.Empty, null, null));

				Manager.ModulesDirectory = paths.Modules;
				// A new CoreInvoker per call turns the method name and arguments into a call on
				// one of its public methods, and its return value becomes the result. For example,
				// "GetMainForm" yields Form.
				Manager.OnCoreActionArrived += delegate(object sender, string methodName, ref object result, object[] parameters)
				{
					result = new CoreInvoker(this).InvokeMethod(methodName, parameters);
				};
				// Calls addressed by this name ("core", as SamplePanel uses) go to the core just
				// as calls addressed by CoreID do.
				Manager.CoreModuleName = "core";
				Manager.CoreModuleUniqueID = CoreID;
				// Window and modal layouts get the main form as their area, so the window test
				// finds the module's window among Form.OwnedForms; every other layout gets
				// ClientPanel.
				Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
				{
					if (layoutType == DesignerModuleLayoutType.WindowsForm || layoutType == DesignerModuleLayoutType.ModalForm)
						clientArea = Form;
					else
						clientArea = ClientPanel;
				};
				// The left strip receives the undocked buttons of the left dock panel, such as
				// SamplePanel's "Favourite".
				Manager.LeftToolStrip = Left;
				Manager.BottomToolStrip = Bottom;
				Manager.RightToolStrip = Right;
				Manager.MenuStrip = Menu;
				Manager.ToolStripContainer = Container;

				// Services these tests never touch stay null; languages, paths, settings and the
				// manager are the ones the module code reaches.
				Infrastructure = new DesignerInfrastructure(null, null, null, null, null, languages, paths, null, null,
					sqlConfig, new GlobalUtils(), Manager);
				// Both links are needed: the manager hands the infrastructure to modules in
				// InitInfrastructure, and calls made through
				// Infrastructure.InterModuleMethodInvoker must take the same routes as calls made
				// through Manager.
				Manager.DesignerInfrastructure = Infrastructure;
				Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			}

			/// <summary>frmMain: LoadModules, then CreateUI (permanent modules, core menu, menus, toolbars), then the window.</summary>
			public Host Start()
			{
				// This reads every assembly in ModulesDirectory and creates the module objects,
				// but not their instances.
				Manager.LoadModules();
				// SamplePanel is PermanentModeAutoLoad, so its instance is created and shown here,
				// and through the core it adds its dock panel.
				Manager.CreatePermanentModules();
				// The core's own top item has ID 100, parent -1 for top level, and order 1. With
				// View at 1000 and Sample at 2000, the menu bar reads File, View, Sample.
				Manager.AddMenuItem(new MenuItemInfo(CoreID, 100, -1, 1, new ToolStripMenuItem("File"), MenuItemVisibility.Permanent));
				Manager.CreateMenuItems();
				Manager.CreateToolBars();
				// This reads stored toolbar visibility from SQLConfig and must come after
				// CreateToolBars, because it applies to toolbars that already exist.
				Manager.LoadToolBarSettings();
				Form.Show();
				// This drops SamplePanel.CreatingInstance and the other start-up calls from the
				// shared log.
				ClearCalls();
				// Returning this lets a test write new Host().Start() inside a using.
				return this;
			}

			/// <summary>
			/// Any loaded module would serve, because the log is static in the plug-in. The panel's
			/// module object always exists after LoadModules, even once instances are disposed.
			/// </summary>
			object sample(string methodName) { return Manager.GetModuleInfo(PanelID).ModuleInstance.InvokeMethod(methodName); }
			public string Calls() { return (string)sample("GetCalls"); }
			public void ClearCalls() { sample("ClearCalls"); }

			/// <summary>
			/// This walks the menu by item texts, one level per string. Single throws when a level
			/// has no match or more than one, and an empty path returns null.
			/// </summary>
			public ToolStripMenuItem MenuItem(params string[] path)
			{
				ToolStripItemCollection items = Menu.Items;
				ToolStripMenuItem item = null;
				foreach (string text in path)
				{
					item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
					items = item.DropDownItems;
				}
				return item;
			}

			public void Dispose()
			{
				// Disposing the form disposes the controls placed on it, including any dock panel
				// or client control the manager added.
				Form.Dispose();
			}
		}

		/// <summary>frmMain.CoreMethodInvoker: what the modules ask of the core.</summary>
		public class CoreInvoker : ModuleMethodInvoker
		{
			readonly Host host;
			public CoreInvoker(Host host) { this.host = host; }

			/// <summary>
			/// SamplePanel.Show invokes "core" with its arguments in exactly this order.
			/// </summary>
			public void AddDockPanel(string panelCaption, string description, Image panelImage, string panelID,
				Guid ownerModuleID, DesignerModuleLayoutType layoutType, UserControl userControl)
			{
				host.Manager.AddDockPanel(panelCaption, description, panelImage, panelID, ownerModuleID, layoutType, userControl);
			}

			public Form GetMainForm() { return host.Form; }

			public void OnMenuItemClick(MenuItemInfo menuItemInfo)
			{
				// Dock panel items carry a DockPanelInfo tag, which tells the View/Panels entries
				// apart from the core's own items, such as File/Exit.
				host.CoreCalls.Add("OnMenuItemClick:" + menuItemInfo.MenuItemID + (menuItemInfo.Tag is DockPanelInfo ? ":panel" : ""));
			}
		}

		[Fact]
		public void LoadsTheModuleClassesOfEveryAssemblyInTheModulesFolder()
		{
			// A fresh GUID-named folder keeps runs from sharing files and lets the first step see
			// a truly empty folder.
			string dir = Path.Combine(Path.GetTempPath(), "DesignerHostTests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				// An empty modules folder makes LoadModules throw instead of returning with
				// nothing loaded.
				Assert.Throws<ENoModulesFound>(() => new ModuleManager { ModulesDirectory = dir }.LoadModules());

				File.Copy(Path.Combine(ModulesDir, "SampleModule.dll"), Path.Combine(dir, "SampleModule.dll"));
				// The second DLL shows that every assembly is counted: ModuleNo is 1-based and
				// TotalCount is 2.
				File.Copy(Path.Combine(TestDir, "Quaretix.InShop.Misc.dll"), Path.Combine(dir, "Quaretix.InShop.Misc.dll"));
				ModuleManager manager = new ModuleManager { ModulesDirectory = dir };
				List<string> progress = new List<string>();
				manager.OnModuleLoading += (sender, e) => progress.Add(e.ModuleNo + "/" + e.TotalCount + " " + Path.GetFileName(e.ModuleFileName));

				manager.LoadModules();

				Assert.Equal(new[] { "1/2 Quaretix.InShop.Misc.dll", "2/2 SampleModule.dll" }, progress);
				ModuleInfo client = manager.GetModuleInfo(ClientID);
				Assert.Equal("SampleClient", client.ModuleName);
				Assert.Equal(DesignerModuleInstanceType.SingleMode, client.InstanceType);
				Assert.Equal(DesignerModuleLayoutType.ClientArea, client.LayoutType);
				Assert.Equal("SampleModule.dll", Path.GetFileName(client.ModuleFileName));
				Assert.Equal("SampleModule", client.AssemblyInstance.GetName().Name);
				// SampleClient does not implement IDesignerModuleEx, so it has no keywords, while
				// SamplePanel's GetKeywords result is kept.
				Assert.Null(client.Keywords);
				Assert.Equal(new[] { "panel" }, manager.GetModuleInfo(PanelID).Keywords);
				Assert.NotNull(manager.GetModuleInfo(WindowID));
				// loading creates the module objects, not their instances
				Assert.DoesNotContain("CreatingInstance", (string)client.ModuleInstance.InvokeMethod("GetCalls"));
			}
			finally
			{
				// A DLL that has been loaded may still be held open, so deletion can fail. The
				// folder is then left behind rather than failing the test.
				try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
		}

		[Fact]
		public void StartShowsPermanentModulesAndBuildsMenusTreeAndToolbars()
		{
			// No module is shown here, so the test checks only what Start builds.
			using (Host host = new Host().Start())
			{
				// the permanent module added its dock panel through the core
				AVDockPanel panel = host.Container.ContentPanel.Controls.OfType<AVDockPanel>().Single();
				Assert.True(panel.Visible);
				Assert.Contains(panel.Controls.OfType<UserControl>(), c => c.Name == "SamplePanel");
				// The panel's undocked button is created but the strip stays hidden while the
				// panel is docked and shown.
				Assert.False(host.Left.Visible);
				ToolStripItem favourite = host.Left.Items.Cast<ToolStripItem>().Single(i => i.Text == "Favourite");
				// The tag set by SamplePanel.CreateUnDockedButtons survives on the button the
				// manager placed.
				Assert.Equal(7, favourite.Tag);

				Assert.Equal(new[] { "File", "View", "Sample" }, host.Menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.True(host.MenuItem("View").Available);
				// Items without MenuItemVisibility.Permanent stay unavailable until their module
				// is shown.
				Assert.False(host.MenuItem("Sample").Available);
				Assert.Equal("Sample action", host.MenuItem("Sample").DropDownItems[0].Text);
				ToolStripMenuItem panelItem = host.MenuItem("View", "Panels", "Panel");
				// The manager adds an entry under the panel's caption and keeps it checked while
				// the panel is visible.
				Assert.True(panelItem.Checked);
				Assert.Equal("Sample tools", host.MenuItem("View", "Toolbars").DropDownItems[0].Text);

				Assert.Equal(7, host.Manager.TreeItems.Items.Single().ItemID);
				ToolStrip toolBar = host.Container.TopToolStripPanel.Controls.OfType<ToolStrip>().Single(s => s.Text == "Sample tools");
				// The toolbar is OnlyIfModuleIsVisible and SampleClient has not been shown yet.
				Assert.False(toolBar.Visible);
			}
		}

		[Fact]
		public void ShowModulePutsItIntoTheClientAreaWithItsMenuAndToolbar()
		{
			using (Host host = new Host().Start())
			{
				// Passing a tree item makes the manager create the instance first and then tell it
				// which node was selected, as the call log below shows with ID 7.
				Assert.True(host.Manager.ShowModule(ClientID, host.Manager.TreeItems.Items[0]));

				UserControl client = host.Manager.GetModuleInfo(ClientID).ModuleInstance.ClientInstance;
				Assert.Same(host.ClientPanel, client.Parent);
				// Index 0 in a control collection is the front of the z-order.
				Assert.Equal(0, host.ClientPanel.Controls.IndexOf(client));
				Assert.True(client.Visible);
				Assert.Equal("SampleClient.CreatingInstance|SampleClient.ContentTreeNodeSelected:7", host.Calls());
				Assert.True(host.MenuItem("Sample").Available);
				Assert.True(host.Container.TopToolStripPanel.Controls.OfType<ToolStrip>().Single(s => s.Text == "Sample tools").Visible);

				// An unknown module ID is reported as false rather than thrown.
				Assert.False(host.Manager.ShowModule(Guid.NewGuid()));
			}
		}

		[Fact]
		public void InvokeModuleMethodRoutesByNameGuidToTheCoreAndAsBroadcast()
		{
			using (Host host = new Host().Start())
			{
				// With false, a module without an instance is neither created nor called, so the
				// result is null and the log stays empty.
				Assert.Null(host.Manager.InvokeModuleMethod(ClientID, false, "Echo", "x"));
				Assert.Equal("", host.Calls());

				// Routing by name ignores case, and the call creates SampleClient's instance
				// before it delivers Echo.
				Assert.Equal("SampleClient:x", host.Manager.InvokeModuleMethod("sampleclient", "Echo", "x"));
				Assert.Equal("SampleClient.CreatingInstance", host.Calls());
				// SamplePanel already has an instance from Start, so no CreatingInstance is logged
				// for it.
				Assert.Equal("SamplePanel:y", host.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(PanelID, "Echo", "y"));
				Assert.Null(host.Manager.InvokeModuleMethod("NoSuchModule", "Echo", "z"));

				// The core answers both by CoreModuleName and by CoreID, and both calls reach
				// CoreInvoker.GetMainForm.
				Assert.Same(host.Form, host.Manager.InvokeModuleMethod("core", "GetMainForm"));
				Assert.Same(host.Form, host.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(CoreID, false, "GetMainForm"));

				host.ClearCalls();
				// This reserved module name sends the call to every module; the results are sorted
				// before comparison.
				host.Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "Refresh");
				// only modules with an instance get it: the window module was never created
				Assert.Equal(new[] { "SampleClient.Refresh", "SamplePanel.Refresh" }, host.Calls().Split('|').OrderBy(c => c));
			}
		}

		[Fact]
		public void MenuClicksGoToTheOwningModuleOrTheCore()
		{
			using (Host host = new Host().Start())
			{
				// The Sample menu becomes available only once its module is shown.
				host.Manager.ShowModule(ClientID);
				host.ClearCalls();

				host.MenuItem("Sample", "Sample action").PerformClick();
				// The dock panel entry belongs to the core, so its click goes to CoreInvoker with
				// the DockPanelInfo tag and not to SamplePanel.
				host.MenuItem("View", "Panels", "Panel").PerformClick();
				// A core item added after CreateMenuItems is placed at once, here with ID 1110
				// under File (parent 100) at order 110.
				host.Manager.AddMenuItem(new MenuItemInfo(CoreID, 1110, 100, 110, new ToolStripMenuItem("Exit"), MenuItemVisibility.Permanent));
				host.MenuItem("File", "Exit").PerformClick();

				// Only the module-owned click reached a module, and it arrived with its item ID
				// 50001.
				Assert.Equal("SampleClient.OnMenuItemClick:50001", host.Calls());
				Assert.Equal(2, host.CoreCalls.Count);
				Assert.EndsWith(":panel", host.CoreCalls[0]);
				Assert.Equal("OnMenuItemClick:1110", host.CoreCalls[1]);
			}
		}

		[Fact]
		public void DockPanelClosesCollapsesAndComesBack()
		{
			using (Host host = new Host().Start())
			{
				AVDockPanel panel = host.Container.ContentPanel.Controls.OfType<AVDockPanel>().Single();
				ToolStripMenuItem panelItem = host.MenuItem("View", "Panels", "Panel");
				// The strip keeps the panel's buttons; the first and second items are checked
				// below.
				ToolStripItem button = host.Left.Items[0];

				// The panel is hidden by its panelID, which SamplePanel passed as its ModuleName;
				// the module logs OnDockPanelClosed.
				host.Manager.HideDockPanel("SamplePanel");
				Assert.False(panel.Visible);
				Assert.False(button.Available);
				Assert.False(panelItem.Checked);

				// The panel ID is matched regardless of case; the module logs OnDockPanelReopened.
				host.Manager.ShowDockPanel("samplepanel");
				Assert.True(panel.Visible);
				Assert.True(panelItem.Checked);

				// unpinned: it slides away when something else gets the focus, leaving its buttons on the side strip
				panel.Pinned = false;
				// First every panel is marked unfocused and then the unfocused unpinned ones are
				// hidden; without the first call the panel could still count as focused.
				host.Manager.ClearFocusedFlagOnDockPanels();
				host.Manager.HideUnFocusedDockPanels();
				Assert.False(panel.Visible);
				Assert.True(button.Available);
				Assert.True(host.Left.Items[1].Available);
				Assert.True(host.Left.Visible);

				// This brings the collapsed panel back and logs OnDockPanelShow.
				host.Manager.ToggleDockedPanels();
				Assert.True(panel.Visible);

				// showing the module again shows its panel, it does not add a second one
				host.Manager.ShowModule(PanelID);
				Assert.Single(host.Container.ContentPanel.Controls.OfType<AVDockPanel>());
				Assert.Equal("SamplePanel.OnDockPanelClosed|SamplePanel.OnDockPanelReopened|SamplePanel.OnDockPanelHide|"
					+ "SamplePanel.OnDockPanelShow|SamplePanel.OnDockPanelShow", host.Calls());
			}
		}

		[Fact]
		public void ToolbarsFollowTheUsersSettingsAndTheirModule()
		{
			using (Host host = new Host())
			{
				// Written before Start, so LoadToolBarSettings picks it up. With this stored
				// value, toolbar 900 stays hidden even when its module is shown, as the asserts
				// below expect.
				host.Infrastructure.SQLConfig.WriteValue("core.ModuleManager", "ToolBar.900.Visible", -1);
				host.Start();
				ToolStrip toolBar = host.Container.TopToolStripPanel.Controls.OfType<ToolStrip>().Single(s => s.Text == "Sample tools");
				ToolStripMenuItem toolBarItem = host.MenuItem("View", "Toolbars", "Sample tools");

				host.Manager.ShowModule(ClientID);
				Assert.False(toolBar.Visible);
				Assert.False(toolBarItem.Checked);

				// An explicit show overrides the setting and checks the View/Toolbars entry.
				host.Manager.ShowToolBar(900);
				Assert.True(toolBar.Visible);
				Assert.True(toolBarItem.Checked);

				// Toolbar items are addressed by their item ID; 2101 is the "Add" button of
				// toolbar 900.
				host.Manager.SetToolBarItemState(2101, false);
				Assert.False(toolBar.Items[0].Enabled);

				host.Manager.HideToolBar(900);
				Assert.False(toolBar.Visible);
			}
		}

		[Fact]
		public void WindowModuleGetsItsOwnWindowAndIsReleasedWhenItCloses()
		{
			using (Host host = new Host().Start())
			{
				// A WindowsForm layout gets a new window owned by the main form.
				Assert.True(host.Manager.ShowModule(WindowID));

				Form window = host.Form.OwnedForms.Single();
				Assert.Equal("SampleWindow", window.Controls.OfType<UserControl>().Single().Name);
				Assert.Equal("SampleWindow:a", host.Manager.InvokeModuleMethod(WindowID, false, "Echo", "a"));

				// Closing the window disposes the module instance, so a later call with false
				// finds no instance and returns null.
				window.Close();
				Assert.Null(host.Manager.InvokeModuleMethod(WindowID, false, "Echo", "a"));
				Assert.Equal("SampleWindow.CreatingInstance|SampleWindow.DisposingInstance", host.Calls());
			}
		}

		[Fact]
		public void ClosingDisposesTheRunningModulesAndALaterStartBuildsAllAgain()
		{
			using (Host host = new Host().Start())
			{
				// This creates SampleClient's instance, so the disposal below has two running
				// modules.
				host.Manager.InvokeModuleMethod("SampleClient", "Echo", "x");

				// frmMain.DisposeAllModules (settings are written to the database; there is none here)
				host.Manager.RemoveMenuItems();
				host.Manager.RemoveDockPanels();
				host.Manager.RemoveToolBars();
				host.Manager.RemoveTreeItems();
				host.Manager.DisposeModuleInstances();

				Assert.Empty(host.Menu.Items);
				Assert.Empty(host.Container.ContentPanel.Controls.OfType<AVDockPanel>());
				Assert.Empty(host.Container.TopToolStripPanel.Controls.OfType<ToolStrip>().Where(s => s.Text == "Sample tools"));
				// Only modules that had an instance are disposed; SampleWindow was never created.
				Assert.Equal(new[] { "SampleClient.CreatingInstance", "SampleClient.DisposingInstance", "SamplePanel.DisposingInstance" },
					host.Calls().Split('|').OrderBy(c => c));
				host.ClearCalls();
				// Once every instance is gone, a broadcast reaches no module.
				host.Manager.InvokeModuleMethod("__$$ModuleBroadcast$_", "Refresh");
				Assert.Equal("", host.Calls());

				// logging in again (frmMain.Logout)
				host.Start();
				Assert.Single(host.Container.ContentPanel.Controls.OfType<AVDockPanel>());
				Assert.Equal(new[] { "File", "View", "Sample" }, host.Menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
			}
		}
	}
}
