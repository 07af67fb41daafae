using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.PreviewModule
{
	/// <summary>
	/// The shop preview (PreviewModul) in the Designer as its start sets it up (shipped Config/config.xml, Czech texts,
	/// ModuleManager loading the module from a Modules folder), opened from its agenda tree item. A watcher
	/// answers the dialogs the module shows (never Yes: that would restart the program elevated) and notes their texts.
	/// </summary>
	public class PreviewModuleTests : IDisposable
	{
		const string AppID = "ce760cb0-df34-11de-8a39-0800200c9a66";
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(PreviewModuleTests).Assembly.CodeBase).LocalPath);
		static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
		static readonly string Cassini = Path.Combine(OutDir, "bin", "UltiDevCassinWebServer2.exe");

		readonly ModuleManager manager = new ModuleManager();
		readonly Panel clientPanel = new Panel();
		readonly DesignerInfrastructure infrastructure;
		readonly List<string> dialogs = new List<string>();
		readonly string logDir = Path.Combine(Path.GetTempPath(), "InShopPreviewModuleTests", "Log");
		volatile bool done;

		public PreviewModuleTests()
		{
			string modules = Path.Combine(TestDir, "Modules");
			Directory.CreateDirectory(modules);
			File.Copy(Path.Combine(OutDir, "Modules", "PreviewModul.dll"), Path.Combine(modules, "PreviewModul.dll"), true);

			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			string work = Path.Combine(Path.GetTempPath(), "InShopPreviewModuleTests");
			if (Directory.Exists(logDir))
				Directory.Delete(logDir, true);
			Directory.CreateDirectory(logDir);
			LogObject log = new LogObject(true, logDir);
			DBEngine dbe = new DBEngine("Data Source=127.0.0.1,14330;Initial Catalog=InShopPreviewTests;User ID=inshop;Password=InShop-Test-1", log, null);
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.Combine(OutDir, "Languages");
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			DesignerPaths paths = new DesignerPaths();
			paths.Modules = modules;
			paths.Languages = languages.LanguageDirectory;

			manager.ModulesDirectory = modules;
			manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea) { clientArea = clientPanel; };
			infrastructure = new DesignerInfrastructure(dbe, log, new CacheManager(Path.Combine(work, "Cache"), null), config, null, languages, paths,
				null, null, null, new GlobalUtils(), manager);
			manager.DesignerInfrastructure = infrastructure;
			infrastructure.InterModuleMethodInvoker = manager.InterModuleMethodInvoker;
			infrastructure.WarehouseIndex = 0;
			manager.LoadModules();
			new Thread(AnswerDialogs) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			done = true;
			manager.DisposeModuleInstances();
		}

		/// <summary>The tree item chosen: the core shows the item's module (frmMain's ActivateModule).</summary>
		UserControl Open()
		{
			TreeItemInfo item = manager.TreeItems.Items.Single(i => i.Text == "Náhled obchodu na tomto počítači");
			Assert.True(manager.ShowModule(item.ModuleID, item));
			return manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
		}

		void AnswerDialogs()
		{
			HashSet<Form> answered = new HashSet<Form>();
			while (!done)
			{
				Thread.Sleep(100);
				try
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form.Visible && form.Modal && answered.Add(form))
						{
							// Mono's MessageBox keeps its text in a field of its own; the HTML dialogs in an AVHTMLLabel
							FieldInfo boxText = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
							AVHTMLLabel label = Flatten(form).OfType<AVHTMLLabel>().FirstOrDefault();
							lock (dialogs)
								dialogs.Add(boxText != null ? (string)boxText.GetValue(form) : label != null ? label.Text : form.Text);
							form.BeginInvoke(new MethodInvoker(delegate { form.DialogResult = DialogResult.OK; }));
						}
				}
				catch (Exception)
				{
					// the list of open forms changed while it was read
				}
			}
		}

		static IEnumerable<Control> Flatten(Control control)
		{
			return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Flatten));
		}

		[Fact]
		public void TheTreeItemOpensThePreviewWhichWritesItsConfigAndFindsNoInstalledServer()
		{
			UserControl preview = Open();

			Assert.Same(clientPanel, preview.Parent);
			Assert.Equal("Náhled obchodu na tomto počítači", preview.Controls.Find("lblTabDesc", true).Single().Text);
			// the preview's config.xml: the Designer's connection, the shop's address as its name (on Mono the
			// Windows path is one file name beside the user's data folder)
			XmlDocument config = new XmlDocument();
			config.Load(Application.LocalUserAppDataPath + @"\LocalPreview\inshop\Bin\Config\config.xml");
			Assert.Equal(infrastructure.DbEngine.ConnectionString, config.SelectSingleNode("//section[@name='Shop.DatabaseLayer']/key[@name='SqlConnectionString']/@value").Value);
			Assert.Equal("127.0.0.1:18080", config.SelectSingleNode("//section[@name='Shop.Info']/key[@name='ShopName']/@value").Value);
			// the two installers are not embedded: each install stops with an error (shown and logged) before
			// msiexec; then no installed server is found and the user is asked whether to look for it (not answered Yes)
			string logged;
			using (FileStream file = new FileStream(Directory.GetFiles(logDir).Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				logged = new StreamReader(file).ReadToEnd();
			Assert.Contains("NullReferenceException: Object reference not set to an instance of an object\n  at PreviewModule.ModuleControl.InstallExplorer ()", logged);
			Assert.Contains("NullReferenceException: Object reference not set to an instance of an object\n  at PreviewModule.ModuleControl.InstallServer ()", logged);
			lock (dialogs)
				Assert.Equal("Chcete nainstalovat náhled obchodu na tento počítač?", dialogs.Last());
		}

		[Fact]
		public void TheRegisteredPreviewStartsOnXsp4AndItsPageAnswers()
		{
			UserControl preview = Open();
			MethodInfo register = preview.GetType().GetMethod("RegisterWebAplication", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo open = preview.GetType().GetMethod("OpenWebInCassini", BindingFlags.NonPublic | BindingFlags.Instance);
			string site = Path.Combine(Path.GetTempPath(), "InShopPreviewModuleTests", "Scripts");
			try
			{
				// a preview folder that is not there: the server's VerifyFolder answer stops the opening with a message
				if (Directory.Exists(site))
					Directory.Delete(site, true);
				lock (dialogs)
					dialogs.Clear();
				Assert.False((bool)register.Invoke(preview, new object[] { Cassini, Arguments(site) }));
				lock (dialogs)
					Assert.Equal(new[] { "Náhled obchodu se nepodařilo nainstalovat." }, dialogs);

				// the preview's Scripts folder with its default document and the server's bin
				Directory.CreateDirectory(Path.Combine(site, "bin"));
				File.Copy(Path.Combine(OutDir, "bin", "xsp4.exe"), Path.Combine(site, "bin", "xsp4.exe"), true);
				File.WriteAllText(Path.Combine(site, "Shop.aspx"), "<%@ Page Language=\"C#\" %><html><body>Shop <%= 6 * 7 %></body></html>");
				Assert.True((bool)register.Invoke(preview, new object[] { Cassini, Arguments(site) }));
				open.Invoke(preview, null);
				Assert.Equal("Čekejte prosím, než naběhne server...", ((StatusStrip)preview.Controls.Find("statusStrip1", true).Single()).Items[0].Text);

				// the address the module opens leads to the preview's page on xsp4
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://localhost:7756/GoToApplication.aspx?AppID=" + AppID);
				request.Timeout = 60000;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					Assert.EndsWith("/Shop.aspx", response.ResponseUri.AbsolutePath);
					Assert.Equal("<html><body>Shop 42</body></html>", reader.ReadToEnd());
				}
			}
			finally
			{
				// stopping the service (Windows: the service manager)
				Process.Start(new ProcessStartInfo(Cassini, "/stop") { UseShellExecute = false }).WaitForExit();
			}
		}

		/// <summary>The registration's command line as RegisterAndStartShop builds it.</summary>
		static StringBuilder Arguments(string folder)
		{
			return new StringBuilder(" /register \"" + folder + "\" " + AppID + " Shop.aspx");
		}

		[Fact]
		public void ClosingThePreviewDisposesItsWindow()
		{
			UserControl preview = Open();

			manager.DisposeModuleInstances();

			Assert.True(preview.IsDisposed);
			Assert.Null(manager.GetModuleInfo(new Guid("{7C3E9A14-5B2D-4F61-8E07-3A9D4C6B1F28}")).ModuleInstance.ClientInstance);
		}
	}
}
