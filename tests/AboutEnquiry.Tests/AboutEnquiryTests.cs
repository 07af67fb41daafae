using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.AboutEnquiry
{
	/// <summary>
	/// AboutBox (001): the About window from its Help menu item, the new-version check against the update server, the
	/// demo data, licence and shop items of its menus, the pages of its group tree items.
	/// Enquiry (026): the shop's polls in a codebook under the Marketing tree item, edited in their edit window.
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
