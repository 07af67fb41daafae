using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Windows.Forms;
using System.Anoop.Graph;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.AboutEnquiry
{
	/// <summary>
	/// AboutBox (Quaretix.InShop.Designer.Modules.AboutBox): the About window from its Help menu item, the new-version check against the update server, the
	/// demo data, licence and shop items of its menus, the pages of its group tree items.
	/// Enquiry (Quaretix.InShop.Designer.Modules.EnquiryModule): the shop's polls in a codebook under the Marketing tree item, edited in their edit window, their
	/// results from the shop's server.
	/// </summary>
	[Collection("Designer")]
	public class AboutEnquiryTests
	{
		const int AboutItem = 20001, NewVersionItem = 20003, PollsItem = 21110, DemoDataItem = 30200, LicenceItem = 30501, ShopItem = 3519;
		const string SeededQuestion = "Odkud jste se o našem obchodě dozvěděli?";
		readonly ShopDatabase database;

		public AboutEnquiryTests(ShopDatabase database)
		{
			this.database = database;
		}

		static BaseCodebook Polls(Designer designer)
		{
			return designer.Open(PollsItem).Controls.OfType<BaseCodebook>().Single();
		}

		static string[] Column(BaseCodebook codebook, string columnName)
		{
			int column = codebook.DataGrid.GridDefinition.Columns.FindIndex(c => c.Name == columnName);
			return Enumerable.Range(0, codebook.DataGrid.RowCount).Select(r => Convert.ToString(codebook.DataGrid.Rows[r].Cells[column].Value).Trim()).ToArray();
		}

		/// <summary>The pie chart of a poll's results as the Designer's detail draws it: the answers and their votes.</summary>
		static Bitmap Chart(string[] answers, float[] votes)
		{
			string[] legends = (string[])answers.Clone();
			float[] values = (float[])votes.Clone();
			Array.Reverse(legends);
			Array.Reverse(values);
			return new DrawGraph(legends, values, string.Empty, string.Empty, "Courier", 255).Draw3DPieGraph();
		}

		static bool SameImage(Bitmap expected, Image shown)
		{
			Bitmap bitmap = shown as Bitmap;
			if (bitmap == null || bitmap.Size != expected.Size)
				return false;
			for (int x = 0; x < expected.Width; x++)
				for (int y = 0; y < expected.Height; y++)
					if (bitmap.GetPixel(x, y) != expected.GetPixel(x, y))
						return false;
			return true;
		}

		static string Stored(string column)
		{
			return (string)ShopDatabase.Scalar("SELECT " + column + " FROM ENQ_EnquiryLangAttrs WHERE intIDEnquiry = (SELECT MIN(intIDEnquiry) FROM ENQ_Enquiry)");
		}

		[Fact]
		public void AboutShowsTheVersionAndTheLicenceRestrictions()
		{
			using (Designer designer = new Designer(database))
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
			{
				designer.Click(AboutItem);
				Assert.True(answers.Done);
				string about = answers.Texts.Single();
				Assert.StartsWith("O aplikaci", about);
				Assert.Contains(Assembly.GetEntryAssembly().GetName().Version.ToString(), about);
				// the shop's restrictions as the database holds them (GlobalRestrictions.xml), by their names
				Assert.Contains("ceníky 2147483647", about);
				Assert.Contains("výrobky 2147483647", about);
			}
		}

		[Fact]
		public void TheNewVersionCheckOffersTheUpdateServersNewerVersion()
		{
			using (Designer designer = new Designer(database))
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.No)))
			{
				designer.Click(NewVersionItem);
				Assert.True(answers.Done);
				Assert.Contains("Je k dispozici nová verze aplikace", answers.Texts.Single());
			}
		}

		[Fact]
		public void TheDemoDataItemSaysItLoadsTheDemoDataAndAsksFirst()
		{
			using (Designer designer = new Designer(database))
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.No)))
			{
				Assert.Equal("Nahrát demonstrační data", designer.MenuItem(DemoDataItem).Text);
				designer.Click(DemoDataItem);
				Assert.True(answers.Done);
				// the warning's caption names the action; its question is the text
				Assert.Equal("Demonstrační data", answers.Texts.Single().Trim());
			}
		}

		[Fact]
		public void TheLicenceItemShowsTheLicenceUnderItsOwnTitle()
		{
			using (Designer designer = new Designer(database))
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
			{
				designer.Click(LicenceItem);
				Assert.True(answers.Done);
				// nothing is exceeded: the restrictions with their limits, no warning
				Assert.StartsWith("Informace o licenci ", answers.Texts.Single());
				Assert.Contains("výrobky", answers.Texts.Single());
				Assert.DoesNotContain("nepovoluje", answers.Texts.Single());
			}
		}

		[Fact]
		public void TheShopItemOfProductInfoWorksBeforeAnyTreeItemWasOpened()
		{
			using (Designer designer = new Designer(database))
			using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
			{
				designer.Click(ShopItem);
				// the Designer has no shop connection: the user is told so
				Assert.True(answers.Done);
				Assert.StartsWith("Otevření obchodu", answers.Texts.Single());
				Assert.Contains("Internetovou adresu obchodu nelze otevřít", answers.Texts.Single());
			}
		}

		[Fact]
		public void TheGroupTreeItemsShowTheirPages()
		{
			using (Designer designer = new Designer(database))
			{
				// the tree items and the page (from the program's pages folder) and title each shows; no shop connection
				// gives the pages of the undefined statistics and web administration
				var groups = new[] { new { Item = 100001, Page = "marketing.htm", Title = "Marketing" }, new { Item = 2000, Page = "setting.htm", Title = "Nastavení" },
					new { Item = 10002, Page = "globalsetting.htm", Title = "Globální nastavení" }, new { Item = 100501, Page = "erp.htm", Title = "Propojení s účetnictvím" },
					new { Item = 11006, Page = "stats_undefined.htm", Title = "Statistiky" }, new { Item = 10003, Page = "web_admin_undefined.htm", Title = "Správa objednávek na webu" } };
				foreach (var group in groups)
				{
					UserControl control = designer.Open(group.Item);
					Assert.Equal(group.Title, Designer.Find<Label>(control, "lblTitle").Text);
					string page = (string)control.GetType().GetField("Page").GetValue(control);
					Assert.Equal(group.Page, page);
					string file = Path.Combine(designer.Infrastructure.DesignerPaths.ApplicationRoot, "pages", page);
					Assert.True(File.Exists(file), file);
					Assert.Contains("<h1>" + designer.Manager.TreeItems.Items.Single(i => i.ItemID == group.Item).Text + "</h1>", File.ReadAllText(file));
				}
			}
		}

		[Fact]
		public void ThePollsTreeItemShowsTheSeededPoll()
		{
			using (Designer designer = new Designer(database))
			{
				UserControl module = designer.Open(PollsItem);
				BaseCodebook polls = module.Controls.OfType<BaseCodebook>().Single();
				Assert.Equal(1, polls.DataGrid.RowCount);
				Assert.Equal(SeededQuestion, Column(polls, "question").Single());
				Assert.Equal("Aktivní", Column(polls, "enabled").Single());
				// the selected poll in the detail pane below the grid
				Assert.Equal(SeededQuestion, Designer.Find<Label>(module, "leQuestion").Text);
				Assert.Equal(new[] { "Z vyhledávače", "Od známých", "Z reklamy" }, Designer.Find<ListBox>(module, "lbAnswers").Items.Cast<string>());
			}
		}

		[Fact]
		public void AnEditedPollIsSavedAndReadBack()
		{
			using (Designer designer = new Designer(database))
			{
				BaseCodebook polls = Polls(designer);
				MasterEditForm form = polls.ProcessEditOneItem(0);
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leTitle").Text = "Jak jste nás našli (upraveno)";
				((IMasterEditForm)form).Save();
				form.ForceClose();
			}

			Assert.Equal("Jak jste nás našli (upraveno)", Stored("strTitle"));
			// the saved poll is what the module shows next time
			using (Designer designer = new Designer(database))
				Assert.Equal("Jak jste nás našli (upraveno)", Column(Polls(designer), "title").Single());
		}

		[Fact]
		public void APollEditedAfterTheShopsVotesKeepsThem()
		{
			int poll = Convert.ToInt32(ShopDatabase.Scalar("SELECT MIN(intIDEnquiry) FROM ENQ_Enquiry"));
			using (Designer designer = new Designer(database))
			{
				BaseCodebook polls = Polls(designer);
				// the votes the web shop counts while the list is open, as its polls module writes them
				ShopDatabase.Scalar("UPDATE ENQ_Enquiry SET intCount1 = @first, intCount2 = @second WHERE intIDEnquiry = @poll",
					new SqlParameter("@first", 2), new SqlParameter("@second", 1), new SqlParameter("@poll", poll));
				MasterEditForm form = polls.ProcessEditOneItem(0);
				Designer.Pump();
				Designer.Find<CurrencyEdit>(form.ClientUserControl, "cePeriod").Text = "7";
				((IMasterEditForm)form).Save();
				form.ForceClose();
			}

			Assert.Equal("7|2|1", ShopDatabase.Scalar("SELECT CAST(intPeriod AS nvarchar) + N'|' + CAST(intCount1 AS nvarchar) + N'|' + CAST(intCount2 AS nvarchar) "
				+ "FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll)));
		}

		/// <summary>"Přidat položku": a new poll filled in, "Použít", then a changed vote interval, shown, and "OK".</summary>
		static void AddPollWithApplyThenOK(BaseCodebook polls)
		{
			polls.AddItem();
			Designer.Pump();
			MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leTitle").Text = "Doprava";
			Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leQuestion").Text = "Jak chcete zboží doručit?";
			DataGridView answers = Designer.Find<DataGridView>(form.ClientUserControl, "dgwAnswers");
			answers[1, 0].Value = "Poštou";
			answers[1, 1].Value = "Kurýrem";
			Designer.Find<Button>(form, "btnApply").PerformClick();
			Designer.Pump();
			Designer.Find<CurrencyEdit>(form.ClientUserControl, "cePeriod").Text = "7";
			Designer.Find<RadioButton>(form.ClientUserControl, "rbShow").Checked = true;
			Designer.Find<Button>(form, "btnOK").PerformClick();
			Designer.Pump();
		}

		[Fact]
		public void APollAddedInTheDesignerIsSavedWithItsTextsAndNoVotes()
		{
			int poll = 0;
			try
			{
				using (Designer designer = new Designer(database))
					AddPollWithApplyThenOK(Polls(designer));

				poll = Convert.ToInt32(ShopDatabase.Scalar("SELECT MAX(intIDEnquiry) FROM ENQ_Enquiry"));
				// the vote interval changed after "Použít" is what "OK" saved
				Assert.Equal(7, Convert.ToInt32(ShopDatabase.Scalar("SELECT intPeriod FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll))));
				// its texts belong to it, and it has no votes yet
				Assert.Equal("Doprava|Jak chcete zboží doručit?|Poštou|Kurýrem", ShopDatabase.Scalar(
					"SELECT strTitle + N'|' + strQuestion + N'|' + strAnswer1 + N'|' + strAnswer2 FROM ENQ_EnquiryLangAttrs WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll)));
				Assert.Equal(0, Convert.ToInt32(ShopDatabase.Scalar("SELECT intCount1 + intCount2 + intCount3 + intCount4 + intCount5 + intCount6 + intCount7 + intCount8 + intCount9 + intCount10 "
					+ "FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll))));
			}
			finally
			{
				// the other tests' codebook holds the seeded poll alone
				if (poll > 0)
					ShopDatabase.Scalar("EXEC sp_delete_ENQ_Enquiry @intIDEnquiry = @poll, @bitforceDelete = 1", new SqlParameter("@poll", poll));
			}
		}

		[Fact]
		public void APollAddedWithApplyThenOKIsEditedAgainFromTheList()
		{
			int poll = 0;
			try
			{
				using (Designer designer = new Designer(database))
				{
					BaseCodebook polls = Polls(designer);
					AddPollWithApplyThenOK(polls);
					poll = Convert.ToInt32(ShopDatabase.Scalar("SELECT MAX(intIDEnquiry) FROM ENQ_Enquiry"));
					// its row shows the saved poll; opened from it, a changed question is saved with "OK" and the window closes
					int row = Array.IndexOf(Column(polls, "title"), "Doprava");
					Assert.Equal("Aktivní", Column(polls, "enabled")[row]);
					MasterEditForm form = polls.ProcessEditOneItem(row);
					Designer.Pump();
					Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leQuestion").Text = "Kam zboží doručit?";
					Designer.Find<Button>(form, "btnOK").PerformClick();
					Designer.Pump();
					Assert.True(form.IsDisposed);
				}

				Assert.Equal("Kam zboží doručit?", ShopDatabase.Scalar("SELECT strQuestion FROM ENQ_EnquiryLangAttrs WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll)));
			}
			finally
			{
				if (poll > 0)
					ShopDatabase.Scalar("EXEC sp_delete_ENQ_Enquiry @intIDEnquiry = @poll, @bitforceDelete = 1", new SqlParameter("@poll", poll));
			}
		}

		[Fact]
		public void APollsResultsShowTheVotesTheShopCountedAndItsResetEmptiesThem()
		{
			int poll = Convert.ToInt32(ShopDatabase.Scalar("SELECT MIN(intIDEnquiry) FROM ENQ_Enquiry"));
			// the votes the web shop counted, as its polls module writes them
			ShopDatabase.Scalar("UPDATE ENQ_Enquiry SET intCount1 = @first, intCount2 = @second, intCount3 = @third WHERE intIDEnquiry = @poll",
				new SqlParameter("@first", 3), new SqlParameter("@second", 1), new SqlParameter("@third", 0), new SqlParameter("@poll", poll));
			string[] answers = { "Z vyhledávače", "Od známých", "Z reklamy" };
			// the shop's certificate trusted as the README has the user trust it; the address it was first shown for
			byte[] certificate = Convert.FromBase64String(string.Concat(File.ReadAllLines(Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.crt")).Where(l => !l.StartsWith("-----"))));
			string asked = null;
			ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
			{
				asked = asked ?? ((HttpWebRequest)sender).RequestUri.ToString();
				return errors == SslPolicyErrors.None || cert.GetRawCertData().SequenceEqual(certificate);
			};
			using (Designer designer = new Designer(database))
			{
				// the shop's address and its server login, entered as README says
				designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "127.0.0.1:" + database.ShopPort);
				designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
				designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", "Exchange-Test-1");
				UserControl module = designer.Open(PollsItem);
				PictureBox chart = Designer.Find<PictureBox>(module, "pBox");

				// "Zobrazit výsledky": the chart of the shop's votes, and no message
				using (DialogAnswers answered = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
				{
					Designer.Find<Button>(module, "btnShowResult").PerformClick();
					Designer.Pump();
					Assert.False(answered.Done, string.Join("\n", answered.Texts));
				}
				Assert.True(SameImage(Chart(answers, new float[] { 3, 1, 0 }), chart.Image));

				// "Vynulovat výsledky": asked, done, and the chart of no votes
				using (DialogAnswers answered = new DialogAnswers(DialogAnswers.Close(DialogResult.Yes), DialogAnswers.Close(DialogResult.OK)))
				{
					Designer.Find<Button>(module, "btnClearResults").PerformClick();
					Designer.Pump();
					Assert.True(answered.Done);
				}
				Assert.Equal(0, Convert.ToInt32(ShopDatabase.Scalar("SELECT intCount1 + intCount2 + intCount3 FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll))));
				Assert.True(SameImage(Chart(answers, new float[] { 0, 0, 0 }), chart.Image));
			}
			// the shop's server login went over HTTPS
			Assert.Equal("https://127.0.0.1:" + database.ShopPort + "/inshop/webservices/enquiryservice.asmx", asked);
		}

		[Fact]
		public void AnEditWithoutTheQuestionIsRefusedAndNothingIsSaved()
		{
			using (Designer designer = new Designer(database))
			{
				MasterEditForm form = Polls(designer).ProcessEditOneItem(0);
				Designer.Pump();
				Designer.Find<AVLabeledEdit>(form.ClientUserControl, "leQuestion").Text = "";
				using (DialogAnswers answers = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
				{
					((IMasterEditForm)form).Save();
					Assert.True(answers.Done);
					Assert.Contains("Vyplňte otázku ankety pro jazyk 'Čeština'", answers.Texts.Single());
				}

				Assert.True(((IMasterEditControl)form.ClientUserControl).IsDataChanged);
				Assert.Equal(SeededQuestion, Stored("strQuestion"));
				form.ForceClose();
			}
		}
	}
}
