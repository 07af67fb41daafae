/*
 * xUnit tests that load a protocol XML file into the WinForms ExchangeProtocolControl, into the
 * ExchangeProtocol class and into the error items dialog, and check the Czech texts they produce.
 * Each test gets a fresh LanguageManager from Czech(), so no language state is shared between
 * tests. The helpers reach non-public members by reflection: the protocol's ErrorneousItems list,
 * fields of error items and tips, and the ErrorTips type's getItem method.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.ExchangeProtocol;
using Quaretix.InShop.Designer.Languages;
using Xunit;

namespace InShop.Tests.ExchangeProtocol
{
	public class ExchangeProtocolTests
	{
		// The build's layout: out/tests/ExchangeProtocol.Tests/ next to out/Languages/.
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ExchangeProtocolTests).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// The shared sample protocol: the assertions below depend on its contents, such as three
		/// error items and two top-level tree nodes.
		/// </summary>
		static readonly string ProtocolFile = Path.Combine(TestDir, "Data", "protocol.xml");
		/// <summary>
		/// The assembly of the protocol control, used to look up the ErrorItem and ErrorTips types
		/// by name, since the tests do not reference them directly.
		/// </summary>
		static readonly Assembly Gui = typeof(ExchangeProtocolControl).Assembly;

		// The Designer's language: the Czech plug-in from the Languages folder.
		static LanguageManager Czech()
		{
			LanguageManager lm = new LanguageManager();
			// From out/tests/ExchangeProtocol.Tests, two ".." steps reach out, so this resolves to
			// out/Languages.
			lm.LanguageDirectory = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));
			lm.LoadLanguages();
			// Fails the calling test right away if the cs-CZ plug-in is missing, rather than later
			// on a Czech text comparison.
			Assert.True(lm.SelectLanguage("cs-CZ"));
			return lm;
		}

		static object Field(object o, string name)
		{
			// Finds public or non-public instance fields; an unknown name leaves f null, so
			// GetValue throws.
			FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return f.GetValue(o);
		}

		static IList ErrorItems(Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol protocol)
		{
			// Reads the non-public property under the name as the class spells it; the list holds
			// the error items in file order.
			return (IList)protocol.GetType().GetProperty("ErrorneousItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(protocol, null);
		}

		static object Tip(object tips, object errorItem)
		{
			// Resolves the overload by its ErrorItem parameter type; the result is the matching
			// tip or null, as the last assertion in the tips test relies on.
			MethodInfo getItem = tips.GetType().GetMethod("getItem", new Type[] { Gui.GetType("Quaretix.InShop.Designer.GUI.ExchangeProtocol.ErrorItem") });
			return getItem.Invoke(tips, new object[] { errorItem });
		}

		[Fact]
		public void ControlShowsTheProtocolSummaryAndActions()
		{
			using (Form form = new Form())
			{
				ExchangeProtocolControl control = new ExchangeProtocolControl();
				form.Controls.Add(control);
				form.Show();
				control.LanguageManager = Czech();
				// The FileName setter loads the file, since Loaded is checked straight after it;
				// the language is set first so the texts come out in Czech.
				control.FileName = ProtocolFile;

				Assert.True(control.Loaded);
				Assert.True(control.WasError);
				Assert.True(control.WithErrorItems);
				Assert.False(control.Cancelled);

				// Searches nested child controls too; indexing [0] throws if no control has that
				// name.
				ListView list = (ListView)control.Controls.Find("listView1", true)[0];
				// Each row becomes "text|subitem|…", so Contains matches a whole row, label and
				// value together.
				var rows = list.Items.Cast<ListViewItem>()
					.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();
				Assert.Contains("CELKOVÝ VÝSLEDEK|Neúspěšně", rows);
				// The first exception is a duplicate primary key: its short tip from ErrorTips.xml.
				Assert.Contains("První chyba|Záznam již existuje", rows);
				Assert.Contains("Verze Manageru|5.2.0", rows);
				Assert.Contains("WWW|http://127.0.0.1/shop/Exchange.asmx", rows);
				Assert.Contains("Doba do poslední akce|00:01:30", rows);
				Assert.Contains("Položek s chybou|3", rows);
				Assert.Contains("FÁZE:", rows);
				Label tip = (Label)control.Controls.Find("lblTip", true)[0];
				Assert.StartsWith("Záznam se stejným klíčem už v databázi je.", tip.Text);

				TreeView tree = (TreeView)control.Controls.Find("treeView1", true)[0];
				// Two top-level nodes: the first has two children, and its second child has one
				// child of its own.
				Assert.Equal(2, tree.Nodes.Count);
				// The skipped DataPacking action is left out; the subaction hangs under its action.
				Assert.Equal(2, tree.Nodes[0].Nodes.Count);
				Assert.Single(tree.Nodes[0].Nodes[1].Nodes);
				Assert.Equal(2, tree.Nodes[1].Nodes.Count);
			}
		}

		/// <summary>
		/// The joined protocol of a run whose actions wrote no protocol (DataExchange's JoinProtocols: an empty
		/// PROTOCOLS root) is shown with its summary and no actions, and without an error message.
		/// </summary>
		[Fact]
		public void ControlShowsAProtocolWithoutSectionsWithItsSummary()
		{
			// A unique temporary file name keeps runs apart; the finally block deletes the file.
			string file = Path.Combine(Path.GetTempPath(), "inshop-protocol-" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PROTOCOLS>\r\n</PROTOCOLS>\r\n");
			try
			{
				using (Form form = new Form())
				{
					ExchangeProtocolControl control = new ExchangeProtocolControl();
					form.Controls.Add(control);
					form.Show();
					control.LanguageManager = Czech();
					// A message box shown while loading is noted and closed, so that the test goes on.
					int messages = 0;
					// A WinForms timer ticks only while messages are pumped, so it fires during
					// loading only if loading shows something modal, such as a message box.
					using (Timer closer = new Timer())
					{
						closer.Interval = 200;
						closer.Tick += (sender, e) =>
						{
							foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
							{
								messages++;
								open.Close();
							}
						};
						closer.Start();
						control.FileName = file;
						closer.Stop();
					}

					// Zero means loading the empty protocol raised no dialog.
					Assert.Equal(0, messages);
					Assert.True(control.Loaded);
					ListView list = (ListView)control.Controls.Find("listView1", true)[0];
					Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "CELKOVÝ VÝSLEDEK");
					TreeView tree = (TreeView)control.Controls.Find("treeView1", true)[0];
					Assert.Empty(tree.Nodes);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ProtocolJoinsItsSectionsInFileOrder()
		{
			// Built straight from the file, without any control, to check the values the control
			// shows.
			var protocol = new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol(ProtocolFile, Czech());

			Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), protocol.StartTime);
			// The last section's start plus the time of its last action.
			Assert.Equal(new DateTime(2024, 3, 5, 10, 1, 30), protocol.LastTime);
			Assert.Equal("5.2.0", protocol.ManagerVersion);
			Assert.Equal("LocalImportAction", protocol.FirstErrorActionName);
			// Null because the sample protocol records no FTP address.
			Assert.Null(protocol.FirstFTPAddress);

			ProtocolException error = protocol.FirstException;
			Assert.Equal(ErrorTypeEnum.PRIMARYKEYVIOLATION, error.knownErrorType);
			Assert.Equal("Tabulka: dbo.Products", error.errorRemark);
		}

		[Fact]
		public void ErrorItemsAreClassifiedByTheShippedRules()
		{
			IList items = ErrorItems(new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol(ProtocolFile, Czech()));
			Assert.Equal(3, items.Count);

			Assert.Equal(ErrorTypeEnum.INVALIDNULLVALUE, Field(items[0], "knownErrorType"));
			Assert.Equal("Sloupec: Email, Tabulka: shop.dbo.Accounts", Field(items[0], "errorRemark"));
			// Recognised by the code itself, before the rules.
			Assert.Equal(ErrorTypeEnum.EEXCHANGEITEMMISSING, Field(items[1], "knownErrorType"));
			Assert.Equal("Uzel \"strEmail \" chybí v XML souboru: ACCOUNT", Field(items[1], "errorRemark"));
			// A database error no rule knows.
			Assert.Equal(ErrorTypeEnum.OTHERDBERROR, Field(items[2], "knownErrorType"));
			Assert.Null(Field(items[2], "remarksTable"));
		}

		[Fact]
		public void ErrorItemTipsComeByTypeOrByActionAndRemarks()
		{
			IList items = ErrorItems(new Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol(ProtocolFile, Czech()));

			// The error items dialog with the shipped ErrorTips.xml: the tip is found by the type alone.
			using (FormProtocolErrorItems form = new FormProtocolErrorItems())
			{
				form.LanguageManager = Czech();
				// The non-public ErrorList is set before Show; DoEvents then lets the form handle
				// its pending messages before the grid is read.
				form.GetType().GetProperty("ErrorList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, items, null);
				form.Show();
				Application.DoEvents();
				DataGridView grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
				Label tipLabel = (Label)form.Controls.Find("lblTip", true)[0];
				Assert.Equal(3, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				Assert.Equal("Nelze vložit prázdnou hodnotu (NULL)", grid.Rows[0].Cells[3].Value);
				// Moving the current cell to the second item makes the dialog show that item's tip
				// in lblTip.
				grid.CurrentCell = grid.Rows[1].Cells[0];
				Assert.StartsWith("V XML souboru chybí vyžadovaný uzel", tipLabel.Text);
			}

			// An action-specific tip for the remark values wins, whatever order its params list them in.
			object tips = Activator.CreateInstance(Gui.GetType("Quaretix.InShop.Designer.GUI.ExchangeProtocol.ErrorTips"));
			using (Stream s = File.OpenRead(Path.Combine(TestDir, "Data", "tips.xml")))
				tips.GetType().GetMethod("load", new Type[] { typeof(Stream) }).Invoke(tips, new object[] { s });
			object tip = Tip(tips, items[0]);
			Assert.Equal("Zákazník nemá e-mail", Field(tip, "shortText"));
			Assert.Equal("Doplňte e-mail zákazníka.", Field(tip, "longText"));
			// The third item, a database error with no remarks table, matches no tip in tips.xml.
			Assert.Null(Tip(tips, items[2]));
		}
	}
}
