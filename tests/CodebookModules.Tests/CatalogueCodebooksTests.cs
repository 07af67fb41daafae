/*
 * These tests drive the catalogue codebooks through the same steps a user takes. A tree item is
 * opened with Designer.Open and the visible codebook is picked with CodebookContainerTests.Shown.
 * Items are added with Add (Add button, name typed, OK), renamed with Rename (edit window, Save,
 * ForceClose) and removed with Delete (row selected, Delete, Yes answered by DialogAnswers). Each
 * change is checked twice: in the grid through CodebookContainerTests.Column and in the database
 * through ShopDatabase.Scalar. All classes of the "Designer" collection share one database created
 * once, so rows left by earlier tests stay, and counts are compared with the count taken before
 * the change.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.CodebookModules
{
	/// <summary>
	/// CodebookContainer (Quaretix.InShop.Designer.Modules.CodebookContainer): the catalogue's codebooks (manufacturers, suppliers, properties, property
	/// groups, component groups) and every other codebook of its tree, each with its grid; an item added in
	/// its edit window with OK, renamed and deleted as a user does it.
	/// </summary>
	[Collection("Designer")]
	public class CatalogueCodebooksTests
	{
		/// <summary>
		/// Item ids of content tree agendas, resolved by Designer.TreeItem; Deliveries also gives
		/// the module id that marks the container's agendas in the last test.
		/// </summary>
		const int Suppliers = 2004, Manufacturers = 2005, ComponentGroups = 200001, Deliveries = 600000200,
			PropertyGroups = 111005100, Properties = 111005200;
		/// <summary>
		/// Injected by xUnit from the "Designer" collection fixture, so the database exists before
		/// the first test; it is handed to every Designer.
		/// </summary>
		readonly ShopDatabase database;

		public CatalogueCodebooksTests(ShopDatabase database)
		{
			this.database = database;
		}

		/// <summary>The toolbar's Add: the new item's window, its name typed, OK; the window closes.</summary>
		static void Add(BaseCodebook codebook, string name, Action<MasterEditForm> fill = null)
		{
			// CodebookContainerTests.Add returns the single open MasterEditForm, so no other edit
			// window may be open when this is called.
			MasterEditForm form = CodebookContainerTests.Add(codebook);
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = name;
			// The callback runs after the name and before OK, so it can fill further fields, open
			// nested dialogs and assert on the form while it is still open.
			if (fill != null)
				fill(form);
			Designer.Find<Button>(form, "btnOK").PerformClick();
			// Pump lets the OK click and the window's closing run; a refused validation keeps the
			// window open and makes the following assertion fail.
			Designer.Pump();
			Assert.Empty(Application.OpenForms.OfType<MasterEditForm>());
		}

		/// <summary>The row selected in the grid, the toolbar's Delete, Yes to the question.</summary>
		static void Delete(BaseCodebook codebook, int row)
		{
			// The selection is cleared first so that the chosen row is the only selected one when
			// Delete runs.
			codebook.DataGrid.ClearSelection();
			codebook.DataGrid.Rows[row].Selected = true;
			// The Yes click is queued before DeleteItem because the question is modal and blocks
			// the call; Done proves that the question was actually shown and answered.
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Click(DialogResult.Yes)))
			{
				codebook.DeleteItem();
				Assert.True(answers.Done);
			}
		}

		/// <summary>
		/// Deletion only sets the bitIsDeleted flag of the row's ISObject, so the row is still
		/// found by its key; the bit comes back as a bool, and Convert.ToInt32 turns true into the
		/// 1 that the tests compare with.
		/// </summary>
		static int Deleted(string table, string key, object id)
		{
			return Convert.ToInt32(ShopDatabase.Scalar("SELECT I.bitIsDeleted FROM [" + table + "] T INNER JOIN ISObject I ON I.intIDISObject = T.intIDISObject WHERE T.[" + key + "] = @id", new SqlParameter("@id", id)));
		}

		[Fact]
		public void ManufacturersAndSuppliersAreAddedRenamedAndDeleted()
		{
			using (Designer designer = new Designer(database))
			{
				foreach (int item in new[] { Manufacturers, Suppliers })
				{
					// The key column is built from the table name, e.g. "Supplier" gives
					// "intIDSupplier".
					string table = item == Manufacturers ? "Manufacturer" : "Supplier";
					BaseCodebook codebook = CodebookContainerTests.Shown(designer.Open(item));
					// The row count is taken before the add, because earlier tests may have left
					// rows in these shared tables.
					int rows = codebook.DataGrid.RowCount;

					Add(codebook, "Zahradní potřeby");
					Assert.Equal(rows + 1, codebook.DataGrid.RowCount);
					int row = Array.IndexOf(CodebookContainerTests.Column(codebook, "name"), "Zahradní potřeby");
					// DataCollection is indexed by the grid row, so the row found by name in the
					// grid gives the business object and its primary key.
					int id = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)codebook.DataCollection[row]).PrimaryKey;
					Assert.Equal("Zahradní potřeby", ShopDatabase.Scalar("SELECT strName FROM [" + table + "] WHERE intID" + table + " = @id", new SqlParameter("@id", id)));

					Rename(codebook, row, "Zahrada a dům");
					Assert.Equal("Zahrada a dům", ShopDatabase.Scalar("SELECT strName FROM [" + table + "] WHERE intID" + table + " = @id", new SqlParameter("@id", id)));
					Assert.Contains("Zahrada a dům", CodebookContainerTests.Column(codebook, "name"));

					// The row is looked up again by the new name rather than reused, so a
					// different row order after the rename does not matter.
					Delete(codebook, Array.IndexOf(CodebookContainerTests.Column(codebook, "name"), "Zahrada a dům"));
					Assert.Equal(1, Deleted(table, "intID" + table, id));
					// A flagged item leaves the grid, which brings the count back to the value
					// taken before the add.
					Assert.Equal(rows, codebook.DataGrid.RowCount);
				}
			}
		}

		/// <summary>A saved supplier's window lists its price lists in "Ceníky"; one added there is the supplier's and keeps its name.</summary>
		[Fact]
		public void ASuppliersWindowAddsAndListsItsPriceLists()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook suppliers = CodebookContainerTests.Shown(designer.Open(Suppliers));
				Add(suppliers, "Semena Novák");
				int row = Array.IndexOf(CodebookContainerTests.Column(suppliers, "name"), "Semena Novák");
				int id = ((Quaretix.InShop.BusinessLayer.BaseBusinessObject)suppliers.DataCollection[row]).PrimaryKey;
				// Pass 0 adds a price list from inside the supplier's window; pass 1 opens the
				// window again to check that the list is loaded for the saved supplier.
				for (int pass = 0; pass < 2; pass++)
				{
					MasterEditForm form = suppliers.ProcessEditOneItem(row);
					Designer.Pump();
					// The price lists are a codebook nested in the supplier's edit window; Single
					// fails unless there is exactly one.
					BaseCodebook priceLists = Designer.Find<Panel>(form.ClientUserControl, "pnlPriceLists").Controls.OfType<BaseCodebook>().Single();
					if (pass == 0)
					{
						priceLists.ToolStrip.Items["btnAdd"].PerformClick();
						Designer.Pump();
						// The nested item's window is the MasterEditForm other than the
						// supplier's, which stays open behind it.
						MasterEditForm added = Application.OpenForms.OfType<MasterEditForm>().Single(f => f != form);
						Designer.Find<AVLabeledEdit>(added.ClientUserControl, "leName").Text = "Jarní ceník";
						Designer.Find<Button>(added, "btnOK").PerformClick();
						Designer.Pump();
						// The new price list is found by its ISObject text id, which holds its
						// name, and its intIDSupplier must be the supplier's key.
						Assert.Equal(id, ShopDatabase.Scalar("SELECT PL.intIDSupplier FROM Pricelist PL INNER JOIN ISObject I ON I.intIDISObject = PL.intIDISObject WHERE I.strTextID = @name", new SqlParameter("@name", "Jarní ceník")));
					}
					Assert.Equal(new[] { "Jarní ceník" }, CodebookContainerTests.Column(priceLists, "name"));
					// The window is closed in each pass so that the next ProcessEditOneItem opens
					// a new window that reads its lists again.
					form.ForceClose();
					Designer.Pump();
				}
			}
		}

		/// <summary>The item's edit window, its name changed, saved (its row is repainted from the object, whose texts of the
		/// active language are read again when the codebook is opened again).</summary>
		static void Rename(BaseCodebook codebook, int row, string name, Action<MasterEditForm> fill = null)
		{
			// The changes go through Save on the open window rather than an OK click, and
			// ForceClose then shuts it; fill runs before Save so its fields are saved together
			// with the name.
			MasterEditForm form = codebook.ProcessEditOneItem(row);
			Designer.Pump();
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = name;
			if (fill != null)
				fill(form);
			((IMasterEditForm)form).Save();
			form.ForceClose();
		}

		/// <summary>
		/// Properties, property groups and component groups keep their names in the active language
		/// (LanguageAttrs of their LanguageDependant); a new one is stored bound to its texts' container.
		/// </summary>
		[Fact]
		public void PropertiesAreGroupedAndComponentGroupsAddedRenamedAndDeleted()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook properties = CodebookContainerTests.Shown(designer.Open(Properties));
				Add(properties, "Barva", form => Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leUnit").Text = "odstín");
				// The single-row arrays rely on this being the only property in the shared
				// database.
				Assert.Equal(new[] { "odstín" }, CodebookContainerTests.Column(properties, "unit"));
				Assert.Equal(new[] { "Barva" }, CodebookContainerTests.Column(properties, "name"));
				// The query has no WHERE because the table holds just this one property.
				int property = (int)ShopDatabase.Scalar("SELECT P.intIDProperty FROM Property P INNER JOIN LanguageDependant D ON D.intIDLanguageDependant = P.intIDLanguageDependant");
				Rename(properties, 0, "Barva výrobku");
				// The codebook is opened again so that the name is shown from texts read again,
				// not from the row repainted after Save.
				properties = CodebookContainerTests.Shown(designer.Open(Properties));
				Assert.Equal(new[] { "Barva výrobku" }, CodebookContainerTests.Column(properties, "name"));

				// a group with the property chosen in the properties' selection window
				BaseCodebook groups = CodebookContainerTests.Shown(designer.Open(PropertyGroups));
				// Both steps must be consumed while btnAddProperty's click runs: the first modal
				// window gets its btnOK clicked, the next gets the button whose result is OK. Done
				// is asserted inside the callback, before the group's own OK.
				using (DialogAnswers answers = new DialogAnswers(
					f => Designer.Find<Button>(f, "btnOK").PerformClick(), DialogAnswers.Click(DialogResult.OK)))
					Add(groups, "Vzhled", form =>
					{
						Designer.Find<Button>(form.ClientUserControl, "btnAddProperty").PerformClick();
						Assert.True(answers.Done);
						Assert.Equal(new[] { "Barva výrobku" }, Designer.Find<ListBox>(form.ClientUserControl, "lbProperties").Items.Cast<string>());
					});
				// The link table PropertyInPropertyGroup must hold the property's key for the
				// group saved above.
				Assert.Equal(property, ShopDatabase.Scalar("SELECT I.intIDProperty FROM PropertyGroup G INNER JOIN LanguageDependant D ON D.intIDLanguageDependant = G.intIDLanguageDependant " +
					"INNER JOIN PropertyInPropertyGroup I ON I.intIDPropertyGroup = G.intIDPropertyGroup"));
				Rename(groups, 0, "Vzhled zboží");
				groups = CodebookContainerTests.Shown(designer.Open(PropertyGroups));
				Assert.Equal(new[] { "Vzhled zboží" }, CodebookContainerTests.Column(groups, "name"));

				// the properties of the group chosen above the grid
				properties = CodebookContainerTests.Shown(designer.Open(Properties));
				// The single combo box of the codebook's own tool strip selects the group whose
				// properties the grid lists.
				ToolStripComboBox group = properties.UserToolStrip.Items.OfType<ToolStripComboBox>().Single();
				group.PerformClick();
				group.SelectedIndex = group.Items.IndexOf("Vzhled zboží");
				Designer.Pump();
				Assert.Equal(new[] { "Barva výrobku" }, CodebookContainerTests.Column(properties, "name"));

				BaseCodebook componentGroups = CodebookContainerTests.Shown(designer.Open(ComponentGroups));
				Add(componentGroups, "Příslušenství");
				// There is only one component group in the database, so the query needs no WHERE.
				int id = (int)ShopDatabase.Scalar("SELECT G.intIDComponentGroup FROM ComponentGroup G INNER JOIN LanguageDependant D ON D.intIDLanguageDependant = G.intIDLanguageDependant");
				Rename(componentGroups, 0, "Příslušenství k nářadí", form => Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leDescription").Text = "Rukojeti a násady");
				componentGroups = CodebookContainerTests.Shown(designer.Open(ComponentGroups));
				Assert.Equal(new[] { "Příslušenství k nářadí" }, CodebookContainerTests.Column(componentGroups, "name"));
				// The window is opened again to check that the description saved with the rename
				// is read back.
				MasterEditForm again = componentGroups.ProcessEditOneItem(0);
				Designer.Pump();
				Assert.Equal("Rukojeti a násady", Designer.Find<AVLabeledEdit>(again.ClientUserControl, "leDescription").Text);
				again.ForceClose();
				Delete(componentGroups, 0);
				Assert.Equal(1, Deleted("ComponentGroup", "intIDComponentGroup", id));
				// The grid is empty because the deleted group was its only row.
				Assert.Equal(0, componentGroups.DataGrid.RowCount);
			}
		}

		[Fact]
		public void EveryTreeItemShowsItsCodebookInAGridAndANewItemClosesItsWindowOnOK()
		{
			using (Designer designer = new Designer(database))
			{
				// Every tree item whose ModuleID equals the delivery methods' module belongs to
				// the same codebook container.
				Guid container = designer.TreeItem(Deliveries).ModuleID;
				foreach (TreeItemInfo item in designer.Manager.TreeItems.Items.Where(i => i.ModuleID == container).ToArray())
				{
					BaseCodebook codebook = CodebookContainerTests.Shown(designer.Open(item.ItemID));
					// The item's text is the failure message, so a failing codebook is named.
					Assert.True(codebook.DataGrid.GridDefinition.Columns.Count > 0, item.Text);
					Assert.Equal(codebook.DataCollection.Count, codebook.DataGrid.RowCount);
				}

				BaseCodebook deliveries = CodebookContainerTests.Shown(designer.Open(Deliveries));
				int rows = deliveries.DataGrid.RowCount;
				Add(deliveries, "Osobní odběr");
				Assert.Equal(rows + 1, deliveries.DataGrid.RowCount);
				// The database count of delivery methods not flagged as deleted must match the
				// grid, so the grid lists exactly those rows.
				Assert.Equal(rows + 1, Convert.ToInt32(ShopDatabase.Scalar("SELECT COUNT(*) FROM DeliveryMethod D INNER JOIN ISObject I ON I.intIDISObject = D.intIDISObject WHERE I.bitIsDeleted = 0")));
			}
		}
	}
}
