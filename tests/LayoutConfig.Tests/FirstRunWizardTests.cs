using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.General;
using Xunit;

namespace InShop.Tests.LayoutConfig
{
	/// <summary>
	/// The first-run wizard (Quaretix.InShop.Designer.Modules.WizardModule) opened from its tree item: its pages one after another with the Next button, the
	/// basic settings and the server connection saved when the last page closes it; the Settings module's page of
	/// the same connection.
	/// </summary>
	[Collection("Designer")]
	public class FirstRunWizardTests
	{
		static readonly Guid WizardID = new Guid("{3F7A2C58-91D4-4E6B-A0C2-5B8E17D4F936}");
		static readonly Guid SettingsID = new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}");

		static string Page(Form wizard)
		{
			object page = wizard.GetType().GetProperty("CurrentPage").GetValue(wizard);
			return (string)page.GetType().GetProperty("PageKey").GetValue(page);
		}

		[Fact]
		public void TheWizardWalksItsPagesAndSavesTheShopAndTheServerConnection()
		{
			using (Designer designer = new Designer())
			{
				string[] pages = new string[6];
				designer.OnModal(wizard =>
				{
					Button next = Designer.Find<Button>(wizard, "btnNext");
					pages[0] = Page(wizard);
					next.PerformClick();
					pages[1] = Page(wizard);
					next.PerformClick();
					pages[2] = Page(wizard);
					Designer.Find<AVLabeledEdit>(wizard, "tbShopName").Text = "Zahrada u Nováků";
					Designer.Find<AVLabeledEdit>(wizard, "txMerchantReceiver").Text = "obchod@zahrada.example";
					Designer.Find<AVLabeledEdit>(wizard, "txMerchantSender").Text = "info@zahrada.example";
					next.PerformClick();
					pages[3] = Page(wizard);
					next.PerformClick();
					pages[4] = Page(wizard);
					string[] values = { "ftp.zahrada.example", "zahrada", "ftp-heslo", "http://www.zahrada.example/", "admin", "admin-heslo" };
					string[] edits = { "leFTPAddress", "leFTPUID", "leFTPPWD", "leWWWAddress", "leServerUID", "leServerPWD" };
					for (int i = 0; i < edits.Length; i++)
						Designer.Find<AVLabeledEdit>(wizard, edits[i]).Text = values[i];
					// Next on the last page finishes the wizard
					next.PerformClick();
					pages[5] = wizard.DialogResult.ToString();
					return true;
				});
				designer.Manager.ShowModule(WizardID, designer.Manager.TreeItems.Items.Cast<Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo>()
					.Single(i => i.ModuleID == WizardID));

				Assert.Empty(designer.Dialogs);
				Assert.Equal(new[] { "WizardPageStart", "DemoDataPage", "BasicSettings", "QuestionForServer", "ServerComunicationSettings", "OK" }, pages);
				Assert.Equal("Zahrada u Nováků", new UserText(designer.Infrastructure.BusinessCore, "ShopName").GetTextValue());
				Assert.Equal("obchod@zahrada.example", designer.Layout().GetTag("MailBasic").GetTagValue("RecipientAddress"));

				ConfigManager saved = new ConfigManager();
				saved.LoadConfig(Path.Combine(designer.Infrastructure.DesignerPaths.ApplicationRoot, "Config", "config.xml"));
				Assert.Equal("http://www.zahrada.example/", saved.ReadValue("Shop.Connection.0", "WWWAddress"));
				Assert.Equal("ftp.zahrada.example", saved.ReadValue("Shop.Connection.0", "FtpAddress"));
			}
		}

		/// <summary>
		/// Settings (Quaretix.InShop.Designer.Modules.Settings) "Komunikace se serverem": the same fields as the wizard's page under the same captions; a
		/// connection saved there switches the FTP transfer on, which the exchange (MainExchanger) needs to upload.
		/// </summary>
		[Fact]
		public void TheServerConnectionPageSavesAConnectionTheExchangeUploadsThrough()
		{
			using (Designer designer = new Designer())
			{
				// the data store as the first start's Wizard saves it: its connection is still empty
				designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "FtpIsEnabled", string.Empty);
				designer.ShowTreeItem(SettingsID, 900100);
				UserControl module = designer.Module(SettingsID).ClientInstance;
				Control page = Designer.Find<Control>(module, "ServerComunicationSettings");
				Assert.Equal(new[] { "Adresa obchodu (WWW)", "Adresa FTP", "Uživatel FTP", "Heslo FTP", "Uživatel serveru", "Heslo serveru" },
					page.Controls[0].Controls.OfType<Label>().Select(l => l.Text));

				Designer.Find<TextBox>(page, "FtpAddress").Text = "ftp.zahrada.example";
				Designer.Find<ToolStrip>(module, "toolStrip1").Items["btnSaveChanges"].PerformClick();

				ConfigManager saved = new ConfigManager();
				saved.LoadConfig(Path.Combine(designer.Infrastructure.DesignerPaths.ApplicationRoot, "Config", "config.xml"));
				Assert.Equal("ftp.zahrada.example", saved.ReadValue("Shop.Connection.0", "FtpAddress"));
				// as MainExchanger reads it (ConfigTable.FtpEnabled)
				Assert.True(StaticFunctions.BoolFromString(saved.ReadValue("Shop.Connection.0", "FtpIsEnabled")));
			}
		}

		/// <summary>
		/// Settings (Quaretix.InShop.Designer.Modules.Settings) price rules under a comma-decimal culture: a margin with a fraction, shown again and
		/// saved with another change, keeps its value.
		/// </summary>
		[Fact]
		public void AMarginWithAFractionKeepsItsValueWhenThePageIsSavedAgain()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("cs-CZ");
			try
			{
				using (Designer designer = new Designer())
				{
					designer.ShowTreeItem(SettingsID, 900130);
					UserControl module = designer.Module(SettingsID).ClientInstance;
					ToolStripItem save = module.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single(t => t.Items["btnSaveChanges"] != null).Items["btnSaveChanges"];
					Designer.Find<CheckBox>(module, "cbUsingBuyingPrice").Checked = true;
					Designer.Find<AVLabeledEdit>(module, "leBuingPriceMargin").Text = "2.5";
					save.PerformClick();
					designer.ShowTreeItem(SettingsID, 900130);
					// a change made and taken back, so the page saves again
					CheckBox other = Designer.Find<CheckBox>(module, "chbIndividualPrice");
					other.Checked = !other.Checked;
					other.Checked = !other.Checked;
					save.PerformClick();

					Quaretix.InShop.BusinessLayer.BusinessCore core = designer.Infrastructure.BusinessCore;
					Assert.Equal(2.5, core.GetRole(Quaretix.InShop.BusinessLayer.EnumRole.CUSTOMER).RightsHolder.GetDiscountForLevel(core.GetLevelRoot(),
						Quaretix.InShop.BusinessLayer.EnumDiscountType.MARGINTOBUYINGPRICE).Value);
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
