extern alias installer;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using installer::Quaretix.InShop.Modules.Scheduler.Installer;
using installer::Quaretix.InShop.Modules.Scheduler.Installer.Designer;
using installer::Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;
using Xunit;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// The monitor's and the installer's command lines (the programs run with mono, as installed in one folder
	/// with the Designer's Languages beside it) and the installer's wizard. Mono has no service manager: no service
	/// is found and none can be started or stopped.
	/// </summary>
	public class ProgramsTests
	{
		static readonly string Temp = Path.Combine(Path.GetTempPath(), "InShopSchedulerPrograms-" + Guid.NewGuid().ToString("N"));

		static int Run(string exe, string arguments, string directory, string path)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(SchedulerDatabase.TestDir, exe) + "\" " + arguments);
			start.UseShellExecute = false;
			start.WorkingDirectory = directory;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			if (path != null)
				start.EnvironmentVariables["PATH"] = path + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
			using (Process process = Process.Start(start))
			{
				Assert.True(process.WaitForExit(60000));
				return process.ExitCode;
			}
		}

		[Theory]
		[InlineData("pause", -3)]
		[InlineData("start", -4)]
		[InlineData("stop", -4)]
		public void MonitorCommandLineControlsTheServiceAndRefusesOtherCommands(string command, int exitCode)
		{
			Assert.Equal(exitCode & 0xFF, Run("InshopSchedulerMonitor.exe", command + " InShopScheduler", SchedulerDatabase.TestDir, null));
		}

		[Fact]
		public void InstallerHelpWritesTheHelpFileAndOpensItInNotepad()
		{
			// notepad.exe of this machine: a script that records what it was asked to open.
			string folder = Path.Combine(Temp, "help");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "notepad.exe"), "#!/bin/sh\necho \"$@\" > opened.txt\n");
			Process.Start(new ProcessStartInfo("chmod", "+x notepad.exe") { WorkingDirectory = folder, UseShellExecute = false }).WaitForExit();

			Assert.Equal((int)ReturnNumber.Ok, Run("InshopSchedulerInstaller.exe", "/help", folder, folder));

			Assert.StartsWith("CommandLineUsage:", File.ReadAllText(Path.Combine(folder, "HelpSchedulerInstaller.txt")));
			for (int i = 0; i < 50 && !File.Exists(Path.Combine(folder, "opened.txt")); i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal("HelpSchedulerInstaller.txt", File.ReadAllText(Path.Combine(folder, "opened.txt")).Trim());
		}

		[Fact]
		public void InstallerReportsTheServiceAsNotInstalledWhereNoServiceManagerKnowsIt()
		{
			Assert.Equal((int)ReturnNumber.ServiceNotInstalled, Run("InshopSchedulerInstaller.exe", "/ServiceStateRequired", SchedulerDatabase.TestDir, null));
		}

		/// <summary>
		/// The wizard as the installer's Main opens it for a service not installed. Its language manager comes from
		/// &lt;program folder&gt;\..\languages, and this test host's program is not the installer: the language
		/// manager the getter makes is handed in before the constructor runs.
		/// </summary>
		[Fact]
		public void WizardLeadsFromTheWelcomePageToTheAccountPageAndRejectsALocalAccount()
		{
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.GetFullPath(Path.Combine(SchedulerDatabase.TestDir, "..", "..", "Languages"));
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Settings settings = new Settings();
			settings.InitFromCommandLine(new Arguments(new string[0]));
			Wizard wizard = (Wizard)FormatterServices.GetUninitializedObject(typeof(Wizard));
			typeof(Wizard).GetField("_languageManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, languages);
			typeof(Wizard).GetConstructor(new[] { typeof(Settings), typeof(PageType[]) }).Invoke(wizard, new object[] { settings, new[] { PageType.All } });
			using (wizard)
			{
				wizard.CloseConfirmation = false;
				wizard.Show();
				Application.DoEvents();
				Assert.Equal("Instalace plánovače úloh", wizard.Text);
				Assert.Equal("Welcome", VisiblePage(wizard));

				wizard.btnNext_Click(null, EventArgs.Empty);
				Assert.Equal("Account", VisiblePage(wizard));
				Assert.True(settings.ActionInstall);

				wizard.Controls.Find("leLogin", true)[0].Text = @"localhost\svc";
				wizard.btnNext_Click(null, EventArgs.Empty);
				Assert.Equal("Account", VisiblePage(wizard));
				Assert.Equal("Zadejte doménu účtu.", wizard.Controls.Find("lblErrDescription", true)[0].Text);

				wizard.btnBack_Click(null, EventArgs.Empty);
				Assert.Equal("Welcome", VisiblePage(wizard));
			}
		}

		/// <summary>
		/// The service file page first shown with a service path saved in the settings (the relaunched installer's
		/// /ServicePath) while the service also lies beside the installer: the saved path is kept and chosen. The
		/// page's default is the service beside the program, and this test host's program is not the installer: the
		/// service in the test folder is handed in as the default.
		/// </summary>
		[Fact]
		public void ServiceFilePageKeepsTheSavedServicePath()
		{
			LanguageManager languages = new LanguageManager();
			languages.LanguageDirectory = Path.GetFullPath(Path.Combine(SchedulerDatabase.TestDir, "..", "..", "Languages"));
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");
			Settings settings = new Settings();
			settings.InitFromCommandLine(new Arguments(new string[0]));
			string saved = Path.Combine(Temp, "service", "InshopSchedulerService.exe");
			settings.ServicePath = saved;
			Wizard wizard = (Wizard)FormatterServices.GetUninitializedObject(typeof(Wizard));
			typeof(Wizard).GetField("_languageManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, languages);
			typeof(Wizard).GetConstructor(new[] { typeof(Settings), typeof(PageType[]) }).Invoke(wizard, new object[] { settings, new[] { PageType.All } });
			using (wizard)
			{
				wizard.CloseConfirmation = false;
				WizardPageFileName page = wizard.Controls.Find("pnlClientPanel", true)[0].Controls.OfType<WizardPageFileName>().Single();
				typeof(WizardPageFileName).GetField("_serviceDefaultPath", BindingFlags.NonPublic | BindingFlags.Instance)
					.SetValue(page, Path.Combine(SchedulerDatabase.TestDir, "InshopSchedulerService.exe"));
				wizard.Show();
				Application.DoEvents();

				wizard.ShowPage("FileName");
				Assert.Equal("FileName", VisiblePage(wizard));
				Assert.True(((RadioButton)page.Controls.Find("rbFileDefined", true)[0]).Checked);
				Assert.Equal(saved, page.Controls.Find("leFile", true)[0].Text);
				Assert.True(page.Controls.Find("leFile", true)[0].Enabled);
			}
		}

		/// <summary>
		/// The installer relaunches itself as administrator with its settings written out as options, silent mode
		/// among them with its value: the relaunched copy shows the wizard as the first one would have.
		/// </summary>
		[Fact]
		public void TheRelaunchedInstallerKeepsTheSilentModeOfTheFirstOne()
		{
			Settings settings = new Settings();
			settings.InitFromCommandLine(new Arguments(new string[0]));
			Assert.False(settings.SilentMode);
			Settings relaunched = new Settings();
			relaunched.InitFromCommandLine(new Arguments(settings.getCmdAtributtes()));
			Assert.False(relaunched.SilentMode);

			Settings silent = new Settings();
			silent.InitFromCommandLine(new Arguments(new[] { "/Silent" }));
			Assert.True(silent.SilentMode);
			relaunched = new Settings();
			relaunched.InitFromCommandLine(new Arguments(silent.getCmdAtributtes()));
			Assert.True(relaunched.SilentMode);
		}

		static string VisiblePage(Wizard wizard)
		{
			UserControl page = wizard.Controls.Find("pnlClientPanel", true)[0].Controls.Cast<UserControl>().Single(c => c.Visible);
			return (string)page.GetType().GetProperty("PageName").GetValue(page, null);
		}
	}
}
