/*
 * Starts a Designer through Start for each test and reads the StatusBar module's strip out of the
 * client panel. The tests cover the profile, language, currency and login labels at start, the
 * record-count text an agenda's call produces, and how a chosen language and a new currency reach
 * the strip through the core's broadcasts. Each test makes its own Designer, and the "Designer"
 * collection keeps these tests from running alongside the others that share the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace InShop.Tests.CoreModules
{
	/// <summary>
	/// StatusBar (Quaretix.InShop.Designer.Modules.StatusBar): the Designer's status strip, filled at the start and by the calls the main window and
	/// the agendas make, and its language switch.
	/// </summary>
	[Collection("Designer")]
	public class StatusBarTests
	{
		/// <summary>
		/// The same GUID that Designer.ModuleID gives for "StatusBar", used to reach the module
		/// through the inter-module invoker.
		/// </summary>
		static readonly Guid StatusBarID = new Guid("{C24814E8-9D31-457D-9C64-5C9665ADB07E}");

		static StatusStrip Strip(Designer designer)
		{
			// The strip must appear exactly once in ClientPanel, the client area given to
			// non-window layouts.
			return designer.ClientPanel.Controls.OfType<StatusStrip>().Single();
		}

		static string[] Languages(ToolStripDropDownButton button)
		{
			// A checked item gets a "*" prefix, so {"*Čeština (CS)", "English (EN)"} means Czech
			// is the checked, active language.
			return button.DropDownItems.Cast<ToolStripMenuItem>().Select(i => (i.Checked ? "*" : "") + i.Text).ToArray();
		}

		[Fact]
		public void StartShowsTheProfileLanguagesCurrencyAndTheLogin()
		{
			using (Designer designer = new Designer().Start())
			{
				ToolStripItemCollection items = Strip(designer).Items;
				Assert.Equal("DEFAULT", items["lblProfile"].Text);
				// The order of the languages and the check mark come from the default profile that
				// ShopDatabase sets up, with Czech as its default.
				Assert.Equal(new[] { "*Čeština (CS)", "English (EN)" }, Languages((ToolStripDropDownButton)items["btnActiveLanguage"]));
				Assert.Equal("Čeština (CS)", items["btnActiveLanguage"].Text);
				Assert.True(items["lblCurrency"].Visible);
				Assert.EndsWith(" (CZK)", items["lblCurrency"].Text);
				// what frmMain's UpdateUserNameAndShopNameInStatusBar hands on
				Assert.Equal("admin", items["statusLabelUserName"].Text);
				Assert.Equal("InShop", items["statusLabelShopName"].Text);
				Assert.Equal(ShopDatabase.Server + "\\" + ShopDatabase.DatabaseName, items["statusLabelWarehouse"].Text);
			}
		}

		[Fact]
		public void RecordCountsOfAnAgendaAreShownInPluralForms()
		{
			using (Designer designer = new Designer().Start())
			{
				ToolStripItem info = Strip(designer).Items["statusLabelInfo"];
				// The helper sends a total and a selected count, then returns the info label's
				// text as it stands after the call.
				Func<int, int, string> count = (value, selected) =>
				{
					// as the agendas' grids report them
					designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(StatusBarID, "ShowRecordsCount", value, selected);
					return info.Text;
				};

				// Zero, one, three and twelve each give their own word form. The selection is
				// added only in the last case, so a selected count of 0 or 1 shows no suffix.
				Assert.Equal("Žádná položka", count(0, 0));
				Assert.Equal("1 položka", count(1, 1));
				Assert.Equal("3 položky", count(3, 0));
				Assert.Equal("12 položek", count(12, 1));
				Assert.Equal("12 položek (vybráno: 3)", count(12, 3));
			}
		}

		[Fact]
		public void ChoosingALanguageMakesItActiveAndIsRemembered()
		{
			using (Designer designer = new Designer().Start())
			{
				ToolStripDropDownButton button = (ToolStripDropDownButton)Strip(designer).Items["btnActiveLanguage"];
				// PerformClick runs the item's own click handler, just as a user's choice would.
				button.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "English (EN)").PerformClick();

				Language english = designer.Infrastructure.ActiveLanguage;
				Assert.Equal("EN", english.ISObject.ExternalID);
				Assert.Same(english, designer.Infrastructure.BusinessCore.ActiveLanguage);
				// the core's ActiveLanguageChanged broadcast came back to the status bar
				Assert.Equal(new[] { "Čeština (CS)", "*English (EN)" }, Languages(button));
				Assert.Equal("English (EN)", button.Text);
				// Reloading the settings shows that the choice was stored for the account and not
				// only held in memory.
				designer.Infrastructure.SQLConfig.LoadConfig();
				Assert.Equal(english.IDLanguage, designer.Infrastructure.SQLConfig.ReadInteger("core.Settings", "ActiveLanguage"));

				// the core's DefaultCurrencyChanged broadcast
				Currency euro = designer.Infrastructure.BusinessCore.CreateCurrency();
				euro.Code = "EUR";
				euro.ISObject.TextID = "Euro";
				designer.Infrastructure.DefaultCurrency = euro;
				Assert.Equal("Euro (EUR)", Strip(designer).Items["lblCurrency"].Text);
			}
		}
	}
}
