/*
 * Drives the Designer's mailing agenda end to end: each test opens the agenda through its tree
 * item and checks what the screen shows, saves or fetches. Data reaches the agenda in two ways.
 * One is the shop database, which one test seeds directly. The other is helper processes started
 * with dotnet on free loopback ports: a news service that serves subscribers from an XML file, a
 * mail service that writes one .eml per mail, and a shop web server that forwards fixed service
 * paths to them. Tests that start processes wait until each one listens and then kill and await
 * every process in finally. The last test runs the send through a separate host program under mono
 * and judges it by its output, its exit code and the mail files.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.Mailing
{
	/// <summary>
	/// The mailing agenda (Quaretix.InShop.Designer.Modules.Mailing): its tree item, the state of the last mailing, the settings of the news-taking
	/// form it saves, the subscribers it fetches from the shop's news service, the newsletter it has the shop send.
	/// </summary>
	[Collection("Designer")]
	public class MailingTests
	{
		/// <summary>
		/// Finds the agenda's item by its exact display text; Single throws if no item or more than
		/// one item has that text, so a renamed or duplicated item fails the test here.
		/// </summary>
		static TreeItemInfo MailingItem(Designer designer)
		{
			return designer.Manager.TreeItems.Items.Single(i => i.Text == "Rozesílání e-mailů");
		}

		/// <summary>
		/// Searches the whole control tree below control, since Find with true recurses into
		/// children, then casts to T; Single throws when the name is missing or found twice, and
		/// the cast throws when the control is of another type.
		/// </summary>
		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true).Single();
		}

		[Fact]
		public void TheAgendaOpensFromItsTreeItemWithTheLastMailingOfTheShop()
		{
			// Seeds a mailing row straight into the shop database before the Designer starts, so
			// the agenda must read it when it opens: 120 mails in all, 30 sent, state 1.
			using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				db.ExecuteNonQuery(CommandType.Text, "INSERT INTO [dbo].[EXCH_Mailing] ([strProgress], [datCreatedOn], [intState], [intCount], [intDone]) VALUES (@p, @d, 1, 120, 30)",
					new SqlParameter("@p", "Odesláno 30 z 120"), new SqlParameter("@d", new DateTime(2026, 3, 2, 10, 0, 0)));

			using (Designer designer = new Designer())
			{
				TreeItemInfo item = MailingItem(designer);
				Assert.Equal(100001, item.ParentItemID);
				// Open returns the agenda's control, which must be placed in the Designer's client
				// panel.
				UserControl control = designer.Open(item);
				Assert.Same(designer.ClientPanel, control.Parent);
				Assert.Equal("Rozesílání", Find<TabPage>(control, "tMailingControl").Text);
				// The date is expected in DateTime.ToString form, so the check follows the culture
				// the test runs in.
				Assert.Equal(new DateTime(2026, 3, 2, 10, 0, 0).ToString(), Find<Label>(control, "lDate_Value").Text);
				// an unfinished mailing: it can be completed
				Assert.Equal("Probíhá", Find<Label>(control, "lState_Value").Text);
				Assert.True(Find<Button>(control, "bCompleteMailing").Enabled);
				Assert.Equal("30", Find<Label>(control, "lSendedCount_Value").Text);
				// The not-sent count is derived from the row as intCount minus intDone: 120 - 30 =
				// 90.
				Assert.Equal("90", Find<Label>(control, "lNotSendedCount_Value").Text);
				// The progress text is expected exactly as stored in strProgress.
				Assert.Equal("Odesláno 30 z 120", Find<RichTextBox>(control, "rtbMessage_Value").Text);
			}
		}

		[Fact]
		public void SettingsOfTheNewsTakingFormAreSavedForTheShopAndShownAgain()
		{
			using (Designer designer = new Designer())
			{
				UserControl control = designer.Open(MailingItem(designer));
				// Expects the shop's stored form settings to have the captcha off at the start.
				Assert.False(Find<CheckBox>(control, "cbCaptcha").Checked);
				Find<CheckBox>(control, "cbCaptcha").Checked = true;
				Find<CheckBox>(control, "cbField1Enabled").Checked = true;
				Find<Control>(control, "txField1").Text = "Jméno";
				ToolStripButton save = (ToolStripButton)Find<ToolStrip>(control, "tsTools").Items["btnSave"];
				// Editing the form enables Save; clicking it stores the settings and disables Save
				// again.
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);
			}

			// A second, fresh Designer reads the settings back, so the values must come from what
			// was saved, not from the first instance's controls.
			using (Designer designer = new Designer())
			{
				UserControl control = designer.Open(MailingItem(designer));
				Assert.True(Find<CheckBox>(control, "cbCaptcha").Checked);
				Assert.True(Find<CheckBox>(control, "cbField1Enabled").Checked);
				Assert.Equal("Jméno", Find<Control>(control, "txField1").Text);
			}
		}

		[Fact]
		public void SubscribersOfTheShopAreFetchedFromItsNewsService()
		{
			// A fresh folder for every run under the temp directory, so repeated runs never share
			// subscriber files.
			string data = Path.Combine(Path.GetTempPath(), "Mailing.Tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(data, "exchange"));
			// The news service reads its subscribers from exchange/subscribers.xml below its data
			// folder; one subscriber here means one CSV data line later.
			File.WriteAllText(Path.Combine(data, "exchange", "subscribers.xml"),
				"<subscribers><subscriber email=\"jana@example.com\" text1=\"Jana\" text2=\"\" text3=\"\" addedOn=\"2026-01-31T10:00:00\" /></subscribers>");
			// newsPort is for the news service and port for the shop's HTTP server; the shop's FTP
			// port is taken inline further down and not used by the test.
			int newsPort = FreePort(), port = FreePort();
			// Standard output is redirected so the next line can block on the service's first
			// line.
			Process service = Process.Start(new ProcessStartInfo("dotnet",
				"\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "NewsService", "NewsService.dll") + "\" --port " + newsPort + " --data \"" + data + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			// its first line once it listens; a connection made while its listener starts can end it
			service.StandardOutput.ReadLine();
			// the shop's server, whose address hands the news service's path to it
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll")
				+ "\" --http-port " + port + " --ftp-port " + FreePort() + " --root \"" + Path.Combine(data, "shop") + "\" --service /inshop/webservices/newsservice.asmx=http://127.0.0.1:" + newsPort) { UseShellExecute = false });
			try
			{
				// The shop server is not awaited through its output, so the test polls its HTTP
				// port instead.
				WaitForPort(port);
				// The Designer is pointed at the shop by host and port, so its web-service calls
				// reach the shop server, which forwards the news service's path to the news
				// process.
				using (Designer designer = new Designer("127.0.0.1:" + port))
				{
					UserControl control = designer.Open(MailingItem(designer));
					// The news control is the first child of the tab page for the unregistered
					// subscribers' e-mails.
					Control news = Find<Control>(control, "tpNewsEmailUnregistered").Controls[0];
					// DownloadAddress and WriteToCSV are private instance methods, so they are
					// found and called through reflection; the downloaded result is passed on
					// unchanged as WriteToCSV's first argument.
					object result = news.GetType().GetMethod("DownloadAddress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(news, null);
					string file = Path.Combine(data, "subscribers.csv");
					news.GetType().GetMethod("WriteToCSV", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(news, new object[] { result, file });
					string[] lines = File.ReadAllLines(file);
					// The CSV has a header row and then one line per subscriber, with semicolon
					// separators and every value in double quotes.
					Assert.Equal("Email;Text1;Text2;Text3;AddedOn", lines[0]);
					// Only the start of the line is pinned, which leaves the text of the AddedOn
					// value unchecked; empty fields still appear as a pair of quotes.
					Assert.StartsWith("\"jana@example.com\";\"Jana\";\"\";\"\";", lines[1]);
					// Exactly two lines: the header and the one subscriber.
					Assert.Equal(2, lines.Length);
				}
			}
			finally
			{
				// Runs whether or not the asserts passed, so no service keeps its port after the
				// test; WaitForExit makes sure each process has ended before the next test starts.
				foreach (Process process in new[] { service, shop })
				{
					process.Kill();
					process.WaitForExit();
				}
			}
		}

		/// <summary>
		/// A newsletter written in the agenda's texts and sent from the agenda ("Odeslat", no preview) by the Designer's
		/// program: the exchange uploads the newsletter's texts to the shop and has it mail them to the subscribers of its
		/// news service through its mail service (their stand-ins: one .eml per mail), then reports success.
		/// </summary>
		[Fact]
		public void NewsletterSentFromTheAgendaIsMailedByTheShopToItsSubscribers()
		{
			// Builds a business core of its own, logged in and switched to the Server nest with
			// the default profile and language, so user texts can be saved here the way the agenda
			// saves them before the host program reads them.
			BusinessCore core = Designer.NewCore();
			core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
			core.ActiveProfile = layout.GetDefaultProfile();
			core.ActiveLanguage = core.GetDefaultLanguage();
			// Two user texts become the newsletter's subject and HTML body; the asserts at the end
			// look for exactly these in every mail.
			foreach (string[] entry in new[] { new[] { "Mailing_Subject", "Jarní novinky" }, new[] { "Mailing_Body", "<p>Nové nůžky za 990 Kč</p>" } })
			{
				// the agenda's tab of texts saves a text as "Texty" does
				Quaretix.InShop.LayoutModule.UserText text = layout.GetUserText(entry[0]);
				// A text with no entry in the active language gets one created before it is set;
				// UseUserText is switched on along with the new text.
				text.PrepareForUpdate();
				if (text.UserLanguageText == null)
					text.CreateUserLanguageText();
				text.UserLanguageText.UseUserText = true;
				text.UserLanguageText.Text = entry[1];
				text.Save(false);
			}
			string root = Path.Combine(Path.GetTempPath(), "Mailing.Tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "news", "exchange"));
			// Two subscribers, so two mails are expected; they live under root/news, apart from
			// root/mail where the mail service writes.
			File.WriteAllText(Path.Combine(root, "news", "exchange", "subscribers.xml"), "<subscribers><subscriber email=\"jana@example.com\" text1=\"Jana\" text2=\"\" text3=\"\" addedOn=\"2026-01-31T10:00:00\" />"
				+ "<subscriber email=\"petr@example.com\" text1=\"Petr\" text2=\"\" text3=\"\" addedOn=\"2026-02-01T10:00:00\" /></subscribers>");
			// Four free ports: the shop's HTTP and FTP ports, which also go to the host program,
			// then the news service and the mail service.
			int port = FreePort(), ftpPort = FreePort(), newsPort = FreePort(), mailPort = FreePort();
			Process news = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "NewsService", "NewsService.dll") + "\" --port " + newsPort
				+ " --data \"" + Path.Combine(root, "news") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			// Blocks until the news service prints its first line, as in the subscriber test.
			news.StandardOutput.ReadLine();
			Process mail = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "MailService", "MailService.dll") + "\" --port " + mailPort
				+ " --mail \"" + Path.Combine(root, "mail") + "\"") { UseShellExecute = false });
			// The shop server forwards both service paths, so the shop reads subscribers and sends
			// mails through the local processes.
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll")
				+ "\" --http-port " + port + " --ftp-port " + ftpPort + " --root \"" + Path.Combine(root, "shop") + "\" --service /inshop/webservices/newsservice.asmx=http://127.0.0.1:" + newsPort
				+ " --service /inshop/webservices/mailservice.asmx=http://127.0.0.1:" + mailPort) { UseShellExecute = false });
			try
			{
				WaitForPort(port);
				// The mail service is polled as well; the news service was already awaited through
				// its output.
				WaitForPort(mailPort);
				// the program's layout: the exchange's schemas and texts in ExchangeClient\ and languages\ beside its folder
				Directory.CreateDirectory(Path.Combine(ShopDatabase.TestDir, "ExchangeClient"));
				// The third argument lets the copy overwrite files left by an earlier run.
				File.Copy(Path.Combine(ShopDatabase.OutDir, "ExchangeClient", "mailing.xml"), Path.Combine(ShopDatabase.TestDir, "ExchangeClient", "mailing.xml"), true);
				Directory.CreateDirectory(Path.Combine(ShopDatabase.TestDir, "languages"));
				File.Copy(Path.Combine(ShopDatabase.OutDir, "Languages", "Czech.dll"), Path.Combine(ShopDatabase.TestDir, "languages", "Czech.dll"), true);
				// The host program runs under mono and gets the shop's HTTP and FTP addresses as
				// its two arguments.
				ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(ShopDatabase.TestDir, "bin", "MailingTestHost.exe") + "\" 127.0.0.1:" + port + " 127.0.0.1:" + ftpPort)
					{ UseShellExecute = false, RedirectStandardOutput = true };
				// MONO_IOMAP=all makes mono match paths case-insensitively and accept backslashes,
				// so ExchangeClient\ and languages\ resolve on a case-sensitive file system.
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				string output;
				using (Process host = Process.Start(start))
				{
					// All output is read before WaitForExit, so a full output pipe cannot keep the
					// host from exiting; that output is the message shown when the exit code is
					// not 0.
					output = host.StandardOutput.ReadToEnd();
					host.WaitForExit();
					Assert.True(host.ExitCode == 0, output);
				}
				// The host reports each dialog it met as a dialog= line: the confirmation before
				// sending, then the success message.
				Assert.Contains("dialog=Opravdu chcete rozeslat e-maily všem odběratelům?", output);
				Assert.Contains("dialog=Rozesílání bylo úspěšně dokončeno.", output);
				// Reads every .eml and sorts the texts, so the order no longer depends on how the
				// folder lists its files; the two recipient checks below rely on this order.
				string[] mails = Directory.GetFiles(Path.Combine(root, "mail"), "*.eml").Select(File.ReadAllText).OrderBy(m => m).ToArray();
				Assert.Equal(2, mails.Length);
				// Matching the trailing CRLF of the header line pins the whole address, not just a
				// prefix of it.
				Assert.Contains("To: jana@example.com\r\n", mails[0]);
				Assert.Contains("To: petr@example.com\r\n", mails[1]);
				foreach (string m in mails)
				{
					// Every mail carries the saved subject and the body text exactly as it was
					// written.
					Assert.Contains("Subject: Jarní novinky\r\n", m);
					Assert.Contains("<p>Nové nůžky za 990 Kč</p>", m);
				}
			}
			finally
			{
				foreach (Process process in new[] { shop, news, mail })
				{
					process.Kill();
					process.WaitForExit();
				}
			}
		}

		/// <summary>
		/// Gets a free loopback port by binding to port 0, reads the port the OS assigned and
		/// releases it so a child process can bind it.
		/// </summary>
		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static void WaitForPort(int port)
		{
			for (int i = 0; i < 100; i++)
			{
				try
				{
					using (TcpClient client = new TcpClient("127.0.0.1", port))
						return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}
	}
}
