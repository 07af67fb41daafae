/*
 * Drives the Designer's codebook layer against a live shop database shared through the
 * DesignerDatabase fixture. Test parallelization is turned off because every test uses the same
 * main form, client area and message loop. A test builds a codebook into the shared client area
 * with Instantiate, then pumps Windows messages so loading and any dialogs run before it asserts.
 * Dialogs a test expects are answered by an AnswerMessage timer; the fixture's guard closes and
 * records any others, so each test ends by asserting none were recorded.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.Codebooks
{
	/// <summary>
	/// The codebook layer as the Designer's modules use it: a codebook put into a module's client area
	/// by CodebookHelper, items added and edited in MasterEditForm, the licence restrictions read through
	/// MSRestrictions and errors written by ProtocolSender.
	/// </summary>
	public class CodebookTests : IClassFixture<DesignerDatabase>
	{
		/// <summary>
		/// Fixed module identity handed to every instantiated codebook; the first test checks that
		/// the codebook reports it back.
		/// </summary>
		static readonly Guid ModuleID = new Guid("{FDFE6679-F551-4773-96A9-3E84B009E92F}");
		readonly DesignerDatabase database;

		public CodebookTests(DesignerDatabase database)
		{
			this.database = database;
			// The fixture outlives the tests and xUnit builds a new instance of this class per
			// test, so dialogs recorded by an earlier test are cleared before each one.
			database.StrayDialogs.Clear();
		}

		static void Pump()
		{
			// Twenty rounds of DoEvents with 5 ms sleeps, about 100 ms in all, let timers, layout
			// and deferred loading queued by the previous step run on this thread before anything
			// is inspected.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>Answers the first message box shown, after recording its text; closes leftovers after 10 s.</summary>
		static Func<string> AnswerMessage()
		{
			// Captured by both closures; it stays null until a dialog has been seen, which is also
			// what the returned function yields if none ever shows.
			string text = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			int ticks = 0;
			// The WinForms timer ticks on the UI thread, so it only runs while a test pumps
			// messages or a modal dialog runs its own loop; a dialog opened during Instantiate is
			// answered from inside that loop.
			timer.Tick += delegate
			{
				ticks++;
				// Expects the visible dialog to hold exactly one AVHTMLLabel; Single throws if it
				// holds none or several.
				DropShadowForm dialog = Application.OpenForms.OfType<DropShadowForm>().FirstOrDefault(f => f.Visible);
				if (dialog != null && text == null)
				{
					text = dialog.Controls.OfType<AVHTMLLabel>().Single().Text;
					dialog.DialogResult = DialogResult.OK;
				}
				// 100 ticks of 100 ms is the 10 s limit; after that the timer stops whether or not
				// a dialog appeared.
				if (text != null || ticks > 100)
					timer.Stop();
			};
			timer.Start();
			// The function reads the captured variable when it is called, so call it only after
			// the dialog has had a chance to show, as the restriction test does after Instantiate
			// has pumped.
			return () => text;
		}

		BaseCodebook Instantiate(BaseCodebook codebook)
		{
			// Removes the codebook of an earlier test so only this one sits in the shared panel.
			database.ClientArea.Controls.Clear();
			CodebookHelper.InstantiateCodebook(database.ClientArea, true, codebook, database.Infrastructure, database.Infrastructure.InterModuleMethodInvoker,
				new CodebookParameter("ShowDetailClientArea", true), new CodebookParameter("ModuleID", ModuleID));
			// Lets the codebook load its collection and fill the grid before callers read
			// DataCollection or DataGrid.
			Pump();
			return codebook;
		}

		static string Cell(BaseCodebook codebook, int row, string columnName)
		{
			// The index comes from the grid definition's column names; the grid's own columns are
			// assumed to follow the same order.
			int column = codebook.DataGrid.GridDefinition.Columns.FindIndex(c => c.Name == columnName);
			// Convert.ToString turns a null cell into an empty string, and Trim keeps surrounding
			// spaces in stored values out of comparisons.
			return Convert.ToString(codebook.DataGrid.Rows[row].Cells[column].Value).Trim();
		}

		static int Count(string table)
		{
			// Counts only rows whose ISObject is not flagged deleted, the same set a codebook is
			// expected to list; the table name is pasted in, so callers pass fixed names.
			return (int)DesignerDatabase.Scalar("SELECT COUNT(*) FROM [" + table + "] T INNER JOIN ISObject I ON I.intIDISObject = T.intIDISObject WHERE I.bitIsDeleted = 0");
		}

		[Fact]
		public void CodebookInstantiatedInAModuleShowsTheSeededCollection()
		{
			BaseCodebook codebook = Instantiate(new CurrenciesCodebook());

			Assert.Same(database.ClientArea, codebook.Parent);
			Assert.Equal(DockStyle.Fill, codebook.Dock);
			Assert.True(codebook.ShowDetailClientArea);
			Assert.Equal(ModuleID, codebook.ModuleID);
			// Ties the codebook to the database: the collection holds exactly the live rows of the
			// table.
			Assert.Equal(Count("Currency"), codebook.DataCollection.Count);
			Assert.Equal(codebook.DataCollection.Count, codebook.DataGrid.RowCount);
			// The columns come from the grid definition the install data ships, with their Czech headers.
			Assert.Equal(new[] { "code", "name", "rate" }, codebook.DataGrid.GridDefinition.Columns.Select(c => c.Name).ToArray());
			Assert.Equal("Kód", codebook.DataGrid.Columns[0].HeaderText);
			Assert.Contains("CZK", Enumerable.Range(0, codebook.DataGrid.RowCount).Select(r => Cell(codebook, r, "code")));
			Assert.Empty(database.StrayDialogs);
		}

		[Fact]
		public void MasterEditFormAddsAnItemAndThenEditsIt()
		{
			BaseCodebook codebook = Instantiate(new CurrenciesCodebook());
			int before = codebook.DataCollection.Count;

			// Add mode with index 0; PrepareMasterEditForm must run before the edit control is
			// read, because the test expects that control to be a CurrenciesCodebookEdit
			// afterwards.
			MasterEditForm form = codebook.GetMasterEditFormForEdit(EditorModes.Add, 0);
			codebook.PrepareMasterEditForm(form);
			UserControl edit = form.ClientUserControl;
			Assert.IsType<CurrenciesCodebookEdit>(edit);
			BaseBusinessObject added = null, updated = null;
			form.ObjectAddedEvent += delegate(BaseBusinessObject bbo) { added = bbo; };
			form.ObjectUpdatedEvent += delegate(BaseBusinessObject bbo) { updated = bbo; };
			// Shown with the main form as owner and then pumped so the edit control is created and
			// loaded before its fields are filled.
			form.Show(database.MainForm);
			Pump();

			((AVLabeledEdit)edit.Controls["leName"]).Text = "Testovací měna";
			((AVLabeledEdit)edit.Controls["leCode"]).Text = "TST";
			((AVLabeledEdit)edit.Controls["leSymbol"]).Text = "t";
			Assert.True(((IMasterEditControl)edit).IsDataChanged);
			((IMasterEditForm)form).Save();

			// The new item is saved, shown in the codebook and the window now edits it.
			Assert.NotNull(added);
			// The first save is an add, so only ObjectAddedEvent fires.
			Assert.Null(updated);
			Assert.True(added.PrimaryKey > 0);
			// After the add the form switches to Edit mode, which is why the second Save below
			// updates the same record instead of inserting another.
			Assert.Equal(EditorModes.Edit, form.EditorMode);
			Assert.False(((IMasterEditControl)edit).IsDataChanged);
			Assert.Equal("TST", (string)DesignerDatabase.Scalar("SELECT strCode FROM Currency WHERE intIDCurrency = @id", new SqlParameter("@id", added.PrimaryKey)));
			Assert.Equal("TST", form.Text);
			Assert.Equal(before + 1, codebook.DataGrid.RowCount);
			// form.Index points at the new item's position in the codebook's collection.
			Assert.Equal("TST", ((Currency)codebook.DataCollection[form.Index]).Code);

			// The same window then saves a change of the list's item as an update.
			((AVLabeledEdit)edit.Controls["leSymbol"]).Text = "tt";
			((IMasterEditForm)form).Save();
			// The updated object is the very instance held in the collection, not a copy.
			Assert.Same(codebook.DataCollection[form.Index], updated);
			Assert.Equal("tt", (string)DesignerDatabase.Scalar("SELECT strSymbol FROM Currency WHERE intIDCurrency = @id", new SqlParameter("@id", added.PrimaryKey)));

			// Pumping after ForceClose lets the close finish, so IsDisposed can be checked.
			form.ForceClose();
			Pump();
			Assert.True(form.IsDisposed);

			Assert.Empty(database.StrayDialogs);
		}

		[Fact]
		public void RestrictionsRefusePastTheLicencedPriceListCount()
		{
			// Two price lists are saved so the count is at least 2 and the licence limit of count
			// minus one below is at least 1.
			PriceList first = database.Infrastructure.BusinessCore.CreateNewPriceList();
			first.TextID = "Velkoobchod";
			first.Save();
			PriceList second = database.Infrastructure.BusinessCore.CreateNewPriceList();
			second.TextID = "Maloobchod";
			second.Save();
			int priceLists = Count("Pricelist");
			Assert.True(priceLists >= 2);

			// A licence that is no demo and allows one price list less than the shop has.
			DesignerDatabase.Execute("INSERT INTO Global_Restrictions (KeyName, Value, ValueType, Version, BuyEnabled, LastModified) VALUES ('demo_state', 'false', 'System.Boolean', NULL, 0, GETDATE())");
			// With 3 price lists, for example, the limit becomes 2, one below what the shop
			// already uses.
			DesignerDatabase.Execute("UPDATE Global_Restrictions SET Value = @value, Version = 'professional' WHERE KeyName = 'pricelist_count'", new SqlParameter("@value", (priceLists - 1).ToString()));
			// The finally block removes the demo row, restores the limit and clears cached
			// restrictions so later tests see an unlimited count.
			try
			{
				// Restrictions that are not loaded give no demo: the checks that need them refuse.
				Restrictions.CleanRestrictions();
				// With no infrastructure there is nothing to load from, so the restrictions report
				// neither loaded nor demo.
				MSRestrictions.Instance.Infrastructure = null;
				Assert.False(MSRestrictions.Instance.IsDemo);
				Assert.False(MSRestrictions.Instance.Loaded);

				// Setting the infrastructure loads the restrictions from the rows written above.
				MSRestrictions.Instance.Infrastructure = database.Infrastructure;
				Assert.False(MSRestrictions.Instance.IsDemo);
				Assert.True(MSRestrictions.Instance.Loaded);
				MSRestrictionProxy limit = MSRestrictions.Instance.RestrictionProxyList.Single(r => r.Key == "pricelist_count");
				Assert.Equal(priceLists - 1, (int)limit.Value);
				Assert.Equal("professional", limit.Licence);

				// The price list codebook warns as soon as it loads the list.
				Func<string> message = AnswerMessage();
				BaseCodebook codebook = Instantiate(new PriceListsCodebook());
				Assert.Equal(priceLists, codebook.DataGrid.RowCount);
				// With 3 price lists the message must contain the used count 3 and the allowed 2.
				Assert.Contains(string.Format("používáte {0} položek, povoleno je {1}", priceLists, priceLists - 1), message());

				// Checks restrictions directly against the same database; the broken one is
				// reported under its display name.
				RestrictionsInfo info = RestrictionChecker.CheckRestrictions(database.Infrastructure.DbEngine);
				Assert.Equal("ceníky", MSRestrictions.Instance.GetBrokenRestrictionsText(info.InvalidRestrictions));
				// One load, one warning.
				Assert.Empty(database.StrayDialogs);
			}
			finally
			{
				DesignerDatabase.Execute("DELETE FROM Global_Restrictions WHERE KeyName = 'demo_state'");
				// The limit goes back to int.MaxValue, so the restriction can no longer be
				// exceeded.
				DesignerDatabase.Execute("UPDATE Global_Restrictions SET Value = '2147483647', Version = NULL WHERE KeyName = 'pricelist_count'");
				Restrictions.CleanRestrictions();
			}
		}

		[Fact]
		public void ProtocolSenderWritesExceptionsAndEventsToTheDesignerLog()
		{
			// The log file is named after today's date inside the fixture's log directory, which
			// the fixture empties when it starts.
			string log = Path.Combine(database.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".logfile");
			Exception inner = new InvalidOperationException("Kurz nelze načíst");
			Exception error = new ApplicationException("Uložení měny selhalo", inner);
			// Throwing and catching gives the exception a stack trace, which is how the test
			// method's name reaches the log checked below.
			try { throw error; } catch (Exception e) { error = e; }

			ProtocolSender.Instance.LogException(error, database.Infrastructure, "měna TST");
			// The log is read right after each call, so the log object is expected to write it
			// synchronously.
			string written = File.ReadAllText(log);
			Assert.Contains("Uložení měny selhalo", written);
			Assert.Contains("měna TST", written);
			Assert.Contains("Kurz nelze načíst", written);
			Assert.Contains("ProtocolSenderWritesExceptionsAndEventsToTheDesignerLog", written);

			// Callers without an infrastructure use the one set for the whole Designer.
			ProtocolSender.Infrastructure = database.Infrastructure;
			try
			{
				ProtocolSender.Instance.LogEvent("Stav služby neznámý");
				ProtocolSender.Instance.LogException(new TimeoutException("Server neodpovídá"), "sql: SELECT 1");
			}
			finally
			{
				// Reset so later calls, including the one below, see no Designer-wide
				// infrastructure.
				ProtocolSender.Infrastructure = null;
			}
			written = File.ReadAllText(log);
			Assert.Contains("Stav služby neznámý", written);
			Assert.Contains("Server neodpovídá", written);
			Assert.Contains("sql: SELECT 1", written);

			// Without any infrastructure nothing is written and nothing is thrown.
			ProtocolSender.Instance.LogException(new Exception("bez protokolu"));
			// Checks the absence of the text because the call is only expected to return quietly.
			Assert.DoesNotContain("bez protokolu", File.ReadAllText(log));
		}
	}
}
