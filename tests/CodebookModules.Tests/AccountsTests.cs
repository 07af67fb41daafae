/*
 * Drives the Designer's Accounts codebook module against the shared test database of the
 * "Designer" test collection. The tests open the module by its tree-item id, list the loaded
 * accounts, add a firm through the Add drop-down and edit it, show a customer's detail, delete a
 * customer and apply a saved filter. Edit windows are filled by finding their controls by name
 * after the message loop has been pumped. Saved results are checked with SQL over the Account,
 * Subject and related tables. Each test opens its own Designer and disposes it at the end.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.CodebookModules
{
	/// <summary>
	/// Accounts (Quaretix.InShop.Designer.Modules.Accounts): the shop's customers, persons and firms, in the module's codebook; a new one is
	/// added from the Add drop-down (firm or person) and edited in its edit window.
	/// </summary>
	[Collection("Designer")]
	public class AccountsTests
	{
		/// <summary>
		/// The tree-item id that designer.Open uses to open the customer codebook.
		/// </summary>
		const int Customers = 1002;
		readonly ShopDatabase database;

		/// <summary>
		/// xUnit passes in the ShopDatabase fixture shared by the "Designer" collection, so the
		/// database persists across these tests.
		/// </summary>
		public AccountsTests(ShopDatabase database)
		{
			this.database = database;
		}

		static string[] Usernames(BaseCodebook accounts)
		{
			// Reads usernames in the order of the codebook's data collection; the tests below also
			// use an index into this array as a grid row index.
			return Enumerable.Range(0, accounts.DataCollection.Count).Select(i => ((Quaretix.InShop.BusinessLayer.Account)accounts.DataCollection[i]).Username).ToArray();
		}

		static MasterEditForm Fill(MasterEditForm form, string username, string surname)
		{
			// Pumping first lets the newly opened edit window finish loading before its controls
			// are looked up by name.
			Designer.Pump();
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leUsername").Text = username;
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "lePassword").Text = "Heslo-1";
			Designer.Find<TextBox>(form.ClientUserControl, "tbSurname").Text = surname;
			return form;
		}

		[Fact]
		public void TheTreeItemShowsTheSeededCustomers()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				string[] usernames = Usernames(accounts);
				Assert.Contains("novak", usernames);
				Assert.Contains("firma", usernames);
				// The GUEST account is not listed, and every loaded account has exactly one grid
				// row.
				Assert.DoesNotContain("GUEST", usernames);
				Assert.Equal(usernames.Length, accounts.DataGrid.RowCount);
			}
		}

		[Fact]
		public void AFirmAddedFromTheDropDownIsSavedAndItsEditReadBack()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				ToolStripDropDownButton add = (ToolStripDropDownButton)accounts.ToolStrip.Items["btnAddCombo"];
				// The first drop-down item opens the firm edit window; Single below expects
				// exactly one edit form to be open.
				add.DropDownItems[0].PerformClick();
				MasterEditForm form = Fill(Application.OpenForms.OfType<MasterEditForm>().Single(), "zahrady", "Dvořák");
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCompanyName").Text = "Zahrady s.r.o.";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				// The company name is stored on the Firm row, reached from the account through its
				// Subject.
				Assert.Equal("Zahrady s.r.o.", (string)ShopDatabase.Scalar("SELECT F.strCompanyName FROM Account A INNER JOIN Subject S ON S.intIDSubject = A.intIDSubject " +
					"INNER JOIN Firm F ON F.intIDFirm = S.intIDFirm WHERE A.strUsername = N'zahrady'"));
				// The new account is looked up in the same codebook instance, so it must appear
				// without reopening the module.
				int row = Array.IndexOf(Usernames(accounts), "zahrady");
				Assert.True(row >= 0);

				// Opening the edit window for that row reads the saved record back. The changed
				// surname is then checked in the Address row that the subject uses as its contact
				// address.
				form = accounts.ProcessEditOneItem(row);
				Designer.Pump();
				Designer.Find<TextBox>(form.ClientUserControl, "tbSurname").Text = "Dvořáková";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				Assert.Equal("Dvořáková", (string)ShopDatabase.Scalar("SELECT D.strSurname FROM Account A INNER JOIN Subject S ON S.intIDSubject = A.intIDSubject " +
					"INNER JOIN Address D ON D.intIDAddress = S.intIDContactAddress WHERE A.strUsername = N'zahrady'"));
			}
		}

		[Fact]
		public void TheDetailOfASeededCustomerShowsHisNameAndAddress()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				accounts.DataGrid.ClearSelection();
				accounts.DataGrid.Rows[Array.IndexOf(Usernames(accounts), "novak")].Selected = true;
				// GridSelectionChanged is called directly after the row is selected, and the
				// assertions expect the detail text boxes to be filled by it.
				accounts.GridSelectionChanged();

				Assert.Equal("Jan Novák", Designer.Find<TextBox>(accounts, "tbFullName").Text);
				Assert.Equal("Zahradní 12, 11000 Praha", Designer.Find<TextBox>(accounts, "tbContactAddress").Text);
			}
		}

		[Fact]
		public void ACustomerWithoutOrdersIsDeleted()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				((ToolStripDropDownButton)accounts.ToolStrip.Items["btnAddCombo"]).DropDownItems[0].PerformClick();
				MasterEditForm form = Fill(Application.OpenForms.OfType<MasterEditForm>().Single(), "smazat", "Smazaný");
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCompanyName").Text = "Smazat s.r.o.";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				accounts.DataGrid.ClearSelection();
				accounts.DataGrid.Rows[Array.IndexOf(Usernames(accounts), "smazat")].Selected = true;
				// DialogAnswers answers the confirmation with Yes, and Done shows that a dialog
				// was actually shown and answered.
				using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Click(DialogResult.Yes)))
				{
					accounts.DeleteItem();
					Assert.True(answers.Done);
				}

				// Deleting sets bitIsDeleted on the account's ISObject row, which is why the row
				// can still be queried afterwards.
				Assert.True((bool)ShopDatabase.Scalar("SELECT I.bitIsDeleted FROM Account A INNER JOIN ISObject I ON I.intIDISObject = A.intIDISObject WHERE A.strUsername = @username",
					new SqlParameter("@username", "smazat")));
			}
		}

		[Fact]
		public void ASavedFilterKeepsItsSubLevelInTheLevelsGroup()
		{
			using (Designer designer = new Designer(database))
			{
				// a saved filter of the module: not built-in OR NOT (not built-in), true for every customer
				Guid module = new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}");
				FilterManager filters = new FilterManager(designer.Infrastructure);
				SelectCondition condition = new SelectCondition();
				condition.Constraint = filters.GetConstraints(module).Single(c => c.ConstraintName == "AccountBuiltIn");
				condition.SearchOperator = EnumSearchOperator.ISEQUAL;
				condition.Value = false;
				// The negated level is added as a child of the root, so the saved filter has two
				// nested levels.
				FilterLevel root = new FilterLevel(), negated = new FilterLevel();
				root.LogicalOperator = EnumLogicalOperator.OR;
				root.SelectConditions.Add(condition);
				negated.LogicalOperator = EnumLogicalOperator.NAND;
				negated.SelectConditions.Add(condition);
				root.ChildLevels.Add(negated);
				Filter filter = new Filter();
				filter.Name = "Všichni";
				filter.ModuleID = module;
				// The filter is saved for the account logged into the Designer session, so the
				// module finds it for that user.
				filter.AccountID = designer.Infrastructure.BusinessCore.UserSession.IDAccount;
				filter.Levels.Add(root);
				filters.SaveFilter(filter);

				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				string[] all = Usernames(accounts);
				// When the module opens, the saved filter is already selected in the filter
				// toolbar.
				Assert.Equal("Všichni", accounts.FilterToolbarControl.Filters[accounts.FilterToolbarControl.SelectedFilter]);
				// The activate button is looked up by name among the items of the toolbar's tool
				// strips, and pumping afterwards lets the list reload.
				accounts.FilterToolbarControl.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Name == "tsbActivateFilter").PerformClick();
				Designer.Pump();

				Assert.NotEmpty(all);
				// Because the condition holds for every customer, the filtered list must equal the
				// unfiltered one. Losing the child level on save would change the condition and
				// could shorten the list.
				Assert.Equal(all, Usernames(accounts));
			}
		}
	}
}
