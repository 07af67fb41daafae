/*
 * A wizard page that chooses which data is imported from accounting, products, customers and/or
 * orders, and whether only changes are taken. Shown fills the captions and restores the saved
 * choices from the connector settings of the owning ExchangeWizard. Validate, also reached through
 * ValidAndSave, copies the choices back and saves them only when at least one kind is ticked. This
 * page always leads to the running view, so in the combined mode it comes after the export
 * settings page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Stranka pruvodce: co se importuje z ucetnictvi (zbozi, zakaznici, objednavky), vse nebo jen
	/// zmeny. Volba se uklada do nastaveni konektoru.
	/// </summary>
	public class SettingForImport : UserControl, IWizardPage
	{
		/// <summary>
		/// Assigned through the Wizard property. Settings casts it to ExchangeWizard, so this page
		/// assumes that wizard type.
		/// </summary>
		private DefaultWizard _wizard;
		private CheckBox chbProducts;
		private CheckBox chbAccounts;
		private CheckBox chbOrders;
		private CheckBox chbOnlyChanges;

		public SettingForImport()
		{
			// The checkboxes stack at tops 20, 45 and 70, and the change-only box sits lower at
			// 110 as a separate option.
			chbProducts = NewCheckBox("chbProducts", 20);
			chbAccounts = NewCheckBox("chbAccounts", 45);
			chbOrders = NewCheckBox("chbOrders", 70);
			chbOnlyChanges = NewCheckBox("chbOnlyChanges", 110);
			chbOnlyChanges.Text = "Pouze změny";
			Size = new Size(563, 250);
		}

		private CheckBox NewCheckBox(string name, int top)
		{
			CheckBox chb = new CheckBox();
			chb.Name = name;
			chb.Location = new Point(20, top);
			chb.Size = new Size(400, 20);
			Controls.Add(chb);
			return chb;
		}

		private DataConnectorSettings Settings
		{
			get { return ((ExchangeWizard)_wizard).ConnectorManager.Settings; }
		}

		public static string Key
		{
			get { return "SettingForImport"; }
		}

		public string PageKey { get { return Key; } }
		/// <summary>
		/// Unlike the export page, the next page is the running view whatever the wizard mode.
		/// </summary>
		public string MainNextPageKey { get { return ViewRunning.Key; } }
		public string NextPageKey { get { return MainNextPageKey; } }
		public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
		public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3739); } }
		public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3944); } }
		public bool CanClose { get { return true; } }
		public string HelpKeyword { get { return String.Empty; } }

		/// <summary>
		/// Bez zvolene akce neni co importovat.
		/// </summary>
		public ValidationResult Validate()
		{
			ValidationResult result = new ValidationResult();
			// With none of the three ticked, an error is returned and the settings are not
			// touched.
			if (!chbProducts.Checked && !chbAccounts.Checked && !chbOrders.Checked)
				result.setError("Není zvolena žádná akce");
			else
			{
				Settings.ImportProducts = chbProducts.Checked;
				// One change-only box feeds all three *Changes flags, so products, customers and
				// orders are always saved with the same value.
				Settings.ImportProductsChanges = chbOnlyChanges.Checked;
				Settings.ImportAccounts = chbAccounts.Checked;
				Settings.ImportAccountsChanges = chbOnlyChanges.Checked;
				Settings.ImportOrders = chbOrders.Checked;
				Settings.ImportOrdersChanges = chbOnlyChanges.Checked;
				// Saving on each successful validation persists the choice as soon as the user
				// moves on.
				Settings.Save();
			}
			return result;
		}

		public ValidationResult ValidAndSave()
		{
			return Validate();
		}

		public void Shown()
		{
			chbProducts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3776);
			chbAccounts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);
			chbOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
			chbProducts.Checked = Settings.ImportProducts;
			chbAccounts.Checked = Settings.ImportAccounts;
			chbOrders.Checked = Settings.ImportOrders;
			// The change-only state is restored from ImportProductsChanges; Validate always writes
			// it equal to the other two flags.
			chbOnlyChanges.Checked = Settings.ImportProductsChanges;
		}

		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
		}
	}
}
