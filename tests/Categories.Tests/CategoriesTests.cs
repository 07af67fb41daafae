using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.Categories
{
	/// <summary>
	/// The categories agenda opened from its tree item: the category tree over the start data's catalogue, a
	/// category added and renamed in the tree and saved into the database, and the category selection other modules open.
	/// </summary>
	[Collection("Designer")]
	public class CategoriesTests
	{
		static string[] Texts(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().Select(n => n.Text.Trim()).ToArray();
		}

		static TreeNode Node(TreeView tree, string text)
		{
			return Designer.Nodes(tree.Nodes).Single(n => n.Text.Trim() == text);
		}

		static string LevelName(int idLevel)
		{
			return (string)ShopDatabase.Scalar("SELECT LLA.strName FROM LevelLangAttrs LLA INNER JOIN Language L ON L.intIDLanguage = LLA.intIDLanguage "
				+ "INNER JOIN ISObject I ON I.intIDISObject = L.intIDISObject WHERE LLA.intIDLevel = @id AND I.strExternalID = 'CS'", new SqlParameter("@id", idLevel));
		}

		// No signature here (lambdas included) names a type of the module's assembly: the test class is loaded before
		// the fixture lets the runtime find that assembly in the Modules folder.

		/// <summary>The user edits a node's label in place and confirms the text.</summary>
		static void Rename(TreeView tree, TreeNode node, string label)
		{
			node.BeginEdit();
			tree.Controls.OfType<TextBox>().Single().Text = label;
			node.EndEdit(false);
			Designer.Pump();
		}

		[Fact]
		public void TreeShowsTheSeededLevels()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.OpenCategories();
				TreeView tree = Designer.All<AVCategoryTreeView>(module).Single();
				// the start data's two categories under Zahrada, by their names now (another test renames one)
				List<string> categories = new List<string>();
				using (SqlConnection connection = new SqlConnection(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				{
					connection.Open();
					SqlDataReader reader = new SqlCommand("SELECT LLA.strName FROM Level L INNER JOIN LevelLangAttrs LLA ON LLA.intIDLevel = L.intIDLevel "
						+ "WHERE LLA.intIDLanguage = (SELECT intIDLanguage FROM LevelLangAttrs WHERE strName = N'Zahrada') "
						+ "AND L.intIDParentLevel = (SELECT intIDLevel FROM LevelLangAttrs WHERE strName = N'Zahrada') ORDER BY L.intOrdering", connection).ExecuteReader();
					while (reader.Read())
						categories.Add(reader.GetString(0));
				}
				Assert.Equal(2, categories.Count);

				// The first start shows the compact view: the department and categorization chosen above the tree,
				// the categorization's categories in it, and the codebook beside it lists them.
				Assert.Equal("Obchod", ((Level)Designer.Find<ComboBox>(module, "cbDepartment").SelectedItem).Name);
				Assert.Equal("Zahrada", ((Level)Designer.Find<ComboBox>(module, "cbCategorization").SelectedItem).Name);
				Assert.Equal(categories, Texts(tree.Nodes[0].Nodes));
				BaseCodebook codebook = Designer.All<BaseCodebook>(module).Single();
				Assert.Equal(categories, Enumerable.Range(0, codebook.DataCollection.Count).Select(i => ((Level)codebook.DataCollection[i]).Name).ToArray());
				Assert.Equal(2, codebook.DataGrid.RowCount);

				// The complete view: the whole catalogue from its root.
				Designer.Find<ToolStrip>(module, "tsCategoryToolStrip").Items.OfType<ToolStripDropDownButton>().Single(b => b.Name == "tsbView")
					.DropDownItems["tsbiComplete"].PerformClick();
				Designer.Pump();
				Assert.Equal(new[] { "Katalog" }, Texts(tree.Nodes));
				Assert.Equal(new[] { "Obchod" }, Texts(tree.Nodes[0].Nodes));
				Assert.Equal(new[] { "Zahrada" }, Texts(tree.Nodes[0].Nodes[0].Nodes));
				Assert.Equal(categories, Texts(tree.Nodes[0].Nodes[0].Nodes[0].Nodes));
			}
		}

		[Fact]
		public void CategoryAddedAndRenamedInTheTreeIsSaved()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.OpenCategories();
				AVCategoryTreeView tree = Designer.All<AVCategoryTreeView>(module).Single();
				tree.SelectedNode = Node(tree, "Rostliny");
				Designer.Find<ToolStrip>(module, "tsCategoryToolStrip").Items.OfType<ToolStripDropDownButton>().Single(b => b.Name == "tsbAdd")
					.DropDownItems["tsbiCategory"].PerformClick();
				Designer.Pump();

				// the new subcategory is saved under the selected category and selected in the tree
				Level added = tree.GetSelectedLevel();
				Assert.Equal((int)EnumLevelType.CATEGORY, added.Type);
				Assert.Equal(tree.GetLevel(Node(tree, "Rostliny")).IDLevel, (int)ShopDatabase.Scalar("SELECT intIDParentLevel FROM Level WHERE intIDLevel = @id", new SqlParameter("@id", added.IDLevel)));
				Assert.Same(Node(tree, "Rostliny"), tree.SelectedNode.Parent);

				TreeNode tools = Node(tree, "Nářadí");
				Rename(tree, tools, "Nářadí a stroje ");

				Assert.Empty(designer.StrayDialogs);
				Assert.Equal("Nářadí a stroje", LevelName(tree.GetLevel(tools).IDLevel));
				Assert.Equal("Nářadí a stroje", tools.Text.Trim());
			}
		}

		[Fact]
		public void RenameToAnEmptyNameIsRefused()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.OpenCategories();
				AVCategoryTreeView tree = Designer.All<AVCategoryTreeView>(module).Single();
				TreeNode plants = Node(tree, "Rostliny");
				Rename(tree, plants, "  ");

				Assert.Equal("Rostliny", plants.Text.Trim());
				Assert.Equal("Rostliny", LevelName(tree.GetLevel(plants).IDLevel));
			}
		}

		[Fact]
		public void EditorListsTheCustomersWithASpecialDiscountOnTheCategory()
		{
			using (Designer designer = new Designer())
			{
				AVCategoryTreeView tree = Designer.All<AVCategoryTreeView>(designer.OpenCategories()).Single();
				Level plants = tree.GetLevel(Node(tree, "Rostliny"));
				// a customer's special discount on the category, saved as the category editor saves it
				Account novak = designer.Infrastructure.BusinessCore.GetAccount("novak");
				novak.PrepareForUpdate();
				novak.RightsHolder.AddSpecialDiscountForLevel(plants).Value = 10;
				novak.RightsHolder.GetSpecialDiscountForLevel(plants).Save();
				novak.Save();
				// another customer's special discount on the other category under Zahrada, not on this one
				Level tools = tree.GetLevel(Node(tree, "Rostliny").PrevNode);
				Account firma = designer.Infrastructure.BusinessCore.GetAccount("firma");
				firma.PrepareForUpdate();
				firma.RightsHolder.AddSpecialDiscountForLevel(tools).Value = 10;
				firma.RightsHolder.GetSpecialDiscountForLevel(tools).Save();
				firma.Save();
				// a new customer group (as the group editor makes it) with a special discount on the other category too
				AccountGroup group = designer.Infrastructure.BusinessCore.CreateAccountGroup(AccountGroup.EnumAccountGroupType.STANDARD);
				group.Name = "Velkoodběratelé";
				group.Save();
				group.PrepareForUpdate();
				group.RightsHolder.AddSpecialDiscountForLevel(tools).Value = 10;
				group.RightsHolder.GetSpecialDiscountForLevel(tools).Save();
				group.Save();

				// what the editor of the existing category loads into its discount grids
				AccountCollection accounts = plants.GetAccountsWithSpecialDiscount();
				string[] names = Enumerable.Range(0, accounts.Count).Select(i => accounts[i].Username).ToArray();
				Assert.Contains("novak", names);
				Assert.DoesNotContain("firma", names);
				Assert.Equal(0, plants.GetAccountGroupsWithSpecialDiscount().Count);
			}
		}

		[Fact]
		public void CategoryDraggedOverTheRootInTheCompleteViewIsRefused()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.OpenCategories();
				AVCategoryTreeView tree = Designer.All<AVCategoryTreeView>(module).Single();
				Designer.Find<ToolStrip>(module, "tsCategoryToolStrip").Items.OfType<ToolStripDropDownButton>().Single(b => b.Name == "tsbView")
					.DropDownItems["tsbiComplete"].PerformClick();
				Designer.Pump();
				TreeNode root = tree.Nodes[0];

				// a category the user started to drag (OnItemDrag keeps it), then held over the root without modifier keys
				TreeNode plants = Node(tree, "Rostliny");
				typeof(AVCategoryTreeView).GetField("draggedItem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, plants);
				System.Drawing.Point over = tree.PointToScreen(new System.Drawing.Point(root.Bounds.X + 2, root.Bounds.Y + root.Bounds.Height / 2));
				DragEventArgs e = new DragEventArgs(new DataObject(plants), 0, over.X, over.Y, DragDropEffects.All, DragDropEffects.Move);
				typeof(AVCategoryTreeView).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });

				Assert.Same(root, tree.SelectedNode);
				Assert.Equal(DragDropEffects.None, e.Effect);
			}
		}

		[Fact]
		public void CategoryDraggedOverAnotherCategoryIsMovedUnderIt()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.OpenCategories();
				AVCategoryTreeView tree = Designer.All<AVCategoryTreeView>(module).Single();

				// in the compact view of the first start, a category the user started to drag, then held over the other
				// category of the categorization without modifier keys
				TreeNode plants = Node(tree, "Rostliny");
				TreeNode tools = plants.PrevNode;
				typeof(AVCategoryTreeView).GetField("draggedItem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, plants);
				System.Drawing.Point over = tree.PointToScreen(new System.Drawing.Point(tools.Bounds.X + 2, tools.Bounds.Y + tools.Bounds.Height / 2));
				DragEventArgs e = new DragEventArgs(new DataObject(plants), 0, over.X, over.Y, DragDropEffects.All, DragDropEffects.Move);
				typeof(AVCategoryTreeView).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });

				Assert.Same(tools, tree.SelectedNode);
				Assert.Equal(DragDropEffects.Move, e.Effect);
			}
		}

		[Fact]
		public void CategorySelectorReturnsTheChosenLevel()
		{
			using (Designer designer = new Designer())
			{
				// the complete view chosen in the agenda is the selector's view too
				Designer.Find<ToolStrip>(designer.OpenCategories(), "tsCategoryToolStrip").Items.OfType<ToolStripDropDownButton>().Single(b => b.Name == "tsbView")
					.DropDownItems["tsbiComplete"].PerformClick();
				bool okOnForbidden = true;
				Designer.OnDialog<Form>(selector =>
				{
					TreeView tree = Designer.All<AVCategoryTreeView>(selector).Single();
					Button ok = Designer.Find<Button>(selector, "btnOK");
					tree.SelectedNode = Node(tree, "Obchod");
					okOnForbidden = ok.Enabled;
					tree.SelectedNode = Node(tree, "Zahrada");
					ok.PerformClick();
				});
				// what the Money connector asks for: no department
				Level level = CategorySelectorHelper.ShowDialog(new List<EnumLevelType> { EnumLevelType.DEPARTMENT });

				Assert.False(okOnForbidden);
				Assert.Equal("Zahrada", level.Name);
				Assert.Equal((int)EnumLevelType.CATEGORIZATION, level.Type);
			}
		}
	}
}
