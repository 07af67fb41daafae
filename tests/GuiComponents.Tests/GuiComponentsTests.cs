/*
 * Drives the designer's WinForms components in real, shown Forms and checks what each one keeps,
 * shows or reports. The data grid binds a collection of empty rows and pages it in the background,
 * and PumpUntil runs the message loop until its finish event arrives. A FormPlacementManager,
 * built fresh in each test with an SQLConfig made from null, saves bounds and named control
 * properties when a form closes or on SaveProperties. The same manager reads them back for a later
 * form or control under the same context. The log viewer and explorer read LogProtocol.xml files
 * serialized into temporary folders, which each test deletes in a finally block. Further tests
 * cover theme colours, the progress grid, HTML label, warning panel, property grid, tab control
 * and string tokenizer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Message = Quaretix.InShop.DataConnectors.Log.File.Message;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules;
using Xunit;

namespace InShop.Tests.GuiComponents
{
	public class GuiComponentsTests
	{
		/// <summary>
		/// Returns when done yields true or after about 20 seconds, whichever comes first. A
		/// timeout does not throw; the caller's next assert reports it.
		/// </summary>
		static void PumpUntil(Func<bool> done)
		{
			// The deadline is wall-clock time, so the loop stops after the same span however slow
			// each pass is.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				// Application.DoEvents runs queued window messages on this thread. Without it,
				// this thread is busy polling, and anything the grid queues to it before raising
				// its finish event would never run.
				Application.DoEvents();
				// The pause keeps the loop from spinning; at 10 ms per pass the 20-second limit
				// allows roughly 2000 passes.
				System.Threading.Thread.Sleep(10);
			}
		}

		// A row of the collection; the grid reads its cells through the codebook, not from the items.
		class Row : IInShopItem
		{
			/// <summary>
			/// Every name gives null, so a Row carries no data of its own.
			/// </summary>
			public object GetValue(string name) { return null; }
		}

		/// <summary>
		/// Builds a collection of count empty rows; a count of 0 gives an empty collection.
		/// </summary>
		static EnhInshopCollection Items(int count)
		{
			Row[] items = new Row[count];
			for (int i = 0; i < count; i++)
				items[i] = new Row();
			return new EnhInshopCollection(items);
		}

		[Fact]
		public void DataGridBindsACollectionAndPagesItInTheBackground()
		{
			using (Form form = new Form())
			{
				AVDataGrid grid = new AVDataGrid();
				form.Controls.Add(grid);
				form.Show();
				List<int> pages = new List<int>();
				bool started = false, finished = false;
				// The three handlers record what the background load reports: that it started,
				// each progress value, and that it finished.
				grid.OnBackgroundDataLoadStart += delegate { started = true; };
				grid.OnBackgroundDataLoadProgress += delegate (object s, System.ComponentModel.ProgressChangedEventArgs e) { pages.Add(e.ProgressPercentage); };
				grid.OnBackgroundDataLoadFinish += delegate { finished = true; };
				// The codebook loads the grid's columns before it binds the collection.
				grid.Columns.Add("Name", "Name");
				// Pages of two rows: with five items, pages begin at records 0, 2 and 4.
				grid.PageSize = 2;

				EnhInshopCollection collection = Items(5);
				// Binding the collection is what starts the load. The started assert below runs
				// with no message pumping, so the start event must be raised within this setter.
				grid.Collection = collection;

				// All five rows count at once, before the later pages have been pulled.
				Assert.Equal(5, grid.RowCount);
				Assert.True(started);
				// The finish event needs the message loop running, so the test pumps until it
				// arrives.
				PumpUntil(() => finished);
				Assert.True(finished);
				// Fetching must be back to false once the load has finished.
				Assert.False(grid.Fetching);
				// The first page is left to the grid; the loader pulls the pages from record 2 on.
				Assert.Equal(new int[] { 2, 4 }, pages.ToArray());
				// The pages began at 2 and 4, and the collection is left at record 4, the start of
				// the last page.
				Assert.Equal(4, collection.RecNo);
			}
		}

		/// <summary>
		/// PageSize 0 turns paging off: all three rows are counted, no background load starts, and
		/// Fetching stays false.
		/// </summary>
		[Fact]
		public void DataGridWithoutPageSizeDoesNotPage()
		{
			using (Form form = new Form())
			{
				AVDataGrid grid = new AVDataGrid();
				form.Controls.Add(grid);
				form.Show();
				bool started = false;
				grid.OnBackgroundDataLoadStart += delegate { started = true; };
				grid.Columns.Add("Name", "Name");
				grid.PageSize = 0;
				grid.Collection = Items(3);
				Assert.Equal(3, grid.RowCount);
				Assert.False(started);
				Assert.False(grid.Fetching);
			}
		}

		/// <summary>
		/// The name is fixed, so every form built here shares one stored placement under the
		/// "Tests" context. StartPosition Manual makes WinForms honour the Bounds set here rather
		/// than place the form itself. The form is registered before Show, so the manager is
		/// already watching when the form loads.
		/// </summary>
		static Form PlacedForm(FormPlacementManager manager)
		{
			Form form = new Form();
			form.Name = "PlacementTestForm";
			form.StartPosition = FormStartPosition.Manual;
			form.FormBorderStyle = FormBorderStyle.Sizable;
			form.Bounds = new Rectangle(10, 10, 200, 150);
			manager.RegisterForm(form, "Tests");
			return form;
		}

		[Fact]
		public void FormPlacementIsSavedOnCloseAndRestoredOnLoad()
		{
			FormPlacementManager manager = new FormPlacementManager();
			// The placement saved by the first form is read back by the second through this same
			// manager instance.
			manager.SQLConfig = new SQLConfig(null);

			Form first = PlacedForm(manager);
			first.Show();
			first.Bounds = new Rectangle(40, 30, 260, 170);
			// Closing the form is what saves its bounds of 40,30 with a size of 260×170.
			first.Close();

			using (Form second = PlacedForm(manager))
			{
				second.Show();
				// The second form starts at 10,10 with a size of 200×150, so equal bounds mean the
				// saved values replaced those.
				Assert.Equal(new Rectangle(40, 30, 260, 170), second.Bounds);
				Assert.Equal(FormWindowState.Normal, second.WindowState);
			}
		}

		[Fact]
		public void StoredPositionIsUsedOnlyWhereTheWholeFormFits()
		{
			FormPlacementManager manager = new FormPlacementManager();
			manager.SQLConfig = new SQLConfig(null);
			// The working area of the primary screen, which excludes the taskbar, is the area the
			// form must fit inside.
			Rectangle area = Screen.PrimaryScreen.WorkingArea;

			Form first = PlacedForm(manager);
			first.Show();
			// Right edge beyond the working area: the size is kept, the position is not.
			first.Bounds = new Rectangle(area.Width - 100, 20, 220, 140);
			first.Close();

			using (Form second = PlacedForm(manager))
			{
				second.Show();
				// The test expects the saved Top of 20 with Left back at PlacedForm's 10 and the
				// saved size of 220×140.
				Assert.Equal(new Size(220, 140), second.Size);
				Assert.Equal(10, second.Left);
				Assert.Equal(20, second.Top);
			}
		}

		[Fact]
		public void ControlPropertiesAreSavedAndLoadedPerControlType()
		{
			FormPlacementManager manager = new FormPlacementManager();
			manager.SQLConfig = new SQLConfig(null);
			using (Form form = new Form())
			{
				SplitContainer split = new SplitContainer();
				split.Size = new Size(300, 200);
				form.Controls.Add(split);
				form.Show();
				// LoadProperties comes first and names the properties for the "Tests" context; the
				// values set afterwards are what SaveProperties stores.
				manager.LoadProperties(split, "Tests", new string[] { "Orientation", "SplitterDistance" });
				split.SplitterDistance = 120;
				split.Orientation = Orientation.Horizontal;
				manager.SaveProperties(split, "Tests");

				SplitContainer other = new SplitContainer();
				other.Size = new Size(300, 200);
				form.Controls.Add(other);
				// A different SplitContainer instance receives the saved values, so storage is
				// keyed by control type and context, not by the instance.
				manager.LoadProperties(other, "Tests", new string[] { "Orientation", "SplitterDistance" });
				Assert.Equal(Orientation.Horizontal, other.Orientation);
				Assert.Equal(120, other.SplitterDistance);
				// Another context keeps its own values.
				Assert.Null(manager.loadProperty(other, "Other", "SplitterDistance"));
			}
		}

		[Fact]
		public void ThemeColoursAreFreshAndThemeFormColoursTheControls()
		{
			ColorElementData background = ThemeColorManager.GetColorElementData(ColorElement.FormBackground);
			Assert.NotNull(background);
			// Each call returns a new instance, so two calls for the same element are never the
			// same object.
			Assert.NotSame(background, ThemeColorManager.GetColorElementData(ColorElement.FormBackground));
			ColorElementData gradient = ThemeColorManager.GetColorElementData(ColorElement.GradientPanel);
			Assert.True(gradient.Gradient);
			Assert.NotEqual(Color.Empty, gradient.SecondColor);
			// A value outside the defined elements gives null rather than throwing.
			Assert.Null(ThemeColorManager.GetColorElementData((ColorElement)1000));

			using (Form form = new Form())
			{
				// Red is set first, so a matching colour afterwards proves ThemeForm overwrote it.
				form.BackColor = Color.Red;
				Panel panel = new Panel();
				AVDataGrid grid = new AVDataGrid();
				CheckedListBox list = new CheckedListBox();
				// The grid and list sit inside a panel, so the asserts check that ThemeForm
				// reaches controls below the form's direct children.
				panel.Controls.Add(grid);
				panel.Controls.Add(list);
				form.Controls.Add(panel);
				ThemeColorManager.ThemeForm(form);

				Assert.Equal(background.FirstColor, form.BackColor);
				// Nested controls are themed too.
				Assert.Equal(ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor, grid.DefaultCellStyle.BackColor);
				Assert.Equal(ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor, grid.AlternatingRowsDefaultCellStyle.BackColor);
				// ThemeForm also sets CheckOnClick on the list, which is a behaviour setting, not
				// a colour.
				Assert.True(list.CheckOnClick);
			}

			using (UserControl transparent = new UserControl())
			{
				// A transparent background is expected to survive ThemeForm unchanged.
				transparent.BackColor = Color.Transparent;
				ThemeColorManager.ThemeForm(transparent);
				Assert.Equal(Color.Transparent, transparent.BackColor);
			}
		}

		[Fact]
		public void LogViewerShowsTheMessagesOfALogFolder()
		{
			// A log folder as LogManager leaves it: LogProtocol.xml and the backup folders.
			string folder = Path.Combine(Path.GetTempPath(), "GuiComponentsLog" + Guid.NewGuid().ToString("N"));
			// The backup folder is made so the folder has the same layout as a real log folder.
			Directory.CreateDirectory(Path.Combine(folder, BackupFolder.Miscellaneously.ToString()));
			LogProtocol protocol = new LogProtocol();
			protocol.Header.Action = Quaretix.InShop.DataConnectors.Log.Action.Import;
			// SuccessWithWarnings is the state the result label is checked against below.
			protocol.Header.ResultState = States.SuccessWithWarnings;
			protocol.DataProviderSection.Messages.Add(new Message(MessageType.Info, "read"));
			protocol.DataProviderSection.Messages.Add(new Message(MessageType.Warning, "slow"));
			TransformSection transform = new TransformSection();
			transform.SourceDataFile = "in.xml";
			transform.StyleSheet = "orders.xsl";
			transform.TargetDataFile = "out.xml";
			transform.Messages.Add(new Message(MessageType.Error, "bad row"));
			protocol.TransformSection.Add(transform);
			// The protocol is written with XmlSerializer under the file name the viewer reads.
			using (FileStream fs = new FileStream(Path.Combine(folder, "LogProtocol.xml"), FileMode.Create))
				new XmlSerializer(typeof(LogProtocol)).Serialize(fs, protocol);

			try
			{
				using (Form form = new Form())
				{
					LogProtocolViewer viewer = new LogProtocolViewer();
					form.Controls.Add(viewer);
					form.Show();
					viewer.ShowSelectedLogFolder(folder);

					Assert.True(viewer.Enabled);
					// Controls.Find with true searches every nested control by name; the grid's
					// DataSource is the list the viewer built.
					List<UIItemTransform> transforms = (List<UIItemTransform>)((DataGridView)viewer.Controls.Find("dgwTransfromLog", true)[0]).DataSource;
					// One transform section with one message gives one row. That row carries the
					// message text and the section's stylesheet, source file and target file.
					Assert.Single(transforms);
					Assert.Equal("bad row", transforms[0].Text);
					Assert.Equal("orders.xsl", transforms[0].Stylesheet);
					Assert.Equal("out.xml", transforms[0].TargetFile);
					Assert.Equal("in.xml", transforms[0].SourceFile);
					// Info messages are filtered out until their box is checked.
					List<UIItem> provider = (List<UIItem>)((DataGridView)viewer.Controls.Find("dgwDataProviderLog", true)[0]).DataSource;
					Assert.Equal(new string[] { "slow" }, provider.ConvertAll(i => i.Text).ToArray());
					// The label shows the Czech wording for SuccessWithWarnings.
					Assert.Equal("Dokončeno s varováním", viewer.Controls.Find("lblResult", true)[0].Text);
				}
			}
			finally
			{
				// The finally block deletes the folder even when an assert has failed.
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ListItemPropertyIsSavedAndLoadedByIndex()
		{
			FormPlacementManager manager = new FormPlacementManager();
			manager.SQLConfig = new SQLConfig(null);
			using (Form form = new Form())
			{
				ListBox list = new ListBox();
				list.Items.AddRange(new object[] { "first", "second" });
				form.Controls.Add(list);
				form.Show();
				// "Items:1" names item 1 of the list only, so only that entry is saved and
				// restored.
				manager.LoadProperties(list, "Tests", new string[] { "Items:1" });
				list.Items[1] = "changed";
				manager.SaveProperties(list, "Tests");

				ListBox other = new ListBox();
				other.Items.AddRange(new object[] { "first", "second" });
				form.Controls.Add(other);
				manager.LoadProperties(other, "Tests", new string[] { "Items:1" });
				// Loading into another list of the same type replaces its item 1 with "changed"
				// and leaves item 0 as it was.
				Assert.Equal(new object[] { "first", "changed" }, new object[] { other.Items[0], other.Items[1] });
			}
		}

		[Fact]
		public void LogViewerShowsNothingOldForAFolderWithoutLogProtocol()
		{
			string folder = Path.Combine(Path.GetTempPath(), "GuiComponentsLog" + Guid.NewGuid().ToString("N"));
			// The second folder has the backup folder but no LogProtocol.xml.
			string empty = Path.Combine(Path.GetTempPath(), "GuiComponentsLog" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, BackupFolder.Miscellaneously.ToString()));
			Directory.CreateDirectory(Path.Combine(empty, BackupFolder.Miscellaneously.ToString()));
			LogProtocol protocol = new LogProtocol();
			protocol.Header.Action = Quaretix.InShop.DataConnectors.Log.Action.Import;
			protocol.DataProviderSection.Messages.Add(new Message(MessageType.Warning, "slow"));
			using (FileStream fs = new FileStream(Path.Combine(folder, "LogProtocol.xml"), FileMode.Create))
				new XmlSerializer(typeof(LogProtocol)).Serialize(fs, protocol);

			try
			{
				using (Form form = new Form())
				{
					LogProtocolViewer viewer = new LogProtocolViewer();
					form.Controls.Add(viewer);
					form.Show();
					viewer.ShowSelectedLogFolder(folder);
					DataGridView providerGrid = (DataGridView)viewer.Controls.Find("dgwDataProviderLog", true)[0];
					// Only the warning row appears, so the provider grid was filled from the first
					// folder.
					Assert.Single((List<UIItem>)providerGrid.DataSource);

					// Switching to the folder with no protocol must empty the grid and the type
					// label, and show the new path.
					viewer.ShowSelectedLogFolder(empty);
					Assert.Empty((List<UIItem>)providerGrid.DataSource);
					Assert.Equal(string.Empty, viewer.Controls.Find("lblType", true)[0].Text);
					Assert.Equal(empty, viewer.Controls.Find("tbProtocolPath", true)[0].Text);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
				Directory.Delete(empty, true);
			}
		}

		[Fact]
		public void LogExplorerWithoutDatabaseNameListsARunOfItsServer()
		{
			// A month folder of today with one run of the server's shop, as LogManager leaves it.
			string root = Path.Combine(Path.GetTempPath(), "GuiComponentsLogs" + Guid.NewGuid().ToString("N"));
			// The month folder is named from today's date as a two-digit month, a hyphen and a
			// four-digit year.
			string run = Path.Combine(root, DateTime.Today.ToString("MM-yyyy"), "run1");
			Directory.CreateDirectory(Path.Combine(run, BackupFolder.Miscellaneously.ToString()));
			LogProtocol protocol = new LogProtocol();
			// The data store's server, "sqlsrv", matches the SqlServer set below; its third value,
			// "Obchod", is checked against the node's text.
			protocol.Header.DataStore = new DataStoreInfo("sqlsrv", "shop", "Obchod");
			using (FileStream fs = new FileStream(Path.Combine(run, "LogProtocol.xml"), FileMode.Create))
				new XmlSerializer(typeof(LogProtocol)).Serialize(fs, protocol);

			try
			{
				using (Form form = new Form())
				{
					LogProtocolExplorer explorer = new LogProtocolExplorer();
					form.Controls.Add(explorer);
					form.Show();
					explorer.LogFolderRoot = root;
					// No database name: the runs of any database on the server.
					explorer.SqlServer = "sqlsrv";
					// DataRefresh rebuilds the tree from LogFolderRoot and the server filter set
					// above.
					explorer.DataRefresh();

					// TreeNodeCollection.Find matches node names, not their text, so the run's
					// node is named after its folder.
					TreeNode[] found = ((TreeView)explorer.Controls.Find("trvDateFolder", true)[0]).Nodes.Find("run1", true);
					Assert.Single(found);
					// The node's text must not include the data store's third value.
					Assert.DoesNotContain("Obchod", found[0].Text);
				}
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void LogExplorerListsARunLoggedWithTheBackupSwitchedOff()
		{
			// A month folder of today with one run as LogManager leaves it when its backup is off:
			// LogProtocol.xml and no backup folders.
			string root = Path.Combine(Path.GetTempPath(), "GuiComponentsLogs" + Guid.NewGuid().ToString("N"));
			string run = Path.Combine(root, DateTime.Today.ToString("MM-yyyy"), "run1");
			// Only the run folder is made, with no backup folders beside the protocol.
			Directory.CreateDirectory(run);
			LogProtocol protocol = new LogProtocol();
			protocol.Header.Action = Quaretix.InShop.DataConnectors.Log.Action.Import;
			protocol.Header.ResultState = States.Success;
			using (FileStream fs = new FileStream(Path.Combine(run, "LogProtocol.xml"), FileMode.Create))
				new XmlSerializer(typeof(LogProtocol)).Serialize(fs, protocol);

			try
			{
				using (Form form = new Form())
				{
					LogProtocolExplorer explorer = new LogProtocolExplorer();
					form.Controls.Add(explorer);
					form.Show();
					explorer.LogFolderRoot = root;
					// No server is set here; the run must still be listed once.
					explorer.DataRefresh();

					Assert.Single(((TreeView)explorer.Controls.Find("trvDateFolder", true)[0]).Nodes.Find("run1", true));
				}
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void ProgressGridKeepsTheProgressGivenWithItsMaximum()
		{
			using (Quaretix.InShop.ProgressGrid grid = new Quaretix.InShop.ProgressGrid(null))
			{
				// The fourth argument comes back as Progress (500), with 1000 as the maximum.
				Guid action = grid.AddAction("Import", string.Empty, 0, 500, 1000);
				Assert.Equal(500, grid.GetAction(action).Progress);
				Guid first = grid.AddSubAction(action, "Orders", string.Empty, 0, 150, 400);
				Guid second = grid.AddSubAction(action, "Customers", string.Empty, 0, 0, 10);
				Assert.Equal(150, grid.GetSubAction(first).Progress);
				grid.UpdateGridLayout();
				// Once UpdateGridLayout has run, the previous sub-action of the second is the
				// first; the first has none and gives Guid.Empty.
				Assert.Equal(first, grid.GetPreviousSubAction(second));
				Assert.Equal(Guid.Empty, grid.GetPreviousSubAction(first));

				// The exchange adds its actions before it knows their count, then counts them up.
				Guid exchange = grid.AddAction("Export", string.Empty, 0, 0, -1);
				Assert.Equal(0, grid.GetAction(exchange).Progress);
				grid.GetAction(exchange).MaximumProgress = 2;
				// After the maximum is set to 2, progress 0 + 1 is accepted and reads back as 1.
				grid.ProgressAction(exchange, grid.GetAction(exchange).Progress + 1, string.Empty);
				Assert.Equal(1, grid.GetAction(exchange).Progress);
			}
		}

		[Fact]
		public void HtmlLabelDisposedThroughUsingIsDisposed()
		{
			AVHTMLLabel label;
			// The using block disposes the label at its end, so IsDisposed must be true
			// afterwards.
			using (label = new AVHTMLLabel())
			{
				label.Text = "<b>text</b>";
			}
			Assert.True(label.IsDisposed);
		}

		[Fact]
		public void ClearingTheWarningsHidesTheActionButton()
		{
			using (Form form = new Form())
			{
				WarningPanel panel = new WarningPanel();
				// With AutoHide off, the test checks only the action button that AddWarning shows
				// and ClearAll hides.
				panel.AutoHide = false;
				form.Controls.Add(panel);
				form.Show();
				panel.AddWarning("Eshop is not published", "Publish", "publish");
				Control button = panel.Controls.Find("actionButton", true)[0];
				Assert.True(button.Visible);
				panel.ClearAll();
				Assert.False(button.Visible);
			}
		}

		[Fact]
		public void IntegerPropertyRowTakesAnIntValue()
		{
			using (Form form = new Form())
			{
				AVPropertyGrid grid = new AVPropertyGrid();
				form.Controls.Add(grid);
				form.Show();
				// The integer row's editor is a CurrencyEdit, whose Value is a double.
				grid.AddIntegerPropertyItem("Expiration", "Expiration", int.MinValue, false);
				// An int set on the item reads back from the editor as 30d.
				grid.Items[0].Value = 30;
				Assert.Equal(30d, ((CurrencyEdit)grid.Items[0].Component).Value);
			}
		}

		[Fact]
		public void TabSelectedInCodeAfterTheStripWidensIsSelected()
		{
			using (Form form = new Form())
			{
				form.ClientSize = new Size(900, 200);
				AVTabControl tabs = new AVTabControl();
				// Six tabs in a 120-wide control; the control is then widened to 880 before a tab
				// is selected in code.
				tabs.Width = 120;
				form.Controls.Add(tabs);
				for (int i = 0; i < 6; i++)
					tabs.AddTab("Zalozka " + i);
				form.Show();
				tabs.Refresh();
				int changes = 0;
				// The handler is attached after the first paint, so it counts only the selection
				// below.
				tabs.OnTabChanged += delegate { changes++; };

				tabs.Width = 880;
				tabs.SelectedTab = 4;
				Assert.Equal(4, tabs.SelectedTab);
				// Selecting tab 4 after the strip widens must raise exactly one change.
				Assert.Equal(1, changes);
				tabs.Refresh();
			}
		}

		[Fact]
		public void TokenizerKeepsEveryCharacterAndSplitsByKind()
		{
			string css = "a { color: \"x y\"; } /* note */\r\nb";
			StringTokenizer tokenizer = new StringTokenizer(css);
			tokenizer.Options.RemarksEnabled = true;
			List<Token> tokens = new List<Token>();
			// The loop stops at the EOF token, which is not added to the list.
			for (Token t = tokenizer.Next(); t.Kind != TokenKind.EOF; t = tokenizer.Next())
				tokens.Add(t);

			// every character but a remark's delimiters
			Assert.Equal(css.Replace("/* note */", "note"), string.Concat(tokens.ConvertAll(t => t.Value)));
			Assert.Contains(tokens, t => t.Kind == TokenKind.QuotedString && t.Value == "\"x y\"");
			Assert.Contains(tokens, t => t.Kind == TokenKind.Remark && t.Value == "note");
			Token last = tokens[tokens.Count - 1];
			Assert.Equal(TokenKind.Word, last.Kind);
			Assert.Equal(2, last.Line);
			Assert.Equal(1, last.Column);

			// A quote without its pair on the line is a symbol; IgnoreWhiteSpace drops the spaces.
			tokenizer = new StringTokenizer("x = 'open\nnext");
			tokenizer.IgnoreWhiteSpace = true;
			Assert.Equal("x", tokenizer.Next().Value);
			// The "=" is the second token, because the space before it is skipped.
			Assert.Equal(TokenKind.Symbol, tokenizer.Next().Kind);
			Token quote = tokenizer.Next();
			Assert.Equal(TokenKind.Symbol, quote.Kind);
			Assert.Equal("'", quote.Value);
		}
	}
}
