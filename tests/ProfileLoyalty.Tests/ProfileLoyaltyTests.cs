using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Loyalty;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;
using Quaretix.InShop.LayoutModule;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.ProfileLoyalty
{
	/// <summary>
	/// The shop profile (LayoutModuleConfigProfile) and the loyalty settings (Quaretix.InShop.Designer.Modules.Loyalty) opened from their agenda tree items, an edit
	/// saved and read back as the business layer reads it; a seeded customer's loyalty points (Quaretix.InShop.Designer.Modules.Accounts).
	/// </summary>
	[Collection("Designer")]
	public class ProfileLoyaltyTests
	{
		static readonly Guid ProfileID = new Guid("{5C8D2E71-4A3B-4F96-B1E7-92D06A4C3F18}");
		static readonly Guid LoyaltyID = new Guid("{9A4E6C13-2B7F-4D58-A6E0-3F1C8B75D294}");
		static readonly Guid AccountsID = new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}");

		/// <summary>A screen's tool strip button (the screens hold other strips of their own).</summary>
		static ToolStripItem Button(Control control, string name)
		{
			ToolStrip strip = control as ToolStrip;
			if (strip != null && strip.Items.ContainsKey(name))
				return strip.Items[name];
			foreach (Control child in control.Controls)
			{
				ToolStripItem item = Button(child, name);
				if (item != null)
					return item;
			}
			return null;
		}

		static string ShopName(Designer designer)
		{
			return new UserText(designer.Infrastructure.BusinessCore, "ShopName").GetTextValue();
		}

		[Fact]
		public void TheProfileShowsTheDefaultProfileAndSavesTheShopsMailAddresses()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(ProfileID, 600100050);
				UserControl control = designer.Module(ProfileID).ClientInstance;
				Tag mail = designer.Layout().GetTag("MailBasic");
				Assert.Equal(ShopName(designer), Designer.Find<AVLabeledEdit>(control, "txShopName").Text);
				Assert.Equal(mail.GetTagValue("RecipientAddress").ToString(), Designer.Find<AVLabeledEdit>(control, "txMerchantReceiver").Text);
				Assert.Equal(mail.GetTagValue("SenderAddress").ToString(), Designer.Find<AVLabeledEdit>(control, "txMerchantSender").Text);

				Designer.Find<AVLabeledEdit>(control, "txMerchantReceiver").Text = "orders@shop.test";
				Designer.Find<AVLabeledEdit>(control, "txMerchantSender").Text = "info@shop.test";
				Button(control, "btnSave").PerformClick();

				Assert.Empty(designer.Dialogs);
				Assert.False(Button(control, "btnSave").Enabled);
				mail = designer.Layout().GetTag("MailBasic");
				Assert.Equal("orders@shop.test", mail.GetTagValue("RecipientAddress"));
				Assert.Equal("info@shop.test", mail.GetTagValue("SenderAddress"));
			}
		}

		[Fact]
		public void AnEmptyShopNameIsRefused()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(ProfileID, 600100050);
				UserControl control = designer.Module(ProfileID).ClientInstance;
				string stored = ShopName(designer);
				Designer.Find<AVLabeledEdit>(control, "txShopName").Text = string.Empty;
				Button(control, "btnSave").PerformClick();

				Assert.Contains("Vyplňte položku 'Název obchodu'.", Assert.Single(designer.Dialogs));
				Assert.True(Button(control, "btnSave").Enabled);
				Assert.Equal(stored, ShopName(designer));
			}
		}

		/// <summary>
		/// The loyalty settings: a setting saved and read back; the check of the shop's loyalty service
		/// (run in the background, answering through the window's message loop) then finds the service
		/// not activated on the shop's server (its stand-in) and locks the settings.
		/// </summary>
		[Fact]
		public void TheLoyaltySettingsSaveTheModuleSwitchAndLockWhenTheServiceIsNotActivated()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(LoyaltyID, 21160);
				UserControl control = designer.Module(LoyaltyID).ClientInstance;
				CheckBox enabled = Designer.Find<CheckBox>(control, "chkModuleEnabled");
				Assert.False(enabled.Checked);
				enabled.Checked = true;
				Button(control, "btnSaveChanges").PerformClick();

				Assert.Empty(designer.Dialogs);
				Assert.False(Button(control, "btnSaveChanges").Enabled);
				Assert.True(new LoyaltySetting(designer.Infrastructure.BusinessCore).ModuleEnabled);

				MSServiceStatusPanel status = control.Controls.OfType<MSServiceStatusPanel>().Single();
				Control check = Designer.Find<Button>(status, "btnServiceCheck");
				for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end && !(status.State != MSServiceStatusPanel.ServiceState.UNCHECKED && check.Enabled); )
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				Assert.Equal(MSServiceStatusPanel.ServiceState.DISABLED, status.State);
				Assert.False(Designer.Find<Panel>(control, "pnlContent").Enabled);
			}
		}

		/// <summary>
		/// "Zákazníci" (Quaretix.InShop.Designer.Modules.Accounts) on the seeded customer novak, its menu "Věrnostní program" → "Připsat body": the points go to
		/// the loyalty service at the shop's address of the shipped connection (over HTTPS, the shop's certificate trusted as
		/// the README has the user trust it) on novak's external ID, where the module's connector reads them back.
		/// </summary>
		[Fact]
		public void PointsCreditedToTheSeededCustomerLandOnTheShopsLoyaltyService()
		{
			byte[] certificate = Convert.FromBase64String(string.Concat(File.ReadAllLines(Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.crt")).Where(l => !l.StartsWith("-----"))));
			ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => errors == SslPolicyErrors.None || cert.GetRawCertData().SequenceEqual(certificate);
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(AccountsID, 1002);
				BaseCodebook accounts = (BaseCodebook)designer.Module(AccountsID).ClientInstance;
				int row = Enumerable.Range(0, accounts.DataCollection.Count).Single(i => ((Account)accounts.DataCollection[i]).Username == "novak");
				accounts.DataGrid.ClearSelection();
				accounts.DataGrid.Rows[row].Selected = true;
				ToolStripMenuItem loyalty = accounts.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Věrnostní program");
				string remark = Guid.NewGuid().ToString();
				designer.OnModal(deposit =>
				{
					Designer.Find<TextBox>(deposit, "textBox1").Text = "100";
					Designer.Find<TextBox>(deposit, "txtRemark").Text = remark;
					// "Opravdu chcete připsat 100 bodů?": Ano
					designer.OnModal(question => { question.DialogResult = DialogResult.Yes; return true; });
					deposit.BeginInvoke(new MethodInvoker(Designer.Find<System.Windows.Forms.Button>(deposit, "btnCommit").PerformClick));
					return true;
				});
				loyalty.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Připsat body").PerformClick();

				Assert.Contains("1 zákazníkům bylo připsáno 100 bodů", Assert.Single(designer.Dialogs));
				string externalID = (string)designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT I.strExternalID FROM Account A " +
					"INNER JOIN ISObject I ON I.intIDISObject = A.intIDISObject WHERE A.strUsername = N'novak'");
				// the service answers the account's points and transactions with a deposit; one of no points changes nothing
				Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
				LoyaltyAccountRequestResult account = new LoyaltyConnector(config.GetShopDomain(0), config.ReadValue("Shop.Connection.0", "ServerUser"),
					config.ReadValue("Shop.Connection.0", "ServerPassword")).makeTransactions(new[] { externalID }, 0, string.Empty)[0];
				Assert.True(account.Result, account.Error);
				Assert.Equal(100, account.PointsValue);
				Assert.Contains(account.transactions, t => t.Description == remark && t.PointsValue == 100 && t.State == EnumPointsTransactionState.COMMITTED);
			}
		}

		/// <summary>
		/// "Zákazníci" on the seeded customer firma, its menu "Věrnostní program" → "Pozastavit účet" (the submenu's first item):
		/// the account is suspended on the shop's loyalty service, which then refuses a change of its points and resumes it.
		/// </summary>
		[Fact]
		public void TheLoyaltySuspendItemSuspendsTheCustomersAccountOnTheShopsLoyaltyService()
		{
			byte[] certificate = Convert.FromBase64String(string.Concat(File.ReadAllLines(Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.crt")).Where(l => !l.StartsWith("-----"))));
			ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => errors == SslPolicyErrors.None || cert.GetRawCertData().SequenceEqual(certificate);
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(AccountsID, 1002);
				BaseCodebook accounts = (BaseCodebook)designer.Module(AccountsID).ClientInstance;
				int row = Enumerable.Range(0, accounts.DataCollection.Count).Single(i => ((Account)accounts.DataCollection[i]).Username == "firma");
				accounts.DataGrid.ClearSelection();
				accounts.DataGrid.Rows[row].Selected = true;
				ToolStripMenuItem loyalty = accounts.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Věrnostní program");
				loyalty.DropDownItems[0].PerformClick();

				string externalID = (string)designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT I.strExternalID FROM Account A " +
					"INNER JOIN ISObject I ON I.intIDISObject = A.intIDISObject WHERE A.strUsername = N'firma'");
				Quaretix.InShop.Misc.Configuration.ConfigManager config = designer.Infrastructure.ConfigManager;
				LoyaltyConnector connector = new LoyaltyConnector(config.GetShopDomain(0), config.ReadValue("Shop.Connection.0", "ServerUser"),
					config.ReadValue("Shop.Connection.0", "ServerPassword"));
				// a suspended account takes no change of its points, and only a suspended one is resumed (which leaves it active again)
				LoyaltyAccountRequestResult account = connector.makeTransactions(new[] { externalID }, 0, string.Empty)[0];
				LoyaltyRequestResult resumed = connector.resumeAccounts(new[] { externalID }, string.Empty)[0];
				Assert.False(account.Result);
				Assert.True(resumed.Result, resumed.Error);
			}
		}

		/// <summary>
		/// The product editor's tabs from the modules, as ModulesIntegrator asks for and sets them up: the
		/// loyalty tab shows the product's points settings and writes a change into the product.
		/// </summary>
		[Fact]
		public void TheProductEditorsLoyaltyTabShowsAndChangesTheProductsPoints()
		{
			using (Designer designer = new Designer())
			{
				IIntegrableEditControl tab = designer.Infrastructure.InterModuleMethodInvoker.getIntegratedItemEditorTabs(typeof(Product), null).Single();
				Product product = designer.Infrastructure.BusinessCore.CreateNewProduct();
				product.CanBuyForPoints = (short)CanBuyForPointsEnum.ENABLED;
				product.PriceInPoints = 150;
				tab.Infrastructure = designer.Infrastructure;
				tab.ActualItem = product;
				tab.IndexChanged();

				CheckBox canBuy = Designer.Find<CheckBox>(tab.ClientUserControl, "chkBuyForPointsEnabled");
				CurrencyEdit price = Designer.Find<CurrencyEdit>(tab.ClientUserControl, "cePriceInPoints");
				Assert.True(canBuy.Checked);
				Assert.Equal(150, price.Value);
				Assert.False(tab.IsDataChanged);

				canBuy.Checked = false;
				Assert.Equal((short)CanBuyForPointsEnum.UNSPECIFIED, product.CanBuyForPoints);
				Assert.False(price.Enabled);
				Assert.True(tab.IsDataChanged);
			}
		}

		/// <summary>
		/// The order editor's loyalty tab as ModulesIntegrator sets it up: its tab page takes the tab's caption
		/// (CurrentWindowText), and its refresh button is labelled.
		/// </summary>
		[Fact]
		public void TheOrderEditorsLoyaltyTabHasItsCaptions()
		{
			using (Designer designer = new Designer())
			{
				IIntegrableEditControl tab = designer.Infrastructure.InterModuleMethodInvoker.getIntegratedItemEditorTabs(typeof(Order), null).Single();
				tab.Infrastructure = designer.Infrastructure;

				Assert.Equal("Věrnostní systém", tab.CurrentWindowText);
				Assert.Equal("↻", Designer.Find<System.Windows.Forms.Button>(tab.ClientUserControl, "btnRefresh").Text);
			}
		}
	}
}
