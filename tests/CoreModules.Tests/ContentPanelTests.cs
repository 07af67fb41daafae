using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace InShop.Tests.CoreModules
{
	/// <summary>
	/// ContentPanel (Quaretix.InShop.Designer.Modules.ContentPanel): the left dock panel with the agenda tree the modules give, its search, the favourites,
	/// and the Window menu, in the Designer as its start sets it up.
	/// </summary>
	[Collection("Designer")]
	public class ContentPanelTests
	{
		static readonly Guid ContentPanelID = new Guid("{3EA6C474-9FF0-4D18-A3BE-AD2DBD6B24DB}");
		static readonly Guid AgendasID = new Guid("{8C2E5A10-4F3B-4D6E-9A71-0B5C3D2E1F40}");

		static string Tree(TreeNodeCollection nodes)
		{
			return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "[" + Tree(n.Nodes) + "]" : "")));
		}

		static TreeNode Node(TreeView tree, string text)
		{
			return tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => n.Text == text);
		}

		static string Agendas(Designer designer)
		{
			string calls = (string)designer.Invoke("Agendas", "GetCalls");
			designer.Invoke("Agendas", "ClearCalls");
			return calls;
		}

		[Fact]
		public void StartShowsTheAgendaTreeInTheLeftDockPanelWithTheWindowMenu()
		{
			using (Designer designer = new Designer().Start())
			{
				AVDockPanel panel = designer.Container.ContentPanel.Controls.OfType<AVDockPanel>().Single();
				Assert.True(panel.Visible);
				Assert.Equal("Obsah", panel.Text);
				Assert.Same(panel, designer.Module("ContentPanel").ClientInstance.Parent);

				// the modules' items under the root, children under their parents, by rank
				TreeView tree = designer.Control<TreeView>("ContentPanel", "tvModules");
				Assert.Equal("Obsah [Katalog[Zboží,Ceník],Objednávky]", Tree(tree.Nodes));
				Assert.True(tree.Nodes[0].IsExpanded);
				// the quick buttons beside the collapsed panel: the catalogue, orders and customers modules are not loaded
				Assert.Equal(new[] { "Obsah", "Zboží", "Objednávky", "Zákazníci" }, designer.Left.Items.Cast<ToolStripItem>().Select(i => i.Text));

				// Window menu: the dock panels, the toolbars and the open windows
				ToolStripMenuItem window = designer.MenuItem("Zobrazit");
				Assert.Equal(new[] { "Obsah", "Oblíbené", "Otevřená okna" }, window.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.True(designer.MenuItem("Zobrazit", "Obsah", "Obsah").Checked);
				ToolStripMenuItem windows = designer.MenuItem("Zobrazit", "Otevřená okna");
				// the list is refreshed as the submenu opens
				typeof(ToolStripDropDownItem).GetMethod("OnDropDownShow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(windows, new object[] { EventArgs.Empty });
				Assert.Equal(designer.Form.Handle, windows.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "InShop Designer").Tag);
			}
		}

		[Fact]
		public void ChoosingAnAgendaShowsItsModuleWithTheItem()
		{
			using (Designer designer = new Designer().Start())
			{
				TreeView tree = designer.Control<TreeView>("ContentPanel", "tvModules");
				designer.CoreCalls.Clear();
				Agendas(designer);

				tree.SelectedNode = Node(tree, "Ceník");

				Assert.Equal(new[] { "ActivateModule:101" }, designer.CoreCalls);
				Assert.Equal("ContentTreeNodeSelected:101", Agendas(designer));
				UserControl agendas = designer.Module("Agendas").ClientInstance;
				Assert.Same(designer.ClientPanel, agendas.Parent);
				Assert.True(agendas.Visible);

				// another module shows an agenda by the tree's module and item (as the auction module does)
				designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(ContentPanelID, "ShowTreeItem", AgendasID, 200);
				Assert.Equal("Objednávky", tree.SelectedNode.Text);
				Assert.Equal("ContentTreeNodeSelected:200", Agendas(designer));
			}
		}

		[Fact]
		public void SearchFindsAgendasByTextWithoutDiacriticsThenByKeywords()
		{
			using (Designer designer = new Designer().Start())
			{
				TreeView tree = designer.Control<TreeView>("ContentPanel", "tvModules");
				TextBox search = designer.Control<TextBox>("ContentPanel", "txbSearch");
				ListView results = designer.Control<ListView>("ContentPanel", "ltvResult");
				Func<string[]> found = () => results.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

				search.Text = "CENIK";
				Assert.True(results.Visible);
				Assert.Equal(new[] { "Ceník" }, found());

				// names and tooltips ("Položky katalogu") first; keywords only add to fewer than five
				search.Text = "katalog";
				Assert.Equal(new[] { "Katalog", "Zboží" }, found());

				// an item's own keywords, else its module's
				search.Text = "fakt";
				Assert.Equal(new[] { "Objednávky" }, found());
				search.Text = "skl";
				Assert.Equal(new[] { "Katalog", "Zboží", "Ceník" }, found());

				// Enter opens the chosen result and clears the search
				results.Items[2].Selected = true;
				designer.CoreCalls.Clear();
				typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(results, new object[] { new KeyEventArgs(Keys.Enter) });
				Assert.Equal("Ceník", tree.SelectedNode.Text);
				Assert.Equal(new[] { "ActivateModule:101" }, designer.CoreCalls);
				Assert.Equal("", search.Text);
				Assert.False(results.Visible);
			}
		}

		[Fact]
		public void FavouritesAndTheLastAgendaAreKeptForTheNextLogin()
		{
			using (Designer designer = new Designer().Start())
			{
				TreeView tree = designer.Control<TreeView>("ContentPanel", "tvModules");
				ContextMenu menu = Node(tree, "Ceník").ContextMenu;
				menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Přidat do oblíbených").PerformClick();
				menu.MenuItems.Cast<MenuItem>().Single(m => m.Name == "menuRememberLastAgend").PerformClick();

				Assert.Equal(new[] { "Ceník" }, designer.Control<ListView>("ContentPanel", "ltvFavorite").Items.Cast<ListViewItem>().Select(i => i.Text));
				// the favourites replace the quick buttons beside the collapsed panel
				ToolStripItem favourite = designer.Left.Items.Cast<ToolStripItem>().Single(i => i.Text == "Ceník");
				Assert.Equal(new[] { "Obsah", "Ceník" }, designer.Left.Items.Cast<ToolStripItem>().Select(i => i.Text));
				favourite.PerformClick();
				Assert.Equal("Ceník", tree.SelectedNode.Text);

				designer.CoreCalls.Clear();
				designer.Logout();

				tree = designer.Control<TreeView>("ContentPanel", "tvModules");
				Assert.Equal(new[] { "Ceník" }, designer.Control<ListView>("ContentPanel", "ltvFavorite").Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Equal(new[] { "Obsah", "Ceník" }, designer.Left.Items.Cast<ToolStripItem>().Select(i => i.Text));
				// the last agenda is opened at the start
				Assert.Equal("Ceník", tree.SelectedNode.Text);
				Assert.Contains("ActivateModule:101", designer.CoreCalls);
			}
		}
	}
}
