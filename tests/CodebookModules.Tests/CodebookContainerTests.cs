using System;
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
	/// CodebookContainer (057): the shop's codebooks opened from the module's content tree items, one
	/// codebook shown at a time in the module's window, items edited in their edit window.
	/// </summary>
	[Collection("Designer")]
	public class CodebookContainerTests
	{
		const int Languages = 2001, Currencies = 2003;
		readonly ShopDatabase database;

		public CodebookContainerTests(ShopDatabase database)
		{
			this.database = database;
		}

		internal static BaseCodebook Shown(UserControl module)
		{
			return module.Controls.OfType<BaseCodebook>().Single(c => c.Visible);
		}

		internal static string[] Column(BaseCodebook codebook, string columnName)
		{
			int column = codebook.DataGrid.GridDefinition.Columns.FindIndex(c => c.Name == columnName);
			return Enumerable.Range(0, codebook.DataGrid.RowCount).Select(r => Convert.ToString(codebook.DataGrid.Rows[r].Cells[column].Value).Trim()).ToArray();
		}

		static int Count(string table)
		{
			return (int)ShopDatabase.Scalar("SELECT COUNT(*) FROM [" + table + "] T INNER JOIN ISObject I ON I.intIDISObject = T.intIDISObject WHERE I.bitIsDeleted = 0");
		}

		[Fact]
		public void TreeItemsOpenTheirCodebooksWithTheSeededRows()
		{
			using (Designer designer = new Designer(database))
			{
				Assert.Equal("Měny", designer.TreeItem(Currencies).Text);

				UserControl module = designer.Open(Currencies);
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

				Assert.Same(currencies, Shown(designer.Open(Currencies)));
			}
		}

		[Fact]
		public void AnEditedCurrencyIsSavedAndReadBack()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook currencies = Shown(designer.Open(Currencies));
				int row = Array.IndexOf(Column(currencies, "code"), "EUR");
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
				Assert.True(Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCode").ReadOnly);
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "Angličtina";
				((IMasterEditForm)form).Save();
				form.ForceClose();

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
				string code = (string)ShopDatabase.Scalar("SELECT strCode FROM Currency WHERE intIDCurrency = @id", new SqlParameter("@id", czk.IDCurrency));

				MasterEditForm form = currencies.ProcessEditOneItem(row);
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = "";
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leCode").Text = "XXX";
				using (DialogAnswers answers = new DialogAnswers(f => f.DialogResult = DialogResult.OK))
				{
					((IMasterEditForm)form).Save();
					Assert.True(answers.Done);
					Assert.Contains("Název", answers.Texts.Single());
				}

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
					designer.Infrastructure.DefaultCurrency = root;
				}
			}
		}
	}
}
