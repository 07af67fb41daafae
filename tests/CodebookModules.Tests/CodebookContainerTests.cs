/*
 * Shared helpers and tests for opening codebooks from the content tree and editing their items.
 * Shown picks the visible codebook of a module, Column reads one grid column as trimmed strings,
 * and Add clicks the Add button and returns the single edit window; CatalogueCodebooksTests uses
 * the same helpers. Changes are made in the edit window, saved through IMasterEditForm.Save and
 * checked with ShopDatabase.Scalar. Several tests then start a second Designer, so that the values
 * are read back from the database by a new session rather than from objects still in memory. The
 * validation test uses DialogAnswers to close the message box that blocks Save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.CodebookModules
{
	/// <summary>
	/// CodebookContainer (Quaretix.InShop.Designer.Modules.CodebookContainer): the shop's codebooks opened from the module's content tree items, one
	/// codebook shown at a time in the module's window, items edited in their edit window.
	/// </summary>
	[Collection("Designer")]
	public class CodebookContainerTests
	{
		/// <summary>
		/// Item ids of content tree agendas; other tree items appear as bare numbers in the
		/// captions test.
		/// </summary>
		const int Languages = 2001, Countries = 2002, Currencies = 2003, AccountGroups = 2008, PriceLists = 500000100, DeliveryMethods = 600000200;
		readonly ShopDatabase database;

		public CodebookContainerTests(ShopDatabase database)
		{
			this.database = database;
		}

		internal static BaseCodebook Shown(UserControl module)
		{
			// The module keeps one codebook per opened item and shows only the current one; Single
			// fails if none or more than one is visible, and Visible also needs every parent to be
			// shown.
			return module.Controls.OfType<BaseCodebook>().Single(c => c.Visible);
		}

		internal static string[] Column(BaseCodebook codebook, string columnName)
		{
			// The column is located by its name in the grid definition, and that index is used for
			// the cells; an unknown name gives -1 and the cell access throws.
			int column = codebook.DataGrid.GridDefinition.Columns.FindIndex(c => c.Name == columnName);
			// Convert.ToString turns a null cell into an empty string, and Trim removes padding,
			// so a cell holding "CZK " yields "CZK".
			return Enumerable.Range(0, codebook.DataGrid.RowCount).Select(r => Convert.ToString(codebook.DataGrid.Rows[r].Cells[column].Value).Trim()).ToArray();
		}

		static int Count(string table)
		{
			// Only rows whose ISObject is not flagged as deleted are counted, which is what the
			// grids show.
			return (int)ShopDatabase.Scalar("SELECT COUNT(*) FROM [" + table + "] T INNER JOIN ISObject I ON I.intIDISObject = T.intIDISObject WHERE I.bitIsDeleted = 0");
		}

		[Fact]
		public void TreeItemsOpenTheirCodebooksWithTheSeededRows()
		{
			using (Designer designer = new Designer(database))
			{
				// The tree texts are Czech because Designer selects the cs-CZ language.
				Assert.Equal("Měny", designer.TreeItem(Currencies).Text);

				UserControl module = designer.Open(Currencies);
				// The module is placed in ClientPanel, which Designer returns from
				// OnClientAreaNeeded.
				Assert.Same(designer.ClientPanel, module.Parent);
				BaseCodebook currencies = Shown(module);
				Assert.IsType<CurrenciesCodebook>(currencies);
				Assert.Equal(Count("Currency"), currencies.DataGrid.RowCount);
				Assert.Contains("CZK", Column(currencies, "code"));

				// another item shows its codebook in the same window; the first one is kept hidden
				BaseCodebook languages = Shown(designer.Open(Languages));
				Assert.IsType<LanguagesCodebook>(languages);
				Assert.False(currencies.Visible);
				Assert.Equal(Count("Language"), languages.DataGrid.RowCount);
				Assert.Contains("CS", Column(languages, "code"));

				// Opening the first item again makes the same codebook instance visible instead of
				// creating a new one.
				Assert.Same(currencies, Shown(designer.Open(Currencies)));

				// the seeded default price list by its name
				Assert.Contains("Výchozí ceník", Column(Shown(designer.Open(PriceLists)), "name"));
			}
		}

		/// <summary>A new item from the codebook's Add button, in its edit window.</summary>
		internal static MasterEditForm Add(BaseCodebook codebook)
		{
			codebook.ToolStrip.Items["btnAdd"].PerformClick();
			// Pump lets the click open the window before OpenForms is searched; Single then
			// requires exactly one edit window, so callers close earlier ones first.
			Designer.Pump();
			return Application.OpenForms.OfType<MasterEditForm>().Single();
		}

		[Fact]
		public void ANewCountryKeepsItsNameAndOpensAgain()
		{
			using (Designer designer = new Designer(database))
			{
				MasterEditForm form = Add(Shown(designer.Open(Countries)));
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Slovensko";
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leTextCode").Text = "SK";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				// The country's name is kept in LanguageAttrs of its LanguageDependant for the
				// active language, not in the Country row.
				Assert.Equal("Slovensko", (string)ShopDatabase.Scalar("SELECT A.strName FROM Country C INNER JOIN LanguageAttrs A ON A.intIDLanguageDependant = C.intIDLanguageDependant " +
					"WHERE C.strTextCode = N'SK' AND A.intIDLanguage = @language", new SqlParameter("@language", designer.Infrastructure.ActiveLanguage.IDLanguage)));
			}

			// A new Designer reads everything from the database, so the name shown here proves
			// what the first session stored.
			using (Designer designer = new Designer(database))
			{
				BaseCodebook countries = Shown(designer.Open(Countries));
				int row = Array.IndexOf(Column(countries, "code"), "SK");
				Assert.Equal("Slovensko", Column(countries, "name")[row]);
				MasterEditForm form = countries.ProcessEditOneItem(row);
				Designer.Pump();
				Assert.Equal("Slovensko", Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text);
				form.ForceClose();
			}
		}

		/// <summary>A saved country renamed in its window, then saved again with "Zakázat doručení" ticked, keeps its new name.</summary>
		[Fact]
		public void ARenamedCountryKeepsItsNewNameWhenSavedAgain()
		{
			using (Designer designer = new Designer(database))
			{
				MasterEditForm form = Add(Shown(designer.Open(Countries)));
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Rakousko";
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leTextCode").Text = "AT";
				((IMasterEditForm)form).Save();
				form.ForceClose();
			}

			using (Designer designer = new Designer(database))
			{
				BaseCodebook countries = Shown(designer.Open(Countries));
				// The row is recomputed each time because the grid can be rebuilt after every
				// save.
				Func<int> row = () => Array.IndexOf(Column(countries, "code"), "AT");
				MasterEditForm form = countries.ProcessEditOneItem(row());
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Rakouská republika";
				((IMasterEditForm)form).Save();
				form.ForceClose();
				Assert.Equal("Rakouská republika", Column(countries, "name")[row()]);

				form = countries.ProcessEditOneItem(row());
				Designer.Pump();
				Assert.Equal("Rakouská republika", Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text);
				Designer.Find<CheckBox>(form.ClientUserControl, "cbDisabled").Checked = true;
				((IMasterEditForm)form).Save();
				form.ForceClose();

				Assert.Equal("Rakouská republika", Column(countries, "name")[row()]);
				// The query matches only when the code, the disabled flag and the name were all
				// stored, so the second save must not undo the first rename.
				Assert.Equal("Rakouská republika", (string)ShopDatabase.Scalar("SELECT A.strName FROM Country C INNER JOIN LanguageAttrs A ON A.intIDLanguageDependant = C.intIDLanguageDependant " +
					"WHERE C.strTextCode = @code AND C.bitDisabled = @disabled AND A.intIDLanguage = @language", new SqlParameter("@code", "AT"), new SqlParameter("@disabled", true),
					new SqlParameter("@language", designer.Infrastructure.ActiveLanguage.IDLanguage)));
			}
		}

		[Fact]
		public void TheCheckBoxesOfTheCountryAndDeliveryMethodFormsHaveTheirCaptions()
		{
			using (Designer designer = new Designer(database))
			{
				MasterEditForm form = Add(Shown(designer.Open(Countries)));
				string country = Designer.Find<CheckBox>(form.ClientUserControl, "cbDisabled").Text;
				// Each window is closed before the next Add, whose Single needs only one edit
				// window open; the assertions come after both are closed.
				form.ForceClose();
				form = Add(Shown(designer.Open(DeliveryMethods)));
				string deliveryMethod = Designer.Find<CheckBox>(form.ClientUserControl, "cbUsageEnabled").Text;
				form.ForceClose();

				Assert.Equal("Zakázat doručení do této země", country);
				Assert.Equal("Způsob dopravy je povolen", deliveryMethod);
			}
		}

		/// <summary>Every box and check box of the codebooks' edit windows has its caption (the languages' Add asks first for a language).</summary>
		[Fact]
		public void EveryFieldOfTheCodebookEditFormsHasItsCaption()
		{
			using (Designer designer = new Designer(database))
			{
				List<string> missing = new List<string>();
				// Each id opens a codebook whose Add window is checked; Languages is left out
				// because its Add first asks for a language.
				foreach (int item in new[] { Countries, Currencies, 2004, 2005, 2007, AccountGroups, PriceLists, 600000100, DeliveryMethods, 200001, 111005100, 111005200 })
				{
					MasterEditForm form = Add(Shown(designer.Open(item)));
					foreach (Control field in Fields(form.ClientUserControl))
						if (string.IsNullOrEmpty(field is AVLabeledEdit ? ((AVLabeledEdit)field).LabelText : field.Text))
							missing.Add(form.ClientUserControl.GetType().Name + "." + field.Name);
					form.ForceClose();
				}
				Assert.Empty(missing);
			}
		}

		/// <summary>
		/// Fields walks the tree depth first and also descends into matched controls, so fields
		/// nested inside them are checked too.
		/// </summary>
		static IEnumerable<Control> Fields(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is AVLabeledEdit || control is CheckBox)
					yield return control;
				foreach (Control child in Fields(control))
					yield return child;
			}
		}

		[Fact]
		public void ANewCustomerGroupKeepsItsDiscount()
		{
			using (Designer designer = new Designer(database))
			{
				MasterEditForm form = Add(Shown(designer.Open(AccountGroups)));
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Velkoobchod";
				// The discount is not a column of AccountGroup; it is stored as a Discount linked
				// to the group's rights holder through DiscountForRightsHolder.
				Designer.Find<LabeledCurrencyEdit>(form.ClientUserControl, "leDiscount").Value = 5;
				((IMasterEditForm)form).Save();
				form.ForceClose();

				// The group is found by its ISObject text id, which holds the name typed into the
				// window.
				Assert.Equal(5.0, Convert.ToDouble(ShopDatabase.Scalar("SELECT D.numValue FROM AccountGroup G INNER JOIN ISObject I ON I.intIDISObject = G.intIDISObject " +
					"INNER JOIN DiscountForRightsHolder R ON R.intIDRightsHolder = G.intIDRightsHolder INNER JOIN Discount D ON D.intIDDiscount = R.intIDDiscount WHERE I.strTextID = N'Velkoobchod'")));
			}

			using (Designer designer = new Designer(database))
			{
				BaseCodebook groups = Shown(designer.Open(AccountGroups));
				MasterEditForm form = groups.ProcessEditOneItem(Array.IndexOf(Column(groups, "name"), "Velkoobchod"));
				Designer.Pump();
				// The second Designer reads the discount back from the database and shows it in
				// the same field.
				Assert.Equal(5.0, Designer.Find<LabeledCurrencyEdit>(form.ClientUserControl, "leDiscount").Value);
				form.ForceClose();
			}
		}

		[Fact]
		public void AnEditedCurrencyIsSavedAndReadBack()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook currencies = Shown(designer.Open(Currencies));
				int row = Array.IndexOf(Column(currencies, "code"), "EUR");
				// The business object is taken from DataCollection at the grid row, giving the key
				// used in the query below.
				Currency euro = (Currency)currencies.DataCollection[row];

				MasterEditForm form = currencies.ProcessEditOneItem(row);
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Euro (upraveno)";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				Assert.Equal("Euro (upraveno)", (string)ShopDatabase.Scalar("SELECT A.strName FROM Currency C INNER JOIN LanguageAttrs A ON A.intIDLanguageDependant = C.intIDLanguageDependant " +
					"WHERE C.intIDCurrency = @id AND A.intIDLanguage = @language", new SqlParameter("@id", euro.IDCurrency), new SqlParameter("@language", designer.Infrastructure.ActiveLanguage.IDLanguage)));
			}
		}

		[Fact]
		public void AnEditedLanguageIsSavedAndReadBackKeepingItsCode()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook languages = Shown(designer.Open(Languages));
				int row = Array.IndexOf(Column(languages, "code"), "EN");
				Language english = (Language)languages.DataCollection[row];

				MasterEditForm form = languages.ProcessEditOneItem(row);
				Designer.Pump();
				// An existing language's code cannot be edited; only the name changes.
				Assert.True(Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCode").ReadOnly);
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Angličtina";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				// A language keeps its name directly in Language.strName, not in LanguageAttrs.
				Assert.Equal("Angličtina", (string)ShopDatabase.Scalar("SELECT strName FROM Language WHERE intIDLanguage = @id", new SqlParameter("@id", english.IDLanguage)));
			}
		}

		[Fact]
		public void AnEditWithoutTheRequiredNameIsRefusedAndNothingIsSaved()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook currencies = Shown(designer.Open(Currencies));
				int row = Array.IndexOf(Column(currencies, "code"), "CZK");
				Currency czk = (Currency)currencies.DataCollection[row];
				// The stored code is read before the edit, to prove later that the refused save
				// wrote nothing.
				string code = (string)ShopDatabase.Scalar("SELECT strCode FROM Currency WHERE intIDCurrency = @id", new SqlParameter("@id", czk.IDCurrency));

				MasterEditForm form = currencies.ProcessEditOneItem(row);
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "";
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCode").Text = "XXX";
				// The validation message is modal and blocks Save; setting its DialogResult closes
				// it.
				using (DialogAnswers answers = new DialogAnswers(f => f.DialogResult = DialogResult.OK))
				{
					((IMasterEditForm)form).Save();
					Assert.True(answers.Done);
					// Texts.Single also proves that exactly one dialog was shown.
					Assert.Contains("Vyplňte položku 'Název'.", answers.Texts.Single());
				}

				// The form still reports unsaved changes, and the code in the database is
				// unchanged although leCode was set to "XXX".
				Assert.True(((IMasterEditControl)form.ClientUserControl).IsDataChanged);
				Assert.Equal(code, (string)ShopDatabase.Scalar("SELECT strCode FROM Currency WHERE intIDCurrency = @id", new SqlParameter("@id", czk.IDCurrency)));
				form.ForceClose();
			}
		}

		[Fact]
		public void ADefaultCurrencyChangeRefreshesTheShownCodebook()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook currencies = Shown(designer.Open(Currencies));
				int rows = currencies.DataGrid.RowCount;
				Currency root = designer.Infrastructure.DefaultCurrency;

				// The currency is created and saved through the business core, not through the
				// codebook, so only the broadcast can make it appear in the grid.
				Currency added = designer.Infrastructure.BusinessCore.CreateCurrency();
				added.AddLanguageAttrs(designer.Infrastructure.ActiveLanguage).Name = "Zlotý";
				added.Code = "PLN";
				added.Save();
				try
				{
					// the core's broadcast of the changed default currency
					designer.Infrastructure.DefaultCurrency = added;
					Assert.Equal(rows + 1, currencies.DataGrid.RowCount);
					Assert.Contains("PLN", Column(currencies, "code"));
				}
				finally
				{
					// The root currency is restored even on failure, because later tests in the
					// shared session expect it as the default.
					designer.Infrastructure.DefaultCurrency = root;
				}
			}
		}
	}
}
